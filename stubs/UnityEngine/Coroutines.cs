// Stand-in for the Unity engine's yield instructions: what a coroutine may wait for.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;

		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();

		internal bool done;

		internal int yieldFrame;

		internal float resumeAt;

		internal AsyncOperation waitFor;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push(routine);
		}
	}

	public abstract class AsyncOperation : YieldInstruction
	{
		/// <summary>
		/// Blocks until the operation is over.
		/// </summary>
		internal abstract void Wait();
	}
}
