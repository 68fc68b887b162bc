// Stand-in for the game engine's object model: Object, Component, Behaviour, MonoBehaviour, GameObject
// and Transform, with the engine's null semantics for destroyed objects, Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		internal int id = ++nextId;
		internal bool destroyed;
		string ownName = "";
		public virtual string name { get => ownName; set => ownName = value; }

		public int GetInstanceID() => id;
		internal virtual bool IsDead => destroyed;
		static bool Dead(Object o) => o is null || o.IsDead;

		public static bool operator ==(Object a, Object b)
		{
			bool da = Dead(a), db = Dead(b);
			return da || db ? da && db : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is null ? IsDead : ReferenceEquals(this, o);
		public override int GetHashCode() => id;
		public static implicit operator bool(Object o) => !Dead(o);
		public override string ToString() => name;

		internal Object CloneShallow()
		{
			Object c = (Object)MemberwiseClone();
			c.id = ++nextId;
			return c;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
			Scene.Instantiate(original, position, rotation);
		public static void Destroy(Object obj) => Destroy(obj, 0f);
		public static void Destroy(Object obj, float t) => Scene.Destroy(obj, t);
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject => go;
		public override string name { get => go.name; set => go.name = value; }
		public Transform transform => go.transform;
		public string tag { get => go.tag; set => go.tag = value; }
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Animation animation => GetComponent<Animation>();
		internal override bool IsDead => destroyed || go is null || go.destroyed;

		public T GetComponent<T>() where T : Component => go.GetComponent<T>();
		public T[] GetComponents<T>() where T : Component => go.comps.OfType<T>().ToArray();
		public T[] GetComponentsInChildren<T>() where T : Component => go.GetComponentsInChildren<T>();

		/// <summary>
		/// The options argument is ignored here, so nothing is reported when no behaviour receives
		/// the message; the engine logs an error for RequireReceiver in that case.
		/// </summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			foreach (var b in go.comps.OfType<MonoBehaviour>().ToList())
				Scene.Send(b, methodName, value);
		}
	}

	public class Behaviour : Component
	{
		internal bool enabledSelf = true, awoken, live, started;
		public bool enabled
		{
			get => enabledSelf;
			set { if (enabledSelf == value) return; enabledSelf = value; if (!IsDead) Scene.Refresh(go); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) => Scene.StartCoroutine(this, routine);
		public Coroutine StartCoroutine(string methodName) =>
			Scene.StartCoroutine(this, (IEnumerator)Scene.Send(this, methodName));
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float wakeTime;
		internal int wakeFrame;
	}

	public sealed class GameObject : Object
	{
		internal List<Component> comps = new List<Component>();
		internal bool activeSelf = true;
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public Transform transform { get; internal set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Scene.Register(this);
		}

		GameObject(GameObject original)
		{
			name = original.name;
			tag = original.tag;
			layer = original.layer;
			activeSelf = original.activeSelf;
		}

		internal static GameObject Copy(GameObject original) => new GameObject(original);

		public bool activeInHierarchy =>
			activeSelf && !destroyed && (transform.parent is null || transform.parent.go.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			activeSelf = value;
			Scene.Refresh(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { go = this };
			comps.Add(c);
			if (transform != null) Scene.Refresh(this);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (var c in comps) if (c is T t && !c.destroyed) return t;
			return null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			var list = new List<T>();
			void Walk(Transform t)
			{
				if (!t.go.activeInHierarchy) return;
				list.AddRange(t.go.comps.OfType<T>());
				foreach (var k in t.kids) Walk(k);
			}
			Walk(transform);
			return list.ToArray();
		}
	}

	public class Transform : Component
	{
		internal Vector3 lp;
		internal Quaternion lr = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		internal Transform par;
		internal List<Transform> kids = new List<Transform>();

		public Vector3 localPosition { get => lp; set => lp = value; }
		public Quaternion localRotation { get => lr; set => lr = value; }

		public Vector3 position
		{
			get => par is null ? lp : par.TransformPoint(lp);
			set => lp = par is null ? value : par.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => par is null ? lr : par.rotation * lr;
			set => lr = par is null ? value : Quaternion.Inverse(par.rotation) * value;
		}

		public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
		public Vector3 up { get => rotation * Vector3.up; set => rotation = Quaternion.FromToRotation(Vector3.up, value); }
		public Vector3 right => rotation * Vector3.right;
		public Vector3 lossyScale => par is null ? localScale : Vector3.Scale(par.lossyScale, localScale);

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = lp + lr * Vector3.Scale(localScale, p);
			return par is null ? v : par.TransformPoint(v);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(lr) * ((par is null ? p : par.InverseTransformPoint(p)) - lp);
			return new Vector3(v.x / localScale.x, v.y / localScale.y, v.z / localScale.z);
		}

		public void Translate(Vector3 v) { position += rotation * v; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public void Rotate(Vector3 axis, float angle) { lr = lr * Quaternion.AngleAxis(angle, axis); }

		public Transform parent
		{
			get => par;
			set
			{
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				par?.kids.Remove(this);
				par = value;
				par?.kids.Add(this);
				position = p;
				rotation = r;
				Vector3 ps = par is null ? Vector3.one : par.lossyScale;
				localScale = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
				Scene.Refresh(go);
			}
		}
	}
}
