// Stand-in for Unity's runtime services: Time, Debug, PlayerPrefs, Application, Screen, Input, coroutine
// waits, WWW, JsonUtility, Physics and the camera, sound and trail components. There is no renderer, no
// sound device and no network here: they keep their state and draw or play nothing. SceneManager
// (UnityEngine.SceneManagement) is empty: the game names it in a using directive only, so that it compiles.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		// A fixed step: mobile Unity runs at 30 frames a second.
		public static float deltaTime
		{
			get { return 1f / 30f; }
		}

		public static float time;
	}

	public static class Debug
	{
		public static Action<string> Output = Console.WriteLine;

		public static void Log(object message)
		{
			Output(message == null ? "Null" : message.ToString());
		}
	}

	public static class Application
	{
		// The save folder comes from GAME_SAVE_DIR, so that tests and tries can use a fresh one.
		public static string persistentDataPath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
				if (string.IsNullOrEmpty(dir))
					dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".fruitgame");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}
	}

	// Kept in a file of the save folder, so that what the game saves is there at the next start.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> prefs;

		static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
		}

		static Dictionary<string, string> Prefs
		{
			get
			{
				if (prefs == null)
				{
					prefs = File.Exists(FilePath)
						? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
						: new Dictionary<string, string>();
				}
				return prefs;
			}
		}

		public static void SetInt(string key, int value)
		{
			Prefs[key] = value.ToString();
		}

		public static int GetInt(string key, int defaultValue)
		{
			string v;
			int i;
			return Prefs.TryGetValue(key, out v) && int.TryParse(v, out i) ? i : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Prefs[key] = value;
		}

		public static string GetString(string key, string defaultValue)
		{
			string v;
			return Prefs.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static void Save()
		{
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs));
		}
	}

	public static class Screen
	{
		// A fixed portrait screen.
		public static int width
		{
			get { return 640; }
		}

		public static int height
		{
			get { return 960; }
		}

		public static bool autorotateToPortrait;
		public static bool autorotateToPortraitUpsideDown;
		public static bool autorotateToLandscapeLeft;
		public static bool autorotateToLandscapeRight;
	}

	public enum KeyCode
	{
		Escape = 27
	}

	public struct Touch
	{
		public Vector2 position;

		public Touch(Vector2 position)
		{
			this.position = position;
		}
	}

	// The host (Engine.Touch, Engine.PressKey) injects the player's touches and keys.
	public static class Input
	{
		internal static readonly List<Touch> touches = new List<Touch>();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> keysUpNext = new HashSet<KeyCode>();

		public static int touchCount
		{
			get { return touches.Count; }
		}

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return keysDown.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return keysUp.Contains(key);
		}

		internal static void EndFrame()
		{
			keysDown.Clear();
			keysUp.Clear();
			keysUp.UnionWith(keysUpNext);
			keysUpNext.Clear();
		}
	}

	public class YieldInstruction
	{
	}

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	// There is no network here: a request finishes at once with an error.
	public class WWW
	{
		public WWW(string url)
		{
			error = "Could not resolve host: no network (" + url + ")";
		}

		public string error { get; private set; }

		public string text
		{
			get { return ""; }
		}
	}

	public static class JsonUtility
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		public static T FromJson<T>(string json)
		{
			return JsonSerializer.Deserialize<T>(json, options);
		}

		public static string ToJson(object obj)
		{
			return JsonSerializer.Serialize(obj, obj.GetType(), options);
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get { return Object.FindObjectOfType(typeof(Camera)) as Camera; }
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioListener : Behaviour
	{
	}

	// No sound device: it keeps which clip plays, and how.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public bool loop;
		public bool isPlaying;

		public void Play()
		{
			isPlaying = clip != null;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class TrailRenderer : Component
	{
		public float startWidth;
		public float endWidth;
	}

	// Android's Java bridge: there is no Android here; a call is logged and returns nothing.
	public class AndroidJavaObject
	{
		readonly string className;

		public AndroidJavaObject(string className)
		{
			this.className = className;
		}

		public void Call(string methodName, params object[] args)
		{
			Debug.Log("AndroidJava " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}

		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			Call(methodName, args);
			if (typeof(ReturnType) == typeof(AndroidJavaObject))
				return (ReturnType)(object)new AndroidJavaObject(className + "." + methodName + "()");
			return default(ReturnType);
		}

		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
		{
			return Call<ReturnType>(methodName, args);
		}

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			Debug.Log("AndroidJava " + className + "." + fieldName);
			if (typeof(FieldType) == typeof(AndroidJavaObject))
				return (FieldType)(object)new AndroidJavaObject(className + "." + fieldName);
			return default(FieldType);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}

namespace UnityEngine.SceneManagement
{
	// Named in a using directive only, so that it compiles; nothing of it is called.
	public static class SceneManager
	{
	}
}
