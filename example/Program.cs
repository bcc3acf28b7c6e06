// The host: loads a scene and feeds it commands from standard input, one a line, as Unity's player
// loop, input devices and event system would deliver a user's clicks, typing, keys and mouse.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
	/// <summary>
	/// Time step, in seconds, that each simulated frame advances after a click or press, and the
	/// default step for the frames command.
	/// </summary>
	const float Frame = 0.02f;
	/// <summary>
	/// Lookups reach private and static members as well as public ones, and FlattenHierarchy also
	/// finds static members declared on base classes.
	/// </summary>
	const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;
	/// <summary>
	/// FindType searches these in order, so a game script type wins over an engine type of the same
	/// short name.
	/// </summary>
	static readonly Assembly[] assemblies = { typeof(Scenes).Assembly, typeof(GameObject).Assembly };

	static int Main(string[] args)
	{
		// Both the default for new threads and the current thread use the invariant culture, so
		// "0.5" parses with a dot whatever the machine's locale.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		if (args.Length < 1) { Console.Error.WriteLine("usage: example <Scene>"); return 2; }
		Scenes.RegisterAll();
		Engine.LoadScene(args[0]);
		// A negative build index for the active scene is treated as a failed load, and the process
		// exits with 1.
		if (SceneManagerActive() < 0) return 1;
		// One frame runs at the Frame step before the first command is read.
		Engine.Frame(Frame);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			// Blank lines and lines starting with # are skipped as comments.
			if (line.Length == 0 || line.StartsWith("#")) continue;
			try
			{
				// Empty entries are dropped, so several spaces between words still give one word
				// each; Run returns false only for quit, which ends the loop.
				if (!Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries))) break;
			}
			catch (Exception e)
			{
				while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
				Console.WriteLine("Error: " + e.GetType().Name + ": " + e.Message);
			}
		}
		return 0;
	}

	static int SceneManagerActive() { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex; }

	static bool Run(string[] w)
	{
		switch (w[0])
		{
			case "set":
				// The remaining words are joined back, so a value may hold spaces: "set Foo.bar a
				// b" passes "a b".
				Set(w[1], string.Join(" ", w.Skip(2)));
				break;
			case "click":
				Click(w[1], w.Skip(2).ToArray());
				Engine.Frame(Frame);
				break;
			case "press":
				// The optional third word picks among active objects of that name in
				// Engine.Objects order: "press OK 1" presses the second one.
				int k = w.Length > 2 ? int.Parse(w[2]) : 0;
				var go = Engine.Objects.Where(o => o.name == w[1] && o.activeInHierarchy).ElementAtOrDefault(k);
				if (go == null || go.GetComponent<Button>() == null) throw new ArgumentException("no active button named " + w[1]);
				// A greyed-out (not interactable) button takes no click, as with a pointer.
				if (go.GetComponent<Button>().interactable) go.GetComponent<Button>().onClick.Invoke();
				Engine.Frame(Frame);
				break;
			case "key":
				// Key names parse case-insensitively; the key is held down unless the third word
				// is exactly "up".
				Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true), !(w.Length > 2 && w[2] == "up"));
				break;
			case "mouse":
				Input.mousePosition = new Vector3(float.Parse(w[1]), float.Parse(w[2]), 0);
				// A fourth word sets mouse button 0: "down" presses it and any other word releases
				// it.
				if (w.Length > 3) Input.SetMouseButton(0, w[3] == "down");
				break;
			case "wheel":
				Input.SetWheel(float.Parse(w[1]));
				break;
			case "frames":
				float dt = w.Length > 2 ? float.Parse(w[2]) : Frame;
				// "frames 10" runs ten frames of 0.02 s and "frames 5 0.1" runs five of 0.1 s; a
				// count of zero or less runs none.
				for (int i = int.Parse(w[1]); i > 0; i--) Engine.Frame(dt);
				break;
			case "touch":
				// Only the first letter is upper-cased, so "stay" becomes "Stay"; without a fourth
				// word the phase is "Enter".
				string phase = w.Length > 3 ? char.ToUpper(w[3][0]) + w[3].Substring(1) : "Enter";
				Engine.Touch(Named(w[1]), Named(w[2]), phase);
				break;
			case "send":
				Engine.Broadcast(w[1], w.Length > 2 ? (object)Parse(w[2]) : null);
				break;
			case "show":
				Console.WriteLine(w[1] + " = " + Format(Get(w[1])));
				break;
			case "quit":
				Application.Quit();
				return false;
			default:
				throw new ArgumentException("unknown command " + w[0]);
		}
		return true;
	}

	static GameObject Named(string name)
	{
		// Only active objects match, and the first in Engine.Objects order wins.
		return Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy) ?? throw new ArgumentException("no active object named " + name);
	}

	/// <summary>
	/// Order matters: "true" becomes a bool, "1" an int rather than a float, "1.5" a float, and
	/// anything else stays a string.
	/// </summary>
	static object Parse(string s)
	{
		if (bool.TryParse(s, out var b)) return b;
		if (int.TryParse(s, out var i)) return i;
		if (float.TryParse(s, out var f)) return f;
		return s;
	}

	static Type FindType(string name)
	{
		// Every type of both assemblies is scanned on each call, matching either the short or the
		// full name.
		return assemblies.SelectMany(a => a.GetTypes()).FirstOrDefault(t => t.Name == name || t.FullName == name);
	}

	/// <summary>The object a path names up to its last part, and that last part.</summary>
	static (object target, Type type, string member) Resolve(string path)
	{
		var parts = path.Split('.');
		// "PlayerPrefs.key" names a pref, with no target object.
		if (parts[0] == "PlayerPrefs") return (null, typeof(PlayerPrefs), parts[1]);
		Type t = FindType(parts[0]) ?? throw new ArgumentException("unknown type " + parts[0]);
		object target = null;
		// For a component type the target is that component on the first active object holding
		// one; for any other type the target stays null, so only static members resolve.
		if (typeof(Component).IsAssignableFrom(t))
		{
			target = Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent(t)).FirstOrDefault(c => c != null)
				?? throw new ArgumentException("no active " + parts[0]);
		}
		// Each middle part is read from the current value, and the next type is that value's
		// runtime type: "Game.Player.name" reads Game's Player and returns (that GameObject,
		// GameObject, "name"). A null link throws with the path up to it.
		for (int i = 1; i < parts.Length - 1; i++)
		{
			target = Member(target, t, parts[i]);
			t = target?.GetType() ?? throw new NullReferenceException(string.Join(".", parts.Take(i + 1)) + " is null");
		}
		return (target, t, parts[parts.Length - 1]);
	}

	/// <summary>A field, a property or, on an object, a component by type name, with an optional [i] index.</summary>
	static object Member(object target, Type t, string part)
	{
		int bracket = part.IndexOf('[');
		string name = bracket < 0 ? part : part.Substring(0, bracket);
		object v;
		var f = t.GetField(name, All);
		Type component = target is GameObject || target is Component ? FindType(name) : null;
		// A field wins, then a property; a component is looked up only when neither exists, so
		// "Player.PlayerController" gets the component from a GameObject.
		if (f == null && t.GetProperty(name, All) == null && component != null) v = target is GameObject g ? g.GetComponent(component) : ((Component)target).GetComponent(component);
		else if (f != null) v = f.GetValue(target);
		else
		{
			var p = t.GetProperty(name, All) ?? throw new ArgumentException("no member " + name + " on " + t.Name);
			v = p.GetValue(target);
		}
		// "createdTriggers[0]" reads the member createdTriggers, casts it to IList and takes
		// element 0.
		if (bracket >= 0) v = ((IList)v)[int.Parse(part.Substring(bracket + 1).TrimEnd(']'))];
		return v;
	}

	static object Get(string path)
	{
		var (target, t, member) = Resolve(path);
		if (t == typeof(PlayerPrefs))
		{
			// A missing key gives null; otherwise the string is tried first, then the int, using
			// int.MinValue as the not-an-int mark, and finally the float.
			if (!PlayerPrefs.HasKey(member)) return null;
			string s = PlayerPrefs.GetString(member, null);
			if (s != null) return s;
			int n = PlayerPrefs.GetInt(member, int.MinValue);
			return n != int.MinValue ? n : (object)PlayerPrefs.GetFloat(member);
		}
		// A path without a dot shows the resolved object itself: "show Game" prints the Game
		// component found by Resolve.
		if (path.IndexOf('.') < 0) return target;
		return Member(target, t, member);
	}

	static void Set(string path, string value)
	{
		var (target, t, member) = Resolve(path);
		if (t == typeof(PlayerPrefs))
		{
			// The value's type decides the pref type: "3" is stored as an int, "0.5" as a float,
			// and "abc" as a string.
			if (int.TryParse(value, out var i)) PlayerPrefs.SetInt(member, i);
			else if (float.TryParse(value, out var f)) PlayerPrefs.SetFloat(member, f);
			else PlayerPrefs.SetString(member, value);
			return;
		}
		// As in Member, a field is preferred over a property of the same name; the text is
		// converted to the member's declared type.
		var field = t.GetField(member, All);
		if (field != null) { field.SetValue(target, Convert(value, field.FieldType)); return; }
		var prop = t.GetProperty(member, All) ?? throw new ArgumentException("no member " + member + " on " + t.Name);
		prop.SetValue(target, Convert(value, prop.PropertyType));
	}

	static void Click(string path, string[] args)
	{
		var (target, t, member) = Resolve(path);
		// A candidate has at least as many parameters as given arguments, and no more required
		// parameters than that, so trailing optional parameters take their defaults.
		foreach (var m in t.GetMethods(All).Where(x => x.Name == member && x.GetParameters().Count(p => !p.IsOptional) <= args.Length && x.GetParameters().Length >= args.Length))
		{
			object[] values;
			try { values = m.GetParameters().Select((p, i) => i < args.Length ? Convert(args[i], p.ParameterType) : p.DefaultValue).ToArray(); }
			catch (FormatException) { continue; }
			var result = m.Invoke(target, values);
			if (m.ReturnType != typeof(void)) Console.WriteLine(member + " -> " + Format(result));
			return;
		}
		throw new ArgumentException("no method " + member + " taking " + string.Join(" ", args) + " on " + t.Name);
	}

	static object Convert(string s, Type type)
	{
		// "null" gives null only for reference types; for value types it goes on to be parsed.
		if (s == "null" && !type.IsValueType) return null;
		if (type == typeof(string)) return s;
		if (type.IsEnum) return Enum.Parse(type, s, true);
		// Objects and components are looked up by active object name; a missing component yields
		// null rather than an error.
		if (type == typeof(GameObject)) return Named(s);
		if (typeof(Component).IsAssignableFrom(type)) return Named(s).GetComponent(type);
		if (type == typeof(LayerMask)) return (LayerMask)int.Parse(s);
		// Any non-primitive type with a string constructor is built from the text before falling
		// back to ChangeType.
		if (!type.IsPrimitive && type.GetConstructor(new[] { typeof(string) }) != null) return Activator.CreateInstance(type, s);
		return System.Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
	}

	static string Format(object v)
	{
		// A destroyed Unity object compares false, so it prints as "null" just like a real null.
		if (v == null || (v is UnityEngine.Object o && !o)) return "null";
		if (v is GameObject g) return g.name + (g.activeInHierarchy ? " (active)" : " (inactive)");
		if (v is UnityEngine.Object u) return u.name + " (" + u.GetType().Name + ")";
		// Strings are handled before IEnumerable so that they print quoted rather than as a list
		// of characters.
		if (v is string s) return "\"" + s + "\"";
		// Elements are formatted recursively, so a list of GameObjects prints each name with its
		// activity.
		if (v is IEnumerable e) return "[" + string.Join(", ", e.Cast<object>().Select(Format)) + "]";
		return System.Convert.ToString(v, CultureInfo.InvariantCulture);
	}
}
