/*
 * Holds one level's settings as a MonoBehaviour: its campaign place, author text, move and time
 * limits, colour count, score thresholds, win condition, target items, generators and board
 * sections. GetShortTargetText builds the localized goal from the win condition, the target items
 * and the limits, and GetLostTargetText puts that goal inside a loss message. DeserializeJson and
 * SerializeJson turn the level into a Boomlagoon JsonObject and back. Nested lists go through
 * Utils.ReadList and Utils.WriteList, using each element type's own JSON methods.
 */
using System;
using System.Collections.Generic;
using Boomlagoon.JSON;
using UnityEngine;

public class LevelConfig : MonoBehaviour {
    public Campaign Campaign;
    public int Index;
    public int IndexTotal;
    public Race race;

    public string author = "";
    public string authorEmail = "";
    public string description = "";

    /// <summary>
    /// A limit counts as active only when it is positive, so zero or a negative value means no
    /// limit of that kind.
    /// </summary>
    public int MoveLimit;
    public int TimeLimit;
    public int numberOfColours = 5;
    public int TargetScore;
    public int TargetScore2;
    public int TargetScore3;
    public WinCondition WinCondition;

    public List<ItemCount> TargetCandies = new List<ItemCount>();
    public List<ItemGeneratorConfig> ItemGenerator = new List<ItemGeneratorConfig>();
    public List<Section> sections = new List<Section>();
    /// <summary>
    /// Null until the editor's tutorial header creates it. Not saved.
    /// </summary>
    public List<TutorialStep> tutorial;
    /// <summary>
    /// Fill with plain random candies when no generator applies.
    /// </summary>
    public bool generateNormalCandies = true;

    public bool IsTimeLimit {
        get { return TimeLimit > 0; }
    }

    public bool IsMoveLimit {
        get { return MoveLimit > 0; }
    }

    /// <summary>
    /// "FirstCampaign 3" for a campaign level, the object's name otherwise.
    /// </summary>
    public string FullName {
        get { return Campaign != Campaign.None ? Campaign + " " + Index : name; }
    }

    public Race GetRace() {
        return race;
    }

    /// <summary>
    /// The text keyed "Target" + WinCondition, with {0} the target score and {1} the target items,
    /// then the limits.
    /// </summary>
    public string GetShortTargetText() {
        List<string> items = new List<string>();
        foreach (ItemCount item in TargetCandies) {
            // The Random colour adds no colour word. With Count 3 and colour Random, the entry is
            // "3 " followed directly by the localized item kind.
            string color = item.Color == ColorKind.Random ? "" : Localization.Get(item.Color.ToString()) + " ";
            // A negative Count shows the localized "All" instead of a number.
            items.Add((item.Count < 0 ? Localization.Get("All") : item.Count.ToString()) + " " + color + Localization.Get(item.ItemKind.ToString()));
        }
        // Argument {0} is the first score threshold, and {1} is the item entries joined by ", ".
        string text = string.Format(Localization.Get("Target" + WinCondition), TargetScore, string.Join(", ", items));
        // The limits are added after the goal, each preceded by a space. A level with both limits
        // gets the moves text and then the seconds text.
        if (IsMoveLimit)
            text += " " + string.Format(Localization.Get("InMoves"), MoveLimit);
        if (IsTimeLimit)
            text += " " + string.Format(Localization.Get("InSeconds"), TimeLimit);
        return text;
    }

    public string GetLostTargetText(LostCondition lostCondition) {
        // Argument {0} is the localized name of the loss condition, and {1} is the full short
        // target text.
        return string.Format(Localization.Get("LostTarget"), Localization.Get(lostCondition.ToString()), GetShortTargetText());
    }

    public void Deserialize(string s) {
        // The parsed object goes straight to DeserializeJson. If the parse returns null, the level
        // keeps its current values.
        DeserializeJson(JsonObject.Parse(s));
    }

