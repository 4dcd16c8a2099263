// The host: plays the engine's part for the game's scripts, running the commands (see demo.txt) in
// the file named by the first argument, else on standard input. Quotes keep spaces in a token, and
// a wholly quoted name or value loses them; in a path only the first segment may be quoted, as in
// "facebookInviteButton 0".userId. '#' outside quotes starts a comment.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using static System.Reflection.BindingFlags;
using UObject = UnityEngine.Object;

/// <summary>
/// Errors in a command; Execute prints just the message, without a type name.
/// </summary>
class Bad : Exception
{
	public Bad(string message) : base(message) { }
}

public static class Program
{
	const BindingFlags Flags = Public | NonPublic | Instance | Static | FlattenHierarchy;
	/// <summary>
	/// Game types come first, so FindType prefers a game class over an engine one of the same short
	/// name.
	/// </summary>
	static readonly Type[] types = typeof(MainManager).Assembly.GetTypes().Concat(typeof(GameObject).Assembly.GetTypes()).ToArray();

	static void Main(string[] args)
	{
		// Made before any command runs; FacebookService posts to it through Global.serverUrl.
		using var server = new InviteServer();
		Global.serverUrl = server.Url;
		TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		for (string line; (line = input.ReadLine()) != null;) Execute(line);
		// Writes PlayerPrefs once more at the end, even if no script saved.
		PlayerPrefs.Save();
	}

	/// <summary>Runs one command; a bad one prints why.</summary>
	public static void Execute(string line)
	{
		List<string> t = Split(line);
		if (t.Count == 0) return;
		try
		{
			Run(t);
		}
		catch (Exception e)
		{
			// Methods and setters called by reflection throw TargetInvocationException; unwrapping
			// shows the game's own error.
			Exception x = e is TargetInvocationException ? e.InnerException : e;
			Console.WriteLine("error: " + (x is Bad ? "" : x.GetType().Name + ": ") + x.Message);
		}
	}

	// Tokens, each a run of quoted parts and other characters, up to a comment.
	static List<string> Split(string line) =>
		Regex.Matches(line, @"#.*|(""[^""]*""?|[^\s""#])+").Select(m => m.Value).TakeWhile(v => v[0] != '#').ToList();

	/// <summary>
	/// Only a matching outer pair is removed: "a b" gives a b, while "a"b stays as it is.
	/// </summary>
	static string Unquote(string s) => s.Length >= 2 && s[0] == '"' && s[^1] == '"' ? s[1..^1] : s;

