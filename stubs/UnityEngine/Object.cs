// Stand-in for Unity (UnityEngine): the object model (Object, GameObject, Component, Behaviour, MonoBehaviour, Transform).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	#region Objects
	public class HideInInspector : Attribute { }

	public class Object {
		internal bool mDestroyed;

		public virtual string name { get; set; }

		static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.mDestroyed;
		public static implicit operator bool(Object o) => Alive(o);
		public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
		public static bool operator !=(Object a, Object b) => !(a == b);

		static GameObject Owner(Object o) => o as GameObject ?? ((Component)o).gameObject;

		/// <summary>
		/// Marks the objects destroyed and removes components at once. Unity delays the actual
		/// destruction until after the current update loop, so here the change is visible on the
		/// very next line.
		/// </summary>
		public static void Destroy(Object o) {
			if (o is GameObject g) {
				foreach (var d in g.Tree()) {
					d.mDestroyed = true;
					d.mComponents.ForEach(c => c.mDestroyed = true);
				}
				g.transform.parent = null;
				EngineLoop.sObjects.RemoveAll(x => x.mDestroyed);
			} else if (o is Component c) {
				c.mDestroyed = true;
				c.gameObject.mComponents.Remove(c);
			} else o.mDestroyed = true;
		}

		public static void DontDestroyOnLoad(Object o) => Owner(o).transform.root.gameObject.mKept = true;

		public static T FindObjectOfType<T>() where T : Object => FindObjectOfType(typeof(T)) as T;
		public static Object FindObjectOfType(Type t) => EngineLoop.Components(true).FirstOrDefault(t.IsInstanceOfType);

		public static T Instantiate<T>(T original) where T : Object {
			var map = new Dictionary<Object, Object>();
			var root = Owner(original);
			foreach (var g in root.Tree()) {
				map[g] = (Object)g.MemberwiseClone();
				foreach (var c in g.mComponents) {
					var k = (Component)c.MemberwiseClone();
					if (k is MonoBehaviour b) b.mAwake = b.mStarted = false;
					map[c] = k;
				}
			}
			object Map(object v) => v is Object o && map.TryGetValue(o, out var n) ? n : v;
			foreach (var o in map.Values) {
				for (var t = o.GetType(); t != null; t = t.BaseType) {
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						var v = f.GetValue(o);
						if (v is Array a) {
							a = (Array)a.Clone();
							for (int i = 0; i < a.Length; i++) a.SetValue(Map(a.GetValue(i)), i);
							f.SetValue(o, a);
						} else if (v is IList l && v.GetType().IsGenericType) {
							var n = (IList)Activator.CreateInstance(v.GetType());
							foreach (var e in l) n.Add(Map(e));
							f.SetValue(o, n);
						} else if (v is Object) f.SetValue(o, Map(v));
					}
				}
			}
			var copy = (GameObject)map[root];
			copy.transform.mParent = null;
			copy.name += "(Clone)";
			foreach (var g in map.Values.OfType<GameObject>()) {
				g.mKept = g.mAsset = false;
				EngineLoop.sObjects.Add(g);
			}
			copy.Wake();
			return (T)map[original];
		}
	}

	public class GameObject : Object {
		internal List<Component> mComponents = new List<Component>();
		internal bool mActive = true, mKept, mAsset;
		public string tag = "Untagged";
		public int layer;

		public Transform transform { get; }
		public GameObject gameObject => this;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			EngineLoop.sObjects.Add(this);
		}

		public bool activeSelf => mActive;
		public bool activeInHierarchy => mActive && (!transform.mParent || transform.mParent.gameObject.activeInHierarchy);

		public void SetActive(bool value) {
			bool was = activeInHierarchy;
			mActive = value;
			if (!was && activeInHierarchy) Wake();
		}

		internal IEnumerable<GameObject> Tree() => transform.mChildren.SelectMany(c => c.gameObject.Tree()).Prepend(this);

		internal void Wake() {
			if (!activeInHierarchy || mAsset || mDestroyed) return;
			foreach (var b in mComponents.OfType<MonoBehaviour>().ToList())
				if (!b.mAwake && !b.mDestroyed) {
					b.mAwake = true;
					EngineLoop.Send(b, "Awake");
				}
			foreach (var c in transform.mChildren.ToList()) c.gameObject.Wake();
		}

		/// <summary>
		/// Only attaches the component. Unity also runs Awake right away when the object is active,
		/// but here Awake comes only from Wake, which this method never calls.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() {
			var c = new T { mGameObject = this };
			mComponents.Add(c);
			return c;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type t) => mComponents.FirstOrDefault(t.IsInstanceOfType);

		public void SendMessage(string name, object value = null) {
			if (!activeInHierarchy) return;
			foreach (var c in mComponents.ToList()) EngineLoop.Send(c, name, value);
		}
	}

	public class Component : Object {
		internal GameObject mGameObject;
		public GameObject gameObject => mGameObject;
		public Transform transform => mGameObject.transform;
		public override string name { get => mGameObject.name; set => mGameObject.name = value; }
		public string tag { get => mGameObject.tag; set => mGameObject.tag = value; }
		public T GetComponent<T>() => mGameObject.GetComponent<T>();
		public Component GetComponent(Type t) => mGameObject.GetComponent(t);
		public T[] GetComponents<T>() => mGameObject.mComponents.OfType<T>().ToArray();
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool mAwake, mStarted;
	}
	#endregion

	#region Transform
	public class Transform : Component, IEnumerable {
		internal Transform mParent;
		internal List<Transform> mChildren = new List<Transform>();
		public Vector3 localPosition, localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent {
			get => mParent;
			// Only the local values are kept, so the world position moves with the new parent.
			// Unity's parent setter keeps the world position instead.
			set {
				mParent?.mChildren.Remove(this);
				mParent = value;
				value?.mChildren.Add(this);
			}
		}
		public Transform root => mParent ? mParent.root : this;
		public IEnumerator GetEnumerator() => mChildren.ToArray().GetEnumerator();

		public Vector3 position {
			get => mParent ? mParent.TransformPoint(localPosition) : localPosition;
			set => localPosition = mParent ? mParent.InverseTransformPoint(value) : value;
		}
		public Quaternion rotation {
			get => mParent ? mParent.rotation * localRotation : localRotation;
			set => localRotation = mParent ? Quaternion.Inverse(mParent.rotation) * value : value;
		}
		public Vector3 lossyScale => mParent ? Vector3.Scale(mParent.lossyScale, localScale) : localScale;
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

		public Vector3 TransformDirection(Vector3 d) => rotation * d;
		public Vector3 TransformPoint(Vector3 p) {
			p = localPosition + localRotation * Vector3.Scale(localScale, p);
			return mParent ? mParent.TransformPoint(p) : p;
		}
		public Vector3 InverseTransformPoint(Vector3 p) {
			if (mParent) p = mParent.InverseTransformPoint(p);
			p = Quaternion.Inverse(localRotation) * (p - localPosition);
			static float D(float a, float b) => b == 0 ? 0 : a / b;
			return new Vector3(D(p.x, localScale.x), D(p.y, localScale.y), D(p.z, localScale.z));
		}
	}
	#endregion
}
