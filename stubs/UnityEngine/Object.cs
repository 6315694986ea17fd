// Stand-in for the Unity engine (UnityEngine): Object with Unity's null, Instantiate (a deep copy that re-points inner references), Destroy, Find; ScriptableObject; attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		static int _nextId;
		readonly int _id = ++_nextId;
		string _name = "";
		internal bool _destroyed;

		public virtual string name { get => _name; set => _name = value; }
		public int GetInstanceID() => _id;
		public override string ToString() => name + " (" + GetType().FullName + ")";
		public override int GetHashCode() => _id;
		public override bool Equals(object o) => o is Object u ? this == u : o == null && IsNull(this);

		static bool IsNull(Object o) => (object)o == null || o._destroyed;
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);

		public static Object Instantiate(Object original) => Cloner.Clone(original);
		/// <summary>Takes effect at the end of the frame (or after t seconds of game time).</summary>
		public static void Destroy(Object obj, float t = 0f)
		{
			if ((object)obj == null) return;
			Engine.doomed.Add((obj, Time.time + t));
		}
		public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);
		/// <summary>
		/// Empty here: the object gets no special treatment, while Unity keeps an object passed to
		/// DontDestroyOnLoad alive across scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj) { }

		/// <summary>The first live component of that type on an active object.</summary>
		public static Object FindObjectOfType(Type type) => Engine.objects.Where(g => !g._destroyed && g.activeInHierarchy)
			.SelectMany(g => g._components).FirstOrDefault(c => !c._destroyed && type.IsInstanceOfType(c));
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
	}

	/// <summary>Instantiate's copy: new instances with the fields Unity would serialize copied, inner references re-pointed.</summary>
	static class Cloner
	{
		internal static Object Clone(Object original)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null)
			{
				var copy = (Object)New(original.GetType());
				CopyFields(original, copy, map, 0);
				copy.name = original.name + "(Clone)";
				if (copy is ScriptableObject so) so.Created();
				return copy;
			}
			var root = CloneTree(src, null, map);
			foreach (var pair in map.ToArray())
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map, 0);
			root.name = src.name + "(Clone)";
			root.transform.localPosition = src.transform.position;
			root.Sync();
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name) { tag = src.tag };
			go._activeSelf = src._activeSelf;
			map[src] = go;
			var st = src.transform; var t = go.transform;
			map[st] = t;
			t._lp = st._lp; t._ls = st._ls;
			if (parent != null) { t._parent = parent; parent._children.Add(t); }
			foreach (var c in src._components)
				if (!(c is Transform) && !c._destroyed) { var n = (Component)New(c.GetType()); go.Attach(n); map[c] = n; }
			foreach (var child in st._children.ToArray())
				if (!child._destroyed) CloneTree(child.gameObject, t, map);
			return go;
		}

		internal static object New(Type t)
		{
			try { return Activator.CreateInstance(t, true); }
			catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
		}

		/// <summary>Public or [SerializeField] instance fields of a serializable type, base classes included.</summary>
		internal static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (var t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && IsSerializable(f.FieldType))
						yield return f;
		}

		static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
		{
			foreach (var f in SerializedFields(dst.GetType()))
				f.SetValue(dst, Copy(f.GetValue(src), f.FieldType, map, depth));
		}

		static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
		static bool IsEngineStruct(Type t) => t.IsValueType && t.Namespace == "UnityEngine" && t.Assembly == typeof(Object).Assembly;
		static bool IsPlain(Type t) => !t.IsValueType && !t.IsArray && !IsList(t) && t != typeof(string) && !typeof(Object).IsAssignableFrom(t);

		internal static bool IsSerializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || IsEngineStruct(t)) return true;
			if (typeof(Delegate).IsAssignableFrom(t)) return false;
			if (t.IsArray || IsList(t))
			{
				var e = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
				return (!t.IsArray || t.GetArrayRank() == 1) && !e.IsArray && !IsList(e) && IsSerializable(e);
			}
			if (t.IsAbstract || t.IsInterface || t.IsGenericType || (t.Namespace ?? "").StartsWith("System")) return false;
			return t.IsDefined(typeof(SerializableAttribute), false);
		}

		static object Copy(object v, Type ft, Dictionary<object, object> map, int depth)
		{
			if (v == null)
			{
				// Unity's serializer never leaves a serialized array, list or plain class null.
				if (ft.IsArray) return Array.CreateInstance(ft.GetElementType(), 0);
				if (IsList(ft) || (IsPlain(ft) && depth < 7)) return Populate(New(ft), ft, map, depth);
				return null;
			}
			if (v is Object o) return map.TryGetValue(o, out var c) ? c : o;
			if (ft.IsPrimitive || ft.IsEnum || ft == typeof(string) || IsEngineStruct(ft)) return v;
			if (ft.IsArray)
			{
				var a = (Array)v; var e = ft.GetElementType();
				var r = Array.CreateInstance(e, a.Length);
				for (int i = 0; i < a.Length; i++) r.SetValue(Copy(a.GetValue(i), e, map, depth), i);
				return r;
			}
			if (depth >= 7 && !IsList(ft)) return null;
			var n = New(ft);
			if (IsList(ft))
			{
				var e = ft.GetGenericArguments()[0];
				foreach (var item in (IList)v) ((IList)n).Add(Copy(item, e, map, depth));
				return n;
			}
			CopyFields(v, n, map, depth + 1);
			return n;
		}

		static object Populate(object n, Type ft, Dictionary<object, object> map, int depth)
		{
			if (!IsList(ft)) foreach (var f in SerializedFields(ft))
				if (f.GetValue(n) == null) f.SetValue(n, Copy(null, f.FieldType, map, depth + 1));
			return n;
		}
	}

	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type)
		{
			var so = (ScriptableObject)Cloner.New(type);
			so.Created();
			return so;
		}
		public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
		internal void Created() { Messages.Call(this, "Awake"); Messages.Call(this, "OnEnable"); }
	}

	public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type t) { m_Type0 = t; }
		public RequireComponent(Type t0, Type t1) { m_Type0 = t0; m_Type1 = t1; }
		public RequireComponent(Type t0, Type t1, Type t2) { m_Type0 = t0; m_Type1 = t1; m_Type2 = t2; }
	}
	/// <summary>
	/// The header text is dropped here, while Unity's HeaderAttribute keeps it in its public header
	/// field.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
}