	static void Run(List<string> t)
	{
		// Minimum tokens, the command included; an unknown command passes here and fails in
		// default.
		if (t.Count < t[0] switch { "new" or "call" or "click" or "print" => 2, "add" or "set" => 3, _ => 1 }) throw new Bad("missing argument for " + t[0]);
		switch (t[0])
		{
			case "new":
				Type type = FindType(t[1]);
				if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract) throw new Bad("unknown component type " + t[1]);
				string name = t.Count > 2 ? Unquote(t[2]) : type.Name;
				// Reuses the first object of that name, else makes one; the name defaults to the
				// type's.
				Make(type, Find(name, false) ?? new GameObject(name), new List<Component>());
				break;
			case "add":
				var (owner, ownerType, field) = Locate(t[1]);
				var f = Data(ownerType, field) as FieldInfo;
				Type item = f?.FieldType.GetGenericArguments().FirstOrDefault();
				if (!(owner is Component c) || f == null || !typeof(IList).IsAssignableFrom(f.FieldType) || !(item == typeof(GameObject) || typeof(Component).IsAssignableFrom(item)))
					throw new Bad(t[1] + " is not a list of objects or components");
				var list = (IList)f.GetValue(c);
				for (int i = 0, n = (int)Value(t[2], typeof(int)); i < n; i++)
				{
					// Children are named after the field and the list count: adding 2 to an empty
					// facebookInviteButton list makes "facebookInviteButton 0" and
					// "facebookInviteButton 1".
					GameObject child = Child(field + " " + list.Count, c.transform);
					// Built with the owner on the stack, so the item's component fields can reuse
					// the owner instead of making new ones.
					list.Add(item == typeof(GameObject) ? child : Make(item, child, new List<Component> { c }));
				}
				break;
			case "set":
				var (o, ot, member) = Locate(t[1]);
				// A struct holder here is a boxed copy; setting its member would change nothing
				// the game sees.
				if (o is ValueType) throw new Bad(t[1] + " is in a copy of a struct");
				MemberInfo m = Data(ot, member);
				if (m is FieldInfo fi) fi.SetValue(o, Value(t[2], fi.FieldType));
				else ((PropertyInfo)m).SetValue(o, Value(t[2], ((PropertyInfo)m).PropertyType));
				break;
			case "call":
				Call(t[1], t.Skip(2).ToList());
				break;
			case "click":
				Find(Unquote(t[1]), true).SendMessage("OnClick");
				break;
			case "frame":
				// Defaults to one frame of 1/60 s; frame 120 runs two game seconds.
				int frames = t.Count > 1 ? (int)Value(t[1], typeof(int)) : 1;
				float seconds = t.Count > 2 ? (float)Value(t[2], typeof(float)) : 1 / 60f;
				for (int i = 0; i < frames; i++) Engine.Frame(seconds);
				break;
			case "print":
				var (po, pt, pm) = Locate(t[1]);
				Console.WriteLine(Show(Get(po, pt, pm)));
				break;
			case "tree":
				foreach (GameObject g in t.Count > 1 ? new[] { Find(Unquote(t[1]), true) } : Engine.roots.ToArray()) Tree(g, 0);
				break;
			default:
				throw new Bad("unknown command " + t[0]);
		}
	}

	static Type FindType(string name) => types.FirstOrDefault(x => x.Name == name || x.FullName == name);

	/// <summary>
	/// Depth-first from the roots, first name match; must makes a miss an error instead of null.
	/// </summary>
	static GameObject Find(string name, bool must) =>
		Engine.All().FirstOrDefault(g => g.name == name) ?? (must ? throw new Bad("no object " + name) : null);

	static GameObject Child(string name, Transform parent)
	{
		var g = new GameObject(name);
		g.transform.parent = parent;
		return g;
	}

	// Adds the component with the object switched off, fills its fields, then switches the object
	// back, so Awake and OnEnable see the fields set, as in a scene load.
	static Component Make(Type type, GameObject go, List<Component> above)
	{
		bool active = go.activeSelf;
		go.SetActive(false);
		Component c = go.AddComponent(type);
		above.Add(c);
		foreach (FieldInfo f in Engine.SerializedFields(type))
		{
			Type ft = f.FieldType;
			if (f.GetValue(c) != null) continue;
			// Only null fields are filled: lists get an empty list, GameObject fields a new child
			// named after the field, and component fields the nearest component of that type still
			// being built, else a new one on a child. Reusing the enclosing one keeps back
			// references from recursing forever.
			if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));   // as Unity's serializer makes it
			else if (ft == typeof(GameObject)) f.SetValue(c, Child(f.Name, c.transform));
			else if (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract)
				f.SetValue(c, above.LastOrDefault(ft.IsInstanceOfType) ?? Make(ft, Child(f.Name, c.transform), above));
		}
		above.RemoveAt(above.Count - 1);
		go.SetActive(active);
		return c;
	}

	static IEnumerable<MemberInfo> Members(Type t, string name)
	{
		// Private members of a base type are only found by asking that type, hence the walk, most
		// derived first.
		for (; t != null; t = t.BaseType)
		{
			foreach (MemberInfo m in t.GetMember(name, Flags)) yield return m;
		}
	}

	// The holder of a path's last member: the object's first component having the next member, or the
	// type (statics), then fields and properties down the path.
	static (object, Type, string) Locate(string path)
	{
		// For "facebookInviteButton 0".userId, end is the closing quote; the rest splits to "" and
		// userId, the empty part is dropped and the name put first.
		int end = path.StartsWith('"') ? path.IndexOf('"', 1) : -1;
		List<string> segs = (end > 0 ? path[(end + 1)..].Split('.').Skip(1).Prepend(path[1..end]) : path.Split('.')).ToList();
		if (segs.Count < 2) throw new Bad("no member in " + string.Join(".", segs));
		object o = null;
		Type t = null;
		int i = 1;
		// Object names are tried before types, so an object shadows a type of that name.
		GameObject go = Find(segs[0], false);
		if (go != null)
		{
			o = go.GetComponents<Component>().FirstOrDefault(c => Members(c.GetType(), segs[1]).Any()) ?? throw new Bad("no component of " + segs[0] + " has " + segs[1]);
			t = o.GetType();
		}
		else
		{
			// A type name may span segments: for Cross.FacebookManager.Initialized, Cross fails,
			// Cross.FacebookManager matches by full name, and o stays null for statics.
			for (; i < segs.Count && (t = FindType(string.Join(".", segs.Take(i)))) == null; i++) { }
			if (t == null) throw new Bad("unknown object or type " + segs[0]);
		}
		// The last segment is left unread, so set, add and call can act on it.
		for (; i < segs.Count - 1; i++)
		{
			o = Get(o, t, segs[i]) ?? throw new Bad(segs[i] + " is null");
			t = o.GetType();
		}
		return (o, t, segs[^1]);
	}

	static MemberInfo Data(Type t, string name) =>
		Members(t, name).FirstOrDefault(x => x is FieldInfo || x is PropertyInfo) ?? throw new Bad("no field or property " + name + " on " + t.Name);

	static object Get(object o, Type t, string name) => Data(t, name) switch { FieldInfo f => f.GetValue(o), var p => ((PropertyInfo)p).GetValue(o) };

	// Picks the overload by argument count, filling missing optional parameters with their defaults.
	static void Call(string path, List<string> args)
	{
		var (o, t, name) = Locate(path);
		// Needs at least as many parameters as arguments, the rest optional, and the fewest wins;
		// call LocalizationCustom.Get 49 fills type with its default, Normal.
		MethodInfo m = Members(t, name).OfType<MethodInfo>()
			.Where(x => !x.IsGenericMethodDefinition && x.GetParameters().Length >= args.Count && x.GetParameters().Skip(args.Count).All(p => p.IsOptional))
			.OrderBy(x => x.GetParameters().Length).FirstOrDefault() ?? throw new Bad("no method " + name + " taking " + args.Count + " arguments on " + t.Name);
		object[] values = m.GetParameters().Select((p, i) => i < args.Count ? Value(args[i], p.ParameterType) : p.DefaultValue).ToArray();
		object result = m.Invoke(m.IsStatic ? null : o, values);
		if (m.ReturnType != typeof(void)) Console.WriteLine(Show(result));
	}

	static object Value(string s, Type t)
	{
		// Checked before unquoting, so a quoted "null" stays text.
		bool quoted = s.StartsWith('"');
		s = Unquote(s);
		Type u = Nullable.GetUnderlyingType(t) ?? t;
		// For a plain value type, null falls through and fails conversion.
		if (!quoted && s == "null" && (!t.IsValueType || u != t)) return null;
		if (t == typeof(string) || t == typeof(object)) return s;
		if (t == typeof(GameObject)) return Find(s, true);
		if (typeof(Component).IsAssignableFrom(t))
			return Find(s, true).GetComponents<Component>().FirstOrDefault(t.IsInstanceOfType) ?? throw new Bad(s + " has no " + t.Name);
		if (u.IsEnum) return Enum.TryParse(u, s, out object e) ? e : throw new Bad("no " + s + " in " + u.Name);
		try
		{
			// Invariant culture, so 0.5 reads the same everywhere; Nullable targets use the
			// underlying type.
			return Convert.ChangeType(s, u, CultureInfo.InvariantCulture);
		}
		catch (Exception)
		{
			throw new Bad("bad value " + s + " for " + t.Name);
		}
	}

	/// <summary>
	/// Destroyed Unity objects print null; strings are tested before IEnumerable so they don't
	/// print as characters.
	/// </summary>
	static string Show(object v) => v == null ? "null"
		: v is UObject u ? (u ? u.name : "null")
		: v is string s ? s
		: v is IEnumerable e ? string.Join(", ", e.Cast<object>().Select(Show))
		: Convert.ToString(v, CultureInfo.InvariantCulture);

	static void Tree(GameObject g, int depth)
	{
		string line = new string(' ', 2 * depth) + g.name + (g.activeSelf ? "" : " (inactive)");
		foreach (Component c in g.GetComponents<Component>())
		{
			// Newlines are escaped to keep one line per object.
			if (c is UILabel l) line += " \"" + l.text.Replace("\n", "\\n") + "\"";
			else if (c is UISprite s) line += " [" + s.spriteName + "]";
			else if (c is Renderer r && r.material?.mainTexture is Texture x) line += " " + x.width + "x" + x.height;
		}
		Console.WriteLine(line + " @ " + g.transform.localPosition);
		foreach (Transform child in g.transform) Tree(child.gameObject, depth + 1);
	}
}
