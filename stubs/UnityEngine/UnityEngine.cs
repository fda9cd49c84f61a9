// Stand-in for the Unity engine, not Unity itself: only the members that the game's scripts, the
// example host and the replacements in stubs/ call, doing what Unity does for these scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object _object)
		{
			return _object != null && !_object.destroyed;
		}

		/// <summary>
		/// Destruction is immediate here: the object tests false and a component leaves its object
		/// at once, while Unity delays destruction until the current frame's update loop ends.
		/// </summary>
		public static void Destroy(Object _object)
		{
			_object.destroyed = true;
			if(_object is Component component)
			{component.gameObject.components.Remove(component);}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken;
		internal bool started;

		public void StartCoroutine(IEnumerator _routine)
		{
			Engine.Step(this, _routine);
		}

		public void Invoke(string _method, float _delay)
		{
			Engine.Schedule(this, _delay, () => Engine.Call(this, _method));
		}

		public static void print(object _message)
		{
			Debug.Log(_message);
		}
	}

	public class GameObject : Object
	{
		public Transform transform;
		internal List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string _name = "New Game Object")
		{
			name = _name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			// Unity runs Awake and OnEnable at once when a component is added to an active object;
			// this stub holds them back while a scene is being built.
			if(active && !Engine.building)
			{Engine.Enable(component);}
			return component;
		}

		public void SetActive(bool _value)
		{
			if(active == _value || Engine.building)
			{active = _value; return;}
			active = _value;
			if(!active)
			{Engine.Stop(this);}
			foreach(Component component in components.ToArray())
			{
				if(active) {Engine.Enable(component);}
				else {Engine.Call(component, "OnDisable");}
			}
		}

		/// <summary>
		/// A message that no component answers is dropped silently here, unlike Unity, whose
		/// default SendMessage options log an error.
		/// </summary>
		public void SendMessage(string _method, object _value = null)
		{
			foreach(Component component in components.ToArray())
			{Engine.Call(component, _method, _value);}
		}
	}

	/// <summary>
	/// The host's entry, not a Unity member: the loaded scene's objects and the player loop, which
	/// runs fixed frames of 1/60 s: Start, Update, then the coroutines and invokes that fall due.
	/// </summary>
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();
		public static string scene;
		internal static bool building;
		internal static int frame;
		static List<(MonoBehaviour owner, int frame, float due, Action action)> timers = new List<(MonoBehaviour, int, float, Action)>();

		public static void Run(float _seconds)
		{
			for(int i = 0; i < Math.Round(_seconds * 60); i++)
			{
				frame++;
				foreach(MonoBehaviour behaviour in Live())
				{
					if(!behaviour.started && behaviour && behaviour.gameObject.activeSelf)
					{behaviour.started = true; Call(behaviour, "Start");}
				}
				foreach(MonoBehaviour behaviour in Live())
				{
					if(behaviour.started && behaviour && behaviour.gameObject.activeSelf)
					{Call(behaviour, "Update");}
				}
				foreach(var timer in timers.ToArray())
				{
					if(timer.frame < frame && timer.due <= Time.time && timers.Remove(timer))
					{timer.action();}
				}
			}
		}

		static List<MonoBehaviour> Live()
		{
			return objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}

		internal static void Schedule(MonoBehaviour _owner, float _delay, Action _action)
		{
			timers.Add((_owner, frame, Time.time + _delay, _action));
		}

		internal static void Step(MonoBehaviour _owner, IEnumerator _routine)
		{
			if(!_routine.MoveNext())
			{return;}
			WaitForSeconds wait = _routine.Current as WaitForSeconds;
			Schedule(_owner, wait == null ? 0 : wait.seconds, () => Step(_owner, _routine));
		}

		internal static void Stop(GameObject _object)
		{
			timers.RemoveAll(t => t.owner != null && t.owner.gameObject == _object);
		}

		internal static void Enable(Component _component)
		{
			MonoBehaviour behaviour = _component as MonoBehaviour;
			if(behaviour == null)
			{return;}
			if(!behaviour.awoken)
			{behaviour.awoken = true; Call(behaviour, "Awake");}
			Call(behaviour, "OnEnable");
		}

		internal static void Call(object _target, string _method, object _value = null)
		{
			MethodInfo method = _target.GetType().GetMethod(_method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(method != null)
			{method.Invoke(_target, method.GetParameters().Length == 0 ? null : new[] { _value });}
		}

		internal static void Load(string _name, Action _build)
		{
			foreach(GameObject old in objects.ToArray())
			{old.SetActive(false); old.destroyed = true;}
			objects.Clear();
			timers.Clear();
			scene = _name;
			building = true;
			_build();
			building = false;
			foreach(GameObject loaded in objects.ToArray())
			{
				if(loaded.activeSelf)
				{foreach(Component component in loaded.components.ToArray()) {Enable(component);}}
			}
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float _x, float _y) { x = _x; y = _y; }

		public static implicit operator Vector3(Vector2 _v) { return new Vector3(_v.x, _v.y, 0); }
		public static implicit operator Vector2(Vector3 _v) { return new Vector2(_v.x, _v.y); }
		public override string ToString() { return string.Format("({0:F2}, {1:F2})", x, y); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float _x, float _y, float _z) { x = _x; y = _y; z = _z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float _r, float _g, float _b, float _a) { r = _r; g = _g; b = _b; a = _a; }
	}

	public class Sprite : Object {}
	public class AudioClip : Object {}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool isPlaying;

		/// <summary>
		/// Only the flag is set, and it never clears: no sound plays and no clip ends, unlike
		/// Unity.
		/// </summary>
		public void Play() { isPlaying = true; }
	}

	public class Material : Object
	{
		// Only the main texture, the one the scripts scroll.
		public Vector2 mainTextureOffset;

		/// <summary>
		/// The texture name is ignored, unlike Unity, which sets the offset of the named texture
		/// property.
		/// </summary>
		public void SetTextureOffset(string _texture, Vector2 _offset) { mainTextureOffset = _offset; }
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public static class Time
	{
		public static float time { get { return Engine.frame / 60f; } }
		/// <summary>
		/// Each frame is exactly 1/60 s, unlike Unity, where the step follows real frame time.
		/// </summary>
		public static float deltaTime { get { return 1 / 60f; } }
	}

	public static class Debug
	{
		public static void Log(object _message) { Console.WriteLine(_message); }
		public static void LogError(object _message) { Console.WriteLine("Error: " + _message); }
	}

	/// <summary>Kept in PlayerPrefs.txt in the working directory, one key=value a line.</summary>
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values()
		{
			if(values == null)
			{
				values = new Dictionary<string, string>();
				foreach(string line in File.Exists(file) ? File.ReadAllLines(file) : new string[0])
				{
					int split = line.IndexOf('=');
					if(split > 0) {values[line.Substring(0, split)] = line.Substring(split + 1);}
				}
			}
			return values;
		}

		public static bool HasKey(string _key) { return Values().ContainsKey(_key); }
		public static string GetString(string _key) { return Values().TryGetValue(_key, out string value) ? value : ""; }
		public static int GetInt(string _key) { return int.TryParse(GetString(_key), out int value) ? value : 0; }
		public static void SetInt(string _key, int _value) { SetString(_key, _value.ToString()); }

		public static void SetString(string _key, string _value)
		{
			Values()[_key] = _value;
			// Every write saves the whole file at once, while Unity writes on quit or on
			// PlayerPrefs.Save.
			File.WriteAllLines(file, values.Select(pair => pair.Key + "=" + pair.Value));
		}

		public static void DeleteAll()
		{
			Values().Clear();
			File.Delete(file);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float _seconds) { seconds = _seconds; }
	}

	public class AsyncOperation
	{
		public float progress;
		public bool allowSceneActivation;
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string _header) {}
	}

	public class HideInInspector : Attribute {}
}
