// Stand-in for the Unity engine's Coroutine: a running iterator that Engine.Frame advances once per frame.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		private float waitUntil = float.NegativeInfinity;
		private Coroutine waitingFor;
		internal int lastStepFrame;
		internal bool done;

		internal Coroutine(IEnumerator routine) => stack.Push(routine);

		/// <summary>True when the coroutine may run again this frame.</summary>
		internal bool Ready
		{
			get
			{
				if (done || lastStepFrame == Engine.frame)
				{
					return false;
				}
				if (waitingFor != null && !waitingFor.done)
				{
					return false;
				}
				return Time.time + 1e-5f >= waitUntil;
			}
		}

		/// <summary>Runs up to the next yield; a yielded IEnumerator runs nested at once.</summary>
		internal void Step()
		{
			lastStepFrame = Engine.frame;
			waitingFor = null;
			waitUntil = float.NegativeInfinity;
			while (!done)
			{
				IEnumerator top = stack.Peek();
				bool more = top.MoveNext();
				if (done)
				{
					return;
				}
				if (!more)
				{
					stack.Pop();
					done = stack.Count == 0;
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator nested)
				{
					stack.Push(nested);
					continue;
				}
				if (current is WaitForSeconds wait)
				{
					waitUntil = Time.time + wait.seconds;
				}
				else if (current is Coroutine other)
				{
					waitingFor = other;
				}
				return;
			}
		}
	}
}
