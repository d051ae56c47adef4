/*
 * Draws an immediate-mode GUI level editor for a LevelConfig: a header with board and section
 * buttons, a grid of editor modes, and then either an options form or a board of clickable cells.
 * All state lives in static fields that persist between frames: the edited level, the selected
 * section, the brush, and texture caches. OnLevelChanged must set level before any drawing,
 * because currentSection and every board helper read level.sections through currentSectionIndex. A
 * section stores rows that can be longer and more numerous than the visible window; offsetX and
 * offsetY choose the window, and GetCell maps window coordinates onto the stored cells. Most edits
 * call the host's save callback right after they change the data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class EditorGui
{
    /// <summary>
    /// Number of palette columns. EditCells passes brushPerRow * cellSize as the palette width, for
    /// example 6 * 64 = 384 pixels at scale 1.
    /// </summary>
    const int brushPerRow = 6;

    /// <summary>
    /// Starts at the enum's default value. On the first frame, if that mode is not in the allowed
    /// list, modeToEnum has no entry, so the grid shows index 0 and currentMode becomes
    /// enumToMode[0], which is Palette.
    /// </summary>
    static LevelEditorMode currentMode;
   

    /// <summary>
    /// Index of the tutorial step being edited. Removing steps does not clamp it, so TutorialEditor
    /// checks it against level.tutorial.Count before using it.
    /// </summary>
    static int tutorialStep;
        
    /// <summary>
    /// Scroll offset of the options view, kept between frames so that the form does not jump back
    /// to the top.
    /// </summary>
    static Vector2 scrollPosition;

    static bool devMode = false;

    /// <summary>
    /// Texture cache used by GetTexture, keyed by a formatted string. It can hold null entries, and
    /// ReloadTextures empties it.
    /// </summary>
    static Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();

    /// <summary>
    /// Localized captions for the mode grid, in the order of GetAllowedEditorModes.
    /// </summary>
    static string[] menuNames;

    /// <summary>
    /// Button captions "1".."n" for the tutorial steps. They are rebuilt only when the number of
    /// steps changes.
    /// </summary>
    static string[] tutorialNames;

    /// <summary>
    /// Localized captions for the win-condition grid. enumToWin and winToEnum map a grid index to a
    /// WinCondition and back.
    /// </summary>
    static string[] winConditionTexts;
    static DictionaryFixed<int, WinCondition> enumToWin;
    static DictionaryFixed<WinCondition, int> winToEnum;

    /// <summary>
    /// Map a mode-grid index to its mode and back; UpdateTexts fills both from the same loop so
    /// they stay inverse.
    /// </summary>
    static DictionaryFixed<int, LevelEditorMode> enumToMode;
    static DictionaryFixed<LevelEditorMode, int> modeToEnum;

    /// <summary>
    /// Brush chosen in the palette, copied each frame from the parallel lists at selectedBrush.
    /// </summary>
    static BrushKind currentBrush = BrushKind.None;
    static ColorKind currentBrushColor = ColorKind.Random;

    /// <summary>
    /// Index into brushes and into the parallel lists brushKinds, brushColors and brushCandies,
    /// which always have the same length as brushes.
    /// </summary>
    static int selectedBrush =0;
    /// <summary>
    /// Palette contents. A null value makes DrawPalette rebuild them through FillBushes, which is
    /// how ReloadTextures forces a rebuild.
    /// </summary>
    static GUIContent[] brushes = null;

    static List<BrushKind> brushKinds;
    static List<ItemKind> brushCandies;
    static List<ColorKind> brushColors;

    static ItemKind currentBrushCandy;


    /// <summary>
    /// Builds the localized captions and index maps once, when the class is first used.
    /// </summary>
    static EditorGui()
    {
        UpdateTexts();
    }

    /// <summary>
    /// Gives each allowed mode and each win condition except None a consecutive grid index starting
    /// at 0, so a SelectionGrid index converts straight to an enum value. For example, Palette is 0
    /// and Options is 4.
    /// </summary>
    static void UpdateTexts()
    {
        List<string> lstr = new List<string>();
        enumToMode = new DictionaryFixed<int, LevelEditorMode>();
        modeToEnum = new DictionaryFixed<LevelEditorMode, int>();
        int i = 0;
        foreach (LevelEditorMode mode in GetAllowedEditorModes())
        {
            string Name = string.Format("Editor{0}", mode.ToString());
            lstr.Add(Localization.Get(Name));

            enumToMode[i] = mode;
            modeToEnum[mode] = i;
            i++;
        }
        menuNames = lstr.ToArray();

        List<string> lstrWins = new List<string>();

        enumToWin = new DictionaryFixed<int, WinCondition>();
        winToEnum = new DictionaryFixed<WinCondition, int>();

        i = 0;

        // Enum.GetValues returns the values in ascending order of their numeric values, so the
        // win-condition grid follows the enum's order.
        foreach (WinCondition value in Enum.GetValues(typeof(WinCondition)))
        {
            if (value != WinCondition.None)
            {
                string Name = string.Format("Win{0}", value);
                lstrWins.Add(Localization.Get(Name));

                enumToWin[i] = value;
                winToEnum[value] = i;
                i++;
            }
        }
        winConditionTexts = lstrWins.ToArray();
    }

    /// <summary>
    /// Multiplier for the cell size. Scale+ and Scale- multiply or divide it by 1.1, with no limit.
    /// </summary>
    static float cellScale = 1;

    /// <summary>
    /// Per-item-kind caches for EditItemColor: the colour textures as a list and as an array, plus
    /// colour-to-index and index-to-colour maps. They are built once for each kind and never
    /// cleared.
    /// </summary>
    static Dictionary<ItemKind, List<Texture>> countKindsColor = new Dictionary<ItemKind, List<Texture>>();
    static Dictionary<ItemKind, Dictionary<ColorKind, int>> kindToIntColor = new Dictionary<ItemKind, Dictionary<ColorKind, int>>();
    static Dictionary<ItemKind, Dictionary<int, ColorKind>> intToKindColor = new Dictionary<ItemKind, Dictionary<int, ColorKind>>();
    static Dictionary<ItemKind, Texture[]> countKindsColorArray = new Dictionary<ItemKind, Texture[]>();

    /// <summary>
    /// Caches for EditItemKind, built on the first call from GetAllowedItemKindsForTarget: the
    /// textures for the grid, and the maps between ItemKind and grid index.
    /// </summary>
    static List<Texture> countKinds;
    static Dictionary<ItemKind, int> kindToInt;
    static Dictionary<int, ItemKind> intToKind;
    static Texture[] countKindsArray;
    
    /// <summary>
    /// Adds one palette entry from a prefab. It renders the prefab through GetTexture under the key
    /// "brush x candy x color", then appends the content and its brush, colour and candy to the
    /// four parallel lists.
    /// </summary>
    static void AddBrush(List<GUIContent> brushList, Func<GameObject, Texture2D> getTexture2D, GamePrefabs prefabs, GameObject prefab, BrushKind brush, ItemKind candy = 0, ColorKind color = 0, bool removeNull = false)
    {
        Texture2D texture2d = GetTexture(()=> { return prefab; }, string.Format("{0}x{1}x{2}", brush, candy, color), prefabs, getTexture2D);

        // With removeNull set, an entry without a picture is left out entirely, so no text button
        // takes its place.
        if (texture2d == null && removeNull)
            return;
        // The fallback label is the item name for candies, the CellKind name for jellies (their
        // CellKind travels cast to ItemKind in the candy slot), and the brush name otherwise.
        string Name = brush == BrushKind.Candy ? candy.ToString() : brush == BrushKind.Jelly ? ((CellKind)candy).ToString() : brush.ToString();
        GUIContent content = texture2d == null ? new GUIContent(Localization.Get(Name)) : new GUIContent(texture2d);

        brushList.Add(content);
        brushKinds.Add(brush);

        brushColors.Add(color);
        brushCandies.Add(candy);
    }

    /// <summary>
    /// Same as the prefab overload, but for a ready-made texture such as the gate icons; its text
    /// fallback is always the brush name.
    /// </summary>
    static void AddBrush(List<GUIContent> brushList, Texture2D texture, BrushKind brush, ItemKind candy = 0, ColorKind color = 0, bool removeNull = false)
    {
        if (texture == null && removeNull)
            return;

        GUIContent content = texture == null ? new GUIContent(Localization.Get(brush.ToString())) : new GUIContent(texture);
        brushList.Add(content);
        brushKinds.Add(brush);

        brushColors.Add(color);
        brushCandies.Add(candy);
    }


	/// <summary>
	/// Draws the whole editor for one frame. The header uses automatic layout, and then either the
	/// options form (also laid out) or the cell board (absolute rectangles inside a group placed
	/// below the header). headerSize tracks how tall the header is, so that the board group starts
	/// beneath it.
	/// </summary>
	public static void DrawEditor(LevelConfig level, Vector2 rectSize, Func<GameObject, Texture2D> getTexture2D, GamePrefabs prefabs, Action save, int addHeight, GUISkin skin)
    {
        // Fixed estimate of the header height, not a measurement. For example, with addHeight 0
        // outside Tutorial mode the board starts at 0 + 50 + 60 = 110 pixels.
        int headerSize = addHeight + 50;
		GUILayout.BeginVertical();


        GUILayout.Label(level.FullName);
        GUILayout.BeginHorizontal();

        DrawMainButtons(level, save);

        // cellSize is truncated to an int in EditCells, so one Scale+ gives (int)(64 * 1.1) = 70,
        // and a second gives (int)(64 * 1.21) = 77.
        if (GUILayout.Button(Localization.Get("Scale+")))
            cellScale *= 1.1f;
        if (GUILayout.Button(Localization.Get("Scale-")))
            cellScale /= 1.1f;

        GUILayout.FlexibleSpace();


		GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();

        int index;
        // A missing key leaves index at 0. It is then fed to the grid, and the grid's result is
        // mapped back to a mode.
        modeToEnum.TryGetValue(currentMode, out index);

        int newMenu = GUILayout.SelectionGrid(index, menuNames, menuNames.Length);

        enumToMode.TryGetValue(newMenu, out currentMode);

        GUILayout.FlexibleSpace();

        GUILayout.EndHorizontal();
        

        if (currentMode == LevelEditorMode.Tutorial)
        {
            headerSize += 30;
            DrawTutorialHeader(level);
        }

        // DrawCustomHeader returns a fixed 60, which is added to the board's top offset.
        headerSize += DrawCustomHeader(save);

		GUILayout.EndVertical();
		switch (currentMode)
		{
            case LevelEditorMode.Options:
                EditOptions(level, save, getTexture2D, prefabs);
                break;

            default:
                // Only the cell board uses the host's skin; the options form keeps whatever skin
                // is current.
                GUI.skin = skin;
                EditCells(level, rectSize, getTexture2D, prefabs, save, headerSize);
                break;
		}
    }

    /// <summary>
    /// Draws the tutorial step bar: "+" appends a step, "-" drops the last one, and a grid selects
    /// tutorialStep. It creates the tutorial list if the level has none.
    /// </summary>
    static void DrawTutorialHeader(LevelConfig level)
    {
        if (level.tutorial == null)
            level.tutorial = new List<TutorialStep>();
        GUILayout.BeginHorizontal();

        if (GUILayout.Button("+"))
        {
            TutorialStep newStep = new TutorialStep();
            newStep.rows = new List<TutorialRow>();
            // The new step gets one TutorialCell per visible cell of the current window. Steps
            // made before the board is resized keep their old size, which TutorialEditor tolerates
            // by checking the row and cell counts.
            for (int i = 0; i < currentSection.numberOfRows; i++)
            {
                int count = GetNumberOfColumnsForRow(i);
                TutorialRow row = new TutorialRow();
                row.cells = new List<TutorialCell>(count);

                for (int j = 0; j < count; j++)
                    row.cells.Add(new TutorialCell());
                newStep.rows.Add(row);
            }

            level.tutorial.Add(newStep);
        }
        
        if (GUILayout.Button("-"))
        {
            if (level.tutorial.Count > 0)
            {
                level.tutorial.RemoveAt(level.tutorial.Count - 1);
            }
        }

        // Rebuilds the 1-based captions only when the count differs, so the array is not
        // reallocated every frame.
        if (tutorialNames == null || tutorialNames.Length != level.tutorial.Count)
        {
            tutorialNames = new string[level.tutorial.Count];
            for (int i = 0; i < level.tutorial.Count; i++)
            {
                tutorialNames[i] = string.Format("{0}", i + 1);
            }
        }

        tutorialStep = GUILayout.SelectionGrid(tutorialStep, tutorialNames, tutorialNames.Length);

        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();
    }

    

    /// <summary>
    /// Draws the level options form inside a scroll view. It has text and number fields, the
    /// section's column count and quad mode, the win-condition grid, and then the target and
    /// generator lists.
    /// </summary>
    static void EditOptions(LevelConfig level, Action save, Func<GameObject, Texture2D> getTexture2D, GamePrefabs prefabs)
    {
        scrollPosition = GUILayout.BeginScrollView(scrollPosition);
        GUILayout.BeginVertical();

        // Each string is cut to its limit (40, 50 or 200 characters) by Utils.LimitLength after
        // every edit.
        StringField("LevelAuthor", ref level.author, save, (x)=> { return Utils.LimitLength(x, 40); });
        StringField("LevelAuthorEmail", ref level.authorEmail, save, (x) => { return Utils.LimitLength(x, 50); });
        StringField("LevelDescription", ref level.description, save, (x) => { return Utils.LimitLength(x, 200); });

        IntField("EditorMoveLimit", ref level.MoveLimit, save);

        IntField("EditorTimeLimit", ref level.TimeLimit, save);

        EditOptionCustom(level, save);
        // Clamped to 2..5 by LimitNumberOfColors, so typing 9 stores 5.
        IntField("EditorNumberOfColors", ref level.numberOfColours, save, LimitNumberOfColors);

        IntField("EditorTargetScore", ref level.TargetScore, save);
        IntField("EditorTargetScore2", ref level.TargetScore2, save);
        IntField("EditorTargetScore3", ref level.TargetScore3, save);
		GUILayout.BeginHorizontal();
		GUILayout.Label(Localization.Get("EditorWinCondition"));

		int toggleId;
        // If the level's condition has no grid index, for example None, toggleId stays 0 and the
        // first condition is preselected. save then fires only if the grid's value differs from
        // the stored one.
        winToEnum.TryGetValue(level.WinCondition, out toggleId);

        int newToggleId = GUILayout.SelectionGrid(toggleId, winConditionTexts, 3);

        WinCondition newWinCondition;
        enumToWin.TryGetValue(newToggleId, out newWinCondition);

        if (newWinCondition != level.WinCondition)
        {
            level.WinCondition = newWinCondition;
            save();
        }

		GUILayout.EndHorizontal();

        EditOptionsPostCustom(level, save, getTexture2D, prefabs);


        GUILayout.EndVertical();
		GUILayout.EndScrollView();

        
	}


    /// <summary>
    /// Edits a list of ItemCount targets: "+" appends an empty entry, and each entry gets a "-"
    /// button, a count field, an item-kind grid and a colour grid.
    /// </summary>
    static void EditItemCount(string caption, List<ItemCount> items, Action save, Func<GameObject, Texture2D> getTexture2D, GamePrefabs prefabs)
    {
        GUILayout.Label(Localization.Get(caption));
        GUILayout.BeginHorizontal();

        if (GUILayout.Button("+"))
        {
            items.Add(new ItemCount());
            save.Invoke();
        }
        

        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();

        foreach (ItemCount ic in items)
        {

            GUILayout.BeginHorizontal();
            if (GUILayout.Button("-"))
            {
                // Removing inside a foreach would make the enumerator throw on its next step, so
                // the loop breaks at once. EndHorizontal closes the row opened above, so the
                // layout groups stay balanced for this frame.
                items.Remove(ic);
                save.Invoke();
                GUILayout.EndHorizontal();
                break;
            }
            IntField("Count", ref ic.Count, save);


            GUILayout.FlexibleSpace();
            GUILayout.EndHorizontal();

            EditItemKind(getTexture2D, prefabs, ref ic.ItemKind);
            EditItemColor(getTexture2D, prefabs, ic.ItemKind, ref ic.Color);

        }
    }

    /// <summary>
    /// Same pattern as EditItemCount for generator entries, with an extra Interval field next to
    /// Count.
    /// </summary>
    static void EditItemGenerator(string caption, List<ItemGeneratorConfig> items, Action save, Func<GameObject, Texture2D> getTexture2D, GamePrefabs prefabs)
    {
        GUILayout.Label(Localization.Get(caption));
        GUILayout.BeginHorizontal();

        if (GUILayout.Button("+"))
        {
            items.Add(new ItemGeneratorConfig());
            save.Invoke();
        }


        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();

        foreach (ItemGeneratorConfig ic in items)
        {

            GUILayout.BeginHorizontal();
            if (GUILayout.Button("-"))
            {
                items.Remove(ic);
                save.Invoke();
                GUILayout.EndHorizontal();
                break;
            }
            IntField("Count", ref ic.Count, save);

            IntField("Interval", ref ic.Interval, save);

            GUILayout.FlexibleSpace();
            GUILayout.EndHorizontal();

            EditItemKind(getTexture2D, prefabs, ref ic.ItemKind);
            EditItemColor(getTexture2D, prefabs, ic.ItemKind, ref ic.ColorKind);

        }
    }
    /// <summary>
    /// Shows a colour grid for an item kind, with one texture per ColorKind value. The textures are
    /// rendered from that kind's prefab in each colour and cached per kind. The chosen colour is
    /// written back through the ref parameter.
    /// </summary>
    static void EditItemColor(Func<GameObject, Texture2D> getTexture2D, GamePrefabs prefabs, ItemKind kind, ref ColorKind color)
    {
        // Kinds without colour skip the grid and take Random, the only colour that a target of
        // theirs can match.
        if (CandyHelper.HasColor(kind))
        {
			List<Texture> countKinds;
			Dictionary<ColorKind, int> kindToInt;
			Dictionary<int, ColorKind> intToKind;
			Texture[] countKindsArray;
			// A hit in countKindsColor implies the other three per-kind caches exist too, because
			// the else branch fills all four together.
			if (countKindsColor.TryGetValue(kind, out countKinds))
			{
				kindToInt = kindToIntColor[kind];
				intToKind = intToKindColor[kind];
				countKindsArray = countKindsColorArray[kind];
			}
			else
			{
				countKinds = new List<Texture>();
                countKindsColor[kind] = countKinds;

				kindToInt = new Dictionary<ColorKind, int>();
				kindToIntColor[kind] = kindToInt;
				intToKind = new Dictionary<int, ColorKind>();
				intToKindColor[kind] = intToKind;

				int i = 0;

				// Grid indices follow Enum.GetValues order, so index i is the i-th ColorKind
				// value. The grid wraps after 5 entries.
				foreach (ColorKind color1 in Enum.GetValues(typeof(ColorKind)))
				{
					ColorKind k1 = color1;
					ItemKind k2 = kind;
                    countKinds.Add(GetTexture(() => { return prefabs.GetPrefab(k2, k1, false) ; }, string.Format("EditItemColor{0}x{1}", kind, color1), prefabs, getTexture2D));

					kindToInt[color1] = i;
					intToKind[i] = color1;
					i++;
				}

				countKindsArray = countKinds.ToArray();
				countKindsColorArray[kind] = countKindsArray;
			}

			GUILayout.BeginHorizontal();
			int toggleId = 0;
			// A colour missing from the map leaves toggleId at 0, so the first colour shows as
			// selected. It is stored only if the grid's index is then mapped back.
			kindToInt.TryGetValue(color, out toggleId);

			int newToggleId = GUILayout.SelectionGrid(toggleId, countKindsArray, 5);

			intToKind.TryGetValue(newToggleId, out color);

			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
		}
		else
			color = ColorKind.Random;
    }



    /// <summary>
    /// Shows a grid of the item kinds allowed as targets, using one shared cache for every caller,
    /// and writes the chosen ItemKind back through the ref parameter.
    /// </summary>
    static void EditItemKind(Func<GameObject, Texture2D> getTexture2D, GamePrefabs prefabs, ref ItemKind color)
    {
        // The static countKinds, kindToInt and intToKind fields are used here; EditItemColor
        // declares locals with the same names.
        if (countKinds == null)
        {
            countKinds = new List<Texture>();
            kindToInt = new Dictionary<ItemKind, int>();
            intToKind = new Dictionary<int, ItemKind>();

            var values = GetAllowedItemKindsForTarget();
            int i = 0;
            foreach (ItemKind kind1 in values)
            {
                ItemKind k1 = kind1;
                countKinds.Add(GetTexture(() => { return prefabs.GetPrefab(k1, ColorKind.Random, true);  }, string.Format("EditItemKind{0}", kind1), prefabs, getTexture2D));

                kindToInt[kind1] = i;
                intToKind[i] = kind1;
                i++;
            }

            countKindsArray = countKinds.ToArray();
        }
            
        
        GUILayout.BeginHorizontal();
        int toggleId = 0;
        kindToInt.TryGetValue(color, out toggleId);

        int newToggleId = GUILayout.SelectionGrid(toggleId, countKindsArray, 5);

        intToKind.TryGetValue(newToggleId, out color);

        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();
    }

    /// <summary>
    /// Draws a labelled integer box and writes back only when the text changes. It then applies the
    /// optional check and calls save if one is given.
    /// </summary>
    public static void IntField(string caption, ref int value, Action save, Func<int, int> check = null, bool wordWrap = true)
    {
        GUILayout.BeginHorizontal();
        // Outside the Unity editor a leading flexible space pushes the field to the right edge.
        if (!Application.isEditor)
            GUILayout.FlexibleSpace();
        string str = value.ToString();

        GUILayout.Label(Localization.Get(caption));

        string newStr = GUILayout.TextField(str);
        if (str != newStr)
        {
            // Int32.TryParse sets value to 0 when the text does not parse, so clearing the box or
            // typing a letter stores 0 before check runs. With LimitNumberOfColors that 0 becomes
            // 2.
            Int32.TryParse(newStr, out value);

            if (check != null)
                 value = check(value);
            if (save != null)
                save();
        }
        // With wordWrap false a trailing flexible space keeps the field from stretching across the
        // row.
        if (!wordWrap)
            GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();
    }

    /// <summary>
    /// Toggle version of IntField; save fires only on a change of state.
    /// </summary>
    public static void BoolField(string caption, ref bool value, Action save)
    {
        GUILayout.BeginHorizontal();
        if (!Application.isEditor)
            GUILayout.FlexibleSpace();
        
        bool newValue = value;


        newValue = GUILayout.Toggle(newValue, Localization.Get(caption));
        if (newValue != value)
        {
            value = newValue;

            if (save != null)
                save();
        }
        GUILayout.EndHorizontal();
    }

    /// <summary>
    /// Float version of IntField. float.TryParse sets value to 0 on text that does not parse, and
    /// the text round-trips through ToString each frame.
    /// </summary>
    public static void FloatField(string caption, ref float value, Action save, Func<float, float> check = null)
    {
        GUILayout.BeginHorizontal();
        if (!Application.isEditor)
            GUILayout.FlexibleSpace();
        string str = value.ToString();

        GUILayout.Label(Localization.Get(caption));

        string newStr = GUILayout.TextField(str);
        if (str != newStr)
        {
           float.TryParse(newStr, out value);

            if (check != null)
                value = check(value);
            if (save != null)
                save();
        }
        GUILayout.EndHorizontal();
    }

    /// <summary>
    /// Text version of IntField. check, such as the length limit in EditOptions, runs after the new
    /// text is stored.
    /// </summary>
    public static void StringField(string caption, ref string value, Action save, Func<string, string> check = null)
    {
        GUILayout.BeginHorizontal();
        if (!Application.isEditor)
            GUILayout.FlexibleSpace();
        string str = value.ToString();

        GUILayout.Label(Localization.Get(caption));

        string newStr = GUILayout.TextField(str);
        if (str != newStr)
        {
            value = newStr;

            if (check != null)
                value = check(value);
            if (save != null)
                save();
        }
        GUILayout.EndHorizontal();
    }

    /// <summary>
    /// Returns a preview texture cached under key. On a miss it asks getObj for the object, tries
    /// CustomGetTexture2D and then getTexture2D, and caches the result even when it is null. With
    /// no prefabs or no object nothing is cached, so the next call tries again.
    /// </summary>
    static Texture2D GetTexture(Func<GameObject> getObj, string key, GamePrefabs prefabs, Func<GameObject, Texture2D> getTexture2D)
    {
        Texture2D texture = null;

        if (!textures.TryGetValue(key, out texture))
        {
			if (prefabs != null)
			{
				GameObject obj = getObj();
				if (obj != null)
				{
					// CustomGetTexture2D always returns null, so getTexture2D supplies the
					// texture.
					texture = CustomGetTexture2D(obj);

					if (texture == null)
						texture = getTexture2D(obj);
					textures.Add(key, texture);
				}
			}
        }
		else if (!Application.isPlaying && texture == null)
		{
			// A cached null outside play mode empties the whole cache and the palette, so every
			// texture is requested again on later calls.
			ReloadTextures();
		}
        

        return texture;
    }

    /// <summary>
    /// Builds the palette on first use and draws it as a grid on the right edge of the board group.
    /// It then copies the selected brush's kind, colour and candy into the current-brush fields.
    /// </summary>
    static void DrawPalette(LevelConfig level, Func<GameObject, Texture2D> getTexture2D, GamePrefabs prefabs, int cellSize, int paletteWidth, int brushPerRow, Vector2 rectSize)
    {
        if (brushes == null)
        {
            FillBushes(getTexture2D, prefabs);
        }

        if (brushes != null)
        {
            // The height rounds the row count up. For example, 40 brushes at 6 per row gives (40 +
            // 5) / 6 = 7 rows, or 448 pixels at cellSize 64.
            selectedBrush = GUI.SelectionGrid(new Rect(rectSize.x - paletteWidth, 0, paletteWidth, (brushes.Length + brushPerRow - 1) / brushPerRow * cellSize), selectedBrush, brushes, brushPerRow);

            currentBrush = brushKinds[selectedBrush];
            currentBrushColor = brushColors[selectedBrush];
            currentBrushCandy = brushCandies[selectedBrush];
        }

    }

    /// <summary>
    /// Draws four 32-pixel arrow buttons in a cross to the right of the board. Each moves the
    /// section window or pads the stored cells, and then saves.
    /// </summary>
    static void ShiftButtons(Action save, int cellSize)
    {


        // move buttons
        if (GUI.Button(new Rect((MaxNumberOfColumns + 3.5f) * cellSize, cellSize * 1.25f, 32, 32), "→"))
        {
            ShiftRight();
            save();
        }
        if (GUI.Button(new Rect((MaxNumberOfColumns + 2.5f) * cellSize, cellSize * 1.25f, 32, 32), "←"))
        {
            ShiftLeft();
            save();
        }
        if (GUI.Button(new Rect((MaxNumberOfColumns + 3) * cellSize, cellSize * 0.75f, 32, 32), "↑"))
        {
            ShiftUp();
			save();
		}
        if (GUI.Button(new Rect((MaxNumberOfColumns + 3) * cellSize, cellSize * 1.75f, 32, 32), "↓"))
        {
            ShiftDown();
			save();
        }
    }

    /// <summary>
    /// Moves the window one stored column to the left, so the content appears one cell to the
    /// right. At offsetX 0 it inserts a default cell at the front of every stored row instead, so
    /// the same content moves right in storage.
    /// </summary>
    public static void ShiftRight()
    {
        if (currentSection.offsetX > 0)
            currentSection.offsetX--;
        else
        {
            foreach (var row in currentSection.rows)
            {
                row.cells.Insert(0, LevelConfigBoard.GetDefaultCell());
            }
        }
    }

    /// <summary>
    /// Moves the window one stored column to the right. If the window would then reach the end of
    /// row 0, a default cell is appended to every row. For example, with 9 columns, offsetX 0→1 and
    /// 9 cells: 9 + 1 &gt;= 9, so each row grows to 10.
    /// </summary>
    public static void ShiftLeft()
    {
        currentSection.offsetX++;
        if (GetNumberOfColumnsForRow(0) + currentSection.offsetX >= currentSection.rows[0].cells.Count)
        {
            foreach (var row in currentSection.rows)
            {
                row.cells.Add(LevelConfigBoard.GetDefaultCell());
            }
        }
    }

    /// <summary>
    /// Moves the window up one stored row, or at offsetY 0 inserts an empty row at the top. The
    /// loop below then pads every row from the window's top down, so the new row gets cells.
    /// </summary>
    public static void ShiftDown()
    {
        if (currentSection.offsetY > 0)
            currentSection.offsetY--;
        else
        {
            Row row = new Row();
            row.cells = new List<CellConfig>();



            currentSection.rows.Insert(0, row);

        }


        // Pads each row from offsetY on to numberOfColumns + offsetX cells, the least the window
        // needs.
        for (int i = currentSection.offsetY; i < currentSection.rows.Count; i++)
        {
            while(currentSection.rows[i].cells.Count < GetNumberOfColumnsForRow(i) + currentSection.offsetX)
            {
                currentSection.rows[i].cells.Add(LevelConfigBoard.GetDefaultCell());
            }
        }
    }

    /// <summary>
    /// Moves the window down one stored row and adds empty rows at the bottom as needed, then pads
    /// them the same way ShiftDown does.
    /// </summary>
    public static void ShiftUp()
    {
        currentSection.offsetY++;

        // FixedHeight is always true, so rows are added until rows.Count exceeds offsetY +
        // numberOfRows. For example, with 9 rows shown, 9 stored and offsetY 1, two rows are
        // added, making 11.
        while (FixedHeight() && currentSection.offsetY + currentSection.numberOfRows >= currentSection.rows.Count)
        {
            Row row = new Row();
            row.cells = new List<CellConfig>();
            

            currentSection.rows.Add(row);
        }

        for (int i = currentSection.offsetY; i < currentSection.rows.Count; i++)
        {
            while (currentSection.rows[i].cells.Count < GetNumberOfColumnsForRow(i) + currentSection.offsetX)
            {
                currentSection.rows[i].cells.Add(LevelConfigBoard.GetDefaultCell());
            }
        }
    }

    /// <summary>
    /// The row index is a window index and offsetY is added to it. Every stored cell of that row is
    /// changed, including cells outside the window on the left or right. Only empty or Normal cells
    /// change: they become Normal with a random colour.
    /// </summary>
    public static void RandomizeRow(int row, int numberOfColours)
    {
        foreach (CellConfig cell in currentSection.rows[row + currentSection.offsetY].cells)
        {
            if (cell.startItem == ItemKind.None || cell.startItem == ItemKind.Normal)
            {
                cell.startItem = ItemKind.Normal;
                // Random.Range with int arguments excludes the maximum, so the colour value lies
                // in 1..numberOfColours; for example, 1..5 with five colours.
                cell.startColor = (ColorKind)UnityEngine.Random.Range(1, numberOfColours+1);
            }
        }
    }

    /// <summary>
    /// Calls Clear on every stored cell of the window row i. SetDefaultRow below does the same with
    /// SetDefault.
    /// </summary>
    public static void ClearRow(int i)
    {
        foreach (CellConfig cell in currentSection.rows[i + currentSection.offsetY].cells)
        {
            cell.Clear();
        }
    }

    public static void SetDefaultRow(int i)
    {
        foreach (CellConfig cell in currentSection.rows[i + currentSection.offsetY].cells)
        {
            cell.SetDefault();
        }
    }

    /// <summary>
    /// Draws the R (randomize), C (clear) and ? (default) buttons for one row, right of its last
    /// cell, and saves after each use. With 9 columns and cellSize 64 they start at x 608, 640 and
    /// 672, and row y starts at 64y + 16, which centres a 32-pixel button in a 64-pixel cell.
    /// </summary>
    static void RowButtons(LevelConfig level, Action save, int columnCount, int cellSize, int y)
    {
        if (GUI.Button(new Rect((columnCount + 0.5f)* cellSize, cellSize * (y + 0.25f), 32, 32), "R"))
        {
            RandomizeRow(y, level.numberOfColours);
            save();
        }
        if (GUI.Button(new Rect((columnCount + 1) * cellSize, cellSize * (y + 0.25f), 32, 32), "C"))
        {
            ClearRow(y);
			save();
        }
        if (GUI.Button(new Rect((columnCount + 1.5f) * cellSize, cellSize * (y + 0.25f), 32, 32), "?"))
        {
            SetDefaultRow(y);
			save();
        }
    }

	/// <summary>
	/// Draws the visible and can move toggles of the selected tutorial step in the top of one cell,
	/// 20 pixels apart, and saves on each change. Nothing is drawn when the step does not exist,
	/// when the step has fewer rows or cells than this position, or when the cell is unavailable.
	/// </summary>
	static void TutorialEditor(LevelConfig level, Action save, Color originalColor, int y, int x, CellConfig cell, int left, int top, int cellSize)
	{
		
		GUI.backgroundColor = originalColor;
		if (tutorialStep < level.tutorial.Count)
			
		if (level.tutorial[tutorialStep].rows.Count > y && level.tutorial[tutorialStep].rows[y].cells.Count > x)
		{
			Rect rect1;
			TutorialCell tc = level.tutorial[tutorialStep].rows[y].cells[x];

			if (cell.isAvalable)
			{
				rect1 = new Rect(left, top, cellSize, 15f);
				top += 20;
				bool newIsVisible = GUI.Toggle(rect1, tc.isVisible, "visible");
				if (tc.isVisible != newIsVisible)
				{
					tc.isVisible = newIsVisible;
					save();
				}

				rect1 = new Rect(left, top, cellSize, 15f);
				bool newCanMove = GUI.Toggle(rect1, tc.canMove, "can move");
				if (tc.canMove != newCanMove)
				{
					tc.canMove = newCanMove;
					save();
				}
			}
		}
	}

    /// <summary>
    /// Drops the palette and all cached textures, so both are rebuilt from the prefabs the next
    /// time they are drawn.
    /// </summary>
    public static void ReloadTextures()
    {
        brushes = null;
        textures.Clear();
    }

    /// <summary>
    /// Maps a window position to a stored cell. It returns null outside the window, or when the
    /// window position plus the offset falls outside the stored rows and cells. For example, with
    /// offsetX 2 and offsetY 1, window cell (0, 0) is rows[1].cells[2].
    /// </summary>
    public static CellConfig GetCell(int column, int row)
    {
        int fixedColumn = column;
        int fixedY = row;
        if (fixedY < 0 || fixedColumn < 0 || fixedY >= currentSection.numberOfRows || fixedColumn >= currentSection.numberOfColumns)
            return null;
        fixedColumn += currentSection.offsetX;
        fixedY += currentSection.offsetY;

        if (fixedY < 0 || fixedColumn < 0 || fixedY >= currentSection.rows.Count || fixedColumn >= currentSection.rows[fixedY].cells.Count)
            return null;
        return currentSection.rows[fixedY].cells[fixedColumn];
    }

    /// <summary>
    /// Tests whether the closed ranges [a1, a2] and [b1, b2] overlap. For example, [2,3] and [3,5]
    /// give start 3 and end 3, which is true; [2,3] and [4,5] give 4 &gt; 3, which is false.
    /// </summary>
    static bool Crosses(int a1, int a2, int b1, int b2)
    {
        int start = Math.Max(a1, b1);
        int end = Math.Min(a2, b2);
        return start <= end;
    }
    /// <summary>
    /// Prepares the board for an item of this kind anchored at (column, row). It returns false,
    /// changing nothing, when the item's width and height would pass the window's edge. Otherwise
    /// it clears every other cell the item covers and every other item whose footprint overlaps it,
    /// and returns true. ItemKind.None is always accepted.
    /// </summary>
    public static bool CheckItem(int column, int row, ItemKind kind)
    {
        if (kind != ItemKind.None)
        {
            int width,height;
			CandyHelper.GetCandyDimensions(kind, out width, out height);
            // For example, a 2x2 item at column 8 on 9 columns fails, because 8 + 2 > 9.
            if (column + width > currentSection.numberOfColumns || row + height > currentSection.numberOfRows)
                return false;

            for (int dx = 0; dx < width; dx++)
            {
                for (int dy = 0; dy < height; dy++)
                {
                    // The anchor cell is skipped because PainCell writes the new item into it.
                    if (dx != 0 || dy != 0)
                    {
                        CellConfig cell = GetCell(column + dx, row + dy);
                        if (cell != null)
                        {
                            cell.Clear();
                        }
                    }
                }
            }


            // Every other anchored item's own footprint is tested against the new one on both
            // axes. This catches large items whose anchor lies outside the new item's area but
            // which still reach into it.
            for (int yOffsetY = 0; yOffsetY < currentSection.numberOfRows; yOffsetY++)
            {
                for (int xOffsetX = 0; xOffsetX < GetNumberOfColumnsForRow(yOffsetY); xOffsetX++)
                {
                    if (xOffsetX != column || yOffsetY != row)
                    {
                        CellConfig cell = GetCell(xOffsetX, yOffsetY);
                        if (cell != null && cell.startItem != ItemKind.None)
                        {
                            int width1, height1;
							CandyHelper.GetCandyDimensions(cell.startItem, out width1, out height1);
                                    if (Crosses(column, column + width - 1, xOffsetX, xOffsetX + width1 - 1) && Crosses(row, row + height - 1, yOffsetY, yOffsetY + height1 - 1))
                                {
                                        cell.Clear();
                                    }
                        }

                    }
                }
            }

        }
        return true;
    }
    /// <summary>
    /// The section being edited. It requires level to be set and currentSectionIndex to be in
    /// range. The setter replaces the list entry, as Paste does.
    /// </summary>
    static Section currentSection
    {
        get
        {
            return level.sections[currentSectionIndex];
        }
        set
        {
            level.sections[currentSectionIndex] = value;
        }
    }

    /// <summary>
    /// Rebuilds the palette and its parallel lists. The order is: coloured candies, then
    /// single-colour items, then cell brushes, gates, collector and jellies. selectedBrush indexes
    /// into this order, so a reload keeps the index but it may then point to another brush.
    /// </summary>
    static void FillBushes(Func<GameObject, Texture2D> getTexture2D, GamePrefabs prefabs)
    {
        List<GUIContent> list = new List<GUIContent>();
        
        brushKinds = new List<BrushKind>();
        brushColors = new List<ColorKind>();
        brushCandies = new List<ItemKind>();


        var kinds = new List<ItemKind>() { ItemKind.Normal, ItemKind.Balloon, ItemKind.Obstacle, ItemKind.StaticObstacle, ItemKind.LaserLeft, ItemKind.LaserRight, ItemKind.LaserUp, ItemKind.LaserDown, ItemKind.Quad, ItemKind.Harvest, ItemKind.Lock };
        foreach (ItemKind kind in kinds)
        {
            foreach (ColorKind color in Enum.GetValues(typeof(ColorKind)))
            {
                // Each candy kind gets one brush per ColorKind value. removeNull drops colours
                // that have no editor texture.
                AddBrush(list, GetEditorTexture(prefabs, getTexture2D, kind, color), BrushKind.Candy, kind, color, true);
            }
        }

        kinds = new List<ItemKind>() { ItemKind.Creme, ItemKind.CremeDouble, ItemKind.Gold1Creme, ItemKind.Gold2Creme, ItemKind.Gold3Creme, ItemKind.Gold1CremeDouble, ItemKind.Gold2CremeDouble, ItemKind.Gold3CremeDouble, ItemKind.Toy, ItemKind.Animal, ItemKind.Key };
        foreach (ItemKind kind in kinds)
        {

            // These kinds get one brush each, drawn from their Random prefab, with the default
            // colour value.
            AddBrush(list, getTexture2D, prefabs, prefabs.GetPrefab(kind, ColorKind.Random, false), BrushKind.Candy, kind);
        }
        AddBrush(list, getTexture2D, prefabs, prefabs.cage, BrushKind.Cage);
        AddBrush(list, getTexture2D, prefabs, prefabs.notPassable, BrushKind.Available);
        AddBrush(list, getTexture2D, prefabs, prefabs.passable, BrushKind.Passable);
        // Empty and Default have no prefab, so they show their localized names.
        AddBrush(list, getTexture2D, prefabs, null, BrushKind.Empty);
        AddBrush(list, getTexture2D, prefabs, null, BrushKind.Default);

        AddBrush(list, prefabs.inputGateEditor, BrushKind.InputGate);
        AddBrush(list, prefabs.outputGateEditor, BrushKind.OutputGate);
        AddBrush(list, getTexture2D, prefabs, prefabs.collector, BrushKind.Collector);

        var kinds2 = new List<CellKind>() { CellKind.Normal, CellKind.Jelly, CellKind.JellyDouble, CellKind.JellyToy, CellKind.JellyToy2, CellKind.Gold1Jelly, CellKind.Gold2Jelly, CellKind.Gold3Jelly, CellKind.Gold1JellyDouble, CellKind.Gold2JellyDouble, CellKind.Gold3JellyDouble };
        foreach (CellKind kind in kinds2)
        {
            // The CellKind is stored cast to ItemKind in the candy slot; PainCell casts it back
            // for the Jelly brush.
            AddBrush(list, getTexture2D, prefabs, prefabs.GetPrefab(kind, false), BrushKind.Jelly, (ItemKind)kind);
        }


        brushes = list.ToArray();


    }

    /// <summary>
    /// Applies a brush to one cell. Event.current.button tells a left click (0) from any other. A
    /// right click often applies a softer variant: a Normal candy, a plain Jelly cell, or removal
    /// of a gate.
    /// </summary>
    static void PainCell(int x, int y, CellConfig cell, BrushKind brush, ItemKind candy, ColorKind color)
    {
        bool isLeft = Event.current.button == 0;
        // Available toggles whether the cell is available and always clears passable. Passable
        // first makes an unavailable passable cell; after that, each click toggles availability.
        if (brush == BrushKind.Available)
        {
            cell.isAvalable = !cell.isAvalable;
			cell.isPassable = false;
		}

        else if (brush == BrushKind.Passable)
        {
            if (!cell.isPassable)
            {
                cell.isPassable = true;
                cell.isAvalable = false;
            }
            else
            {
                cell.isAvalable = !cell.isAvalable;
            }
        }

        else
        {
            // Every other brush makes the cell available before it applies its own change.
            cell.isAvalable = true;

            switch (brush)
            {
                case BrushKind.Collector:

                    cell.collector = !cell.collector;
                    
                    break;

                case BrushKind.Jelly:
                    if (isLeft)
                    {
                        cell.cellKind = (CellKind)candy;
                    }
                    else
                    {
                        cell.cellKind = CellKind.Jelly;
                    }
                    break;
                
                case BrushKind.None:
                    cell.Clear();
                    break;
                
                case BrushKind.Empty:
                    cell.startItem = ItemKind.None;
                    break;
                case BrushKind.Cage:
                    cell.cage = !cell.cage;
                    break;
                
                case BrushKind.Candy:
                    if (isLeft)
                    {
                        cell.startItem = candy;
                        cell.startColor = color;
                        // IsCellOverCandy or an item in ClearJellyForCandy resets the cell kind to
                        // Normal, so such candies never sit on jelly.
                        if (cell.IsCellOverCandy() || ClearJellyForCandy(candy))


                            cell.cellKind = CellKind.Normal;

                    }
                    else
                    {
                        cell.startItem = ItemKind.Normal;
                    }
                    break;

                case BrushKind.Default:
                    cell.SetDefault();
                    break;

                case BrushKind.InputGate:
                case BrushKind.OutputGate:

                    // The side is taken from the first border that matches, in the order top,
                    // right, bottom, left, so corners go to the earlier side. For example, on 9x9,
                    // (8,0) is Up with coord 8, (8,5) is Right with coord 5, and an inner cell
                    // gives coord -1 and is ignored.
                    GateSide newSide = GateSide.Up;
                    int newCoord = -1;

                    if (y == 0)
                    {
                        newSide = GateSide.Up;
                        newCoord = x;
                    }
                    else if (x == currentSection.numberOfColumns - 1)
                    {
                        newSide = GateSide.Right;
                        newCoord = y;
                    }
                    else if (y == currentSection.numberOfRows - 1)
                    {
                        newSide = GateSide.Down;
                        newCoord = x;
                    }
                    else if (x == 0)
                    {
                        newSide = GateSide.Left;
                        newCoord = y;
                    }
                    if (newCoord >= 0)
                    {
                        bool isGateFounded = false;
                        // A section keeps one gate per side. A gate already on that side, input or
                        // output, has its coord moved; a right click then removes it.
                        for (int i = 0; i < currentSection.gate.Count; i++)
                        {
                            Gate g = currentSection.gate[i];
                            if (g.side == newSide)
                            {
                                g.coord = newCoord;
                                isGateFounded = true;
                                if (!isLeft)
                                    currentSection.gate.RemoveAt(i);
                                break;

                            }
                        }

                        if (!isGateFounded)
                        {
                            // An output gate links to the next section index and an input gate to
                            // the previous one, for example 2 and 0 from section 1.
                            currentSection.gate.Add(new Gate { side = newSide, coord = newCoord, section = brush == BrushKind.OutputGate ? currentSectionIndex + 1 : currentSectionIndex - 1  });
                        }
                    }
                    break;

                default:
                    Debug.LogError("Unknown currentBrush " + brush);
                    break;
            }
                              
            
        }
    }

    /// <summary>
    /// Options for the current section: the column count is clamped to 1..9, and quad mode is a
    /// toggle.
    /// </summary>
    static void EditOptionCustom(LevelConfig level, Action save)
    {
        IntField("EditorNumberOfColumns", ref currentSection.numberOfColumns , save, (x)=> { return Mathf.Clamp(x, 1, 9); });
        BoolField("EditorQuadMode", ref currentSection.quadMode, save);
    }

    /// <summary>
    /// Draws the target-candy list and the item-generator list below the win condition.
    /// </summary>
    static void EditOptionsPostCustom(LevelConfig level, Action save, Func<GameObject, Texture2D> getTexture2D, GamePrefabs prefabs)
    {
        EditItemCount("TargetCandies", level.TargetCandies, save, getTexture2D, prefabs);
        EditItemGenerator("ItemGenerator", level.ItemGenerator, save, getTexture2D, prefabs);
    }

    /// <summary>
    /// Item kinds offered in the target and generator grids, in grid order; None comes first, at
    /// index 0.
    /// </summary>
    static List<ItemKind> GetAllowedItemKindsForTarget()
    {
        List<ItemKind> result = new List<ItemKind>();
        result.Add(ItemKind.None);
        result.Add(ItemKind.Normal);
        result.Add(ItemKind.Harvest);
        result.Add(ItemKind.Bomb);
        result.Add(ItemKind.Toy);
        result.Add(ItemKind.Animal);
        return result;
    }

    /// <summary>
    /// Creates a scene GameObject with a LevelConfig and one rows x columns section, 9x9 by
    /// default. To edit it, it must be passed to OnLevelChanged, which sets the static level.
    /// </summary>
    public static LevelConfig CreateNewLevel(int rows = 9, int columns = 9)
    {
        GameObject go = new GameObject("Level");
        LevelConfig level = go.AddComponent<LevelConfig>();
         
        // default level

        var s = CreateNewSection(rows, columns);

        level.sections = new List<Section>();
        
        level.sections.Add(s);

        return level;
    }

    /// <summary>
    /// Builds a section whose stored size equals its window. Every cell is available, with a Normal
    /// item on a Jelly cell.
    /// </summary>
    static Section CreateNewSection(int rows = 9, int columns = 9)
    {
        var s = new Section();
        s.numberOfColumns = columns;
        s.numberOfRows = rows;
        s.rows = new List<Row>();
        for (int i = 0; i < rows; i++)
        {

            Row row = new Row();
            row.cells = new List<CellConfig>();

            for (int j = 0; j < columns; j++)
            {
                CellConfig cell = new CellConfig();
                cell.isAvalable = true;
                cell.startItem = ItemKind.Normal;
                cell.cellKind = CellKind.Jelly;
                row.cells.Add(cell);
            }

            s.rows.Add(row);
        }
        return s;
    }
    /// <summary>
    /// Set by EditCells as drawn: the cell size and the board's top, for the host's cell clicks.
    /// </summary>
    internal static int cellSize, boardTop;

    /// <summary>
    /// Draws the board for every mode except Options. It places a group below the header, draws the
    /// palette or shift buttons, and then draws one button per visible cell, acting according to
    /// the mode. Rects inside the group are relative to it, so cell (x, y) is at (x * cellSize, y *
    /// cellSize).
    /// </summary>
    static void EditCells(LevelConfig level, Vector2 rectSize, Func<GameObject, Texture2D> getTexture2D, GamePrefabs prefabs, Action save, int headerSize)
    {
        // 64 pixels at scale 1, so the 32-pixel row and shift buttons sit half a cell apart.
        cellSize = (int)(64 * cellScale);
        boardTop = headerSize;
        GUI.BeginGroup(new Rect(0, headerSize, rectSize.x, rectSize.y - headerSize));
        if (currentMode == LevelEditorMode.Palette)
            DrawPalette(level, getTexture2D, prefabs, cellSize, brushPerRow * cellSize, brushPerRow, rectSize);
        if (currentMode == LevelEditorMode.Shift)
            ShiftButtons(save, cellSize);

        // w and h are the window size, which the gate lookup uses to place each gate on its border
        // cell.
        int w = currentSection.numberOfColumns, h = currentSection.numberOfRows;
        Color originalColor = GUI.backgroundColor;
        for (int y = 0; y < h; y++)
        {
            for (int x = 0; x < GetNumberOfColumnsForRow(y); x++)
            {
                CellConfig cell = GetCell(x, y);
                if (cell == null)
                    continue;
                Rect rect = new Rect(x * cellSize, y * cellSize, cellSize, cellSize);
                // Colour rules in priority order: unavailable cells are gray if passable and black
                // otherwise, then cage is red, collector yellow, non-Normal cell kind blue, and
                // otherwise the skin's colour.
                GUI.backgroundColor = !cell.isAvalable ? (cell.isPassable ? Color.gray : Color.black) : cell.cage ? Color.red : cell.collector ? Color.yellow : cell.cellKind != CellKind.Normal ? Color.blue : originalColor;
                // Without a picture (a random colour, no item) the cell shows its item's name.
                Texture2D texture = GetEditorTexture(prefabs, getTexture2D, cell.startItem, cell.startColor);
                GUIContent content = texture == null ? new GUIContent(Localization.Get(cell.startItem.ToString())) : new GUIContent(texture);
                switch (currentMode)
                {
                    case LevelEditorMode.Palette:
                        // Only a candy can cover other cells; the Jelly brush carries a CellKind.
                        // A right click puts a normal candy back, so only a left click clears the
                        // cells that the brush's item covers.
                        if (GUI.Button(rect, content) && (currentBrush != BrushKind.Candy || CheckItem(x, y, Event.current.button == 0 ? currentBrushCandy : ItemKind.Normal)))
                        {
                            PainCell(x, y, cell, currentBrush, currentBrushCandy, currentBrushColor);
                            save();
                        }
                        break;
                    case LevelEditorMode.Lives:
                        // A left click adds a life, other buttons take one away, down to 0.
                        if (GUI.Button(rect, cell.lives.ToString()))
                        {
                            cell.lives = Event.current.button == 0 ? cell.lives + 1 : Mathf.Max(0, cell.lives - 1);
                            save();
                        }
                        break;
                    case LevelEditorMode.Gates:
                        // A gate shows on the border cell it leaves from; a corner cell shows the first of its gates.
                        Gate gate = currentSection.gate.Find(g => { int gx, gy; g.GetShiftedCoords(w, h, out gx, out gy); return Mathf.Clamp(gx, 0, w - 1) == x && Mathf.Clamp(gy, 0, h - 1) == y; });
                        GUI.Button(rect, gate == null ? content : new GUIContent(gate.section > currentSectionIndex ? prefabs.outputGateEditor : prefabs.inputGateEditor));
                        break;
                    case LevelEditorMode.Tutorial:
                        // The toggles come first, so a click on them is theirs, not the cell's.
                        TutorialEditor(level, save, originalColor, y, x, cell, x * cellSize, y * cellSize, cellSize);
                        GUI.Button(rect, content);
                        break;
                    default:
                        GUI.Button(rect, content);
                        break;
                }
                // Restored after each cell, so the next cell's rule and the row buttons start from
                // the original colour.
                GUI.backgroundColor = originalColor;
            }
            // The row buttons go right after each row's cells, so they share its y position.
            if (currentMode == LevelEditorMode.Palette)
                RowButtons(level, save, GetNumberOfColumnsForRow(y), cellSize, y);
        }
        GUI.EndGroup();
    }
    /// <summary>
    /// Modes offered in the mode grid, in grid order. A mode outside this list has no grid index.
    /// </summary>
    static List<LevelEditorMode> GetAllowedEditorModes()
    {
        List<LevelEditorMode> result = new List<LevelEditorMode>();
        result.Add(LevelEditorMode.Palette);
        result.Add(LevelEditorMode.Shift);
        result.Add(LevelEditorMode.Gates);
        result.Add(LevelEditorMode.Lives);
        result.Add(LevelEditorMode.Options);
        return result;
    }

    /// <summary>
    /// Row- and Row+ drop or append a stored row at the bottom and change the window height.
    /// Column- and Column+ change the window width. Each saves afterwards.
    /// </summary>
    static void DrawMainButtons(LevelConfig level, Action save)
    {
        if (GUILayout.Button("Row-"))
        {
            RemoveRow();
            save();
        }
        if (GUILayout.Button("Row+"))
        {
            AddRow();
            save();
        }  
        if (GUILayout.Button("Column-"))
        {
            RemoveColumn();
            save();
        }
        if (GUILayout.Button("Column+"))
        {
            AddColumn();
            save();
        }   
    }

    /// <summary>
    /// For example, 1 becomes 2 and 7 becomes 5. The per-section limit below also allows 0.
    /// </summary>
    private static int LimitNumberOfColors(int x)
    {
        return Mathf.Clamp(x, 2, 5);
    }
    private static int LimitNumberOfColorsForSection(int x)
    {
        return Mathf.Clamp(x, 0, 5);
    }
    /// <summary>
    /// Prefers a texture the prefabs provide for the editor. Otherwise it renders the prefab of
    /// that kind and colour through GetTexture under the key "kind x color". A null result makes
    /// the board and palette fall back to text.
    /// </summary>
    static Texture2D GetEditorTexture(GamePrefabs prefabs, Func<GameObject, Texture2D> getTexture2D, ItemKind kind, ColorKind color)
    {
        Texture2D texture = prefabs.GetEditorTexture(kind, color, false);
        if (texture != null)
            return texture;
        GameObject original = prefabs.GetPrefab(kind, color, false);



        Texture2D result = GetTexture(() => { return original; }, string.Format("{0}x{1}", kind, color), prefabs, getTexture2D);
        
        return result;

    }

    /// <summary>
    /// Every row has the same width; the row argument does not change the result.
    /// </summary>
    public static int GetNumberOfColumnsForRow(int row)
    {
        return currentSection.numberOfColumns;
    }

    /// <summary>
    /// Makes level1 the edited level and selects its first section.
    /// </summary>
    public static void OnLevelChanged(LevelConfig level1)
    {
        level = level1;
        // clear last
        currentSectionIndex = 0;
    }
    /// <summary>
    /// Always true, so ShiftUp always adds rows until the window fits.
    /// </summary>
    public static bool FixedHeight()
    {
        return true;
    }

    /// <summary>
    /// Appends a row as long as the window and its offsetX, and grows the visible height by one.
    /// </summary>
    public static void AddRow()
    {
        Row row = new Row(currentSection.rows.Count, currentSection.numberOfColumns + currentSection.offsetX);
        currentSection.rows.Add(row);
        currentSection.numberOfRows++;
    }

    /// <summary>
    /// Drops the last stored row and shrinks the window height by one, but only when both are above
    /// zero.
    /// </summary>
    public static void RemoveRow()
    {
        if (currentSection.rows.Count > 0)
        {
            if (currentSection.numberOfRows > 0)
            {
                currentSection.rows.RemoveAt(currentSection.rows.Count - 1);
                currentSection.numberOfRows--;
            }
        }
    }

    /// <summary>
    /// Shrinks only the window. Stored cells stay, so a later Column+ shows them again. For
    /// example, 9 columns → 8 → 9 leaves each row with 9 cells, because AddColumn only appends to
    /// rows shorter than the window.
    /// </summary>
    public static void RemoveColumn()
    {
        if (currentSection.numberOfColumns > 0)
        {
            currentSection.numberOfColumns--;
        }
    }

    /// <summary>
    /// Widens the window by one and appends at most one default cell to each stored row that is now
    /// shorter than numberOfColumns + offsetX.
    /// </summary>
    public static void AddColumn()
    {
        currentSection.numberOfColumns++;

        foreach (Row row in currentSection.rows)
        {
            if (row.cells.Count < currentSection.numberOfColumns + currentSection.offsetX)
            {
                row.cells.Add(LevelConfigBoard.GetDefaultCell());
            }
        }
    }

    /// <summary>
    /// Window width, which ShiftButtons uses to place the arrows to the right of the board.
    /// </summary>
    public static int MaxNumberOfColumns
    {
        get
        {
            return currentSection.numberOfColumns;
        }
    }


    /// <summary>
    /// Section state: the captions of the section grid, the selected index used by currentSection,
    /// and the text that Copy serialized for Paste.
    /// </summary>
    static string[] sectionNames;
    static int currentSectionIndex;
    static string buffer;

    internal static LevelConfig level;
	
    /// <summary>
    /// Draws the section bar: Copy, Paste, remove last, add, and a 0-based section grid. Below it
    /// come the section's colour count and quad mode. It returns the fixed height, 60, that
    /// DrawEditor adds to the header.
    /// </summary>
    static int DrawCustomHeader(Action save)
    {
        GUILayout.BeginHorizontal();
        if (GUILayout.Button("Copy"))
        {
            // Copy stores the current section as serialized text. Paste appears only after a Copy,
            // and each Paste replaces the selected section with the result of Section.Deserialize
            // on that text.
            buffer = currentSection.Serialize();
        };


        if (buffer != null)
        {
            if (GUILayout.Button("Paste"))
            {
                currentSection = Section.Deserialize(buffer);
            };
        }
        // At least one section is kept. If the selected one was the last, the index moves back to
        // the new last section.
        if (GUILayout.Button("-"))
        {
            if (level.sections.Count > 1)
            {
                level.sections.RemoveAt(level.sections.Count - 1);
                if (currentSectionIndex >= level.sections.Count)
                    currentSectionIndex = level.sections.Count - 1;
            }
        }

        if (GUILayout.Button("+"))
        {
            // New sections are always 9x9, whatever the size of the others.
            level.sections.Add ( CreateNewSection(9, 9) );
        }

        // Rebuilt only when the count changes. Captions start at 0, unlike the 1-based tutorial
        // steps.
        if (sectionNames == null || sectionNames.Length != level.sections.Count)
        {
            sectionNames = new string[level.sections.Count];
            for (int i = 0; i < level.sections.Count; i++ )
            {
                sectionNames[i] = string.Format("{0}", i);
            }
        }

        currentSectionIndex = GUILayout.SelectionGrid(currentSectionIndex, sectionNames, sectionNames.Length);

        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();

        // The section's colour count is clamped to 0..5, with no trailing space in the row.
        IntField("EditorNumberOfColors", ref currentSection.numberOfColors, save, LimitNumberOfColorsForSection, false);

        BoolField("QuadMode", ref currentSection.quadMode, save);
        
        return 60;
    }

    /// <summary>
    /// Items that reset a cell to CellKind.Normal when painted with a left click in PainCell.
    /// </summary>
    static bool ClearJellyForCandy(ItemKind kind)
    {
        return kind == ItemKind.Animal ||
            kind == ItemKind.Creme ||
            kind == ItemKind.CremeDouble ||
            kind == ItemKind.Gold1Creme ||
            kind == ItemKind.Gold2Creme ||
            kind == ItemKind.Gold3Creme ||
            kind == ItemKind.Gold1CremeDouble ||
            kind == ItemKind.Gold2CremeDouble ||
            kind == ItemKind.Gold3CremeDouble ||
            kind == ItemKind.Key ||
            kind == ItemKind.Toy;
    }
    /// <summary>
    /// Copies the selected section index into the GameLogic's initialSectionIndex.
    /// </summary>
    private static void OnPlayCustom(GameLogic gl)
    {
        gl.initialSectionIndex = currentSectionIndex;
    }
    /// <summary>
    /// Always null, so GetTexture always falls back to the host's getTexture2D.
    /// </summary>
    static Texture2D CustomGetTexture2D(GameObject gameObject)
    {
        return null;
    }
}
