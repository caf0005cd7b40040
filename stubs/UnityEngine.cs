// Stand-in for the Unity engine (UnityEngine, UnityEngine.AI): the members that the plug-in and its host's
// part call. Transforms keep world poses; raycasts and NavMesh sampling use axis-aligned BoxCollider boxes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Num = System.Numerics;

namespace UnityEngine
{
	public class Object
	{
		public static T FindObjectOfType<T>() where T : Object => GameObject.Live<T>().FirstOrDefault();
		/// <summary>
		/// Only a GameObject is removed, and it is removed at once. Unity also destroys a passed
		/// component, and does so after the current frame.
		/// </summary>
		public static void Destroy(Object obj) => GameObject.live.Remove(obj as GameObject);
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> live = new();
		private readonly List<Component> components = new();
		public string name;
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			live.Add(this);
		}

		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;
		internal static IEnumerable<T> Live<T>() => live.SelectMany(o => o.components).OfType<T>();
		public void SetActive(bool value) => activeSelf = value;
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type componentType)
		{
			var component = (Component)Activator.CreateInstance(componentType);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

		/// <summary>
		/// A component without the method is skipped silently. Unity's SendMessage by default logs
		/// an error when nothing receives the message.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component component in components.ToArray())
			{
				MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() where T : class => GetComponent<T>() ?? transform.children.Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour { }

	public class Transform : Component
	{
		internal readonly List<Transform> children = new();
		/// <summary>
		/// Poses are kept in world space only, so moving a parent does not move its children.
		/// localEulerAngles also gives world angles, unlike Unity.
		/// </summary>
		public Vector3 position { get; set; }
		public Quaternion rotation { get; set; } = new Quaternion(Num.Quaternion.Identity);
		public Vector3 localEulerAngles => rotation.eulerAngles;
		public Vector3 up => rotation * Vector3.up;
		public Vector3 forward { get => rotation * new Vector3(0f, 0f, 1f); set => rotation = Quaternion.LookRotation(value, Vector3.up); }
		public void SetParent(Transform parent) => parent.children.Add(this);
		public Transform Find(string n) => children.FirstOrDefault(c => c.gameObject.name == n);
		public Vector3 TransformPoint(Vector3 point) => position + rotation * point;
		public Vector3 InverseTransformDirection(Vector3 direction) => new(Num.Vector3.Transform(direction.N, Num.Quaternion.Inverse(rotation.q)));
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

		internal Vector3(Num.Vector3 v) : this(v.X, v.Y, v.Z) { }
		internal Num.Vector3 N => new Num.Vector3(x, y, z);
		public static Vector3 up => new(0f, 1f, 0f);
		public static Vector3 down => new(0f, -1f, 0f);
		public static Vector3 zero => default;
		public float magnitude => N.Length();
		public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;
		public static Vector3 ProjectOnPlane(Vector3 v, Vector3 normal) => v - normal * (Num.Vector3.Dot(v.N, normal.N) / normal.N.LengthSquared());
		public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.N + b.N);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.N - b.N);
		public static Vector3 operator *(Vector3 a, float d) => new(a.N * d);
		public static Vector3 operator /(Vector3 a, float d) => new(a.N / d);
		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Quaternion
	{
		internal Num.Quaternion q;
		internal Quaternion(Num.Quaternion q) => this.q = q;

		/// <summary>Unity's order: z, then x, then y; each 0..360.</summary>
		public Vector3 eulerAngles
		{
			get
			{
				Vector3 f = this * new Vector3(0f, 0f, 1f), r = this * new Vector3(1f, 0f, 0f), u = this * Vector3.up;
				return new(Degrees(MathF.Asin(Math.Clamp(-f.y, -1f, 1f))), Degrees(MathF.Atan2(f.x, f.z)), Degrees(MathF.Atan2(r.y, u.y)));
			}
		}

		private static float Degrees(float radians) => (radians * 180f / MathF.PI % 360f + 360f) % 360f;
		public static Quaternion Euler(Vector3 e) => new Quaternion(Num.Quaternion.CreateFromYawPitchRoll(e.y * MathF.PI / 180f, e.x * MathF.PI / 180f, e.z * MathF.PI / 180f));

		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			Num.Vector3 z = Num.Vector3.Normalize(forward.N), x = Num.Vector3.Normalize(Num.Vector3.Cross(upwards.N, z)), y = Num.Vector3.Cross(z, x);
			return new Quaternion(Num.Quaternion.CreateFromRotationMatrix(new Num.Matrix4x4(x.X, x.Y, x.Z, 0f, y.X, y.Y, y.Z, 0f, z.X, z.Y, z.Z, 0f, 0f, 0f, 0f, 1f)));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);
		public static Vector3 operator *(Quaternion rotation, Vector3 point) => new(Num.Vector3.Transform(point.N, rotation.q));
	}

	public enum AvatarIKGoal { LeftFoot, RightFoot }

	public class Animator : Behaviour
	{
		private readonly Dictionary<string, float> parameters = new();
		private readonly (Vector3 position, Quaternion rotation, float positionWeight, float rotationWeight)[] ik = new (Vector3, Quaternion, float, float)[2];
		public bool GetBool(string name) => GetFloat(name) != 0f;
		public void SetBool(string name, bool value) => parameters[name] = value ? 1f : 0f;
		public float GetFloat(string name) => parameters.GetValueOrDefault(name);
		public void SetFloat(string name, float value) => parameters[name] = value;
		public Vector3 GetIKPosition(AvatarIKGoal goal) => ik[(int)goal].position;
		public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) => ik[(int)goal].position = goalPosition;
		public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) => ik[(int)goal].rotation = goalRotation;
		public float GetIKPositionWeight(AvatarIKGoal goal) => ik[(int)goal].positionWeight;
		public void SetIKPositionWeight(AvatarIKGoal goal, float value) => ik[(int)goal].positionWeight = value;
		public float GetIKRotationWeight(AvatarIKGoal goal) => ik[(int)goal].rotationWeight;
		public void SetIKRotationWeight(AvatarIKGoal goal, float value) => ik[(int)goal].rotationWeight = value;
	}

	public class BoxCollider : Component
	{
		public Vector3 size;
		internal Num.Vector3 Min => transform.position.N - size.N / 2f;
		internal Num.Vector3 Max => transform.position.N + size.N / 2f;
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
	}

	public struct LayerMask
	{
		private int mask;
		public static implicit operator int(LayerMask layerMask) => layerMask.mask;
		public static implicit operator LayerMask(int mask) => new LayerMask { mask = mask };
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default;
			bool hit = false;
			Num.Vector3 o = origin.N, d = direction.normalized.N;
			// Only BoxColliders are hit, as axis-aligned boxes, and the transform's rotation and
			// scale are ignored, unlike Unity's colliders.
			foreach (BoxCollider box in GameObject.Live<BoxCollider>().Where(b => (layerMask & 1 << b.gameObject.layer) != 0))
			{
				float near = 0f, far = maxDistance;
				int axis = -1;
				// A zero direction part gives infinities, which rule the box out unless o lies in that slab.
				for (int i = 0; i < 3; i++)
				{
					float t1 = (box.Min[i] - o[i]) / d[i], t2 = (box.Max[i] - o[i]) / d[i];
					if (Math.Min(t1, t2) > near)
					{
						near = Math.Min(t1, t2);
						axis = i;
					}
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (axis >= 0 && near <= far)
				{
					Num.Vector3 normal = default;
					normal[axis] = -Math.Sign(d[axis]);
					hitInfo = new RaycastHit { point = new(o + d * near), normal = new(normal) };
					maxDistance = near;
					hit = true;
				}
			}
			return hit;
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public static Color blue => new Color { b = 1f, a = 1f };
	}

	public static class Debug
	{
		/// <summary>
		/// This draws nothing, whereas Unity draws the ray in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
	}

	public static class Random
	{
		public static Vector3 insideUnitSphere
		{
			get
			{
				var point = new Vector3(Next(), Next(), Next());
				return point.magnitude > 1f ? insideUnitSphere : point;
			}
		}

		private static float Next() => (float)(System.Random.Shared.NextDouble() * 2.0 - 1.0);
	}

	public static class Time
	{
		/// <summary>
		/// This is a writable field so that the host can set the frame time; in Unity it is
		/// read-only.
		/// </summary>
		public static float deltaTime;
	}

	public static class Mathf
	{
		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
		public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }
}

