// Stand-in for Unity's Resources: reads the game's src/Resources folder (copied beside the program).
// A text file (.xml, .txt) is a TextAsset. A .prefab file is a plain layout of objects, read here:
//   one item a line, indented two spaces a level; "#" starts a comment line;
//   "name [active=false] [tag=T]"            an object (the first line is the root; deeper ones are its children);
//   "+ Type [member=value ...]"              a component of the object above it, with fields or properties set;
//   values: numbers, true/false, words or "quoted text", enum names, "x,y,z" vectors, "r,g,b,a" colours, "x,y,w,h" rects,
//   arrays "a,b,c" (or "a;b;c" when the items hold commas),
//   "@child/path" for an object of the prefab, and any other name for a blank asset of the member's type (art, sound; for a
//   component, the component on a blank object of another prefab).
// Anything else asked for (art, sound, movies, a missing prefab) is a blank placeholder of the asked type; a missing text
// asset (TextAsset asked, no file) loads as null, as in Unity.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Resources
	{
		public static string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
		private static Dictionary<string, string> files;
		private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		private static string FindFile(string path)
		{
			if (files == null)
			{
				files = new Dictionary<string, string>();
				if (Directory.Exists(folder))
					foreach (string f in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
					{
						string rel = Path.GetRelativePath(folder, f).Replace('\\', '/');
						files[rel.Substring(0, rel.Length - Path.GetExtension(rel).Length).ToLowerInvariant()] = f;
					}
			}
			return files.TryGetValue(path.ToLowerInvariant(), out string file) ? file : null;
		}

		public static Object Load(string path) { return Load(path, null); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type type)
		{
			string key = path.ToLowerInvariant() + "|" + type;
			if (loaded.TryGetValue(key, out Object cached) && cached) return cached;
			string file = FindFile(path);
			Object result;
			if (file != null && file.EndsWith(".prefab") && (type == null || type == typeof(GameObject) || type == typeof(Object)))
				result = ReadPrefab(File.ReadAllLines(file), path);
			else if (file != null && (file.EndsWith(".xml") || file.EndsWith(".txt")) && (type == null || type.IsAssignableFrom(typeof(TextAsset))))
				result = new TextAsset(File.ReadAllText(file));
			else if (type == typeof(TextAsset))
				return null;
			else
				result = Placeholder(type ?? AssetType(path), Path.GetFileName(path));
			result.name = Path.GetFileName(path);
			return loaded[key] = result;
		}
		public static void UnloadUnusedAssets() { }

		// The kind of a blank asset when the caller does not say: the game keeps art under Images/, sound under Sounds/.
		private static Type AssetType(string path)
		{
			string top = path.Split('/')[0].ToLowerInvariant();
			return top == "images" || top == "textures" ? typeof(Texture2D) : top == "sounds" || top == "music" ? typeof(AudioClip) : typeof(GameObject);
		}

		internal static Object Placeholder(Type type, string name)
		{
			if (type == typeof(GameObject)) return GameObject.CreateOutsideScene(name);
			if (type == typeof(Texture)) type = typeof(Texture2D);
			if (typeof(Component).IsAssignableFrom(type)) return AddInert(GameObject.CreateOutsideScene(name), type);
			var o = (Object)Activator.CreateInstance(type);
			o.name = name;
			return o;
		}

		private static GameObject ReadPrefab(string[] lines, string path)
		{
			var stack = new List<KeyValuePair<int, GameObject>>();
			var assignments = new List<Action<GameObject>>();
			GameObject root = null;
			foreach (string raw in lines)
			{
				string line = raw.TrimEnd();
				if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
				int indent = line.Length - line.TrimStart().Length;
				List<string> words = Split(line.Trim());
				while (stack.Count > 0 && stack[stack.Count - 1].Key >= indent) stack.RemoveAt(stack.Count - 1);
				if (words[0] == "+")
				{
					GameObject owner = stack[stack.Count - 1].Value;
					Type type = Loop.FindType(words[1]);
					Component c = type == typeof(Transform) ? owner.transform : owner.GetComponent(type) ?? AddInert(owner, type);
					for (int i = 2; i < words.Count; i++)
					{
						int eq = words[i].IndexOf('=');
						string member = words[i].Substring(0, eq), value = words[i].Substring(eq + 1);
						assignments.Add(r => Assign(c, member, value, r));
					}
					continue;
				}
				GameObject go = GameObject.CreateOutsideScene(words[0]);
				for (int i = 1; i < words.Count; i++)
				{
					if (words[i] == "active=false") go.activeSelfValue = false;
					else if (words[i].StartsWith("tag=")) go.tag = words[i].Substring(4);
				}
				if (stack.Count > 0) go.transform.AttachTo(stack[stack.Count - 1].Value.transform);
				else if (root == null) root = go;
				else throw new FormatException(path + ": a prefab has one root object");
				stack.Add(new KeyValuePair<int, GameObject>(indent, go));
			}
			foreach (var a in assignments) a(root);
			return root;
		}
		private static Component AddInert(GameObject owner, Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			owner.AddComponentInternal(c);
			return c;
		}
		private static List<string> Split(string line)
		{
			var words = new List<string>();
			int i = 0;
			while (i < line.Length)
			{
				if (line[i] == ' ') { i++; continue; }
				var w = new System.Text.StringBuilder();
				bool quoted = false;
				for (; i < line.Length && (quoted || line[i] != ' '); i++)
				{
					if (line[i] == '"') quoted = !quoted;
					else w.Append(line[i]);
				}
				words.Add(w.ToString());
			}
			return words;
		}
		private static void Assign(Component c, string member, string value, GameObject root)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			FieldInfo f = c.GetType().GetField(member, flags);
			if (f != null) { f.SetValue(c, Parse(f.FieldType, value, root)); return; }
			PropertyInfo p = c.GetType().GetProperty(member, flags);
			if (p == null) throw new FormatException(c.GetType().Name + " has no member " + member);
			p.SetValue(c, Parse(p.PropertyType, value, root));
		}
		private static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
		internal static object Parse(Type t, string v, GameObject root)
		{
			string[] p = v.Split(',');
			if (t == typeof(string)) return v;
			if (t == typeof(int)) return int.Parse(v, CultureInfo.InvariantCulture);
			if (t == typeof(float)) return F(v);
			if (t == typeof(bool)) return bool.Parse(v);
			if (t.IsEnum) return Enum.Parse(t, v);
			if (t == typeof(Vector3)) return new Vector3(F(p[0]), F(p[1]), p.Length > 2 ? F(p[2]) : 0f);
			if (t == typeof(Vector2)) return new Vector2(F(p[0]), F(p[1]));
			if (t == typeof(Color)) return new Color(F(p[0]), F(p[1]), F(p[2]), p.Length > 3 ? F(p[3]) : 1f);
			if (t == typeof(Rect)) return new Rect(F(p[0]), F(p[1]), F(p[2]), F(p[3]));
			if (t.IsArray)
			{
				if (v.Contains(";")) p = v.Split(';');
				Array a = Array.CreateInstance(t.GetElementType(), v.Length == 0 ? 0 : p.Length);
				for (int i = 0; i < a.Length; i++) a.SetValue(Parse(t.GetElementType(), p[i], root), i);
				return a;
			}
			if (v.StartsWith("@"))
			{
				Transform target = v == "@" ? root.transform : root.transform.Find(v.Substring(1));
				if (target == null) throw new FormatException("no object " + v + " in prefab " + root.name);
				return t == typeof(GameObject) ? target.gameObject : (object)target.GetComponent(t);
			}
			if (typeof(Object).IsAssignableFrom(t)) return t == typeof(GameObject) ? Load(v, t) : Placeholder(t, v);
			throw new FormatException("cannot read " + v + " as " + t.Name);
		}
	}
}
