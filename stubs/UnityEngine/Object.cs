// Stand-in for the Unity engine (4.x API): objects, components and behaviours, only the members
// the scripts call. The host side that steps frames is Engine.cs.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
	public string name;
	internal bool destroyed;

	public override string ToString() => name;
	public override bool Equals(object other) => this == other as Object;
	public override int GetHashCode() => base.GetHashCode();

	/// <summary>As in the engine, a destroyed object compares equal to null.</summary>
	public static bool operator ==(Object a, Object b)
	{
		bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
		return aNull || bNull ? aNull && bNull : (object)a == b;
	}
	public static bool operator !=(Object a, Object b) => !(a == b);

	/// <summary>Copies a GameObject with its children and components; fields that point into the
	/// original point at the copy's own parts.</summary>
	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
	{
		var copies = new Dictionary<Object, Object>();
		GameObject copy = ((GameObject)original).Copy(null, copies);
		copy.name += "(Clone)";
		// Only the position is applied and the rotation argument is ignored, while Unity also sets
		// the copy's rotation.
		copy.transform.position = position;
		foreach (Object part in copies.Values)
			for (System.Type type = part.GetType(); type != typeof(Object); type = type.BaseType)
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (field.GetValue(part) is Object value && copies.ContainsKey(value))
						field.SetValue(part, copies[value]);
		foreach (Object part in copies.Values)
			if (part is MonoBehaviour) Engine.Call(part, "Awake");
		return copy;
	}

	/// <summary>
	/// Destruction happens at once, so the object compares equal to null right after the call;
	/// Unity defers it until after the current frame's Update loop.
	/// </summary>
	public static void Destroy(Object obj)
	{
		if (obj == null) return;
		if (obj is Component component) component.gameObject.components.Remove(component);
		else
		{
			GameObject gameObject = (GameObject)obj;
			Engine.objects.Remove(gameObject);
			gameObject.transform.destroyed = true;
			gameObject.components.ForEach(c => c.destroyed = true);
			gameObject.transform.children.ToList().ForEach(child => Destroy(child.gameObject));
		}
		obj.destroyed = true;
	}
}

public class GameObject : Object
{
	public string tag = "Untagged";
	public readonly Transform transform;
	/// <summary>Host side: the components, in the order they were added.</summary>
	public readonly List<Component> components = new List<Component>();
	bool active = true;

	public GameObject(string name)
	{
		this.name = name;
		transform = new Transform { gameObject = this };
		Engine.objects.Add(this);
	}

	public bool activeSelf => active;
	internal bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
	public void SetActive(bool value) { active = value; }

	public T AddComponent<T>() where T : Component
	{
		T component = System.Activator.CreateInstance<T>();
		component.gameObject = this;
		components.Add(component);
		if (component is MonoBehaviour) Engine.Call(component, "Awake");
		return component;
	}

	public T GetComponent<T>() where T : Component
	{
		// Unity throws MissingReferenceException for a destroyed object; this stub throws
		// InvalidOperationException.
		if (destroyed) throw new System.InvalidOperationException(name + " was destroyed");
		return (T)components.Find(c => c is T);
	}

	public static GameObject Find(string name) => Engine.objects.Find(o => o.activeInHierarchy && o.name == name);
	public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(o => o.activeInHierarchy && o.tag == tag);

	internal GameObject Copy(Transform parent, Dictionary<Object, Object> copies)
	{
		GameObject copy = new GameObject(name) { tag = tag, active = active };
		copies[this] = copy;
		copies[transform] = copy.transform;
		copy.transform.parent = parent;
		copy.transform.localPosition = transform.localPosition;
		copy.transform.localEulerAngles = transform.localEulerAngles;
		foreach (Component component in components)
		{
			Component part = component.Clone();
			copies[component] = part;
			part.gameObject = copy;
			copy.components.Add(part);
		}
		transform.children.ToList().ForEach(child => child.gameObject.Copy(copy.transform, copies));
		return copy;
	}
}

public class Component : Object
{
	public GameObject gameObject { get; internal set; }
	public Transform transform => gameObject.transform;
	public string tag { get => gameObject.tag; set => gameObject.tag = value; }
	public AudioSource audio => GetComponent<AudioSource>();
	public Camera camera => GetComponent<Camera>();
	public Rigidbody rigidbody => GetComponent<Rigidbody>();

	public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	public override string ToString() => gameObject.name;
	internal virtual Component Clone() => (Component)MemberwiseClone();
}

public class Behaviour : Component
{
	public bool enabled = true;
}

/// <summary>Invokes and coroutines go on while the behaviour is disabled and end with its
/// destruction.</summary>
public class MonoBehaviour : Behaviour
{
	internal bool startCalled;

	public static void print(object message) { System.Console.WriteLine(message); }
	public void Invoke(string methodName, float time) { Engine.Schedule(this, methodName, null, time, 0); }
	public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.Schedule(this, methodName, null, time, repeatRate); }
	public void CancelInvoke(string methodName) { Engine.Cancel(this, methodName); }
	public void StartCoroutine(IEnumerator routine) { Engine.Schedule(this, null, routine, 0, 0); }

	internal override Component Clone()
	{
		MonoBehaviour copy = (MonoBehaviour)base.Clone();
		copy.startCalled = false;
		return copy;
	}
}

/// <summary>A child's position is its parent's plus its localPosition; only the Y angle turns.</summary>
public class Transform : Component
{
	public Vector3 localPosition, localEulerAngles;
	public Transform parent;

	internal IEnumerable<Transform> children => Engine.objects.Select(o => o.transform).Where(t => (object)t.parent == this);

	public Vector3 position
	{
		// The parent's position is added without its rotation or scale, unlike Unity, where the
		// parent's rotation and scale transform a child's local position.
		get => parent == null ? localPosition : parent.position + localPosition;
		set => localPosition = parent == null ? value : value - parent.position;
	}

	public Vector3 forward
	{
		get
		{
			double yaw = localEulerAngles.y * System.Math.PI / 180;
			return new Vector3((float)System.Math.Sin(yaw), 0, (float)System.Math.Cos(yaw));
		}
	}

	public void Translate(float x, float y, float z)
	{
		Vector3 f = forward;
		position = position + new Vector3(f.z * x, y, -f.x * x) + f * z;
	}

	public Transform FindChild(string name) => children.FirstOrDefault(child => child.gameObject.name == name);
}
