/// <summary>
/// A listener that names its resource type and offers an update call.
/// </summary>
public interface IResourcesListener {
  ResourceType GetResourceType();
  void UpdateResources();
}
