// The start program: registers the scene builders, the prefab builders and the layer names, loads
// Home and runs the console, one command a line (see README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Program
{
	public static void Main(string[] args)
	{
		// Start must come first: it registers every scene builder before Home is loaded, and it
		// runs frames until Home has run, so the first command already finds a scene.
		Start();
		Run(Console.In);
		// The end of the input ends the program only once a save still writing has finished.
		if (PlaceManager.save != null) PlaceManager.save.Join();
	}

	public static void Start()
	{
		Engine.RegisterScene("Home", HomeScene.Build);
		Engine.RegisterScene("ChoseLevel", ChoseLevelScene.Build);
		Engine.RegisterScene("Loading", LoadingScene.Build);
		Engine.RegisterScene("GamePlay", GamePlayScene.Build);
		Engine.RegisterScene("TrainPlay", TrainPlayScene.Build);
		Prefabs.Register();
		// Project layers are numbered from 8 upward, in the field order of Layers. A name that is
		// already registered, such as a built-in one, keeps its number and uses no slot: if the
		// first field is new, the second is already known and the third is new, they get 8, the
		// old number and 9.
		int layer = 8;
		foreach (FieldInfo f in typeof(Layers).GetFields())
			if (LayerMask.NameToLayer((string)f.GetValue(null)) < 0) LayerMask.Register((string)f.GetValue(null), layer++);
		// Water's solid bottom, which water traps are put on, does not stop the swimmer (nor the
		// water button he carries).
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer(Layers.Water), 0);
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer(Layers.Water), LayerMask.NameToLayer(Layers.Button));
		// Frames run while Engine.sceneFrames is zero, so no command is read before that count has
		// moved for the newly loaded scene.
		Engine.LoadScene("Home");
		while (Engine.sceneFrames == 0) Engine.Frame();
	}

	public static void Run(TextReader input)
	{
		string line;
		// Lines are trimmed. The word quit, or the end of input, stops the loop, and blank lines
		// are skipped.
		while ((line = input.ReadLine()) != null && line.Trim() != "quit")
			if (line.Trim().Length > 0)
			{
				Command(line.Trim());
				while (Engine.sceneFrames == 0) Engine.Frame();
			}
	}

	public static void Command(string line)
	{
		// Dropping empty entries keeps repeated spaces from making empty arguments. An empty line
		// leaves the array empty, and a[0] then throws, which is reported as a bad command.
		string[] a = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		TextWriter o = Engine.output;
		try
		{
			switch (a[0])
			{
				case "screen": Screen(o); return;
				case "objects": Objects(o, a.Length > 1 ? a[1] : ""); return;
				case "wait": Engine.Run(Number(a[1])); return;
				// Enum.Parse fails on a key name that KeyCode does not define, and that also ends
				// as a bad command.
				case "key": Engine.Key((KeyCode)Enum.Parse(typeof(KeyCode), a[1])); Engine.Frame(); return;
				case "tap":
					// The press and the release go to separate frames at the same point, so a
					// script that checks input once a frame sees both.
					Vector2 p = new Vector2(Number(a[1]), Number(a[2]));
					Engine.Mouse(p, true, true, false);
					Engine.Frame();
					Engine.Mouse(p, false, false, true);
					Engine.Frame();
					return;
				// Words after the method name are joined back with single spaces into one string
				// argument. For example, "click Shop SetName big tree" calls SetName("big tree"),
				// and with no extra words a parameterless method is called.
				case "click": Click(Object(a[1]), a[2], a.Length > 3 ? string.Join(" ", a, 3, a.Length - 3) : null); Engine.Frame(); return;
				// The object name comes first, then the screen x and y of the pointer event.
				case "press": case "drag": case "release": Pointer(a[0], Object(a[1]), new Vector2(Number(a[2]), Number(a[3]))); Engine.Frame(); return;
			}
			o.WriteLine("unknown command: " + line);
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException || e is MissingMemberException)
		{
			// Only these exception types become a bad command; any other exception leaves Command
			// and Run.
			o.WriteLine("bad command: " + line + " (" + e.Message + ")");
		}
	}

	/// <summary>
	/// The invariant culture makes "2.5" parse with a point whatever the machine's locale is.
	/// </summary>
	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static string Path(Transform t) { return t.parent == null ? t.gameObject.name : Path(t.parent) + "/" + t.gameObject.name; }

	// An active object named so, or whose path ends so.
	static GameObject Object(string name)
	{
		// The first match in ActiveObjects order wins. The leading "/" keeps "Btn" from matching
		// "BagBtn", while "Hud/BagBtn" still matches "Canvas/Hud/BagBtn".
		foreach (GameObject go in Engine.ActiveObjects())
			if (go.name == name || Path(go.transform).EndsWith("/" + name)) return go;
		throw new ArgumentException("no active object " + name);
	}

	// What a person would read: each visible text, and each visible image's sprite.
	static void Screen(TextWriter o)
	{
		o.WriteLine("scene " + Engine.sceneName);
		foreach (GameObject go in Engine.ActiveObjects())
			foreach (Graphic g in go.GetComponents<Graphic>())
			{
				// Disabled or fully transparent graphics are skipped, and a text's line breaks
				// print as " / " so each item stays on one line.
				if (!g.enabled || g.color.a <= 0) continue;
				if (g is Text t && t.text.Length > 0) o.WriteLine(Path(go.transform) + ": " + t.text.Replace("\n", " / "));
				if (g is Image i && i.sprite != null) o.WriteLine(Path(go.transform) + " [" + i.sprite.name + "]");
			}
	}

	static void Objects(TextWriter o, string filter)
	{
		Camera cam = Camera.main;
		foreach (GameObject go in Engine.ActiveObjects())
		{
			string path = Path(go.transform);
			// An empty filter is contained in every path, so plain "objects" lists all active
			// objects.
			if (!path.Contains(filter)) continue;
			// UI objects and scenes without a main camera print only the world position, as do
			// positions off screen, where WorldToScreenPoint gives null.
			Vector2? s = cam == null || go.transform is RectTransform ? null : cam.WorldToScreenPoint(go.transform.position);
			o.WriteLine(path + " " + go.transform.position + (s == null ? "" : " screen " + s.Value));
		}
	}

	// What a button wired in the scene does: calls that public method on the object's component.
	static void Click(GameObject go, string method, string arg)
	{
		// The first public instance method with that name and the right parameter count is used,
		// searching the components in order. An exception thrown inside it is printed and counts
		// as handled, but a failed argument conversion ends as a bad command.
		foreach (Component c in go.GetComponents<Component>())
			foreach (MethodInfo m in c.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (m.Name != method || ps.Length != (arg == null ? 0 : 1)) continue;
				object[] args = arg == null ? null : new[] { Convert(arg, ps[0].ParameterType) };
				try { m.Invoke(c, args); }
				catch (TargetInvocationException e) { Console.Error.WriteLine("error in " + method + ": " + e.InnerException); }
				return;
			}
		throw new MissingMemberException(go.name + " has no public method " + method);
	}

	static object Convert(string s, Type t)
	{
		// Enum names, or their numbers, are parsed by Enum.Parse. Other types go through
		// ChangeType, so "3" gives an int, "2.5" a float and "True" a bool.
		if (t.IsEnum) return Enum.Parse(t, s);
		return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
	}

	static void Pointer(string kind, GameObject go, Vector2 point)
	{
		PointerEventData e = new PointerEventData { position = point };
		// Every component implementing the handler gets the same event, which has only its
		// position set. An exception in one handler is printed and the others still run.
		foreach (Component c in go.GetComponents<Component>())
			try
			{
				if (kind == "press" && c is IPointerDownHandler d) d.OnPointerDown(e);
				if (kind == "drag" && c is IDragHandler g) g.OnDrag(e);
				if (kind == "release" && c is IPointerUpHandler u) u.OnPointerUp(e);
			}
			catch (Exception x) { Console.Error.WriteLine("error in " + kind + ": " + x); }
	}
}
