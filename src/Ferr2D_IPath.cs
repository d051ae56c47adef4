/// <summary>
/// Contract for a path that rebuilds itself on request, fully or not.
/// </summary>
public interface Ferr2D_IPath {
	void RecreatePath( bool aFullRebuild );
}
