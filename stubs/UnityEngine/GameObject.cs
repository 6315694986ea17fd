// Stand-in for the Unity engine (UnityEngine): GameObject, Component, Behaviour, MonoBehaviour (messages, coroutines, Invoke, SendMessage) and Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> _components = new List<Component>();
		internal bool _activeSelf = true, _asset, _dying;
		readonly Transform _transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			_asset = Engine.building > 0;
			_transform = new Transform();
			Attach(_transform);
			if (!_asset) Engine.objects.Add(this);
		}

		internal void Attach(Component c)
		{
			c._gameObject = this;
			_components.Add(c);
			if (!_asset && c is MonoBehaviour m) Engine.behaviours.Add(m);
		}

		public Transform transform => _transform;
		public GameObject gameObject => this;
		/// <summary>
		/// Any string is kept as the tag here, while Unity throws for a tag that is not defined in
		/// the project's tag list.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public bool activeSelf => _activeSelf;
		public bool activeInHierarchy => !_dying && _activeSelf && (_transform._parent == null || _transform._parent.gameObject.activeInHierarchy);
		public void SetActive(bool value)
		{
			if (_activeSelf == value) return;
			_activeSelf = value;
			Sync();
		}

		/// <summary>Brings every behaviour of this tree in line with its active state (Awake, OnEnable, OnDisable, coroutines stop).</summary>
		internal void Sync()
		{
			if (_asset || _destroyed) return;
			foreach (var c in _components.ToArray()) c.Sync();
			if (!activeInHierarchy)
				foreach (var m in _components.OfType<MonoBehaviour>()) m.StopAllCoroutines();
			foreach (var child in _transform._children.ToArray()) child.gameObject.Sync();
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (var rt in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
					if (rt != null && GetComponent(rt) == null) AddComponent(rt == typeof(Collider) ? typeof(BoxCollider) : rt);
			var c = (Component)Cloner.New(type);
			Attach(c);
			c.Sync();
			return c;
		}

		public Component GetComponent(Type type) => _components.FirstOrDefault(c => !c._destroyed && type.IsInstanceOfType(c));
		public T GetComponent<T>() => GetComponent(typeof(T)) is T t ? t : default;
		public Component[] GetComponents(Type type) => _components.Where(c => !c._destroyed && type.IsInstanceOfType(c)).ToArray();
		public T[] GetComponents<T>() => GetComponents(typeof(T)).Cast<T>().ToArray();

		IEnumerable<GameObject> Tree(bool includeInactive)
		{
			if (_destroyed || (!includeInactive && !activeInHierarchy)) yield break;
			yield return this;
			foreach (var child in _transform._children.ToArray())
				foreach (var g in child.gameObject.Tree(includeInactive)) yield return g;
		}
		public Component GetComponentInChildren(Type type, bool includeInactive = false) => GetComponentsInChildren(type, includeInactive).FirstOrDefault();
		public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentInChildren(typeof(T), includeInactive) is T t ? t : default;
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => Tree(includeInactive).SelectMany(g => g.GetComponents(type)).ToArray();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();

		public Component GetComponentInParent(Type type)
		{
			for (var t = _transform; t != null; t = t._parent)
				if (t.gameObject.activeInHierarchy && t.gameObject.GetComponent(type) is Component c) return c;
			return null;
		}
		public T GetComponentInParent<T>() => GetComponentInParent(typeof(T)) is T t ? t : default;

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
			=> Messages.Send(new[] { this }, methodName, value, options);
		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
			=> Messages.Send(Tree(false), methodName, value, options);
		public void BroadcastMessage(string methodName, SendMessageOptions options) => BroadcastMessage(methodName, null, options);

		/// <summary>An active scene object by name, or by path ("Parent/Child") when the name holds a '/'.</summary>
		public static GameObject Find(string name)
		{
			if (!name.Contains('/'))
				return Engine.objects.FirstOrDefault(g => !g._destroyed && g.name == name && g.activeInHierarchy);
			var path = name.TrimStart('/'); int cut = path.IndexOf('/');
			foreach (var root in Engine.roots)
			{
				if (root.name != (cut < 0 ? path : path.Substring(0, cut))) continue;
				var t = cut < 0 ? root.transform : root.transform.Find(path.Substring(cut + 1));
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject _gameObject;
		internal bool _dying;
		public GameObject gameObject => _gameObject;
		public Transform transform => _gameObject?.transform;
		public override string name { get => _gameObject?.name; set => _gameObject.name = value; }
		public string tag { get => _gameObject.tag; set => _gameObject.tag = value; }
		internal virtual void Sync() { }

		public Collider collider => GetComponent<Collider>();
		public Animation animation => GetComponent<Animation>();
		public Camera camera => GetComponent<Camera>();

		public Component GetComponent(Type type) => _gameObject.GetComponent(type);
		public T GetComponent<T>() => _gameObject.GetComponent<T>();
		public Component[] GetComponents(Type type) => _gameObject.GetComponents(type);
		public T[] GetComponents<T>() => _gameObject.GetComponents<T>();
		public Component GetComponentInChildren(Type type, bool includeInactive = false) => _gameObject.GetComponentInChildren(type, includeInactive);
		public T GetComponentInChildren<T>(bool includeInactive = false) => _gameObject.GetComponentInChildren<T>(includeInactive);
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => _gameObject.GetComponentsInChildren(type, includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => _gameObject.GetComponentsInChildren<T>(includeInactive);
		public Component GetComponentInParent(Type type) => _gameObject.GetComponentInParent(type);
		public T GetComponentInParent<T>() => _gameObject.GetComponentInParent<T>();

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => _gameObject.SendMessage(methodName, value, options);
		public void SendMessage(string methodName, SendMessageOptions options) => _gameObject.SendMessage(methodName, options);
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => _gameObject.BroadcastMessage(methodName, value, options);
		public void BroadcastMessage(string methodName, SendMessageOptions options) => _gameObject.BroadcastMessage(methodName, options);
	}

	public class Behaviour : Component
	{
		[SerializeField] bool m_Enabled = true;
		internal bool _awoken, _onEnabled;
		public bool enabled { get => m_Enabled; set { if (m_Enabled == value) return; m_Enabled = value; Sync(); } }
		public bool isActiveAndEnabled => _onEnabled;

		internal override void Sync()
		{
			var go = _gameObject;
			if (go == null || go._asset || _destroyed) return;
			if (!_awoken && go.activeInHierarchy && !_dying) { _awoken = true; Awoken(); }
			bool want = m_Enabled && _awoken && !_dying && !_destroyed && go.activeInHierarchy;
			if (want == _onEnabled) return;
			_onEnabled = want;
			if (want) Enabled(); else Disabled();
		}
		internal virtual void Awoken() { }
		internal virtual void Enabled() { }
		internal virtual void Disabled() { }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool _started;
		internal readonly List<Coroutine> _coroutines = new List<Coroutine>();
		internal override void Awoken() => Messages.Call(this, "Awake");
		internal override void Enabled() => Messages.Call(this, "OnEnable");
		internal override void Disabled() => Messages.Call(this, "OnDisable");

		public Coroutine StartCoroutine(IEnumerator routine) => Coroutine.Start(this, routine, null);
		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			var m = Messages.Find(GetType(), methodName, value == null ? 0 : 1) ?? Messages.Find(GetType(), methodName, value == null ? 1 : 0);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
			return Coroutine.Start(this, routine, methodName);
		}
		public void StopCoroutine(string methodName) { foreach (var c in _coroutines.Where(c => c._method == methodName).ToArray()) c.Stop(); }
		public void StopCoroutine(IEnumerator routine) { foreach (var c in _coroutines.Where(c => c._routine == routine).ToArray()) c.Stop(); }
		public void StopCoroutine(Coroutine routine) { if (routine != null && routine._owner == this) routine.Stop(); }
		public void StopAllCoroutines() { foreach (var c in _coroutines.ToArray()) c.Stop(); }

		public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Invocation { target = this, method = methodName, time = Time.time + time });
		public void CancelInvoke() => Engine.invokes.RemoveAll(i => i.target == (object)this);
		public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.target == (object)this && i.method == methodName);
	}

	/// <summary>Finds and calls the engine's messages by reflection, whatever their access.</summary>
	static class Messages
	{
		static readonly Dictionary<(Type, string, int), MethodInfo> _cache = new Dictionary<(Type, string, int), MethodInfo>();

		internal static MethodInfo Find(Type type, string name, int argc)
		{
			var key = (type, name, argc);
			if (_cache.TryGetValue(key, out var found)) return found;
			for (var t = type; t != null && found == null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == argc);
			return _cache[key] = found;
		}

		internal static object Invoke(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
		}

		internal static object Call(object target, string name)
		{
			var m = Find(target.GetType(), name, 0);
			return m == null ? null : Invoke(target, m, null);
		}

		internal static void Call(object target, string name, object arg)
		{
			var m = Find(target.GetType(), name, 1);
			if (m != null) Invoke(target, m, new[] { arg });
		}

		/// <summary>SendMessage: every MonoBehaviour of the active objects with a method of that name taking the value, or taking nothing.</summary>
		internal static void Send(IEnumerable<GameObject> objects, string name, object value, SendMessageOptions options)
		{
			bool answered = false;
			foreach (var go in objects.ToArray())
			{
				if (go._asset || go._destroyed || !go.activeInHierarchy) continue;
				foreach (var mb in go._components.OfType<MonoBehaviour>().ToArray())
				{
					if (mb._destroyed) continue;
					var m1 = value == null ? null : Find(mb.GetType(), name, 1);
					if (m1 != null && m1.GetParameters()[0].ParameterType.IsInstanceOfType(value))
						Invoke(mb, m1, new[] { value });
					else if (Find(mb.GetType(), name, 0) is MethodInfo m0)
						Invoke(mb, m0, null);
					else continue;
					answered = true;
				}
			}
			if (!answered && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal readonly float _seconds; public WaitForSeconds(float seconds) { _seconds = seconds; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	/// <summary>
	/// isDone is fixed at true, so a yielded AsyncOperation resumes on the next frame as a null
	/// yield would; in Unity it stays false until the operation finishes.
	/// </summary>
	public class AsyncOperation : YieldInstruction { public bool isDone => true; }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour _owner;
		internal IEnumerator _routine;
		internal string _method;
		internal bool _done;
		internal object _wait;
		internal int _frame;
		internal float _until;
		internal readonly List<Coroutine> _waiters = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (routine == null) return null;
			if (owner.gameObject._asset || !owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { _owner = owner, _routine = routine, _method = method };
			owner._coroutines.Add(c);
			c.Step();
			return c;
		}

		internal void Stop() { _done = true; _owner._coroutines.Remove(this); }

		internal void Step()
		{
			bool more;
			try { more = _routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (_done) return;
			if (!more)
			{
				Stop();
				foreach (var w in _waiters.ToArray()) if (!w._done && w._wait == this) w.Step();
				return;
			}
			var y = _routine.Current;
			if (y is IEnumerator nested) y = _owner.StartCoroutine(nested);
			_wait = y; _frame = Time.frameCount;
			if (y is WaitForSeconds s) _until = Time.time + s._seconds;
			if (y is Coroutine o && !o._done) o._waiters.Add(this);
		}

		internal bool Ready(bool endOfFrame)
		{
			if (_wait is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame || Time.frameCount <= _frame) return false;
			switch (_wait)
			{
				case WaitForSeconds _: return Time.time >= _until;
				case Coroutine o: return o._done;
				case WWW w: return w.isDone;
				default: return true;
			}
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal Vector3 _lp, _ls = Vector3.one;
		internal Transform _parent;
		internal readonly List<Transform> _children = new List<Transform>();

		public Vector3 localPosition { get => _lp; set => _lp = value; }
		public Vector3 localScale { get => _ls; set => _ls = value; }
		public Vector3 position
		{
			get => _parent == null ? _lp : _parent.TransformPoint(_lp);
			set => _lp = _parent == null ? value : _parent.InverseTransformPoint(value);
		}
		public Vector3 lossyScale => _parent == null ? _ls : Vector3.Scale(_parent.lossyScale, _ls);

		/// <summary>Scale and translation only: nothing in the game rotates.</summary>
		public Vector3 TransformPoint(Vector3 p)
		{
			var v = Vector3.Scale(_ls, p) + _lp;
			return _parent == null ? v : _parent.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			var v = (_parent == null ? p : _parent.InverseTransformPoint(p)) - _lp;
			return new Vector3(Div(v.x, _ls.x), Div(v.y, _ls.y), Div(v.z, _ls.z));
		}
		static float Div(float a, float b) => b == 0 ? 0 : a / b;

		/// <summary>Setting it keeps the world position and scale, as in the engine.</summary>
		public Transform parent
		{
			get => _parent;
			set
			{
				var p = value;
				if ((object)p != null && p._destroyed) p = null;
				if (ReferenceEquals(p, _parent)) return;
				for (var a = p; a != null; a = a._parent)
					if (ReferenceEquals(a, this)) { Debug.LogError("Cannot make " + name + " a child of itself"); return; }
				Vector3 wp = position, ws = lossyScale;
				_parent?._children.RemoveAll(c => ReferenceEquals(c, this));
				_parent = p;
				p?._children.Add(this);
				position = wp;
				var s = p == null ? Vector3.one : p.lossyScale;
				_ls = new Vector3(s.x == 0 ? _ls.x : ws.x / s.x, s.y == 0 ? _ls.y : ws.y / s.y, s.z == 0 ? _ls.z : ws.z / s.z);
				gameObject.Sync();
			}
		}
		public Transform root { get { var t = this; while (t._parent != null) t = t._parent; return t; } }
		public int childCount => _children.Count;
		/// <summary>
		/// An out-of-range index throws ArgumentOutOfRangeException from the list here, where Unity
		/// throws a UnityException.
		/// </summary>
		public Transform GetChild(int index) => _children[index];
		/// <summary>A child by name or by path ("a/b"), active or not.</summary>
		public Transform Find(string path)
		{
			var t = this;
			foreach (var part in path.Split('/'))
			{
				t = t._children.FirstOrDefault(c => !c._destroyed && c.name == part);
				if (t == null) return null;
			}
			return t;
		}
		public IEnumerator GetEnumerator() => _children.ToArray().GetEnumerator();
	}
}
