// Stand-in for Unity (UnityEngine): plain physics and rendering (colliders, Rigidbody, Raycast, Camera, Material, MeshRenderer, Animator).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	#region Physics
	public class Collider : Component {
		public bool enabled = true, isTrigger;
	}
	public class BoxCollider : Collider {
		public Vector3 center, size = Vector3.one;
	}
	public class SphereCollider : Collider { }
	public class MeshCollider : Collider { }

	public class Collision {
		public Collision(Collider other) => collider = other;
		public Collider collider { get; }
		public GameObject gameObject => collider.gameObject;
	}

	public class Rigidbody : Component {
		public Vector3 velocity, angularVelocity;
		public float drag;
		/// <summary>
		/// Changes velocity at once, as for a mass of 1, scaled by the frame time. Unity divides by
		/// the real mass and applies the force on the next physics step.
		/// </summary>
		public void AddForce(Vector3 force) => velocity += force * Time.deltaTime;
		public void AddTorque(Vector3 torque) => angularVelocity += torque * Time.deltaTime;
		public void Sleep() => velocity = angularVelocity = Vector3.zero;
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit {
		public Collider collider;
		public float distance;
	}

	public static class Physics {
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask) {
			hit = default;
			var d = direction.normalized;
			// Only box colliders are hit, and only as boxes aligned with the world axes, with
			// rotation ignored. Unity casts against every collider shape in its true orientation.
			foreach (var b in EngineLoop.Components(true).OfType<BoxCollider>()) {
				if (!b.enabled || (layerMask & 1 << b.gameObject.layer) == 0) continue;
				var s = b.transform.lossyScale;
				var c = b.transform.position + Vector3.Scale(b.center, s);
				var h = Vector3.Scale(b.size, s) * 0.5f;
				float t0 = 0, t1 = hit.collider ? hit.distance : maxDistance;
				if (Slab(origin.x, d.x, c.x, h.x, ref t0, ref t1) && Slab(origin.y, d.y, c.y, h.y, ref t0, ref t1) && Slab(origin.z, d.z, c.z, h.z, ref t0, ref t1))
					hit = new RaycastHit { collider = b, distance = t0 };
			}
			return hit.collider;
		}

		static bool Slab(float o, float d, float c, float h, ref float t0, ref float t1) {
			h = MathF.Abs(h);
			if (d == 0) return MathF.Abs(o - c) <= h;
			float a = (c - h - o) / d, b = (c + h - o) / d;
			t0 = MathF.Max(t0, MathF.Min(a, b));
			t1 = MathF.Min(t1, MathF.Max(a, b));
			return t0 <= t1;
		}
	}
	#endregion

	#region Rendering
	public class Camera : Behaviour {
		public float orthographicSize = 1;
		public int cullingMask = -1;

		public static Camera main => EngineLoop.Components(true).OfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");

		float Unit => 2 * orthographicSize / Screen.height;
		public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position + new Vector3((p.x - Screen.width / 2f) * Unit, (p.y - Screen.height / 2f) * Unit, p.z);
		public Vector3 WorldToScreenPoint(Vector3 p) {
			var c = transform.position;
			return new Vector3((p.x - c.x) / Unit + Screen.width / 2f, (p.y - c.y) / Unit + Screen.height / 2f, p.z - c.z);
		}
		public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward);
	}

	public class Material : Object {
		protected Dictionary<string, object> mValues = new Dictionary<string, object>();
		public Material(string name) => this.name = name;
		public void SetColor(string n, Color c) => mValues[n] = c;
		public void SetFloat(string n, float f) => mValues[n] = f;
		public void SetTextureOffset(string n, Vector2 v) => mValues[n] = v;
		public Vector2 GetTextureOffset(string n) => mValues.TryGetValue(n, out var v) ? (Vector2)v : default;
	}

	public class MeshRenderer : Component {
		public bool enabled = true;
		public Material[] sharedMaterials = { new Material("Default") };
		/// <summary>
		/// Returns the shared array itself, whereas Unity's materials getter gives instanced
		/// copies.
		/// </summary>
		public Material[] materials { get => sharedMaterials; set => sharedMaterials = value; }
		public Material sharedMaterial { get => sharedMaterials[0]; set => sharedMaterials = new[] { value }; }
		public Material material { get => sharedMaterial; set => sharedMaterial = value; }
	}

	public class Animator : Behaviour {
		public string CurrentState { get; protected set; }
		public void Play(string state) => CurrentState = state;
		public void CrossFade(string state, float duration, int layer = -1) => CurrentState = state;
	}
	#endregion
}
