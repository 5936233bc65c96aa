// Stand-in for the Unity engine (nothing is drawn): base of engine objects; destroyed objects compare equal to null.
using System;

namespace UnityEngine
{
	public class Object
	{
		string m_Name = "";
		internal bool m_Destroyed;

		public string name
		{
			get { Component c = this as Component; return c != null && c.m_GameObject != null ? c.m_GameObject.name : m_Name; }
			set { Component c = this as Component; if (c != null && c.m_GameObject != null) c.m_GameObject.name = value; else m_Name = value; }
		}

		internal Object RawClone() { return (Object)MemberwiseClone(); }

		static bool IsNull(Object o) { return (object)o == null || o.m_Destroyed; }
		public static bool operator ==(Object a, Object b) { bool an = IsNull(a), bn = IsNull(b); return an || bn ? an && bn : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && m_Destroyed; }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		/// <summary>
		/// Only this one-argument Instantiate exists, unlike Unity, which also takes a position,
		/// rotation or parent.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object { return (T)Runtime.Clone(original); }
		/// <summary>
		/// Takes no delay argument, and there is no DestroyImmediate, unlike Unity.
		/// </summary>
		public static void Destroy(Object obj) { Runtime.Destroy(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
			if (go != null) go.transform.root.gameObject.m_DontDestroy = true;
		}
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
			Runtime.Send(so, "Awake");
			Runtime.Send(so, "OnEnable");
			return so;
		}
	}

	public class TextAsset : Object
	{
		string m_Text;
		byte[] m_Bytes;
		public TextAsset() : this("") { }
		public TextAsset(string text) { m_Text = text; m_Bytes = System.Text.Encoding.UTF8.GetBytes(text); }
		internal TextAsset(string text, byte[] bytes) { m_Text = text; m_Bytes = bytes; }
		public string text { get { return m_Text; } }
		public byte[] bytes { get { return m_Bytes; } }
		public override string ToString() { return m_Text; }
	}
}
