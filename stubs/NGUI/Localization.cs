// Stand-in for NGUI (Tasharen's UI plug-in for Unity): the game's texts by key, read once from Resources/Localization.txt beside the program.
using System;
using System.Collections.Generic;
using System.IO;

public static class Localization
{
	private static Dictionary<string, string> mTexts;

	/// <summary>The English text for the key; the key itself when the file or the key is missing.</summary>
	public static string Get(string key)
	{
		if (key == null)
			return null;
		if (mTexts == null)
			mTexts = Load();
		string text;
		return mTexts.TryGetValue(key, out text) ? text : key;
	}

	/// <summary>Lines KEY,text after a header line; a text holding commas is in double quotes.</summary>
	private static Dictionary<string, string> Load()
	{
		Dictionary<string, string> texts = new Dictionary<string, string>();
		string path = Path.Combine(AppContext.BaseDirectory, "Resources", "Localization.txt");
		if (!File.Exists(path))
			return texts;
		string[] lines = File.ReadAllLines(path);
		for (int i = 1; i < lines.Length; i++)
		{
			int comma = lines[i].IndexOf(',');
			if (comma < 1)
				continue;
			string text = lines[i].Substring(comma + 1);
			if (text.Length > 1 && text[0] == '"' && text[text.Length - 1] == '"')
				text = text.Substring(1, text.Length - 2);
			texts[lines[i].Substring(0, comma)] = text;
		}
		return texts;
	}
}
