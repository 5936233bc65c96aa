// Stand-in for the Unity engine (nothing is drawn): coroutines and what they may yield.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal bool m_Done;
		internal object m_Wait;
		internal int m_Frame;
		internal float m_Until;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { m_Owner = owner; m_Stack.Push(routine); }

		internal bool Ready()
		{
			if (m_Frame >= Time.frameCount) return false;
			if (m_Wait is WaitForSeconds) return Time.time >= m_Until;
			if (m_Wait is Coroutine) return ((Coroutine)m_Wait).m_Done;
			if (m_Wait is AsyncOperation) return ((AsyncOperation)m_Wait).isDone;
			if (m_Wait is WWW) return ((WWW)m_Wait).isDone;
			return true;
		}

		internal void Step()
		{
			while (!m_Done)
			{
				if (m_Owner.m_Destroyed) { m_Done = true; return; }
				IEnumerator top = m_Stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (System.Exception e) { Runtime.Report(e, m_Owner, "coroutine"); m_Done = true; return; }
				if (!more)
				{
					m_Stack.Pop();
					if (m_Stack.Count == 0) m_Done = true;
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator) { m_Stack.Push((IEnumerator)y); continue; }
				m_Wait = y;
				m_Frame = Time.frameCount;
				if (y is WaitForSeconds) m_Until = Time.time + ((WaitForSeconds)y).m_Seconds;
				return;
			}
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool m_Done;
		public bool isDone { get { return m_Done; } }
		/// <summary>
		/// Jumps straight from 0 to 1, whereas Unity's progress rises in steps while loading.
		/// </summary>
		public float progress { get { return m_Done ? 1f : 0f; } }
	}

	// Reaches no network: ends on the next frame with an error, no text and no bytes.
	public class WWW
	{
		readonly int m_Frame = Time.frameCount;
		public WWW(string url) { this.url = url; }
		public string url { get; private set; }
		public bool isDone { get { return Time.frameCount > m_Frame; } }
		public string error { get { return isDone ? "Could not resolve host: no network (stand-in)" : null; } }
		public string text { get { return ""; } }
		public byte[] bytes { get { return new byte[0]; } }
		public void Dispose() { }
	}
}