namespace UnityEngine.AI
{
	public struct NavMeshHit
	{
		public Vector3 position;
	}

	public static class NavMesh
	{
		public const int AllAreas = -1;

		/// <summary>
		/// The top face of every live BoxCollider, on any layer, counts as walkable and areaMask is
		/// ignored, whereas Unity samples its baked NavMesh.
		/// </summary>
		public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
		{
			hit = default;
			bool found = false;
			foreach (BoxCollider box in GameObject.Live<BoxCollider>())
			{
				var point = new Vector3(Math.Clamp(sourcePosition.x, box.Min.X, box.Max.X), box.Max.Y, Math.Clamp(sourcePosition.z, box.Min.Z, box.Max.Z));
				if ((point - sourcePosition).magnitude <= maxDistance)
				{
					maxDistance = (point - sourcePosition).magnitude;
					hit.position = point;
					found = true;
				}
			}
			return found;
		}
	}

	public class NavMeshAgent : Behaviour
	{
		public float stoppingDistance, speed;
		public Vector3 destination { get; private set; }
		public float remainingDistance { get; private set; }

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			remainingDistance = (target - transform.position).magnitude;
			return true;
		}

		private void Update()
		{
			float step = Math.Min(speed * Time.deltaTime, remainingDistance);
			transform.position += (destination - transform.position).normalized * step;
			remainingDistance -= step;
		}
	}
}
