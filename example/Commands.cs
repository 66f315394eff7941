using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.Json;
using PlayerIOClient;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// The console's commands, one a line. Each prints its result; what the scripts print while
	/// frames run comes before it. A wrong command, object, component or member prints "error: ..."
	/// and the session goes on.
	/// </summary>
	public static class Commands
	{
		class CommandError : Exception
		{
			public CommandError(string message) : base(message) { }
		}

		const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

		/// <summary>Runs one line; false once the session is over (quit, or Application.Quit from the game).</summary>
		public static bool Execute(string line)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) return true;
			int space = line.IndexOf(' ');
			string name = space < 0 ? line : line.Substring(0, space);
			string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
			try
			{
				switch (name)
				{
					case "scene": Scene(rest); break;
					case "frames": Frames(Int(rest)); Console.WriteLine("frames " + rest + ": " + State()); break;
					case "click": Click(rest); break;
					case "type": TypeText(rest); break;
					case "key": Key(rest); break;
					case "touch": Touch(rest); break;
					case "screen": PrintScreen(); break;
					case "prefs": Prefs(); break;
					case "get": Get(rest); break;
					case "set": Set(rest); break;
					case "call": Call(rest); break;
					case "new": New(rest); break;
					case "add": Add(rest); break;
					case "trigger": Trigger(rest); break;
					case "collide": Collide(rest); break;
					case "leave": Leave(rest); break;
					case "server": Server(rest); break;
					case "quit":
						Application.Quit();
						Console.WriteLine("quit");
						return false;
					default: throw new CommandError("unknown command " + name);
				}
			}
			catch (Exception e) when (e is CommandError || e is FormatException || e is OverflowException || e is JsonException)
			{
				Console.WriteLine("error: " + e.Message);
			}
			// What a script throws from a call or a delivered message is printed as the engine does.
			catch (TargetInvocationException e) { Console.WriteLine("Exception: " + e.InnerException); }
			catch (Exception e) { Console.WriteLine("Exception: " + e); }
			if (EngineHost.QuitRequested) Console.WriteLine("quit: Application.Quit");
			return !EngineHost.QuitRequested;
		}

		static string State()
		{
			return "time " + Time.time.ToString("0.00", Inv) + ", scene " + Application.loadedLevel + " " + Application.loadedLevelName;
		}

		// scene N: loads scene N at once (no frame runs).
		static void Scene(string rest)
		{
			int n = Int(rest);
			if (n < 0 || n >= Scenes.Names.Length) throw new CommandError("no scene " + rest);
			EngineHost.LoadScene(n);
			Console.WriteLine("scene " + n + " " + Scenes.Names[n]);
		}

		static void Frames(int n)
		{
			for (int i = 0; i < n && !EngineHost.QuitRequested; i++) EngineHost.Frame();
		}

		// click X Y: one frame with the click; names the button it hit (the first drawn under it).
		static void Click(string rest)
		{
			List<string> a = Tokens(rest, 2);
			Vector2 p = new Vector2(Float(a[0]), Float(a[1]));
			EngineHost.Click(p.x, p.y);
			Frames(1);
			Console.WriteLine("click " + a[0] + " " + a[1] + ": " + Hit("Button", p));
		}

		// type X Y TEXT: one frame in which the text field under the point returns TEXT.
		static void TypeText(string rest)
		{
			List<string> a = Tokens(rest, 2);
			string text = Unquote(Rest(rest, 2));
			Vector2 p = new Vector2(Float(a[0]), Float(a[1]));
			EngineHost.Type(p.x, p.y, text);
			Frames(1);
			Console.WriteLine("type " + a[0] + " " + a[1] + ": " + Hit("TextField", p));
		}

		static string Hit(string kind, Vector2 p)
		{
			foreach (GUIItem item in EngineHost.LastGUI)
				if (item.Kind == kind && item.Rect.Contains(p)) return kind + " " + Format(item.Text);
			return "no " + kind;
		}

		// key NAME [N]: the key held for N frames (default 1), which run.
		static void Key(string rest)
		{
			List<string> a = Tokens(rest, 1);
			KeyCode key = (KeyCode)Enum(typeof(KeyCode), a[0]);
			int n = a.Count > 1 ? Int(a[1]) : 1;
			EngineHost.HoldKey(key, n);
			Frames(n);
			Console.WriteLine("key " + key + " " + n + ": " + State());
		}

		// touch X Y PHASE [DX DY]: one touch for one frame, which runs.
		static void Touch(string rest)
		{
			List<string> a = Tokens(rest, 3);
			TouchPhase phase = (TouchPhase)Enum(typeof(TouchPhase), a[2]);
			float dx = a.Count > 4 ? Float(a[3]) : 0, dy = a.Count > 4 ? Float(a[4]) : 0;
			EngineHost.Touch(Float(a[0]), Float(a[1]), phase, dx, dy);
			Frames(1);
			Console.WriteLine("touch " + a[0] + " " + a[1] + " " + phase);
		}

		static void PrintScreen()
		{
			List<GUIItem> items = EngineHost.LastGUI;
			Console.WriteLine("screen: " + items.Count + " items");
			foreach (GUIItem item in items)
			{
				Rect r = item.Rect;
				Console.WriteLine(item.Kind + " [" + Number(r.x) + " " + Number(r.y) + " " + Number(r.width) + " " + Number(r.height) + "] " + Format(item.Text));
			}
		}

		// The engine keeps the prefs in memory until Save; this reads that store, not the file.
		static void Prefs()
		{
			IDictionary store = (IDictionary)typeof(PlayerPrefs).GetProperty("Store", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
			List<string> keys = new List<string>();
			foreach (object key in store.Keys) keys.Add((string)key);
			keys.Sort(StringComparer.Ordinal);
			Console.WriteLine("prefs: " + keys.Count + " keys");
			foreach (string key in keys) Console.WriteLine(key + " = " + Format(store[key]));
		}

		static void Get(string rest)
		{
			string path, after;
			SplitPath(rest, out path, out after);
			object target;
			MemberInfo m = Resolve(path, out target);
			Console.WriteLine(path + " = " + Format(Read(m, target)));
		}

		static void Set(string rest)
		{
			string path, after;
			SplitPath(rest, out path, out after);
			object target;
			MemberInfo m = Resolve(path, out target);
			string text = Unquote(after);
			if (m is FieldInfo f)
			{
				if (f.IsLiteral || f.IsInitOnly) throw new CommandError(path + " is read-only");
				f.SetValue(target, Parse(text, f.FieldType));
			}
			else
			{
				PropertyInfo p = (PropertyInfo)m;
				if (p.GetSetMethod(true) == null) throw new CommandError(path + " is read-only");
				p.SetValue(target, Parse(text, p.PropertyType));
			}
			Console.WriteLine(path + " = " + Format(Read(m, target)));
		}

		// call PATH [ARGS]: the method of that name and argument count whose parameters the
		// arguments parse to, whatever its access.
		static void Call(string rest)
		{
			string path, after;
			SplitPath(rest, out path, out after);
			List<string> args = Tokens(after, 0);
			object target;
			Type type;
			string name = Split(path, out target, out type);
			for (Type t = type; t != null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(All))
				{
					if (m.Name != name || m.GetParameters().Length != args.Count || m.ContainsGenericParameters) continue;
					if (target == null && !m.IsStatic) continue;
					object[] values = new object[args.Count];
					try
					{
						ParameterInfo[] ps = m.GetParameters();
						for (int i = 0; i < ps.Length; i++) values[i] = Parse(args[i], ps[i].ParameterType);
					}
					catch (Exception e) when (e is CommandError || e is FormatException || e is OverflowException || e is JsonException)
					{
						continue;
					}
					object result = m.Invoke(m.IsStatic ? null : target, values);
					string call = path + "(" + string.Join(", ", args) + ")";
					Console.WriteLine(m.ReturnType == typeof(void) ? call + " done" : call + " = " + Format(result));
					return;
				}
			}
			throw new CommandError("no method " + path + " taking " + args.Count + " argument(s) like " + (after == "" ? "none" : after));
		}

		// new NAME: an empty active object at the origin.
		static void New(string rest)
		{
			string name = Unquote(rest);
			if (name.Length == 0) throw new CommandError("new NAME");
			Scenes.Make(name);
			Console.WriteLine("new " + name);
		}

		// add OBJECT Component: AddComponent as a loaded scene does it (inspector defaults and
		// data-file values before Awake).
		static void Add(string rest)
		{
			int space = rest.LastIndexOf(' ');
			if (space < 0) throw new CommandError("add OBJECT Component");
			GameObject go = FindObject(Unquote(rest.Substring(0, space).Trim()));
			Type type = FindType(rest.Substring(space + 1));
			if (type == null || !typeof(Component).IsAssignableFrom(type)) throw new CommandError("no component type " + rest.Substring(space + 1));
			Inspector.Add(go, type);
			Console.WriteLine("add " + go.name + " " + type.Name);
		}

		// trigger OBJECT OTHER: OnTriggerEnter2D at once, no frame.
		static void Trigger(string rest)
		{
			GameObject target, other;
			Pair(Tokens(rest, 2), out target, out other);
			EngineHost.SendTrigger(target, other);
			Console.WriteLine("trigger " + target.name + " " + other.name);
		}

		// collide OBJECT OTHER SPEED: OnCollisionEnter2D at once, no frame; the contact lasts
		// (OnCollisionStay2D each frame) until leave.
		static void Collide(string rest)
		{
			List<string> a = Tokens(rest, 3);
			float speed = Float(a[a.Count - 1]);
			a.RemoveAt(a.Count - 1);
			GameObject target, other;
			Pair(a, out target, out other);
			EngineHost.SendCollision(target, other, speed);
			Console.WriteLine("collide " + target.name + " " + other.name + " " + Number(speed));
		}

		// leave OBJECT OTHER: ends the contact collide started (OnCollisionExit2D), no frame.
		static void Leave(string rest)
		{
			GameObject target, other;
			Pair(Tokens(rest, 2), out target, out other);
			EngineHost.EndCollision(target, other);
			Console.WriteLine("leave " + target.name + " " + other.name);
		}

		// server TYPE [ARGS]: a message from the game server, delivered at once; each argument an
		// int if it is one, else a double if it is a number, else a string.
		static void Server(string rest)
		{
			List<string> a = Tokens(rest, 1);
			object[] values = new object[a.Count - 1];
			for (int i = 1; i < a.Count; i++)
			{
				int n;
				double d;
				if (int.TryParse(a[i], NumberStyles.Integer, Inv, out n)) values[i - 1] = n;
				else if (double.TryParse(a[i], NumberStyles.Float, Inv, out d)) values[i - 1] = d;
				else values[i - 1] = a[i];
			}
			Connection.Deliver(Message.Create(a[0], values));
			Console.WriteLine("server " + rest);
		}

		/// <summary>
		/// An object by name: an active one as GameObject.Find has it, else one the host made (also
		/// inactive); "a/b/c" goes down through children by name.
		/// </summary>
		public static GameObject FindObject(string name)
		{
			string[] path = name.Split('/');
			GameObject go = GameObject.Find(path[0]) ?? Scenes.Made().Find(g => g.name == path[0]);
			for (int i = 1; go != null && i < path.Length; i++)
			{
				Transform child = go.transform.FindChild(path[i]);
				go = child == null ? null : child.gameObject;
			}
			if (go == null) throw new CommandError("no object " + name);
			return go;
		}

		/// <summary>A class by its name, from the game first, then the engine and plugin stand-ins.</summary>
		public static Type FindType(string name)
		{
			foreach (Assembly a in new[] { typeof(GameData).Assembly, typeof(GameObject).Assembly })
				foreach (Type t in a.GetTypes())
					if (t.Name == name && !t.IsNested) return t;
			return null;
		}

		// Two object names, which may hold spaces: split where both sides name objects.
		static void Pair(List<string> words, out GameObject first, out GameObject second)
		{
			for (int i = 1; i < words.Count; i++)
			{
				try
				{
					first = FindObject(string.Join(" ", words.GetRange(0, i)));
					second = FindObject(string.Join(" ", words.GetRange(i, words.Count - i)));
					return;
				}
				catch (CommandError) { }
			}
			throw new CommandError("expected two objects: " + string.Join(" ", words));
		}

		// The path runs to the first space after its first dot: "Main Camera.MyTerrain.DeadTime true".
		static void SplitPath(string rest, out string path, out string after)
		{
			int dot = rest.IndexOf('.');
			int end = dot < 0 ? -1 : rest.IndexOf(' ', dot);
			path = end < 0 ? rest : rest.Substring(0, end);
			after = end < 0 ? "" : rest.Substring(end + 1).Trim();
		}

		// TYPE.member is a static member; OBJECT.Component.member a component's (Component
		// "GameObject" is the object itself).
		static string Split(string path, out object target, out Type type)
		{
			string[] parts = path.Split('.');
			if (parts.Length == 2)
			{
				type = Reachable(FindType(parts[0]));
				if (type == null) throw new CommandError("no class " + parts[0]);
				target = null;
				return parts[1];
			}
			if (parts.Length < 3) throw new CommandError("expected OBJECT.Component.member or Class.member: " + path);
			string objectName = string.Join(".", parts, 0, parts.Length - 2);
			string component = parts[parts.Length - 2];
			GameObject go = FindObject(objectName);
			if (component == "GameObject") target = go;
			else
			{
				Type t = Reachable(FindType(component));
				if (t == null || !typeof(Component).IsAssignableFrom(t)) throw new CommandError("no component type " + component);
				target = go.GetComponent(t);
				if (target == null) throw new CommandError(objectName + " has no " + component);
			}
			type = target.GetType();
			return parts[parts.Length - 1];
		}

		// The billing stand-ins answer unpaid: only a test's own call may mark a product paid.
		static Type Reachable(Type t)
		{
			if (t != null && ((t.Namespace ?? "").StartsWith("Soomla") || (t.DeclaringType ?? t) == typeof(KTInApp)))
				throw new CommandError("the billing stand-ins answer unpaid; the console can't reach them");
			return t;
		}

		static MemberInfo Resolve(string path, out object target)
		{
			Type type;
			string name = Split(path, out target, out type);
			for (Type t = type; t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, All);
				if (f != null && (target != null || f.IsStatic)) return f;
				PropertyInfo p = t.GetProperty(name, All);
				if (p != null && p.GetIndexParameters().Length == 0 && (target != null || p.GetGetMethod(true).IsStatic)) return p;
			}
			throw new CommandError("no field or property " + path);
		}

		static object Read(MemberInfo m, object target)
		{
			return m is FieldInfo f ? f.GetValue(target) : ((PropertyInfo)m).GetValue(target);
		}

		/// <summary>
		/// A value from text for a field, property or parameter: string as is, bool (true/false/1/0),
		/// numbers, enum names, Vector2/Vector3/Rect/Color as comma-separated numbers, an object's
		/// name for GameObject, Transform or a component (the object's component of that type), a
		/// name for a blank texture, sprite, clip or font, names joined by commas for arrays of those,
		/// "null", else JSON.
		/// </summary>
		public static object Parse(string text, Type type)
		{
			if (type == typeof(string)) return text;
			if (text == "null" && !type.IsValueType) return null;
			if (type == typeof(bool))
			{
				if (text == "1") return true;
				if (text == "0") return false;
				return bool.Parse(text);
			}
			if (type.IsEnum) return Enum(type, text);
			if (type.IsPrimitive) return Convert.ChangeType(text, type, Inv);
			if (type == typeof(Vector2))
			{
				float[] v = Floats(text, 2, 2);
				return new Vector2(v[0], v[1]);
			}
			if (type == typeof(Vector3))
			{
				float[] v = Floats(text, 2, 3);
				return new Vector3(v[0], v[1], v.Length > 2 ? v[2] : 0);
			}
			if (type == typeof(Rect))
			{
				float[] v = Floats(text, 4, 4);
				return new Rect(v[0], v[1], v[2], v[3]);
			}
			if (type == typeof(Color))
			{
				float[] v = Floats(text, 3, 4);
				return new Color(v[0], v[1], v[2], v.Length > 3 ? v[3] : 1);
			}
			if (type == typeof(GameObject)) return FindObject(text);
			if (typeof(Component).IsAssignableFrom(type))
			{
				Component c = FindObject(text).GetComponent(type);
				if (c == null) throw new CommandError(text + " has no " + type.Name);
				return c;
			}
			if (Inspector.IsArt(type)) return Inspector.Placeholder(type, text);
			if (type == typeof(UnityEngine.Object)) return new UnityEngine.Object { name = text };
			if (type.IsArray && (type.GetElementType() == typeof(GameObject) || typeof(Component).IsAssignableFrom(type.GetElementType())))
			{
				string[] names = text.Length == 0 ? new string[0] : text.Split(',');
				Array array = Array.CreateInstance(type.GetElementType(), names.Length);
				for (int i = 0; i < names.Length; i++) array.SetValue(Parse(names[i].Trim(), type.GetElementType()), i);
				return array;
			}
			return JsonSerializer.Deserialize(text, type, Inspector.Json);
		}

		/// <summary>
		/// A value as text: strings quoted, objects by name and type ("null" once destroyed), lists
		/// in brackets, structs and classes as their public fields in braces (two levels deep).
		/// </summary>
		public static string Format(object value, int depth = 0)
		{
			if (value == null) return "null";
			if (value is UnityEngine.Object o) return o ? o.name + " (" + o.GetType().Name + ")" : "null";
			if (value is string s) return "\"" + s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\"", "\\\"") + "\"";
			if (value is bool b) return b ? "true" : "false";
			if (value is float f) return f.ToString(Inv);
			if (value is double d) return d.ToString(Inv);
			if (value is System.Enum || value.GetType().IsPrimitive || value is decimal || value is DateTime) return Convert.ToString(value, Inv);
			if (depth >= 2) return "...";
			if (value is IEnumerable e)
			{
				List<string> items = new List<string>();
				foreach (object item in e) items.Add(Format(item, depth + 1));
				return "[" + string.Join(", ", items) + "]";
			}
			Type type = value.GetType();
			List<string> members = new List<string>();
			FieldInfo[] fields = type.GetFields(BindingFlags.Instance | BindingFlags.Public);
			if (fields.Length > 0)
			{
				foreach (FieldInfo field in fields) members.Add(field.Name + "=" + Format(field.GetValue(value), depth + 1));
			}
			else
			{
				foreach (PropertyInfo p in type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
					if (p.GetIndexParameters().Length == 0 && p.GetGetMethod() != null) members.Add(p.Name + "=" + Format(p.GetValue(value), depth + 1));
			}
			return "{" + string.Join(", ", members) + "}";
		}

		// Words split at spaces, "double quotes" keeping spaces; at least min of them.
		static List<string> Tokens(string text, int min)
		{
			List<string> words = new List<string>();
			StringBuilder word = null;
			bool quoted = false;
			foreach (char c in text)
			{
				if (c == '"') { quoted = !quoted; word = word ?? new StringBuilder(); continue; }
				if (char.IsWhiteSpace(c) && !quoted)
				{
					if (word != null) words.Add(word.ToString());
					word = null;
					continue;
				}
				(word = word ?? new StringBuilder()).Append(c);
			}
			if (word != null) words.Add(word.ToString());
			if (words.Count < min) throw new CommandError("expected " + min + " argument(s): " + text);
			return words;
		}

		// The text after the first n words.
		static string Rest(string text, int n)
		{
			string rest = text.Trim();
			for (int i = 0; i < n; i++)
			{
				int space = rest.IndexOf(' ');
				rest = space < 0 ? "" : rest.Substring(space + 1).TrimStart();
			}
			return rest;
		}

		static string Unquote(string text)
		{
			return text.Length >= 2 && text[0] == '"' && text[text.Length - 1] == '"' ? text.Substring(1, text.Length - 2) : text;
		}

		static object Enum(Type type, string text)
		{
			object value;
			if (!System.Enum.TryParse(type, text, true, out value)) throw new CommandError("no " + type.Name + " " + text);
			return value;
		}

		static int Int(string text) { return int.Parse(text.Trim(), NumberStyles.Integer, Inv); }
		static float Float(string text) { return float.Parse(text.Trim(), NumberStyles.Float, Inv); }
		static string Number(float f) { return f.ToString("0.##", Inv); }

		static float[] Floats(string text, int min, int max)
		{
			string[] parts = text.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length < min || parts.Length > max) throw new CommandError("expected " + min + (max > min ? " to " + max : "") + " numbers: " + text);
			float[] v = new float[parts.Length];
			for (int i = 0; i < parts.Length; i++) v[i] = Float(parts[i]);
			return v;
		}
	}
}
