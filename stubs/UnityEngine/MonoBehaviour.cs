// Stand-in for the Unity engine's MonoBehaviour: base of the game's scripts; Engine runs their messages and coroutines.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
		internal bool onEnableCalled;
		internal readonly List<Coroutine> routines = new List<Coroutine>();

		/// <summary>Runs the iterator at once up to its first yield, then once per frame after Update.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine(routine);
			routines.Add(co);
			co.Step();
			if (co.done)
			{
				routines.Remove(co);
			}
			return co;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine co in routines)
			{
				co.done = true;
			}
			routines.Clear();
		}
	}
}
