// Stand-in for the Unity engine's player loop (not a Unity type): the host API that runs frames, lifecycle messages and destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	/// <summary>
	/// Runs the scene: Frame runs Starts, FixedUpdate, Update, coroutines, LateUpdate, then destroys.
	/// Exceptions thrown by scripts propagate to the caller.
	/// </summary>
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		private static readonly List<Object> pending = new List<Object>();
		private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		internal static int frame;
		private static bool inFrame;

		/// <summary>The level list that Application.loadedLevel indexes.</summary>
		public static List<string> Levels { get; set; } = new List<string>();

		/// <summary>Runs one frame of deltaTime seconds (scaled by Time.timeScale).</summary>
		public static void Frame(float deltaTime = 1f / 60f)
		{
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			frame++;
			inFrame = true;
			try
			{
				for (int i = 0; i < behaviours.Count; i++)
				{
					MonoBehaviour mb = behaviours[i];
					if (!mb.started && mb.IsLive)
					{
						mb.started = true;
						Call(mb, "Start");
					}
				}
				// FixedUpdate runs exactly once per Frame and sees that frame's Time.deltaTime.
				// Unity instead runs it zero or more times per frame on a fixed timestep, and
				// Time.deltaTime reports fixedDeltaTime inside it.
				RunPhase("FixedUpdate");
				RunPhase("Update");
				foreach (MonoBehaviour mb in behaviours.ToArray())
				{
					foreach (Coroutine co in mb.routines.ToArray())
					{
						if (!mb.destroyed && mb.gameObject.activeInHierarchy && co.Ready)
						{
							co.Step();
						}
						if (co.done)
						{
							mb.routines.Remove(co);
						}
					}
				}
				RunPhase("LateUpdate");
				for (int i = 0; i < pending.Count; i++)
				{
					DestroyNow(pending[i]);
				}
				pending.Clear();
			}
			finally
			{
				inFrame = false;
				Input.EndFrame();
			}
		}

		public static void Frames(int count, float deltaTime = 1f / 60f)
		{
			while (count-- > 0)
			{
				Frame(deltaTime);
			}
		}

		/// <summary>Drops every object without messages; resets time, input, prefs, application, screen, camera.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				go.components.ForEach(c => c.destroyed = true);
			}
			objects.Clear();
			behaviours.Clear();
			pending.Clear();
			frame = 0;
			inFrame = false;
			Levels = new List<string>();
			PlayerPrefs.DeleteAll();
			Input.Reset();
			Time.Reset();
			Application.Reset();
			Screen.Reset();
			Camera.main = null;
		}

		private static void RunPhase(string message)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (mb.started && mb.IsLive)
				{
					Call(mb, message);
				}
			}
		}

		internal static void Destroy(Object obj)
		{
			if (inFrame)
			{
				pending.Add(obj);
			}
			else
			{
				// Outside a frame, the object and its OnDisable and OnDestroy calls go at once.
				// Unity always delays Destroy until after the current Update loop.
				DestroyNow(obj);
			}
		}

		private static void DestroyNow(Object obj)
		{
			if (obj is GameObject go)
			{
				DestroyObject(go);
			}
			else if (obj is Component c)
			{
				DestroyComponent(c);
			}
		}

		/// <summary>Components (OnDisable, OnDestroy), then children, then the object itself.</summary>
		private static void DestroyObject(GameObject go)
		{
			if (go.dying)
			{
				return;
			}
			go.dying = true;
			foreach (Component c in go.components.Where(c => !(c is Transform)).ToArray())
			{
				DestroyComponent(c);
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				DestroyObject(child.gameObject);
			}
			go.transform.Detach();
			go.transform.destroyed = true;
			go.destroyed = true;
			objects.Remove(go);
		}

		private static void DestroyComponent(Component c)
		{
			if (c.destroyed)
			{
				return;
			}
			if (c is MonoBehaviour mb)
			{
				SetEnabled(mb, false);
				if (mb.awoken)
				{
					Call(mb, "OnDestroy");
				}
				mb.StopAllCoroutines();
				behaviours.Remove(mb);
			}
			c.destroyed = true;
			c.gameObject.components.Remove(c);
		}

		/// <summary>Destroys, as Destroy does, every root not marked DontDestroyOnLoad.</summary>
		internal static void UnloadScene()
		{
			foreach (GameObject go in objects.Where(go => !go.keepOnLoad && go.transform.parent == null).ToArray())
			{
				Destroy(go);
			}
		}

		/// <summary>Awake (first time only), then OnEnable when enabled.</summary>
		internal static void Activate(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake");
			}
			if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
			{
				SetEnabled(mb, true);
			}
		}

		/// <summary>OnEnable or OnDisable, always in pairs.</summary>
		internal static void SetEnabled(MonoBehaviour mb, bool value)
		{
			if (mb.onEnableCalled != value)
			{
				mb.onEnableCalled = value;
				Call(mb, value ? "OnEnable" : "OnDisable");
			}
		}

		/// <summary>Activation or deactivation messages on the object and its self-active descendants.</summary>
		internal static void Propagate(GameObject go, bool active)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour mb && !mb.destroyed)
				{
					if (active)
					{
						Activate(mb);
					}
					else
					{
						SetEnabled(mb, false);
						mb.StopAllCoroutines();
					}
				}
			}
			foreach (Transform child in go.transform.children.Where(t => t.gameObject.activeSelf).ToArray())
			{
				Propagate(child.gameObject, active);
			}
		}

		/// <summary>Calls a parameterless message if present; an IEnumerator result runs as a coroutine.</summary>
		internal static void Call(MonoBehaviour mb, string message)
		{
			MethodInfo m = Lookup(mb.GetType(), message, 0);
			if (m != null)
			{
				object result = Invoke(m, mb, null);
				if (result is IEnumerator routine && !mb.destroyed)
				{
					mb.StartCoroutine(routine);
				}
			}
		}

		/// <summary>True when a MonoBehaviour of the active object had the method.</summary>
		internal static bool Send(GameObject go, string message, object value)
		{
			if (!go || !go.activeInHierarchy)
			{
				return false;
			}
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || mb.destroyed)
				{
					continue;
				}
				MethodInfo m = Lookup(mb.GetType(), message, value == null ? 0 : 1) ?? Lookup(mb.GetType(), message, value == null ? 1 : 0);
				if (m != null)
				{
					received = true;
					Invoke(m, mb, m.GetParameters().Length == 0 ? null : new object[] { value });
				}
			}
			return received;
		}

		private static MethodInfo Lookup(Type type, string name, int parameters)
		{
			var key = (type, name, parameters);
			if (!methods.TryGetValue(key, out MethodInfo found))
			{
				const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
				for (Type t = type; t != null && found == null; t = t.BaseType)
				{
					found = t.GetMethods(flags).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters && !m.IsGenericMethodDefinition);
				}
				methods[key] = found;
			}
			return found;
		}

		private static object Invoke(MethodInfo m, object target, object[] args)
		{
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e) when (e.InnerException != null)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}
	}
}
