// Stand-in for the Unity engine (UnityEngine): Resources (prefab builders by path, text and ScriptableObject assets from files, art placeholders) and TextAsset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		internal byte[] _bytes = new byte[0];
		public string text => Encoding.UTF8.GetString(_bytes);
		public byte[] bytes => _bytes;
		public override string ToString() => text;
	}

	public static class Resources
	{
		static readonly Dictionary<string, Func<GameObject>> _builders = new Dictionary<string, Func<GameObject>>(StringComparer.OrdinalIgnoreCase);
		static readonly Dictionary<string, Object> _cache = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		static readonly Dictionary<string, Type> _types = new Dictionary<string, Type>();
		static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");
		static string Normalize(string path) => path.Replace('\\', '/').Trim('/');

		/// <summary>Not a Unity API: a prefab builder by path (no "Resources/", no extension). Load runs it once; what it makes is an asset.</summary>
		public static void Register(string path, Func<GameObject> builder)
		{
			path = Normalize(path);
			_builders[path] = builder;
			_cache.Remove("prefab:" + path);
		}
		internal static void ClearCache() => _cache.Clear();

		public static Object Load(string path) => Load(path, typeof(Object));
		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
		public static Object Load(string path, Type type)
		{
			path = Normalize(path);
			var leaf = path.Substring(path.LastIndexOf('/') + 1);
			if (_builders.TryGetValue(path, out var builder) && !typeof(ScriptableObject).IsAssignableFrom(type) && type != typeof(TextAsset))
			{
				if (!_cache.TryGetValue("prefab:" + path, out var asset))
				{
					Engine.building++;
					try { asset = builder(); }
					finally { Engine.building--; }
					if (asset != null) asset.name = _builders.Keys.First(k => Same(k, path)).Split('/').Last();
					_cache["prefab:" + path] = asset;
				}
				var go = (GameObject)asset;
				if (go == null || type.IsInstanceOfType(go)) return go;
				if (typeof(Component).IsAssignableFrom(type) || type.IsInterface) return go.GetComponent(type);
				return null;
			}
			var file = FindFile(path);
			if (file != null && !IsArt(type))
			{
				if (!_cache.TryGetValue("file:" + path, out var asset))
					_cache["file:" + path] = asset = LoadFile(file);
				return type.IsInstanceOfType(asset) ? asset : type == typeof(TextAsset) ? LoadFile(file, true) : null;
			}
			// A texture, audio clip, UIAtlas or UIFont asked for at a path with no file still gets
			// a cached placeholder here, while Unity returns null when nothing is at the path.
			if (IsArt(type))
			{
				var key = "art:" + type.FullName + ":" + path;
				if (!_cache.TryGetValue(key, out var art)) _cache[key] = art = Placeholder(type, leaf);
				return art;
			}
			return null;
		}

		public static T[] LoadAll<T>(string path) where T : Object => LoadAll(path, typeof(T)).Cast<T>().ToArray();
		/// <summary>Every asset under that folder (recursively) that is of the type: registered prefabs and files.</summary>
		public static Object[] LoadAll(string path, Type type)
		{
			path = Normalize(path);
			var prefix = path.Length == 0 ? "" : path + "/";
			var paths = _builders.Keys.Where(k => k.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)).ToList();
			var dir = FindDir(path);
			if (dir != null)
				paths.AddRange(Directory.GetFiles(dir, "*", SearchOption.AllDirectories).Where(f => !f.EndsWith(".meta")).OrderBy(f => f, StringComparer.Ordinal)
					.Select(f => Normalize(Path.ChangeExtension(Path.GetRelativePath(Root, f), null))));
			return paths.Distinct().Select(p => Load(p, type)).Where(o => o != null && type.IsInstanceOfType(o)).Distinct().ToArray();
		}

		/// <summary>
		/// Unloads nothing and returns a fresh operation, while Unity frees assets that nothing
		/// references any more.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();

		static bool Same(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
		/// <summary>Resources paths are not case-sensitive in the engine.</summary>
		static string FindDir(string path)
		{
			var dir = Root;
			foreach (var part in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
				if ((dir = Directory.Exists(dir) ? Directory.GetDirectories(dir).FirstOrDefault(d => Same(Path.GetFileName(d), part)) : null) == null) return null;
			return Directory.Exists(dir) ? dir : null;
		}
		static string FindFile(string path)
		{
			int cut = path.LastIndexOf('/');
			var dir = FindDir(cut < 0 ? "" : path.Substring(0, cut));
			if (dir == null) return null;
			return Directory.GetFiles(dir).Where(f => !f.EndsWith(".meta") && Same(Path.GetFileNameWithoutExtension(f), path.Substring(cut + 1)))
				.OrderBy(f => f, StringComparer.Ordinal).FirstOrDefault();
		}

		static bool IsArt(Type t) => typeof(Texture).IsAssignableFrom(t) || typeof(AudioClip).IsAssignableFrom(t) || t.Name == "UIAtlas" || t.Name == "UIFont";

		static Object Placeholder(Type type, string name)
		{
			Object o;
			if (typeof(Component).IsAssignableFrom(type))
			{
				Engine.building++;
				try { o = new GameObject(name).AddComponent(type); }
				finally { Engine.building--; }
			}
			else o = typeof(Texture2D).IsAssignableFrom(type) ? new Texture2D(64, 64) : (Object)Cloner.New(type);
			o.name = name;
			return o;
		}

		/// <summary>A .json file whose "type" names a ScriptableObject class is that asset; any other file is a TextAsset.</summary>
		static Object LoadFile(string file, bool asText = false)
		{
			var name = Path.GetFileNameWithoutExtension(file);
			var ext = Path.GetExtension(file).ToLowerInvariant();
			// Image and audio files give a placeholder here: a blank 64 by 64 texture whatever the
			// picture's size, where Unity loads the file's real pixels or sound.
			if (!asText && (ext == ".png" || ext == ".jpg")) return Placeholder(typeof(Texture2D), name);
			if (!asText && (ext == ".wav" || ext == ".mp3" || ext == ".ogg")) return Placeholder(typeof(AudioClip), name);
			var bytes = File.ReadAllBytes(file);
			if (!asText && ext == ".json")
			{
				using var doc = JsonDocument.Parse(bytes);
				var root = doc.RootElement;
				if (root.ValueKind == JsonValueKind.Object && root.TryGetProperty("type", out var tn) && tn.ValueKind == JsonValueKind.String
					&& FindType(tn.GetString()) is Type t && typeof(ScriptableObject).IsAssignableFrom(t))
				{
					var so = (ScriptableObject)Cloner.New(t);
					so.name = name;
					Fill(so, root, file);
					so.Created();
					return so;
				}
			}
			return new TextAsset { _bytes = bytes, name = name };
		}

		internal static Type FindType(string name)
		{
			if (_types.TryGetValue(name, out var found)) return found;
			var all = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null); } });
			found = all.FirstOrDefault(t => t.FullName == name) ?? all.FirstOrDefault(t => t.Name == name);
			if (found != null) _types[name] = found;
			return found;
		}

		/// <summary>Fills the public and [SerializeField] fields; a key "_x" fills a field "x" when there is no field "_x" (for a field named "type").</summary>
		static void Fill(object o, JsonElement e, string file)
		{
			var fields = Cloner.SerializedFields(o.GetType()).ToList();
			foreach (var p in e.EnumerateObject())
			{
				if (p.Name == "type" && o is ScriptableObject) continue;
				var f = fields.FirstOrDefault(x => x.Name == p.Name) ?? (p.Name.StartsWith("_") ? fields.FirstOrDefault(x => x.Name == p.Name.Substring(1)) : null);
				if (f == null) { Debug.LogWarning(file + ": no field '" + p.Name + "' in " + o.GetType().Name); continue; }
				f.SetValue(o, FromJson(p.Value, f.FieldType, file));
			}
		}

		static object FromJson(JsonElement e, Type t, string file)
		{
			if (e.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
			if (t == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
			if (t == typeof(bool)) return e.ValueKind == JsonValueKind.Number ? e.GetDouble() != 0 : e.GetBoolean();
			if (t.IsEnum) return e.ValueKind == JsonValueKind.String ? Enum.Parse(t, e.GetString(), true) : Enum.ToObject(t, e.GetInt64());
			if (t.IsPrimitive) return Convert.ChangeType(e.GetDouble(), t, System.Globalization.CultureInfo.InvariantCulture);
			if (typeof(Object).IsAssignableFrom(t)) return e.ValueKind == JsonValueKind.String ? Load(e.GetString(), t) : null;
			if (t.IsArray)
			{
				var items = e.EnumerateArray().Select(x => FromJson(x, t.GetElementType(), file)).ToArray();
				var a = Array.CreateInstance(t.GetElementType(), items.Length);
				for (int i = 0; i < items.Length; i++) a.SetValue(items[i], i);
				return a;
			}
			var o = Cloner.New(t);
			if (o is IList list && t.IsGenericType)
				foreach (var x in e.EnumerateArray()) list.Add(FromJson(x, t.GetGenericArguments()[0], file));
			else Fill(o, e, file);
			return o;
		}
	}
}
