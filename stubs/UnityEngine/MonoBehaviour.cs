// Stand-in for the Unity engine: MonoBehaviour (Invoke by name, coroutines), yield instructions, AsyncOperation.
using System;
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void Invoke(string n, float t) => Host.invokes.Add(new Host.Inv { m = this, n = n, t = Host.now + t });
		public void CancelInvoke(string n) => Host.invokes.RemoveAll(i => ReferenceEquals(i.m, this) && i.n == n);

		public Coroutine StartCoroutine(string n) => Host.Call(this, n) is IEnumerator e ? StartCoroutine(e) : null;
		public Coroutine StartCoroutine(IEnumerator e)
		{
			var c = new Coroutine { e = e, m = this };
			Host.coroutines.Add(c);
			c.Step();
			return c;
		}
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float t;
		public WaitForSeconds(float seconds) { t = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		/// <summary>
		/// progress stays 0 until the pending scene loads at the end of a frame, then jumps to 1,
		/// while Unity reports values in between.
		/// </summary>
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal IEnumerator e;
		internal MonoBehaviour m;
		internal bool done;
		internal object w;
		internal double wake;
		internal int frame;

		internal bool Ready => w is Coroutine c ? c.done : w is AsyncOperation a ? a.isDone : Host.now >= wake - 1e-6;
		internal void Step()
		{
			frame = Host.frame;
			try { done = !e.MoveNext(); }
			catch (Exception x) { Host.Fail(x); done = true; }
			if (done) return;
			w = e.Current;
			wake = w is WaitForSeconds s ? Host.now + s.t : 0;
		}
	}
}
