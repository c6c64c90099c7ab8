// Stand-in for the Unity engine (4.x API): values, time, prefs, physics and the plain components,
// only the members the scripts call.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine;

public struct Vector3
{
	public float x, y, z;

	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

	public static Vector3 zero => new Vector3(0, 0, 0);
	public float magnitude => (float)System.Math.Sqrt(x * x + y * y + z * z);
	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * System.Math.Clamp(t, 0f, 1f);
	public override string ToString() => string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
}

public struct Quaternion { public static Quaternion identity => default; }

/// <summary>
/// Plain fields that Engine.Step and Engine.Clear write; in Unity deltaTime and time are read-only
/// properties updated by the engine.
/// </summary>
public static class Time { public static float deltaTime, time, timeScale = 1; }

public static class Random
{
	static readonly System.Random random = new System.Random();

	public static int Range(int min, int max) => random.Next(min, max);
}

/// <summary>Kept in PlayerPrefs.txt in the working directory, read at first use and written at
/// each SetInt.</summary>
public static class PlayerPrefs
{
	const string file = "PlayerPrefs.txt";
	static Dictionary<string, int> values;

	static Dictionary<string, int> Values => values ??= !File.Exists(file) ? new Dictionary<string, int>()
		: File.ReadAllLines(file).Select(line => line.Split(' ')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]));

	public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out int value) ? value : defaultValue;

	/// <summary>
	/// The whole file is rewritten on every call; Unity keeps prefs in platform storage and writes
	/// them to disk on PlayerPrefs.Save or when the application quits.
	/// </summary>
	public static void SetInt(string key, int value)
	{
		Values[key] = value;
		File.WriteAllLines(file, values.Select(pair => pair.Key + " " + pair.Value));
	}
}

public class HideInInspector : System.Attribute { }

public class WaitForSeconds
{
	internal readonly float seconds;

	public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public class Material : Object { }
public class SkinnedMeshRenderer : Component { public Material material; }
public class Rigidbody : Component { public Vector3 velocity; }
public class Camera : Behaviour { public float aspect; }
public class Collider : Behaviour { public bool isTrigger; }
public class BoxCollider : Collider { public Vector3 size = new Vector3(1, 1, 1); }
public struct RaycastHit { public Collider collider; }

public class AudioSource : Behaviour
{
	public bool isPlaying { get; private set; }
	public void Play() { isPlaying = true; }
}

public class Animator : Behaviour
{
	/// <summary>Host side: the parameters set so far; a trigger reads true once set.</summary>
	public Dictionary<string, bool> parameters = new Dictionary<string, bool>();

	public void SetBool(string name, bool value) { parameters[name] = value; }
	public void SetTrigger(string name) { parameters[name] = true; }
	public bool GetBool(string name) => parameters.GetValueOrDefault(name);

	internal override Component Clone()
	{
		Animator copy = (Animator)base.Clone();
		copy.parameters = new Dictionary<string, bool>(parameters);
		return copy;
	}
}

public class Collision
{
	public GameObject gameObject;
}

public static class Physics
{
	/// <summary>The nearest enabled BoxCollider of an active object, an axis-aligned box of its size
	/// about its position, that the ray enters; a box that holds the origin is not hit.</summary>
	public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
	{
		hitInfo = new RaycastHit();
		float nearest = float.MaxValue;
		float[] from = { origin.x, origin.y, origin.z }, along = { direction.x, direction.y, direction.z };
		foreach (GameObject o in Engine.objects)
		{
			BoxCollider box = o.GetComponent<BoxCollider>();
			if (box == null || !box.enabled || !o.activeInHierarchy) continue;
			Vector3 p = o.transform.position;
			float[] center = { p.x, p.y, p.z }, half = { box.size.x / 2, box.size.y / 2, box.size.z / 2 };
			float enter = float.MinValue, exit = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				float near = (center[i] - half[i] - from[i]) / along[i], far = (center[i] + half[i] - from[i]) / along[i];
				enter = System.Math.Max(enter, System.Math.Min(near, far));
				exit = System.Math.Min(exit, System.Math.Max(near, far));
			}
			if (enter >= 0 && enter <= exit && enter < nearest)
			{
				nearest = enter;
				hitInfo.collider = box;
			}
		}
		return hitInfo.collider != null;
	}
}
