/// <summary>
/// A gift's type, with its data carried as a string.
/// </summary>
public class GiftResponse {
  public GiftType type;
  public string data;
}
