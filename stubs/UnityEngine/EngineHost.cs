// Stand-in for the Unity engine (UnityEngine): EngineHost, the handle the console host drives the engine by (scenes, frames, input).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		public static Action<int> SceneBuilder;
		public static string[] SceneNames;
		public static bool QuitRequested { get; internal set; }
		public static List<GUIItem> LastGUI { get; private set; } = new List<GUIItem>();

		internal class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float due, repeat;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		// Lasting contacts from SendCollision, each with the collision its object was sent.
		static readonly List<(GameObject target, Collision2D collision)> lasting = new List<(GameObject, Collision2D)>();
		internal static List<GUIItem> gui = new List<GUIItem>();
		internal static int pendingLoad = -1;
		static int frameCount;

		// This frame's click and typed text, used up by the first control that takes them.
		internal static Vector2? click;
		internal static string typed;
		internal static Vector2 typedAt;

		// Input queued for the next frame.
		static Vector2? queuedClick;
		static string queuedText;
		static Vector2 queuedTextAt;
		static Touch? queuedTouch;
		static readonly Dictionary<KeyCode, int> keyFrames = new Dictionary<KeyCode, int>();

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public static void LoadScene(int n)
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.kept) DestroyNow(go);
			Application.loadedLevel = n;
			Application.loadedLevelName = SceneNames != null && n >= 0 && n < SceneNames.Length ? SceneNames[n] : "";
			SceneBuilder?.Invoke(n);
		}

		public static void Frame()
		{
			frameCount++;
			// A fixed 0.02 s step, scaled by timeScale, unlike Unity, where deltaTime is the
			// measured frame time; realtimeSinceStartup also steps 0.02 rather than reading a
			// clock.
			Time.deltaTime = 0.02f * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += 0.02f;
			ApplyInput();

			List<MonoBehaviour> list = Behaviours();
			foreach (MonoBehaviour b in list) Run(b, null);
			// FixedUpdate runs exactly once per frame here, unlike Unity, which runs it zero or
			// more times depending on the fixed timestep.
			foreach (MonoBehaviour b in list) Run(b, "FixedUpdate");
			// The physics step reports the contacts that last; one with a destroyed side is gone.
			lasting.RemoveAll(c => c.target == null || c.collision.gameObject == null);
			foreach (var c in lasting.ToArray()) SendContact(c.target, "OnCollisionStay2D", c.collision);
			foreach (MonoBehaviour b in list) Run(b, "Update");
			RunInvokes();
			RunCoroutines();
			foreach (MonoBehaviour b in list) Run(b, "LateUpdate");

			gui = new List<GUIItem>();
			foreach (MonoBehaviour b in list)
			{
				// Each behaviour's OnGUI is called once per frame, unlike Unity, which calls it
				// for each GUI event (layout, repaint, input), often several times a frame.
				GUI.Reset();
				GUILayout.Reset();
				Run(b, "OnGUI");
			}
			LastGUI = gui;
			click = null;
			typed = null;

			foreach (Object o in pendingDestroy.ToArray()) DestroyNow(o);
			pendingDestroy.Clear();
			if (pendingLoad >= 0)
			{
				int n = pendingLoad;
				pendingLoad = -1;
				LoadScene(n);
			}
		}

		public static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear();
			pendingDestroy.Clear();
			invokes.Clear();
			coroutines.Clear();
			lasting.Clear();
			gui = new List<GUIItem>();
			LastGUI = new List<GUIItem>();
			pendingLoad = -1;
			QuitRequested = false;
			frameCount = 0;
			Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0;
			Time.timeScale = 1;
			Application.loadedLevel = 0;
			Application.loadedLevelName = "";
			click = queuedClick = null;
			typed = queuedText = null;
			queuedTouch = null;
			keyFrames.Clear();
			Input.held.Clear();
			Input.down.Clear();
			Input.mouseHeld = Input.mouseDown = Input.mouseUp = false;
			Input.mousePosition = Vector3.zero;
			Input.touchList = new Touch[0];
			GUI.Reset();
			GUILayout.Reset();
			PlayerPrefs.Load();
		}

		public static void Click(float x, float y) { queuedClick = new Vector2(x, y); }

		public static void Type(float x, float y, string text)
		{
			queuedText = text;
			queuedTextAt = new Vector2(x, y);
		}

		public static void HoldKey(KeyCode key, int frames) { keyFrames[key] = frames; }

		public static void Touch(float x, float y, TouchPhase phase, float dx, float dy)
		{
			queuedTouch = new Touch { position = new Vector2(x, y), deltaPosition = new Vector2(dx, dy), phase = phase };
		}

		public static void SendTrigger(GameObject target, GameObject other)
		{
			if (target.GetComponent<Collider2D>()?.enabled == false) return;
			Collider2D collider = ColliderOf(other);
			// Only enabled behaviours get the message here, unlike Unity, which also sends trigger
			// messages to disabled behaviours.
			foreach (Component c in target.components.ToArray())
				if (c is MonoBehaviour b && b.enabled) Send(b, "OnTriggerEnter2D", collider);
		}

		/// <summary>
		/// No physics computes contacts here, unlike Unity: relative velocity is straight down at
		/// the given speed, with one contact at the target's position and an upward normal.
		/// </summary>
		public static void SendCollision(GameObject target, GameObject other, float speed)
		{
			Collision2D collision = new Collision2D
			{
				gameObject = other,
				collider = ColliderOf(other),
				rigidbody = other.GetComponent<Rigidbody2D>(),
				relativeVelocity = new Vector2(0, -speed),
				contacts = new[] { new ContactPoint2D { point = target.transform.position, normal = new Vector2(0, 1) } }
			};
			lasting.Add((target, collision));
			SendContact(target, "OnCollisionEnter2D", collision);
		}

		// Ends a contact SendCollision started: OnCollisionExit2D.
		public static void EndCollision(GameObject target, GameObject other)
		{
			int i = lasting.FindIndex(c => c.target == target && c.collision.gameObject == other);
			if (i < 0) return;
			SendContact(target, "OnCollisionExit2D", lasting[i].collision);
			lasting.RemoveAt(i);
		}

		static void SendContact(GameObject target, string message, Collision2D collision)
		{
			foreach (Component c in target.components.ToArray())
				if (c is MonoBehaviour b) Send(b, message, collision);
		}

		static Collider2D ColliderOf(GameObject go)
		{
			return go.GetComponent<Collider2D>() ?? new Collider2D { gameObject = go };
		}

		static void ApplyInput()
		{
			HashSet<KeyCode> held = new HashSet<KeyCode>();
			foreach (KeyCode key in new List<KeyCode>(keyFrames.Keys))
			{
				held.Add(key);
				if (--keyFrames[key] <= 0) keyFrames.Remove(key);
			}
			Input.down = new HashSet<KeyCode>(held);
			Input.down.ExceptWith(Input.held);
			Input.held = held;

			Input.mouseHeld = Input.mouseDown = Input.mouseUp = false;
			Input.touchList = new Touch[0];
			click = queuedClick;
			if (click != null)
			{
				// A click sets down, held and up all in the same frame, where Unity reports press
				// and release on separate frames.
				Input.mouseHeld = Input.mouseDown = Input.mouseUp = true;
				Input.mousePosition = new Vector3(click.Value.x, Screen.height - click.Value.y, 0);
			}
			typed = queuedText;
			typedAt = queuedTextAt;
			if (queuedTouch != null)
			{
				Touch t = queuedTouch.Value;
				Input.touchList = new[] { t };
				Input.mousePosition = t.position;
				Input.mouseHeld = t.phase == TouchPhase.Began || t.phase == TouchPhase.Moved || t.phase == TouchPhase.Stationary;
				Input.mouseDown = t.phase == TouchPhase.Began;
				Input.mouseUp = t.phase == TouchPhase.Ended;
			}
			queuedClick = null;
			queuedText = null;
			queuedTouch = null;
		}

		internal static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects)
				foreach (Component c in go.components)
					if (c is MonoBehaviour b) list.Add(b);
			return list;
		}

		static bool Live(MonoBehaviour b)
		{
			return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
		}

		// Start comes once, before a behaviour's first update; method null runs only that.
		static void Run(MonoBehaviour b, string method)
		{
			if (!Live(b)) return;
			if (!b.started)
			{
				b.started = true;
				Send(b, "Start");
				if (!Live(b)) return;
			}
			if (method != null) Send(b, method);
		}

		/// <summary>AddComponent as a loaded scene has it: the inspector's values go in before Awake and OnEnable.</summary>
		public static Component AddComponent(GameObject go, Type type, Action<Component> inspector)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = go;
			go.components.Add(c);
			inspector?.Invoke(c);
			if (c is MonoBehaviour b)
			{
				Send(b, "Awake");
				if (b.enabled && go.activeInHierarchy) Send(b, "OnEnable");
			}
			return c;
		}

		// Calls a script method by name, whatever its access; what it throws is printed and the frame goes on.
		internal static void Send(MonoBehaviour b, string name, params object[] args)
		{
			// The method must take exactly as many parameters as are passed, so a parameterless
			// OnCollisionEnter2D is not called, unlike Unity, which accepts collision messages
			// without the argument.
			MethodInfo m = Find(b.GetType(), name, args.Length);
			if (m == null) return;
			try { m.Invoke(b, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}

		static MethodInfo Find(Type type, string name, int parameters)
		{
			MethodInfo found;
			if (methods.TryGetValue((type, name), out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == parameters) { found = m; break; }
			methods[(type, name)] = found;
			return found;
		}

		// Due once the clock has reached the time, give or take float rounding of the summed steps.
		static bool Due(float time) { return Time.time + 0.0001f >= time; }

		static void RunInvokes()
		{
			foreach (Invocation i in invokes.ToArray())
			{
				if (i.target.destroyed) { invokes.Remove(i); continue; }
				if (!Due(i.due)) continue;
				if (i.repeat < 0) invokes.Remove(i);
				else i.due += i.repeat;
				Send(i.target, i.method);
			}
		}

		// Resumes a coroutine: null waits a frame, WaitForSeconds until the scaled clock has passed it.
		internal static void Step(Coroutine c)
		{
			c.lastStep = frameCount;
			try
			{
				if (!c.routine.MoveNext()) { c.done = true; return; }
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				c.done = true;
				return;
			}
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			c.resumeAt = wait != null ? Time.time + wait.seconds : 0;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) c.done = true;
				else if (c.lastStep < frameCount && Due(c.resumeAt)) Step(c);
				if (c.done) coroutines.Remove(c);
			}
		}

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour b && b.enabled) Send(b, nowActive ? "OnEnable" : "OnDisable");
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) ActiveChanged(child.gameObject, nowActive);
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) DestroyComponent(c);
				go.transform.parent?.children.Remove(go.transform);
				objects.Remove(go);
			}
			else if (o is Component c)
			{
				if (c is Transform) return;
				DestroyComponent(c);
				c.gameObject.components.Remove(c);
				return;
			}
			o.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour b)
			{
				if (Live(b)) Send(b, "OnDisable");
				Send(b, "OnDestroy");
			}
			c.destroyed = true;
		}
	}
}
