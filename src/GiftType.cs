/// <summary>
/// Gift and message kinds; LIFE is zero and thus the default.
/// </summary>
public enum GiftType
{
	LIFE,
	GIFT,
	ACCEPT,
	REJECT,
	UNLOCK,
	MESSAGE,
}
