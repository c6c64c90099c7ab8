// Host side of the Unity engine stand-in, not engine API: the start and the tests use it to step
// frames, clear the scene and find objects, hidden ones too.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
	internal static readonly List<GameObject> objects = new List<GameObject>();
	static readonly List<Routine> routines = new List<Routine>();
	static double now;

	class Routine
	{
		public MonoBehaviour owner;
		public string method;
		public IEnumerator coroutine;
		public double due;
		public float rate;
	}

	/// <summary>Runs frames of 0.02 s: Start once before the first Update of each enabled behaviour
	/// on an active object, Update on those, then the invokes and coroutines that are due.</summary>
	public static void Step(float seconds)
	{
		for (int frame = (int)System.Math.Round(seconds / 0.02); frame > 0; frame--)
		{
			Time.deltaTime = 0.02f * Time.timeScale;
			now += Time.deltaTime;
			Time.time = (float)now;
			var behaviours = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour b in behaviours)
			{
				if (Runs(b) && !b.startCalled)
				{
					b.startCalled = true;
					Call(b, "Start");
				}
			}
			foreach (MonoBehaviour b in behaviours)
				if (Runs(b) && b.startCalled) Call(b, "Update");
			foreach (Routine routine in routines.ToArray())
			{
				if (routine.due > now + 0.0001 || !routines.Contains(routine)) continue;
				if (routine.owner == null) routines.Remove(routine);
				else if (routine.coroutine != null) Resume(routine);
				else
				{
					routine.due += routine.rate;
					if (routine.rate <= 0) routines.Remove(routine);
					Call(routine.owner, routine.method);
				}
			}
		}
	}

	/// <summary>Destroys every object, as a new scene, and resets Time.</summary>
	public static void Clear()
	{
		foreach (GameObject o in objects.ToArray()) Object.Destroy(o);
		routines.Clear();
		now = Time.time = Time.deltaTime = 0;
		Time.timeScale = 1;
	}

	public static GameObject Find(string name) => objects.Find(o => o.name == name);

	/// <summary>The method of that name on the type, of any access.</summary>
	public static MethodInfo Method(System.Type type, string name) => type.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);

	internal static void Call(object target, string name)
	{
		Method(target.GetType(), name)?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
	}

	internal static void Schedule(MonoBehaviour owner, string method, IEnumerator coroutine, float delay, float rate)
	{
		var routine = new Routine { owner = owner, method = method, coroutine = coroutine, due = now + delay, rate = rate };
		routines.Add(routine);
		if (coroutine != null) Resume(routine);
	}

	internal static void Cancel(MonoBehaviour owner, string method)
	{
		routines.RemoveAll(r => r.owner == owner && r.method == method && r.coroutine == null);
	}

	static bool Runs(MonoBehaviour b) => b != null && b.enabled && b.gameObject.activeInHierarchy;

	static void Resume(Routine routine)
	{
		if (!routine.coroutine.MoveNext()) routines.Remove(routine);
		else routine.due = now + ((routine.coroutine.Current as WaitForSeconds)?.seconds ?? 0);
	}
}
