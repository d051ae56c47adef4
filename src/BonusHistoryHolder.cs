using System.Collections.Generic;
using Boomlagoon.JSON;

public class BonusHistoryHolder
{
	private readonly Dictionary<string, BonusHistory> histories = new Dictionary<string, BonusHistory>();

	public BonusHistory GetHistory(string id)
	{
		BonusHistory history;
		return histories.TryGetValue(id, out history) ? history : null;
	}

	/// <summary>
	/// Replaces the history already kept for that id.
	/// </summary>
	public void AddHistory(string id, BonusHistory history)
	{
		histories[id] = history;
	}

	/// <summary>
	/// Null for text that is not a JSON object.
	/// </summary>
	public static BonusHistoryHolder Deserialize(string s)
	{
		JsonObject source = JsonObject.Parse(s);
		if (source == null)
			return null;

		BonusHistoryHolder holder = new BonusHistoryHolder();
		foreach (JsonObject item in Utils.ReadList(source.GetArray("histories"), o => o))
			holder.AddHistory(item.GetString("id"), BonusHistory.DeserializeJson(item));
		return holder;
	}

	/// <summary>
	/// Each history is written with its bonus id.
	/// </summary>
	public string Serialize()
	{
		JSONArray list = new JSONArray();
		foreach (KeyValuePair<string, BonusHistory> pair in histories)
		{
			JsonObject item = pair.Value.SerializeJson();
			item.Add("id", pair.Key);
			list.Add(item);
		}

		JsonObject target = new JsonObject();
		target.Add("_t", "BonusHistoryHolder");
		target.Add("histories", list);
		return target.ToString();
	}
}
