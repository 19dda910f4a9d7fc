// Stand-in for the Unity engine (UnityEngine.dll), which cannot run here and no registry serves:
// objects, components, scripts and the hierarchy, with only the members the game's scripts call.
// Host.cs holds the frame loop that runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object counts as null, as in Unity.
		static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static implicit operator bool(Object o) => !IsNull(o);
		public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
		public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

		/// <summary>
		/// Only GameObjects can be copied in this stub. Passing a component throws an invalid cast
		/// here, where Unity copies the component's whole object and returns the new component.
		/// </summary>
		public static Object Instantiate(Object original) => Host.Instantiate((GameObject)original);

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Host.Instantiate((GameObject)original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public static void Destroy(Object o) => Host.destroyQueue.Add(o);

		public static void DontDestroyOnLoad(Object o)
		{
			Transform t = o is Component c ? c.transform : ((GameObject)o).transform;
			while (t.parent != null) t = t.parent;
			t.gameObject.kept = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool asset, kept, activeSelf = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; }

		public GameObject(string name) : this(name, false) { }

		internal GameObject(string name, bool asset)
		{
			this.name = name;
			this.asset = asset;
			transform = new Transform();
			Attach(transform);
			if (!asset) Host.objects.Add(this);
		}

		internal bool live => !destroyed && !asset && activeSelf;

		// Unity 3's flag: each object has its own.
		public bool active
		{
			get { return activeSelf && !destroyed; }
			set
			{
				activeSelf = value;
				if (value && !asset) foreach (Component c in components.ToList()) Host.Awake(c);
			}
		}

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in transform.children.ToList()) child.gameObject.SetActiveRecursively(state);
		}

		internal void Attach(Component c)
		{
			c.owner = this;
			components.Add(c);
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			Host.SetSerializedDefaults(c);
			Attach(c);
			if (live) Host.Awake(c);
			return c;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type && !c.destroyed);
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

		public Component GetComponentInChildren(Type type) => GetComponentsInChildren(type, false).FirstOrDefault();

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			if (!includeInactive && !active) return new Component[0];
			IEnumerable<Component> inChildren = transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren(type, includeInactive));
			return components.Where(c => type.IsInstanceOfType(c) && !c.destroyed).Concat(inChildren).ToArray();
		}

		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Camera camera => GetComponent<Camera>();
		public Light light => GetComponent<Light>();
		public Animation animation => GetComponent<Animation>();

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!Host.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Host.Error("SendMessage " + methodName + " has no receiver!");
		}

		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!Broadcast(methodName, value) && options == SendMessageOptions.RequireReceiver)
				Host.Error("BroadcastMessage " + methodName + " has no receiver!");
		}

		bool Broadcast(string methodName, object value)
		{
			bool received = Host.Send(this, methodName, value);
			foreach (Transform child in transform.children.ToList())
				received |= child.gameObject.Broadcast(methodName, value);
			return received;
		}

		/// <summary>
		/// Matches the whole name only, where Unity's Find also reads a name with slashes as a path
		/// down the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => Host.objects.FirstOrDefault(o => o.live && o.name == name);
		/// <summary>
		/// An unknown tag gives an empty array here, where Unity throws for a tag that is not
		/// defined.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => Host.objects.Where(o => o.live && o.tag == tag).ToArray();
	}

	public class Component : Object
	{
		internal GameObject owner;
		internal bool awoken, started;

		public GameObject gameObject => owner;
		public Transform transform => owner.transform;
		public Rigidbody rigidbody => owner.rigidbody;
		public Camera camera => owner.camera;
		public Light light => owner.light;
		public Animation animation => owner.animation;
		public override string name { get { return owner.name; } set { owner.name = value; } }

		public Component GetComponent(Type type) => owner.GetComponent(type);
		public Component GetComponent(string type) => owner.GetComponent(type);
		public T GetComponent<T>() where T : Component => owner.GetComponent<T>();

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
			owner.SendMessage(methodName, value, options);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) => Debug.Log(message);

		public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
	}

	public sealed class Transform : Component
	{
		Vector3 worldPosition;
		Quaternion worldRotation = Quaternion.identity;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		/// <summary>
		/// Only stored: scaling a transform here neither resizes nor moves its children, unlike
		/// Unity, where a parent's scale applies to them.
		/// </summary>
		public Vector3 localScale = Vector3.one;

		// Positions are world positions; moving a transform carries its children along.
		public Vector3 position
		{
			get { return worldPosition; }
			set
			{
				Vector3 delta = value - worldPosition;
				worldPosition = value;
				foreach (Transform child in children) child.position += delta;
			}
		}

		// Rotations are world rotations; turning a transform turns its children round its position.
		public Quaternion rotation
		{
			get { return worldRotation; }
			set
			{
				Quaternion back = new Quaternion(-worldRotation.x, -worldRotation.y, -worldRotation.z, worldRotation.w);
				Quaternion turn = value * back;
				worldRotation = value;
				foreach (Transform child in children)
				{
					child.position = worldPosition + turn * (child.position - worldPosition);
					child.rotation = turn * child.rotation;
				}
			}
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		// Along the transform's own axes, as Unity's default.
		public void Translate(Vector3 translation) => position += rotation * translation;

		public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);

		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 forward = worldPosition - position;
			if (forward != Vector3.zero) rotation = Quaternion.LookRotation(forward, worldUp);
		}
	}
}
