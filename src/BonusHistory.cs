using System;
using Boomlagoon.JSON;

public class BonusHistory
{
	public DateTime lastUsed = DateTime.MinValue;
	public int chainedUse;
	public bool oneTimeAllowed = true;

	public BonusHistory() { }

	public BonusHistory(DateTime lastUsed, int chainedUse)
	{
		this.lastUsed = lastUsed;
		this.chainedUse = chainedUse;
	}

	/// <summary>
	/// Null for a null source. lastUsed is kept in UTC milliseconds since the Unix epoch; a missing
	/// key reads as never used.
	/// </summary>
	public static BonusHistory DeserializeJson(JsonObject source)
	{
		if (source == null)
			return null;

		BonusHistory history = new BonusHistory();
		if (source.ContainsKey("lastUsed"))
			history.lastUsed = Utils.UnixStartTime.AddMilliseconds(source.GetLong("lastUsed"));
		history.chainedUse = (int)source.GetLong("chainedUse");
		history.oneTimeAllowed = source.GetBoolean("oneTimeAllowed");
		return history;
	}

	public JsonObject SerializeJson()
	{
		JsonObject target = new JsonObject();
		target.Add("_t", "BonusHistory");
		if (lastUsed != DateTime.MinValue)
			target.Add("lastUsed", (long)(lastUsed - Utils.UnixStartTime).TotalMilliseconds);
		if (chainedUse != 0)
			target.Add("chainedUse", (long)chainedUse);
		if (oneTimeAllowed)
			target.Add("oneTimeAllowed", oneTimeAllowed);
		return target;
	}
}
