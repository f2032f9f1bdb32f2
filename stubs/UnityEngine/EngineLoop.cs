// Stand-in for Unity (UnityEngine): the frame loop, messages, Time, Input, Application, Screen, Debug, Random, Resources, PlayerPrefs and scenes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	#region Frame loop
	public static class EngineLoop {
		public const float FrameTime = 0.02f;
		internal static List<GameObject> sObjects = new List<GameObject>();
		static Dictionary<(Type, string), MethodInfo> sMethods = new Dictionary<(Type, string), MethodInfo>();

		internal static IEnumerable<Component> Components(bool activeOnly) =>
			sObjects.Where(g => !activeOnly || g.activeInHierarchy).SelectMany(g => g.mComponents);

		internal static void Send(Component c, string name, object arg = null) {
			var t = c.GetType();
			if (!sMethods.TryGetValue((t, name), out var m)) {
				for (var k = t; k != null && m == null; k = k.BaseType)
					m = k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
				sMethods[(t, name)] = m;
			}
			if (m == null) return;
			try {
				m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
			} catch (Exception e) {
				Debug.LogError(e);
			}
		}

		static bool Live(MonoBehaviour b) => !b.mDestroyed && b.mAwake && b.enabled && b.gameObject.activeInHierarchy;

		static void Broadcast(string message) {
			foreach (var b in Components(false).OfType<MonoBehaviour>().ToList()) {
				if (!Live(b)) continue;
				if (!b.mStarted) {
					b.mStarted = true;
					Send(b, "Start");
				}
				if (message != null && Live(b)) Send(b, message);
			}
		}

		internal static void WakeAll() {
			foreach (var g in sObjects.Where(g => !g.transform.mParent).ToList()) g.Wake();
		}

		/// <summary>
		/// Every frame here lasts exactly 0.02 s and runs FixedUpdate once, while Unity's frame
		/// length varies and FixedUpdate runs zero or more times per frame.
		/// </summary>
		public static void Step() {
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.unscaledDeltaTime = FrameTime;
			Time.realtimeSinceStartup += FrameTime;
			WakeAll();
			Broadcast(null);
			Broadcast("FixedUpdate");
			// Unlike Unity's physics, this only applies drag and moves by velocity: no gravity,
			// collisions or collision messages.
			foreach (var r in Components(true).OfType<Rigidbody>().ToList()) {
				r.velocity *= Mathf.Clamp01(1 - r.drag * Time.deltaTime);
				r.transform.position += r.velocity * Time.deltaTime;
			}
			Broadcast("Update");
			Broadcast("LateUpdate");
			Input.EndFrame();
			SceneManager.Finish();
		}

		public static void Run(float seconds) {
			for (int i = (int)MathF.Ceiling(seconds / FrameTime - 0.001f); i > 0; i--) Step();
		}

		public static void Reset() {
			foreach (var g in sObjects.ToList()) Object.Destroy(g);
			foreach (var o in Resources.sAssets.Values) Object.Destroy(o);
			Resources.sAssets.Clear();
			Time.deltaTime = Time.time = Time.unscaledDeltaTime = Time.realtimeSinceStartup = 0;
			Time.timeScale = 1;
			Input.SetAxes(0, 0);
			Input.SetMouse(false, Vector3.zero);
			Input.SetTouches();
			Input.EndFrame();
			SceneManager.Clear();
			Random.seed = 0;
			AudioController.SetGlobalVolume(1);
		}
	}
	#endregion

	#region Time and input
	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public struct Touch {
		public Vector2 position;
	}

	public static class Input {
		static float sH, sV;
		static bool sMouse, sMouseDown, sMouseUp, sKeyDown;
		static Vector2[] sTouches = { };

		public static void SetAxes(float h, float v) {
			sKeyDown |= sH == 0 && sV == 0 && (h != 0 || v != 0);
			sH = h;
			sV = v;
		}
		public static void SetMouse(bool held, Vector3 position) {
			sMouseDown |= held && !sMouse;
			sMouseUp |= !held && sMouse;
			sMouse = held;
			mousePosition = position;
		}
		public static void SetTouches(params Vector2[] positions) => sTouches = positions;
		internal static void EndFrame() => sMouseDown = sMouseUp = sKeyDown = false;

		/// <summary>
		/// Returns the set value directly, while Unity smooths keyboard axes over several frames.
		/// </summary>
		public static float GetAxis(string name) => name == "Horizontal" ? sH : name == "Vertical" ? sV : 0;
		public static bool anyKey => sH != 0 || sV != 0 || sMouse;
		public static bool anyKeyDown => sKeyDown || sMouseDown;
		public static bool GetMouseButton(int b) => b == 0 && sMouse;
		public static bool GetMouseButtonDown(int b) => b == 0 && sMouseDown;
		public static bool GetMouseButtonUp(int b) => b == 0 && sMouseUp;
		public static Vector3 mousePosition { get; private set; }
		public static int touchCount => sTouches.Length;
		public static Touch GetTouch(int i) => new Touch { position = sTouches[i] };
	}
	#endregion

	#region Application services
	public static class Application {
		public static bool isEditor { get; set; } = true;
		/// <summary>
		/// Only prints the address, while Unity opens it.
		/// </summary>
		public static void OpenURL(string url) => Console.WriteLine("open: " + url);
	}

	public static class Screen {
		/// <summary>
		/// Fixed at 1280 by 720 here; Unity reports the actual screen size.
		/// </summary>
		public static int width => 1280;
		public static int height => 720;
	}

	public static class Debug {
		public static void Log(object m) => Console.Error.WriteLine(m);
		public static void LogWarning(object m) => Console.Error.WriteLine("warning: " + m);
		public static void LogError(object m) => Console.Error.WriteLine("error: " + m);
	}

	public static class Random {
		static int sSeed;
		static System.Random sRandom = new System.Random(0);
		/// <summary>
		/// Seeds System.Random, so a given seed yields a different sequence here than in Unity.
		/// </summary>
		public static int seed { get => sSeed; set => sRandom = new System.Random(sSeed = value); }
		public static int Range(int min, int max) => min >= max ? min : sRandom.Next(min, max);
		public static float Range(float min, float max) => min + (float)sRandom.NextDouble() * (max - min);
	}
	#endregion

	#region Assets and saves
	public static class Resources {
		internal static Dictionary<string, Object> sAssets = new Dictionary<string, Object>();

		public static void Register(string name, Object asset) {
			if (asset is GameObject g) {
				foreach (var d in g.Tree()) d.mAsset = true;
				EngineLoop.sObjects.RemoveAll(x => x.mAsset);
			}
			sAssets[name] = asset;
		}
		public static Object Load(string name) => sAssets.GetValueOrDefault(name);
		/// <summary>
		/// Does nothing here; Unity's version frees unused assets and returns an AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public static class PlayerPrefs {
		static string sPath = "PlayerPrefs.txt";
		static Dictionary<string, string> sData;

		public static string FilePath { get => sPath; set { sPath = value; sData = null; } }
		static Dictionary<string, string> Data => sData ??= File.Exists(sPath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(sPath)) : new Dictionary<string, string>();

		public static bool HasKey(string key) => Data.ContainsKey(key);
		public static string GetString(string key, string def = "") => Data.GetValueOrDefault(key, def);
		public static int GetInt(string key, int def = 0) => int.TryParse(GetString(key), out var v) ? v : def;
		public static float GetFloat(string key, float def = 0) => float.TryParse(GetString(key), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var v) ? v : def;
		public static void SetString(string key, string value) => Data[key] = value;
		public static void SetInt(string key, int value) => Data[key] = value.ToString();
		public static void SetFloat(string key, float value) => Data[key] = value.ToString("R", System.Globalization.CultureInfo.InvariantCulture);
		public static void DeleteAll() => Data.Clear();
		/// <summary>
		/// Values set without Save are lost here, while Unity also writes PlayerPrefs to disk when
		/// the application quits.
		/// </summary>
		public static void Save() => File.WriteAllText(sPath, JsonSerializer.Serialize(Data));
	}
	#endregion
}

namespace UnityEngine.SceneManagement {
	public enum LoadSceneMode { Single, Additive }

	public struct Scene {
		public string name;
	}

	public static class SceneManager {
		public static Action<string> SceneBuilder;
		public static event Action<Scene, LoadSceneMode> sceneLoaded;
		static string sPending, sActive = "";

		public static void LoadScene(string name) => sPending = name;
		public static Scene GetActiveScene() => new Scene { name = sActive };

		internal static void Finish() {
			if (sPending == null) return;
			sActive = sPending;
			sPending = null;
			foreach (var g in EngineLoop.sObjects.Where(g => !g.transform.mParent && !g.mKept).ToList()) Object.Destroy(g);
			SceneBuilder?.Invoke(sActive);
			EngineLoop.WakeAll();
			sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
		}

		internal static void Clear() {
			sceneLoaded = null;
			sPending = null;
			sActive = "";
		}
	}
}
