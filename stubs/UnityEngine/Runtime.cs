// Stand-in for the Unity engine (nothing is drawn): the object registry, messages, destruction, cloning and the frame loop.
#pragma warning disable SYSLIB0050
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Runtime
	{
		internal static List<GameObject> s_Objects = new List<GameObject>();
		internal static List<Coroutine> s_Coroutines = new List<Coroutine>();
		internal static List<Object> s_PendingDestroy = new List<Object>();
		internal static List<KeyValuePair<string, AsyncOperation>> s_PendingLoads = new List<KeyValuePair<string, AsyncOperation>>();
		internal static Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
		internal static List<MonoBehaviour> s_AwakeQueue = new List<MonoBehaviour>();
		internal static List<Exception> s_Exceptions = new List<Exception>();
		internal static int s_Building;
		static Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		// Message methods, private or public, virtual or override: the most derived declaration wins.
		static MethodInfo Find(Type type, string name, int argc)
		{
			var key = (type, name, argc);
			MethodInfo found;
			if (s_Methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null && t != typeof(Object); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(All))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == argc) { found = m; break; }
			s_Methods[key] = found;
			return found;
		}

		internal static object Send(Object target, string name, params object[] args)
		{
			MethodInfo m = Find(target.GetType(), name, args.Length);
			if (m == null) return null;
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Report(e.InnerException, target, name); return null; }
		}

		// Like Unity, an exception in a message or coroutine is logged and the frame goes on.
		internal static void Report(Exception e, Object target, string where)
		{
			s_Exceptions.Add(e);
			Console.Error.WriteLine(e.GetType().Name + " in " + target.GetType().Name + "." + where + ": " + e.Message + Environment.NewLine + e.StackTrace);
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type t in new Type[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
					if (t != null && go.GetComponent(t) == null) AddComponent(go, t);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = go;
			go.m_Components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) c.m_Awoken = true;
			else if (s_Building > 0) s_AwakeQueue.Add(mb);
			else if (go.activeInHierarchy) Awaken(mb);
			return c;
		}

		static void Awaken(MonoBehaviour mb)
		{
			mb.m_Awoken = true;
			Send(mb, "Awake");
			if (!mb.m_Destroyed && mb.m_Enabled && mb.m_GameObject.activeInHierarchy) Send(mb, "OnEnable");
		}

		internal static void ActiveChanged(GameObject go, bool now)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_Destroyed) continue;
				if (now)
				{
					if (!mb.m_Awoken) { if (!s_AwakeQueue.Contains(mb)) Awaken(mb); }
					else if (mb.m_Enabled) Send(mb, "OnEnable");
				}
				else if (mb.m_Awoken)
				{
					if (mb.m_Enabled) Send(mb, "OnDisable");
					mb.StopAllCoroutines();
				}
			}
			foreach (Transform t in go.transform.m_Children.ToArray()) if (t.gameObject.m_ActiveSelf) ActiveChanged(t.gameObject, now);
		}

		internal static void Destroy(Object obj)
		{
			if (obj && !s_PendingDestroy.Contains(obj)) s_PendingDestroy.Add(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			// Destroying a Transform is silently ignored here, whereas Unity logs an error and
			// points to destroying the game object instead.
			if ((object)obj == null || obj.m_Destroyed || obj is Transform) return;
			GameObject go = obj as GameObject;
			Component comp = obj as Component;
			if (go != null || comp != null)
			{
				List<GameObject> gos = new List<GameObject>();
				if (go != null) Gather(go, gos);
				List<Component> comps = new List<Component>();
				if (go != null) foreach (GameObject g in gos) comps.AddRange(g.m_Components); else comps.Add(comp);
				List<MonoBehaviour> disable = new List<MonoBehaviour>();
				foreach (Component c in comps)
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && mb.m_Awoken && !mb.m_Destroyed && mb.m_Enabled && mb.m_GameObject.activeInHierarchy) disable.Add(mb);
				}
				foreach (MonoBehaviour mb in disable) Send(mb, "OnDisable");
				foreach (Component c in comps) if (c is MonoBehaviour && c.m_Awoken && !c.m_Destroyed) Send(c, "OnDestroy");
				foreach (Component c in comps) c.m_Destroyed = true;
				foreach (GameObject g in gos) g.m_Destroyed = true;
				s_Objects.RemoveAll(g => g.m_Destroyed);
				if (go != null && go.transform.m_Parent != null) { go.transform.m_Parent.m_Children.RemoveAll(t => ReferenceEquals(t, go.transform)); go.transform.m_Parent = null; }
				if (comp != null) comp.m_GameObject.m_Components.RemoveAll(c => ReferenceEquals(c, comp));
				return;
			}
			if (obj is ScriptableObject) { Send(obj, "OnDisable"); Send(obj, "OnDestroy"); }
			obj.m_Destroyed = true;
		}

		static void Gather(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform t in go.transform.m_Children) Gather(t.gameObject, list);
		}

		// Instantiate: the clone gets fresh components whose serialized fields (public or [SerializeField])
		// are copied as Unity copies them; references into the cloned hierarchy point at the clone.
		internal static Object Clone(Object original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			if (original is GameObject || original is Component)
			{
				GameObject src = original as GameObject ?? ((Component)original).m_GameObject;
				GameObject root = CloneTree(src, map);
				foreach (KeyValuePair<Object, Object> kv in map) if (kv.Key is Component && !(kv.Key is Transform)) CopyFields(kv.Key, kv.Value, map);
				root.transform.m_LocalPosition = src.transform.position;
				root.transform.m_LocalRotation = src.transform.rotation;
				root.name = src.name + "(Clone)";
				foreach (Object o in new List<Object>(map.Values))
				{
					MonoBehaviour mb = o as MonoBehaviour;
					if (mb != null && !mb.m_Awoken && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy) Awaken(mb);
				}
				return map[original];
			}
			if (original is ScriptableObject)
			{
				ScriptableObject so = (ScriptableObject)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, so, map);
				so.name = original.name + "(Clone)";
				Send(so, "Awake");
				Send(so, "OnEnable");
				return so;
			}
			Object copy = original.RawClone();
			copy.name = original.name + "(Clone)";
			return copy;
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject dst = new GameObject(src.name);
			dst.m_ActiveSelf = src.m_ActiveSelf;
			map[src] = dst;
			map[src.transform] = dst.transform;
			dst.transform.m_LocalPosition = src.transform.m_LocalPosition;
			dst.transform.m_LocalRotation = src.transform.m_LocalRotation;
			dst.transform.m_LocalScale = src.transform.m_LocalScale;
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.m_GameObject = dst;
				n.m_Awoken = !(n is MonoBehaviour);
				dst.m_Components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in src.transform.m_Children)
			{
				Transform t = CloneTree(child.gameObject, map).transform;
				t.m_Parent = dst.transform;
				dst.transform.m_Children.Add(t);
			}
			return dst;
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			bool engine = src.GetType().Assembly == typeof(Object).Assembly;
			for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(ScriptableObject) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(All))
				{
					if (engine) f.SetValue(dst, Remap(f.GetValue(src), map));
					else if (Serialized(f)) f.SetValue(dst, Copy(f.GetValue(src), map, 0));
				}
			if (src is Behaviour) ((Behaviour)dst).m_Enabled = ((Behaviour)src).m_Enabled;
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object, r;
			return o != null && map.TryGetValue(o, out r) ? r : v;
		}

		static bool Serialized(FieldInfo f)
		{
			return !f.IsInitOnly && (f.Attributes & FieldAttributes.NotSerialized) == 0 && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && SerializableType(f.FieldType);
		}

		static bool SerializableType(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && SerializableType(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return SerializableType(t.GetGenericArguments()[0]);
			if (t.IsValueType && t.Namespace == "UnityEngine") return true;
			return (t.Attributes & TypeAttributes.Serializable) != 0 && !t.IsGenericType && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) && (t.Namespace == null || !t.Namespace.StartsWith("System"));
		}

		static object Copy(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null || v is string) return v;
			if (v is Object) return Remap(v, map);
			Type t = v.GetType();
			Array a = v as Array;
			if (a != null)
			{
				Type e = t.GetElementType();
				if (e.IsValueType || e == typeof(string)) return a.Clone();
				Array n = Array.CreateInstance(e, a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(Copy(a.GetValue(i), map, depth), i);
				return n;
			}
			if (v is IList && t.IsGenericType)
			{
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) n.Add(Copy(e, map, depth));
				return n;
			}
			if (t.IsClass && depth < 10)
			{
				object n = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
				for (Type b = t; b != null && b != typeof(object); b = b.BaseType)
					foreach (FieldInfo f in b.GetFields(All)) if (Serialized(f)) f.SetValue(n, Copy(f.GetValue(v), map, depth + 1));
				return n;
			}
			return v;
		}

		internal static void LoadLevel(string name, bool additive)
		{
			if (!s_Scenes.ContainsKey(name))
			{
				Debug.Log("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			if (!additive)
				foreach (GameObject go in s_Objects.ToArray())
					if (go.transform.m_Parent == null && !go.m_DontDestroy) DestroyNow(go);
			Application.s_LoadedLevelName = name;
			s_Building++;
			try { s_Scenes[name](); }
			finally { s_Building--; }
			if (s_Building > 0) return;
			MonoBehaviour[] queue = s_AwakeQueue.ToArray();
			s_AwakeQueue.Clear();
			foreach (MonoBehaviour mb in queue) if (!mb.m_Awoken && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy) Awaken(mb);
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in s_Objects.ToArray()) foreach (Component c in go.m_Components) if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			return list;
		}

		static bool Alive(MonoBehaviour mb) { return !mb.m_Destroyed && mb.m_Enabled && mb.m_GameObject.activeInHierarchy; }

		internal static void SendAll(string name, params object[] args)
		{
			foreach (MonoBehaviour mb in Behaviours()) if (mb.m_Awoken && !mb.m_Destroyed) Send(mb, name, args);
		}

		/// <summary>
		/// A frame sends only Start, Update, coroutine steps and LateUpdate; Unity's FixedUpdate
		/// and OnGUI are never sent here.
		/// </summary>
		internal static void Frame()
		{
			Time.s_FrameCount++;
			Time.s_Time += Time.deltaTime;
			Input.BeginFrame();
			KeyValuePair<string, AsyncOperation>[] loads = s_PendingLoads.ToArray();
			s_PendingLoads.Clear();
			foreach (KeyValuePair<string, AsyncOperation> l in loads) { LoadLevel(l.Key, true); l.Value.m_Done = true; }
			foreach (MonoBehaviour mb in Behaviours())
				if (!mb.m_Started && mb.m_Awoken && Alive(mb))
				{
					mb.m_Started = true;
					IEnumerator routine = Send(mb, "Start") as IEnumerator;
					if (routine != null && Alive(mb)) mb.StartCoroutine(routine);
				}
			foreach (MonoBehaviour mb in Behaviours()) if (mb.m_Started && Alive(mb)) Send(mb, "Update");
			foreach (Coroutine c in s_Coroutines.ToArray()) if (!c.m_Done && c.Ready()) c.Step();
			s_Coroutines.RemoveAll(c => c.m_Done || c.m_Owner.m_Destroyed);
			foreach (MonoBehaviour mb in Behaviours()) if (mb.m_Started && Alive(mb)) Send(mb, "LateUpdate");
			Object[] doomed = s_PendingDestroy.ToArray();
			s_PendingDestroy.Clear();
			foreach (Object o in doomed) DestroyNow(o);
			Input.EndFrame();
		}

		internal static void Reset()
		{
			foreach (GameObject go in s_Objects.ToArray()) if (go.transform.m_Parent == null) DestroyNow(go);
			s_Objects.Clear();
			s_Coroutines.Clear();
			s_PendingDestroy.Clear();
			s_PendingLoads.Clear();
			s_AwakeQueue.Clear();
			s_Exceptions.Clear();
			Time.s_FrameCount = 0;
			Time.s_Time = 0;
			Input.Clear();
			Random.seed = 0;
			PlayerPrefs.Unload();
			Resources.s_Cache.Clear();
			Application.targetFrameRate = -1;
			Application.s_LoadedLevelName = "";
		}
	}
}
