// Stand-in for Unity's player loop and physics: Engine is this stand-in's own entry point, which
// steps the scene as the engine would. It is not the engine; see README.md.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static HashSet<(SphereCollider, SphereCollider)> touching = new HashSet<(SphereCollider, SphereCollider)>();
		static readonly RenderTexture source = new RenderTexture(640, 480), destination = new RenderTexture(640, 480);

		/// <summary>Empties the scene and sets the clock back to 0.</summary>
		public static void Clear()
		{
			objects.Clear();
			touching.Clear();
			Time.time = 0f;
		}

		/// <summary>
		/// One frame. Objects made during it join at the next; a behaviour runs while it is enabled
		/// and its object active in the hierarchy.
		/// </summary>
		public static void Step(float deltaTime)
		{
			objects.RemoveAll(o => o.destroyed);
			GameObject[] scene = objects.ToArray();
			MonoBehaviour[] behaviours = scene.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			foreach (MonoBehaviour behaviour in behaviours)
				if (!behaviour.awoken && Runs(behaviour))
				{
					behaviour.awoken = true;
					Call(behaviour, "Awake");
				}
			foreach (MonoBehaviour behaviour in behaviours)
				if (!behaviour.started && Runs(behaviour))
				{
					behaviour.started = true;
					Call(behaviour, "Start");
				}
			Collide(scene);
			Send(behaviours, "Update");
			foreach (MonoBehaviour behaviour in behaviours)
				if (Runs(behaviour))
					behaviour.RunDueInvokes();
			Send(behaviours, "LateUpdate");
			Send(behaviours, "OnRenderImage", source, destination);
		}

		static bool Runs(MonoBehaviour behaviour) => behaviour && behaviour.enabled && behaviour.gameObject.activeInHierarchy;

		static void Send(MonoBehaviour[] behaviours, string message, params object[] args)
		{
			foreach (MonoBehaviour behaviour in behaviours)
				if (Runs(behaviour))
					Call(behaviour, message, args);
		}

		/// <summary>Calls the message by reflection, where the behaviour has it.</summary>
		internal static void Call(MonoBehaviour behaviour, string message, params object[] args)
		{
			MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try
			{
				method?.Invoke(behaviour, method.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Throw(e.InnerException);
			}
		}

		// Spheres that begin to overlap get OnTriggerEnter where one is a trigger, else
		// OnCollisionEnter; those that part get OnCollisionExit.
		static void Collide(GameObject[] scene)
		{
			SphereCollider[] spheres = scene.Where(o => o && o.activeInHierarchy).SelectMany(o => o.components.OfType<SphereCollider>()).ToArray();
			var now = new HashSet<(SphereCollider, SphereCollider)>();
			for (int i = 0; i < spheres.Length; i++)
				for (int j = i + 1; j < spheres.Length; j++)
					if (Vector3.Distance(spheres[i].transform.position, spheres[j].transform.position) < spheres[i].radius + spheres[j].radius)
						now.Add((spheres[i], spheres[j]));
			foreach ((SphereCollider a, SphereCollider b) in now.Except(touching))
			{
				string message = a.isTrigger || b.isTrigger ? "OnTriggerEnter" : "OnCollisionEnter";
				Contact(a, b, message);
				Contact(b, a, message);
			}
			foreach ((SphereCollider a, SphereCollider b) in touching.Except(now))
				if (!a.isTrigger && !b.isTrigger)
				{
					Contact(a, b, "OnCollisionExit");
					Contact(b, a, "OnCollisionExit");
				}
			touching = now;
		}

		static void Contact(Collider self, Collider other, string message)
		{
			object arg = other.isTrigger || self.isTrigger ? other : new Collision { gameObject = other.gameObject };
			Send(self.gameObject.components.OfType<MonoBehaviour>().ToArray(), message, arg);
		}
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) => Raycast(origin, direction, out hitInfo, float.PositiveInfinity, -1);

		/// <summary>
		/// The nearest active sphere along the ray within maxDistance on layerMask; a sphere that
		/// holds the origin (the caster's own body) is passed over.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 ray = direction / direction.magnitude;
			foreach (GameObject gameObject in Engine.objects)
				if (gameObject && gameObject.activeInHierarchy && (layerMask & 1 << gameObject.layer) != 0)
					foreach (SphereCollider sphere in gameObject.components.OfType<SphereCollider>())
					{
						Vector3 toCentre = sphere.transform.position - origin;
						float along = Vector3.Dot(toCentre, ray), radiusSq = sphere.radius * sphere.radius;
						float missSq = Vector3.Dot(toCentre, toCentre) - along * along;
						if (Vector3.Dot(toCentre, toCentre) <= radiusSq || missSq > radiusSq)
							continue;
						float distance = along - (float)Math.Sqrt(radiusSq - missSq);
						if (distance >= 0f && distance <= maxDistance)
						{
							maxDistance = distance;
							hitInfo = new RaycastHit { collider = sphere };
						}
					}
			return hitInfo.collider != null;
		}
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Transform transform => collider.transform;
	}

	public struct LayerMask
	{
		public int value;

		public static implicit operator int(LayerMask mask) => mask.value;
		public static implicit operator LayerMask(int intVal) => new LayerMask { value = intVal };
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	/// <summary>Holds its mesh only: the stand-in's physics knows spheres alone.</summary>
	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;
	}

	public class Collision
	{
		public GameObject gameObject { get; internal set; }
	}
}
