// Stand-in for the part of UnityEngine that the scripts call: objects, components and the transform
// hierarchy. It is not the engine; see README.md.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		// A destroyed object compares equal to null and tests false, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => o != null;

		/// <summary>Clones original and its children at the root, named "(Clone)".</summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject clone = Clone(original);
			clone.name = original.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}

		static GameObject Clone(GameObject original)
		{
			GameObject clone = new GameObject(original.name) { tag = original.tag, layer = original.layer, activeSelf = original.activeSelf };
			foreach (Component component in original.components)
			{
				Component copy = clone.components.Find(c => c.GetType() == component.GetType()) ?? clone.AddComponent(component.GetType());
				// Public and [SerializeField] fields, as Unity's serializer copies them; arrays and
				// other cloneable values become the clone's own.
				for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (field.IsPublic || field.IsDefined(typeof(SerializeField)))
						{
							object value = field.GetValue(component);
							// References are copied as they are, so a field that pointed into the
							// original's hierarchy still points there; Unity's Instantiate
							// redirects such references to the matching parts of the clone.
							field.SetValue(copy, value is ICloneable cloneable ? cloneable.Clone() : value);
						}
			}
			for (int i = 0; i < original.transform.childCount; i++)
				Clone(original.transform.GetChild(i).gameObject).transform.SetParent(clone.transform, false);
			return clone;
		}

		/// <summary>The components of type T on active objects.</summary>
		public static T[] FindObjectsOfType<T>() where T : Component => Engine.objects.Where(o => o && o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();

		public static void Destroy(Object obj)
		{
			// The object is marked at once and compares equal to null right away, unlike Unity,
			// which destroys it only after the current Update loop.
			obj.destroyed = true;
			if (obj is GameObject gameObject)
				foreach (Component component in gameObject.GetComponentsInChildren<Component>())
					component.destroyed = component.gameObject.destroyed = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			AddComponent(typeof(Transform));
			foreach (Type type in components)
				AddComponent(type);
			Engine.objects.Add(this);
		}

		public Transform transform { get; private set; }
		public GameObject gameObject => this;
		public bool activeSelf { get; internal set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>Sends OnDisable or OnEnable to each behaviour whose active state this changes.</summary>
		public void SetActive(bool value)
		{
			MonoBehaviour[] behaviours = GetComponentsInChildren<MonoBehaviour>();
			bool[] wasActive = Array.ConvertAll(behaviours, b => b.gameObject.activeInHierarchy);
			activeSelf = value;
			for (int i = 0; i < behaviours.Length; i++)
				if (behaviours[i].enabled && behaviours[i].gameObject.activeInHierarchy != wasActive[i])
					Engine.Call(behaviours[i], value ? "OnEnable" : "OnDisable");
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(require.type) == null)
					AddComponent(require.type);
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			if (component is Transform replacing && transform != null)
			{
				// A RectTransform takes the plain Transform's place.
				components[components.IndexOf(transform)] = replacing;
				replacing.TakePlaceOf(transform);
			}
			else
				components.Add(component);
			if (component is Transform newTransform)
				transform = newTransform;
			return component;
		}

		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
		public T GetComponentInChildren<T>() where T : Component => GetComponentsInChildren<T>().FirstOrDefault();

		/// <summary>Depth first, this object first; active state is ignored.</summary>
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			// Unity's GetComponentsInChildren without arguments leaves out inactive children; here
			// they are included.
			List<T> found = components.OfType<T>().ToList();
			for (int i = 0; i < transform.childCount; i++)
				found.AddRange(transform.GetChild(i).gameObject.GetComponentsInChildren<T>());
			return found.ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag => gameObject.tag;

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>() where T : Component => gameObject.GetComponentsInChildren<T>();
	}

	public class Transform : Component
	{
		List<Transform> children = new List<Transform>();

		[field: SerializeField] public Vector3 localPosition { get; set; }
		[field: SerializeField] public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Transform parent { get; private set; }
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public Vector3 eulerAngles => rotation.eulerAngles;

		public void SetParent(Transform parent, bool worldPositionStays = true)
		{
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			this.parent?.children.Remove(this);
			this.parent = parent;
			parent?.children.Add(this);
			if (worldPositionStays)
			{
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		public void LookAt(Transform target)
		{
			Vector3 direction = target.position - position;
			if (direction != Vector3.zero)
				rotation = Quaternion.LookRotation(direction);
		}

		// Rotate and Translate work in self space.
		public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		public void Translate(Vector3 translation) => position += TransformDirection(translation);
		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

		internal void TakePlaceOf(Transform old)
		{
			localPosition = old.localPosition;
			localRotation = old.localRotation;
			parent = old.parent;
			children = old.children;
			if (parent != null)
				parent.children[parent.children.IndexOf(old)] = this;
			foreach (Transform child in children)
				child.parent = this;
		}
	}

	public sealed class RectTransform : Transform
	{
		public Vector2 sizeDelta;
		public Vector2 pivot = new Vector2(0.5f, 0.5f);

		/// <summary>Bottom left, top left, top right, bottom right, relative to the pivot.</summary>
		public void GetLocalCorners(Vector3[] fourCornersArray)
		{
			float left = -pivot.x * sizeDelta.x, bottom = -pivot.y * sizeDelta.y;
			fourCornersArray[0] = new Vector3(left, bottom, 0f);
			fourCornersArray[1] = new Vector3(left, bottom + sizeDelta.y, 0f);
			fourCornersArray[2] = new Vector3(left + sizeDelta.x, bottom + sizeDelta.y, 0f);
			fourCornersArray[3] = new Vector3(left + sizeDelta.x, bottom, 0f);
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// This is a plain field: setting it sends no OnEnable or OnDisable, unlike Unity's enabled
		/// property.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		readonly List<(string method, float time, float repeatRate)> invokes = new List<(string, float, float)>();

		public void InvokeRepeating(string methodName, float time, float repeatRate) => invokes.Add((methodName, Time.time + time, repeatRate));

		internal void RunDueInvokes()
		{
			for (int i = 0; i < invokes.Count; i++)
				if (Time.time >= invokes[i].time)
				{
					invokes[i] = (invokes[i].method, invokes[i].time + invokes[i].repeatRate, invokes[i].repeatRate);
					Engine.Call(this, invokes[i].method);
				}
		}
	}

	public class ScriptableObject : Object { }

	public class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type type;

		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}

	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
}
