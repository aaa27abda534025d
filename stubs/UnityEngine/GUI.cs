// Stand-in for Unity's immediate-mode GUI (UnityEngine): OnGUI runs once a frame with that frame's mouse
// event, controls react to a mouse-up inside their rect, and every draw call is recorded (kind, screen
// rect, text or image, toggle value) in GUI.Drawn for the host to print. Nothing is rendered.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine {
	public class GUI {
		public static Matrix4x4 matrix = Matrix4x4.identity;
		/// <summary>
		/// Record never reads color or depth, so here neither value changes the output; in Unity,
		/// color tints every control drawn after it and depth orders overlapping OnGUI scripts.
		/// </summary>
		public static Color color = Color.white;
		public static int depth;
		static GUISkin currentSkin;
		static readonly GUISkin defaultSkin = new GUISkin();
		public static GUISkin skin { get { return currentSkin ?? defaultSkin; } set { currentSkin = value; } }

		/// <summary>What the last frame's OnGUI calls drew, one line a control, in draw order.</summary>
		public static readonly List<string> Drawn = new List<string>();
		static readonly Stack<Vector2> offsets = new Stack<Vector2>();
		static Vector2 offset;
		internal static int controlIds;

		internal static void BeginFrame() {
			Drawn.Clear();
			// Each frame gets exactly one event here, picked from Input with a press winning over
			// a release; Unity instead calls OnGUI several times a frame, sending a layout event
			// before each other event.
			Event.current = new Event { type = Input.down ? EventType.mouseDown : Input.up ? EventType.mouseUp : EventType.repaint };
		}
		/// <summary>Each script's OnGUI starts from the defaults.</summary>
		internal static void BeginCall() {
			matrix = Matrix4x4.identity;
			color = Color.white;
			depth = 0;
			currentSkin = null;
			offsets.Clear();
			offset = Vector2.zero;
			controlIds = 0;
			GUILayout.Clear();
		}

		/// <summary>The mouse in the current group's GUI coordinates (origin top left).</summary>
		internal static Vector2 Mouse() {
			Vector3 m = Input.mousePosition;
			Vector3 p = matrix.inverse.MultiplyPoint3x4(new Vector3(m.x, Screen.height - m.y, 0f));
			return new Vector2(p.x - offset.x, p.y - offset.y);
		}

		static void Record(string kind, Rect r, string text, string value) {
			Vector3 a = matrix.MultiplyPoint3x4(new Vector3(r.x + offset.x, r.y + offset.y, 0f));
			Vector3 b = matrix.MultiplyPoint3x4(new Vector3(r.xMax + offset.x, r.yMax + offset.y, 0f));
			Drawn.Add(string.Format(CultureInfo.InvariantCulture, "{0} {1:0} {2:0} {3:0} {4:0} \"{5}\"{6}", kind, a.x, a.y, b.x - a.x, b.y - a.y, text, value));
		}
		static string Text(GUIContent content, GUIStyle style) {
			if (content != null && !string.IsNullOrEmpty(content.text)) return content.text.Replace("\n", "|");
			if (content != null && content.image != null) return content.image.name;
			return style != null && style.normal.background != null ? style.normal.background.name : "";
		}
		/// <summary>
		/// Any mouse-up inside the rect counts as a click here, even when the press began somewhere
		/// else; Unity's buttons and toggles fire only when the press also started on that same
		/// control.
		/// </summary>
		static bool Clicked(Rect r) { return Event.current.type == EventType.mouseUp && r.Contains(Mouse()); }

		public static void Label(Rect position, string text, GUIStyle style) { Record("Label", position, Text(new GUIContent(text), style), ""); }
		public static void Label(Rect position, Texture image) { Record("Label", position, image ? image.name : "", ""); }
		public static void Label(Rect position, GUIContent content, GUIStyle style) { Record("Label", position, Text(content, style), ""); }
		public static void Box(Rect position, string text, GUIStyle style) { Record("Box", position, Text(new GUIContent(text), style), ""); }
		public static void Box(Rect position, GUIContent content, GUIStyle style) { Record("Box", position, Text(content, style), ""); }
		public static void DrawTexture(Rect position, Texture image) { Record("Image", position, image ? image.name : "", ""); }
		public static bool Button(Rect position, GUIContent content, GUIStyle style) {
			Record("Button", position, Text(content, style), "");
			return Clicked(position);
		}
		public static bool Toggle(Rect position, bool value, GUIContent content, GUIStyle style) {
			Record("Toggle", position, Text(content, style), value ? " on" : " off");
			return Clicked(position) ? !value : value;
		}
		/// <summary>Cells fill rows of xCount; a click inside a cell selects it.</summary>
		public static int SelectionGrid(Rect position, int selected, GUIContent[] contents, int xCount, GUIStyle style) {
			int rows = (contents.Length + xCount - 1) / xCount;
			float w = position.width / xCount, h = position.height / rows;
			for (int i = 0; i < contents.Length; i++) {
				Rect cell = new Rect(position.x + i % xCount * w, position.y + i / xCount * h, w, h);
				Record("Button", cell, Text(contents[i], style), i == selected ? " on" : " off");
				if (Clicked(cell)) selected = i;
			}
			return selected;
		}
		public static void BeginGroup(Rect position) {
			offsets.Push(offset);
			offset += new Vector2(position.x, position.y);
		}
		public static void EndGroup() { offset = offsets.Pop(); }
		/// <summary>Shifts the contents by the scroll position; nothing is clipped.</summary>
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) {
			offsets.Push(offset);
			offset += new Vector2(position.x, position.y) - scrollPosition;
			return scrollPosition;
		}
		public static void EndScrollView() { offset = offsets.Pop(); }
	}

	public sealed class GUILayoutOption {
		internal float width = -1f, height = -1f;
	}

	/// <summary>A simple cursor layout: vertical and horizontal groups place their elements one after another.</summary>
	public class GUILayout {
		class Group {
			public bool horizontal;
			public float x, y, width, height;
		}
		static readonly Stack<Group> groups = new Stack<Group>();
		internal static Rect last;

		internal static void Clear() { groups.Clear(); }
		static Rect Place(float width, float height) {
			Group g = groups.Peek();
			Rect r = g.horizontal ? new Rect(g.x + g.width, g.y, width, height) : new Rect(g.x, g.y + g.height, width, height);
			if (g.horizontal) {
				g.width += width;
				g.height = Mathf.Max(g.height, height);
			}
			else {
				g.height += height;
				g.width = Mathf.Max(g.width, width);
			}
			return r;
		}
		static void Begin(bool horizontal) {
			Rect r = groups.Count == 0 ? new Rect(0, 0, 0, 0) : Place(0, 0);
			groups.Push(new Group { horizontal = horizontal, x = r.x, y = r.y });
		}
		static void End() {
			Group g = groups.Pop();
			if (groups.Count > 0) Place(g.width, g.height);
		}

		public static GUILayoutOption Width(float width) { return new GUILayoutOption { width = width }; }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption { height = height }; }
		public static void BeginArea(Rect screenRect) {
			GUI.BeginGroup(screenRect);
			Begin(false);
		}
		public static void EndArea() {
			groups.Pop();
			GUI.EndGroup();
		}
		public static void BeginVertical() { Begin(false); }
		public static void EndVertical() { End(); }
		public static void BeginHorizontal() { Begin(true); }
		public static void EndHorizontal() { End(); }
		public static void Space(float pixels) {
			bool horizontal = groups.Peek().horizontal;
			Place(horizontal ? pixels : 0, horizontal ? 0 : pixels);
		}
		/// <summary>Sized by the Width and Height options, else 100 by 20.</summary>
		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) {
			float w = 100f, h = 20f;
			foreach (GUILayoutOption o in options) {
				if (o.width >= 0) w = o.width;
				if (o.height >= 0) h = o.height;
			}
			last = Place(w, h);
			return GUI.Button(last, new GUIContent(text), style);
		}
	}

	public class GUILayoutUtility {
		public static Rect GetLastRect() { return GUILayout.last; }
	}

	public enum FocusType { Native, Keyboard, Passive }

	public class GUIUtility {
		public static int hotControl;
		public static int GetControlID(int hint, FocusType focus) { return ++GUI.controlIds; }
	}

	public enum EventType { mouseDown = 0, mouseUp = 1, repaint = 7 }

	public class Event {
		public static Event current { get; internal set; }
		public EventType type;
		public Vector2 mousePosition { get { return GUI.Mouse(); } }
		public EventType GetTypeForControl(int controlID) { return type; }
	}

	public class GUIStyleState {
		public Texture2D background;
		public Color textColor = Color.black;
	}

	public class GUIStyle {
		public GUIStyleState normal = new GUIStyleState();
		public int fontSize;
		public Vector2 contentOffset;
		public static GUIStyle none { get { return new GUIStyle(); } }
		/// <summary>One line of text: the font size (12 when unset) plus 8 of padding.</summary>
		public float CalcHeight(GUIContent content, float width) { return (fontSize > 0 ? fontSize : 12) + 8f; }
		/// <summary>Unity looks a named style up in the skin; nothing is drawn here, so any style serves.</summary>
		public static implicit operator GUIStyle(string str) { return new GUIStyle(); }
	}

	public class GUIContent {
		public string text = "";
		public Texture image;
		public GUIContent() {}
		public GUIContent(string text) { this.text = text; }
		public static GUIContent none { get { return new GUIContent(); } }
	}

	public class GUISkin : Object {
		public GUIStyle box = new GUIStyle(), button = new GUIStyle(), toggle = new GUIStyle(), label = new GUIStyle();
	}
}
