// Stand-in for NGUI (Tasharen's UI plug-in for Unity): the game's texts by key, read once from Resources/Localization.txt beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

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

	private static Dictionary<string, string> Load()
	{
		Dictionary<string, string> texts = new Dictionary<string, string>();
		try
		{
			string path = Path.Combine(AppContext.BaseDirectory, "Resources", "Localization.txt");
			if (!File.Exists(path))
				return texts;
			List<List<string>> rows = ReadCsv(File.ReadAllText(path));
			// The first row is the header: KEY,English.
			for (int i = 1; i < rows.Count; i++)
			{
				List<string> row = rows[i];
				if (row.Count < 2 || row[0].Length == 0)
					continue;
				texts[row[0]] = row[1].Replace("\\n", "\n");
			}
		}
		catch (Exception e)
		{
			Console.Error.WriteLine("Localization: " + e.Message);
		}
		return texts;
	}

	/// <summary>Splits CSV text into rows of fields; a quoted field may hold commas, doubled quotes and newlines.</summary>
	private static List<List<string>> ReadCsv(string text)
	{
		List<List<string>> rows = new List<List<string>>();
		List<string> row = new List<string>();
		StringBuilder field = new StringBuilder();
		bool quoted = false;
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			if (quoted)
			{
				if (c != '"')
					field.Append(c);
				else if (i + 1 < text.Length && text[i + 1] == '"')
					field.Append(text[++i]);
				else
					quoted = false;
			}
			else if (c == '"')
			{
				quoted = true;
			}
			else if (c == ',')
			{
				row.Add(field.ToString());
				field.Clear();
			}
			else if (c == '\n' || c == '\r')
			{
				if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
					i++;
				row.Add(field.ToString());
				field.Clear();
				rows.Add(row);
				row = new List<string>();
			}
			else
			{
				field.Append(c);
			}
		}
		if (field.Length > 0 || row.Count > 0)
		{
			row.Add(field.ToString());
			rows.Add(row);
		}
		return rows;
	}
}