    /// <summary>
    /// Fills this level from source; a null source changes nothing. Zero values are left out when
    /// saved and read back as zero, but numberOfColours and generateNormalCandies are always saved
    /// and keep their current value when missing.
    /// </summary>
    public void DeserializeJson(JsonObject source) {
        if (source == null) {
            return;
        }

        // Enums are read by name, and a missing key gives None.
        Campaign = Utils.ReadEnum(source, "Campaign", Campaign.None);
        Index = (int)source.GetLong("Index");
        IndexTotal = (int)source.GetLong("IndexTotal");
        race = Utils.ReadEnum(source, "race", Race.None);
        // These strings are written with EncodeNonAsciiCharacters in SerializeJson, so the
        // encoding and decoding calls must be changed together.
        author = Utils.DecodeEncodedNonAsciiCharacters(source.GetString("author"));
        authorEmail = Utils.DecodeEncodedNonAsciiCharacters(source.GetString("authorEmail"));
        description = Utils.DecodeEncodedNonAsciiCharacters(source.GetString("description"));
        MoveLimit = (int)source.GetLong("MoveLimit");
        TimeLimit = (int)source.GetLong("TimeLimit");

        if (source.ContainsKey("numberOfColours"))
            numberOfColours = (int)source.GetLong("numberOfColours");

        TargetScore = (int)source.GetLong("TargetScore");
        TargetScore2 = (int)source.GetLong("TargetScore2");
        TargetScore3 = (int)source.GetLong("TargetScore3");
        WinCondition = Utils.ReadEnum(source, "WinCondition", WinCondition.None);

        if (source.ContainsKey("generateNormalCandies"))
            generateNormalCandies = source.GetBoolean("generateNormalCandies");

        // Each list is replaced as a whole by the one read, not merged with the current contents.
        TargetCandies = Utils.ReadList(source.GetArray("TargetCandies"), ItemCount.DeserializeJson);
        ItemGenerator = Utils.ReadList(source.GetArray("ItemGenerator"), ItemGeneratorConfig.DeserializeJson);
        sections = Utils.ReadList(source.GetArray("sections"), Section.DeserializeJson);
    }

    public string Serialize() {
        return SerializeJson().ToString();
    }

    public JsonObject SerializeJson() {
        JsonObject target = new JsonObject();
        // The "_t" tag names the type in the output. DeserializeJson does not read it.
        target.Add("_t", "LevelConfig");
        // Campaign, race and WinCondition are always written, even when they are None, as their
        // encoded enum names.
        target.Add("Campaign", Utils.EncodeNonAsciiCharacters(Campaign.ToString()));

        if (Index != 0)
            target.Add("Index", (long)Index);

        if (IndexTotal != 0)
            target.Add("IndexTotal", (long)IndexTotal);

        target.Add("race", Utils.EncodeNonAsciiCharacters(race.ToString()));

        if (!string.IsNullOrEmpty(author))
            target.Add("author", Utils.EncodeNonAsciiCharacters(author));

        if (!string.IsNullOrEmpty(authorEmail))
            target.Add("authorEmail", Utils.EncodeNonAsciiCharacters(authorEmail));

        if (!string.IsNullOrEmpty(description))
            target.Add("description", Utils.EncodeNonAsciiCharacters(description));

        if (MoveLimit != 0)
            target.Add("MoveLimit", (long)MoveLimit);

        if (TimeLimit != 0)
            target.Add("TimeLimit", (long)TimeLimit);

        target.Add("numberOfColours", (long)numberOfColours);

        if (TargetScore != 0)
            target.Add("TargetScore", (long)TargetScore);

        if (TargetScore2 != 0)
            target.Add("TargetScore2", (long)TargetScore2);

        if (TargetScore3 != 0)
            target.Add("TargetScore3", (long)TargetScore3);

        target.Add("WinCondition", Utils.EncodeNonAsciiCharacters(WinCondition.ToString()));
        target.Add("generateNormalCandies", generateNormalCandies);

        // A null list writes no key at all.
        if (TargetCandies != null)
            target.Add("TargetCandies", Utils.WriteList(TargetCandies, ic => ic.SerializeJson()));

        if (ItemGenerator != null)
            target.Add("ItemGenerator", Utils.WriteList(ItemGenerator, g => g.SerializeJson()));

        if (sections != null)
            target.Add("sections", Utils.WriteList(sections, s => s.SerializeJson()));

        return target;
    }
}
