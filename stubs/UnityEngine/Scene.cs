// Stand-in for the game engine's player loop: the object registry, messages found by name, coroutines,
// delayed destroys, Instantiate with references remapped into the clone, the frame loop and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Scene
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<GameObject> pending = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static readonly List<Action> tickers = new List<Action>();
		internal static int frameCount;
		internal static int? sceneToLoad;

		internal static void Register(GameObject go) { objects.Add(go); pending.Add(go); }

		internal static void FlushPending()
		{
			var list = pending.ToList();
			pending.Clear();
			foreach (var go in list) if (!go.destroyed) Refresh(go);
		}

		// Brings every behaviour under go in line with its object's state: Awake once the object is
		// active, then OnEnable or OnDisable whenever "enabled and active" changes.
		internal static void Refresh(GameObject go)
		{
			// An object passed to Register gets no Awake or OnEnable until the next FlushPending,
			// which Frame runs at its start, unlike Unity, which sends them as soon as an active
			// object with the component is created.
			if (pending.Contains(go) || go.destroyed) return;
			bool active = go.activeInHierarchy;
			foreach (var c in go.comps.ToList())
			{
				if (!(c is Behaviour b) || b.destroyed) continue;
				if (active && !b.awoken) { b.awoken = true; Send(b, "Awake"); }
				bool live = active && b.enabledSelf;
				if (live == b.live) continue;
				b.live = live;
				Send(b, live ? "OnEnable" : "OnDisable");
			}
			if (!active) coroutines.RemoveAll(r => r.owner.go == go);
			foreach (var k in go.transform.kids.ToList()) Refresh(k.go);
		}

		internal static MethodInfo Find(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out var m)) return m;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name);
			return methods[(type, name)] = m;
		}

		// Calls the message on the most derived class that declares it; an exception is reported as
		// the engine does and the frame goes on.
		internal static object Send(Behaviour b, string name, params object[] args)
		{
			var m = Find(b.GetType(), name);
			if (m == null || !(b is MonoBehaviour)) return null;
			return Guard(b.GetType().Name + "." + name, () => m.Invoke(b, m.GetParameters().Length == 0 ? null : args));
		}

		internal static object Guard(string where, Func<object> call)
		{
			try { return call(); }
			catch (Exception e)
			{
				if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
				Host.Errors.Add(where + ": " + e);
				Console.Error.WriteLine("Exception in " + where + ": " + e.Message + "\n" + e.StackTrace);
				return null;
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, routine = routine };
			if (routine != null && Advance(c)) coroutines.Add(c);
			return c;
		}

		static bool Advance(Coroutine c)
		{
			if (!(bool)(Guard(c.owner.GetType().Name + " coroutine", () => c.routine.MoveNext()) ?? false)) return false;
			// Any yielded value other than WaitForSeconds, a nested Coroutine included, resumes on
			// the next frame, unlike Unity, which waits for a nested coroutine to finish and
			// treats some other yield instructions differently.
			c.wakeTime = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : float.MinValue;
			c.wakeFrame = frameCount + 1;
			return true;
		}

		internal static void Destroy(Object obj, float t)
		{
			if (!(obj is null)) destroys.Add((obj, Time.time + t));
		}

		static void DestroyNow(Object obj)
		{
			if (obj is GameObject go)
			{
				if (go.destroyed) return;
				foreach (var k in go.transform.kids.ToList()) DestroyNow(k.go);
				foreach (var b in go.comps.OfType<Behaviour>())
					if (b.live) { b.live = false; Send(b, "OnDisable"); }
				go.transform.par?.kids.Remove(go.transform);
				go.destroyed = true;
				objects.Remove(go);
				coroutines.RemoveAll(r => r.owner.go == go);
			}
			else if (obj is Component c && !c.IsDead)
			{
				if (c is Behaviour b && b.live) { b.live = false; Send(b, "OnDisable"); }
				c.destroyed = true;
				c.go.comps.Remove(c);
				coroutines.RemoveAll(r => r.owner == c);
			}
		}

		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original is GameObject g ? g : ((Component)original).go;
			var map = new Dictionary<Object, Object>();
			GameObject Copy(GameObject o)
			{
				var go = GameObject.Copy(o);
				map[o] = go;
				foreach (var c in o.comps)
				{
					var cc = (Component)c.CloneShallow();
					cc.go = go;
					if (cc is Behaviour b) { b.awoken = b.live = b.started = false; }
					if (cc is Transform t) { t.kids = new List<Transform>(); go.transform = t; }
					go.comps.Add(cc);
					map[c] = cc;
				}
				foreach (var k in o.transform.kids)
				{
					var kc = Copy(k.go);
					kc.transform.par = go.transform;
					go.transform.kids.Add(kc.transform);
				}
				objects.Add(go);
				return go;
			}
			GameObject root = Copy(source);
			foreach (var cc in map.Values.OfType<Component>()) Remap(cc, map);
			root.transform.par = null;
			// The clone is always made active, unlike Unity, which gives the clone the original's
			// activeSelf.
			root.activeSelf = true;
			root.name += "(Clone)";
			root.transform.lp = position;
			root.transform.lr = rotation;
			root.transform.localScale = source.transform.lossyScale;
			Refresh(root);
			return map[original];
		}

		// Field values that point into the original's hierarchy are pointed at the clone's parts.
		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			if (c is Transform) return;
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.Name == "go") continue;
					object v = f.GetValue(c);
					if (v is Object o && map.TryGetValue(o, out var n)) f.SetValue(c, n);
					else if (v is Array a && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
					{
						var copy = (Array)a.Clone();
						for (int i = 0; i < copy.Length; i++)
							if (copy.GetValue(i) is Object e && map.TryGetValue(e, out var ne)) copy.SetValue(ne, i);
						f.SetValue(c, copy);
					}
				}
		}

		static List<MonoBehaviour> Live() =>
			objects.ToList().SelectMany(o => o.comps.OfType<MonoBehaviour>()).Where(b => b.live).ToList();

		// Start runs once, before the first other message a behaviour gets.
		static void StartOnce(MonoBehaviour b)
		{
			if (b.started) return;
			b.started = true;
			Send(b, "Start");
		}

		static void Each(List<MonoBehaviour> list, string message)
		{
			foreach (var b in list)
			{
				if (!b.live || b.IsDead) continue;
				StartOnce(b);
				Send(b, message);
			}
		}

		internal static void Frame()
		{
			frameCount++;
			Time.BeginFrame();
			Input.BeginFrame();
			FlushPending();
			foreach (var b in Live()) if (b.live) StartOnce(b);
			Each(Live(), "Update");
			foreach (var t in tickers.ToList()) t();
			foreach (var c in coroutines.ToList())
			{
				if (!coroutines.Contains(c)) continue;
				if (c.wakeFrame > frameCount || c.wakeTime > Time.time) continue;
				if (!Advance(c)) coroutines.Remove(c);
			}
			// Physics steps once per frame with the frame's deltaTime, after Update and
			// coroutines, and no FixedUpdate is sent, unlike Unity, which runs physics and
			// FixedUpdate on a fixed timestep ahead of Update.
			Physics.Step(Time.deltaTime);
			Each(Live(), "LateUpdate");
			GUI.drawn.Clear();
			Each(Live(), "OnGUI");
			foreach (var d in destroys.ToList())
				if (d.due <= Time.time) { destroys.Remove(d); DestroyNow(d.obj); }
			if (sceneToLoad is int n) { sceneToLoad = null; Load(n); }
		}

		internal static void Load(int n)
		{
			foreach (var go in objects.Where(o => o.transform.par is null).ToList()) DestroyNow(go);
			objects.Clear();
			pending.Clear();
			coroutines.Clear();
			destroys.Clear();
			Physics.contacts.Clear();
			Host.Scenes[n]();
			FlushPending();
			Host.Print("scene " + n + " loaded");
		}
	}
}
