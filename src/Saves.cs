/*
 * Keeps The.progress in PlayerPrefs under one key as System.Text.Json text. LoadSaveOrCreateNew
 * reads that text or builds a default save, and Save writes it back and flushes PlayerPrefs.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine;

/// <summary>
/// Keeps The.progress in PlayerPrefs as JSON, enums by name.
/// </summary>
public static class Saves
{
	const string Key = "save";
	/// <summary>
	/// IncludeFields is needed because Progress keeps its data in public fields. The string
	/// converter writes enums as names.
	/// </summary>
	static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true, Converters = { new JsonStringEnumConverter() } };

	public static void CheckProgress()
	{
		if (The.progress == null)
		{
			LoadSaveOrCreateNew();
		}
	}

	public static Progress LoadSaveOrCreateNew()
	{
		string json = PlayerPrefs.GetString(Key, "");
		// The empty-string fallback means no save exists yet, so a fresh default save is built.
		The.progress = json == "" ? Progress.CreateDefaultSave() : JsonSerializer.Deserialize<Progress>(json, Options);
		return The.progress;
	}

	public static void Save()
	{
		PlayerPrefs.SetString(Key, JsonSerializer.Serialize(The.progress, Options));
		PlayerPrefs.Save();
	}
}
