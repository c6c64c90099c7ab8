using UnityEngine;

/// <summary>
/// The one T, made on a new GameObject on first use, and made again once that one was destroyed.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{

	static T instance;

	public static T Instance
	{
		get
		{
			if(instance==null)
			{
				instance=new GameObject(typeof(T).Name).AddComponent<T>();
			}
			return instance;
		}
	}
}
