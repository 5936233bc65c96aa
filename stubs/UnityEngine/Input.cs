// Stand-in for the Unity engine (nothing is drawn): Input holds the touches and keys that Engine fed for this frame only.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None = 0, Escape = 27 }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	/// <summary>
	/// Has no GetKey, GetKeyUp, mouse or axis queries, and KeyCode defines only None and Escape,
	/// unlike Unity's Input.
	/// </summary>
	public sealed class Input
	{
		static List<Touch> s_Pending = new List<Touch>(), s_Current = new List<Touch>();
		internal static HashSet<KeyCode> s_PendingKeys = new HashSet<KeyCode>();
		static HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();

		public static int touchCount { get { return s_Current.Count; } }
		public static Touch GetTouch(int index) { return s_Current[index]; }
		public static bool GetKeyDown(KeyCode key) { return s_Keys.Contains(key); }

		internal static void Feed(int fingerId, Vector2 position, TouchPhase phase)
		{
			s_Pending.Add(new Touch { fingerId = fingerId, position = position, phase = phase });
		}

		internal static void BeginFrame()
		{
			List<Touch> t = s_Current; s_Current = s_Pending; s_Pending = t;
			HashSet<KeyCode> k = s_Keys; s_Keys = s_PendingKeys; s_PendingKeys = k;
		}

		internal static void EndFrame() { s_Current.Clear(); s_Keys.Clear(); }

		internal static void Clear() { s_Pending.Clear(); s_Current.Clear(); s_PendingKeys.Clear(); s_Keys.Clear(); }
	}
}
