// Stand-in for the Unity engine (UnityEngine): Application, Debug, PlayerPrefs (a JSON file), Texture2D, WWW over HttpClient (kept on this machine), AndroidJava* (logged).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, IPhonePlayer = 8, Android = 11 }

	public static class Application
	{
		/// <summary>
		/// The platform is always Android and isEditor always false here, where Unity reports the
		/// real runtime.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static bool isEditor => false;
		public static bool isPlaying => true;
		/// <summary>From the environment variable GAME_DATA_PATH, else "save" under the current directory.</summary>
		public static string persistentDataPath
		{
			get
			{
				var p = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
				if (string.IsNullOrEmpty(p)) p = Path.Combine(Directory.GetCurrentDirectory(), "save");
				Directory.CreateDirectory(p);
				return p;
			}
		}
		public static void Quit() { Debug.Log("Application.Quit"); Engine.Quit(); }
		/// <summary>
		/// OpenURL and LoadLevel only log their argument here; Unity opens the URL and loads the
		/// named level.
		/// </summary>
		public static void OpenURL(string url) => Debug.Log("Application.OpenURL " + url);
		public static void LoadLevel(string name) => Debug.Log("Application.LoadLevel " + name);
	}

	public static class Debug
	{
		/// <summary>
		/// Always true here; Unity gives true only in the editor and development builds.
		/// </summary>
		public static bool isDebugBuild => true;
		public static void Log(object message) => Console.Out.WriteLine("[Log] " + (message ?? "Null"));
		public static void Log(object message, Object context) => Log(message);
		public static void LogWarning(object message) => Console.Out.WriteLine("[Warning] " + (message ?? "Null"));
		public static void LogWarning(object message, Object context) => LogWarning(message);
		public static void LogError(object message) => Console.Out.WriteLine("[Error] " + (message ?? "Null"));
		public static void LogError(object message, Object context) => LogError(message);
		/// <summary>One line: the exception and where it was thrown.</summary>
		public static void LogException(Exception exception)
			=> LogError(exception.GetType().Name + ": " + exception.Message + " " + (exception.StackTrace ?? "").Split('\n')[0].Trim());
	}

	public static class PlayerPrefs
	{
		class Data { public Dictionary<string, int> ints = new(); public Dictionary<string, string> strings = new(); }
		static readonly JsonSerializerOptions _options = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };
		static Data _data;
		static string File_ => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
		static Data D => _data ??= File.Exists(File_) ? JsonSerializer.Deserialize<Data>(File.ReadAllText(File_), _options) : new Data();
		internal static void Unload() => _data = null;

		/// <summary>
		/// Every SetInt and SetString rewrites the whole file at once here, where Unity writes
		/// PlayerPrefs to disk only on Save or when the application quits.
		/// </summary>
		static void Set<T>(Dictionary<string, T> into, string key, T value) { DeleteKey(key); into[key] = value; Save(); }
		public static void SetInt(string key, int value) => Set(D.ints, key, value);
		public static void SetString(string key, string value) => Set(D.strings, key, value);
		public static int GetInt(string key, int defaultValue = 0) => D.ints.TryGetValue(key, out var v) ? v : defaultValue;
		public static string GetString(string key, string defaultValue = "") => D.strings.TryGetValue(key, out var v) ? v : defaultValue;
		public static bool HasKey(string key) => D.ints.ContainsKey(key) || D.strings.ContainsKey(key);
		public static void DeleteKey(string key) { D.ints.Remove(key); D.strings.Remove(key); }
		public static void Save() => File.WriteAllText(File_, JsonSerializer.Serialize(D, _options));
	}

	public class Texture : Object
	{
		[SerializeField] internal int _width = 64, _height = 64;
		public int width => _width;
		public int height => _height;
	}

	/// <summary>A blank texture: sizes only, no pixels.</summary>
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { _width = width; _height = height; }
		/// <summary>
		/// ReadPixels and Apply do nothing here; in Unity they copy screen pixels into the texture
		/// and upload it to the graphics card.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
	}

	/// <summary>Runs the request on a background task. The URL's host:port is replaced by GAME_WEB_HOST, else by 127.0.0.1:9 (refused), so nothing leaves this machine.</summary>
	public class WWW : IDisposable
	{
		static readonly HttpClient _client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		volatile bool _done;
		byte[] _bytes = new byte[0];
		public string url { get; }
		public string error { get; private set; }
		public bool isDone => _done;
		public byte[] bytes => _bytes;
		public string text => Encoding.UTF8.GetString(_bytes);

		public WWW(string url)
		{
			this.url = url;
			Task.Run(async () =>
			{
				try
				{
					var local = new UriBuilder(url);
					var host = Environment.GetEnvironmentVariable("GAME_WEB_HOST");
					var parts = (string.IsNullOrEmpty(host) ? "127.0.0.1:9" : host).Split(':');
					local.Host = parts[0];
					local.Port = parts.Length > 1 ? int.Parse(parts[1]) : 80;
					using var response = await _client.GetAsync(local.Uri);
					_bytes = await response.Content.ReadAsByteArrayAsync();
					if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
				catch (Exception e) { error = e.Message; }
				finally { _done = true; }
			});
		}
		public void Dispose() { }
	}

	/// <summary>Java calls are logged; nothing runs. Results are default values (a logging stand-in object where an AndroidJavaObject is asked for).</summary>
	public class AndroidJavaObject : IDisposable
	{
		readonly string _class;
		public AndroidJavaObject(string className, params object[] args) { _class = className; Debug.Log(GetType().Name + " " + className + Args(args)); }
		static string Args(object[] args) => "(" + string.Join(", ", (args ?? new object[0]).Select(a => a ?? "null")) + ")";
		T Result<T>(string what, string name, object[] args)
		{
			Debug.Log("AndroidJava " + _class + "." + what + "<" + typeof(T).Name + "> " + name + Args(args));
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(_class + "." + name) : default;
		}
		public void Call(string methodName, params object[] args) => Debug.Log("AndroidJava " + _class + ".Call " + methodName + Args(args));
		public T Call<T>(string methodName, params object[] args) => Result<T>("Call", methodName, args);
		public T CallStatic<T>(string methodName, params object[] args) => Result<T>("CallStatic", methodName, args);
		public T GetStatic<T>(string fieldName) => Result<T>("GetStatic", fieldName, null);
		public void Dispose() { }
	}
	public class AndroidJavaClass : AndroidJavaObject { public AndroidJavaClass(string className) : base(className) { } }
	public static class AndroidJNI
	{
		public static int AttachCurrentThread() { Debug.Log("AndroidJNI.AttachCurrentThread"); return 0; }
	}
}
