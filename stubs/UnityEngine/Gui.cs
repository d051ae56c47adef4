// Stand-in for the Unity engine (UnityEngine): immediate-mode GUI that records the controls drawn in a pass and answers the host's queued input in the next one.
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace UnityEngine
{
	public class GUIContent
	{
		public string text { get; }
		public Texture image { get; }

		public GUIContent(string text)
		{
			this.text = text ?? "";
		}

		public GUIContent(Texture image)
		{
			text = "";
			this.image = image;
		}
	}

	public class GUISkin : Object
	{
	}

	public sealed class Event
	{
		static readonly Event currentEvent = new Event();

		public static Event current
		{
			get { return currentEvent; }
		}

		/// <summary>The mouse button of the click the control being answered received (0 left, 1 right).</summary>
		public int button { get; set; }
	}

	/// <summary>A control drawn in a GUI pass, for the host to print and address.</summary>
	public class GuiControl
	{
		/// <summary>Button, Label, TextField, Toggle or SelectionGrid.</summary>
		public string Kind;
		public string Label;
		public int Order;
		/// <summary>The absolute rect (group offsets added) of a GUI control; null for GUILayout ones.</summary>
		public Rect? Rect;
		/// <summary>Text of a TextField, "true"/"false" of a Toggle, selected index of a grid; null otherwise.</summary>
		public string Value;
		/// <summary>The item labels of a grid.</summary>
		public string[] Items;

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append('#').Append(Order).Append(' ').Append(Kind).Append(" \"").Append(Label).Append('"');
			if (Rect.HasValue)
			{
				Rect r = Rect.Value;
				sb.AppendFormat(CultureInfo.InvariantCulture, " @({0:0.##}, {1:0.##}, {2:0.##}x{3:0.##})", r.x, r.y, r.width, r.height);
			}
			if (Value != null)
				sb.Append(" = ").Append(Kind == "TextField" ? "\"" + Value + "\"" : Value);
			if (Items != null)
				sb.Append(" [").Append(string.Join(", ", Items)).Append(']');
			return sb.ToString();
		}
	}

	public static class GUI
	{
		public static Matrix4x4 matrix { get; set; }
		public static GUISkin skin { get; set; } = new GUISkin();
		public static Color backgroundColor { get; set; } = Color.white;

		public static bool Button(Rect position, string text) { return Engine.GuiButton(position, text); }
		public static bool Button(Rect position, GUIContent content) { return Engine.GuiButton(position, Engine.ContentLabel(content)); }
		public static bool Toggle(Rect position, bool value, string text) { return Engine.GuiToggle(position, value, text); }

		public static int SelectionGrid(Rect position, int selected, GUIContent[] contents, int xCount)
		{
			string[] items = new string[contents.Length];
			for (int i = 0; i < items.Length; i++)
				items[i] = Engine.ContentLabel(contents[i]);
			return Engine.GuiGrid(position, selected, items, xCount);
		}

		/// <summary>Controls drawn until EndGroup are offset by the group's position; nested groups add up.</summary>
		public static void BeginGroup(Rect position) { Engine.BeginGroup(position); }
		public static void EndGroup() { Engine.EndGroup(); }
	}

	/// <summary>Layout groups place nothing: GUILayout controls are recorded in drawing order, without a rect.</summary>
	public static class GUILayout
	{
		public static void BeginVertical() { }
		public static void EndVertical() { }
		public static void BeginHorizontal() { }
		public static void EndHorizontal() { }
		public static void FlexibleSpace() { }
		public static Vector2 BeginScrollView(Vector2 scrollPosition) { return scrollPosition; }
		public static void EndScrollView() { }

		public static void Label(string text) { Engine.GuiLabel(text); }
		public static bool Button(string text) { return Engine.GuiButton(null, text); }
		public static string TextField(string text) { return Engine.GuiTextField(text); }
		public static bool Toggle(bool value, string text) { return Engine.GuiToggle(null, value, text); }
		public static int SelectionGrid(int selected, string[] texts, int xCount) { return Engine.GuiGrid(null, selected, (string[])texts.Clone(), xCount); }

		public static int SelectionGrid(int selected, Texture[] images, int xCount)
		{
			string[] items = new string[images.Length];
			for (int i = 0; i < items.Length; i++)
				items[i] = Engine.TextureLabel(images[i]);
			return Engine.GuiGrid(null, selected, items, xCount);
		}
	}

	public static partial class Engine
	{
		enum GuiInputKind { Click, ClickAt, Text, Select }

		class GuiInput
		{
			public GuiInputKind kind;
			public string target;
			public Vector2 point;
			public int button;
			public string text;
			public int index;

			public override string ToString()
			{
				switch (kind)
				{
					case GuiInputKind.ClickAt: return string.Format(CultureInfo.InvariantCulture, "click at ({0}, {1})", point.x, point.y);
					case GuiInputKind.Text: return "text \"" + text + "\" into \"" + target + "\"";
					case GuiInputKind.Select: return "select " + index + " in \"" + target + "\"";
					default: return "click \"" + target + "\"";
				}
			}
		}

		static List<GuiControl> guiControls;
		static readonly List<GuiInput> queuedInput = new List<GuiInput>();
		static readonly List<GuiInput> passInput = new List<GuiInput>();
		static readonly Stack<Vector2> groups = new Stack<Vector2>();
		static Vector2 groupOffset;

		/// <summary>Starts recording; the input queued so far is answered in this pass.</summary>
		public static void BeginGuiPass()
		{
			guiControls = new List<GuiControl>();
			passInput.Clear();
			passInput.AddRange(queuedInput);
			queuedInput.Clear();
			groups.Clear();
			groupOffset = Vector2.zero;
			Event.current.button = 0;
		}

		/// <summary>The controls drawn since BeginGuiPass, in order. Input that matched no control is dropped with a warning.</summary>
		public static List<GuiControl> EndGuiPass()
		{
			foreach (GuiInput input in passInput)
				Debug.LogWarning("GUI input matched no control: " + input);
			return guiControls;
		}

		/// <summary>Clicks the first Button or Toggle with that label (or "#N", its order), or the grid item with that label.</summary>
		public static void QueueClick(string labelOrIndex)
		{
			queuedInput.Add(new GuiInput { kind = GuiInputKind.Click, target = labelOrIndex });
		}

		/// <summary>Clicks the first GUI Button, Toggle or grid cell whose absolute rect holds the point.</summary>
		public static void QueueClickAt(float x, float y, int button)
		{
			queuedInput.Add(new GuiInput { kind = GuiInputKind.ClickAt, point = new Vector2(x, y), button = button });
		}

		public static void QueueText(string labelOrIndex, string text)
		{
			queuedInput.Add(new GuiInput { kind = GuiInputKind.Text, target = labelOrIndex, text = text });
		}

		public static void QueueSelect(string labelOrIndex, int index)
		{
			queuedInput.Add(new GuiInput { kind = GuiInputKind.Select, target = labelOrIndex, index = index });
		}

		static void ResetGui()
		{
			queuedInput.Clear();
			GUI.backgroundColor = Color.white;
		}

		internal static string TextureLabel(Texture image)
		{
			if ((object)image == null)
				return "";
			return string.IsNullOrEmpty(image.name) ? "image" : image.name;
		}

		internal static string ContentLabel(GUIContent content)
		{
			if (content == null)
				return "";
			if (!string.IsNullOrEmpty(content.text))
				return content.text;
			return TextureLabel(content.image);
		}

		internal static void BeginGroup(Rect position)
		{
			groups.Push(groupOffset);
			groupOffset = new Vector2(groupOffset.x + position.x, groupOffset.y + position.y);
		}

		internal static void EndGroup()
		{
			groupOffset = groups.Pop();
		}

		static GuiControl AddControl(string kind, string label, Rect? position)
		{
			Event.current.button = 0;
			GuiControl c = new GuiControl();
			c.Kind = kind;
			c.Label = label ?? "";
			c.Order = guiControls.Count;
			if (position.HasValue)
			{
				Rect r = position.Value;
				c.Rect = new Rect(r.x + groupOffset.x, r.y + groupOffset.y, r.width, r.height);
			}
			// A field or grid with no text of its own takes the caption drawn just before it.
			if (c.Label.Length == 0 && (kind == "TextField" || kind == "SelectionGrid") && guiControls.Count > 0)
			{
				GuiControl previous = guiControls[guiControls.Count - 1];
				if (previous.Kind == "Label")
					c.Label = previous.Label;
			}
			guiControls.Add(c);
			return c;
		}

		static bool Addresses(GuiInput input, GuiControl c)
		{
			return input.target == "#" + c.Order || (c.Label.Length > 0 && input.target == c.Label);
		}

		static GuiInput TakeInput(GuiControl c, GuiInputKind kind)
		{
			foreach (GuiInput input in passInput)
			{
				if (input.kind == kind && (kind == GuiInputKind.ClickAt ? c.Rect.HasValue && c.Rect.Value.Contains(input.point) : Addresses(input, c)))
				{
					passInput.Remove(input);
					return input;
				}
			}
			return null;
		}

		static GuiInput TakeClick(GuiControl c)
		{
			GuiInput input = TakeInput(c, GuiInputKind.Click) ?? TakeInput(c, GuiInputKind.ClickAt);
			if (input != null)
				Event.current.button = input.button;
			return input;
		}

		internal static void GuiLabel(string text)
		{
			AddControl("Label", text, null);
		}

		internal static bool GuiButton(Rect? position, string text)
		{
			return TakeClick(AddControl("Button", text, position)) != null;
		}

		internal static bool GuiToggle(Rect? position, bool value, string text)
		{
			GuiControl c = AddControl("Toggle", text, position);
			if (TakeClick(c) != null)
				value = !value;
			c.Value = value ? "true" : "false";
			return value;
		}

		internal static string GuiTextField(string text)
		{
			GuiControl c = AddControl("TextField", null, null);
			GuiInput input = TakeInput(c, GuiInputKind.Text);
			if (input != null)
				text = input.text;
			c.Value = text ?? "";
			return text;
		}

		internal static int GuiGrid(Rect? position, int selected, string[] items, int xCount)
		{
			GuiControl c = AddControl("SelectionGrid", null, position);
			c.Items = items;
			GuiInput input = TakeInput(c, GuiInputKind.Select);
			if (input != null && input.index >= 0 && input.index < items.Length)
				selected = input.index;
			else
			{
				if (input != null)
					Debug.LogWarning("GUI grid \"" + c.Label + "\" has no item " + input.index);
				int picked = PickGridItem(c, items, xCount);
				if (picked >= 0)
					selected = picked;
			}
			c.Value = selected.ToString(CultureInfo.InvariantCulture);
			return selected;
		}

		/// <summary>A click on one of the grid's item labels, or at a point inside one of its cells.</summary>
		static int PickGridItem(GuiControl c, string[] items, int xCount)
		{
			foreach (GuiInput input in passInput)
			{
				int index = -1;
				if (input.kind == GuiInputKind.Click)
					index = System.Array.IndexOf(items, input.target);
				else if (input.kind == GuiInputKind.ClickAt && c.Rect.HasValue && c.Rect.Value.Contains(input.point) && items.Length > 0)
				{
					Rect r = c.Rect.Value;
					int columns = Mathf.Max(1, xCount);
					int rows = (items.Length + columns - 1) / columns;
					int column = Mathf.Min(columns - 1, (int)((input.point.x - r.x) / (r.width / columns)));
					int row = Mathf.Min(rows - 1, (int)((input.point.y - r.y) / (r.height / rows)));
					index = row * columns + column;
					if (index >= items.Length)
						index = -1;
				}
				if (index >= 0)
				{
					passInput.Remove(input);
					Event.current.button = input.button;
					return index;
				}
			}
			return -1;
		}
	}
}
