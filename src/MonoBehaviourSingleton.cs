using UnityEngine;

/// <summary>
/// One live instance of T for the whole game, made on first use on a GameObject of its own.
/// </summary>
public class MonoBehaviourSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T GetSingleton()
	{
		// A destroyed instance compares equal to null, so a new one takes its place.
		if (instance == null)
		{
			instance = new GameObject(typeof(T).Name).AddComponent<T>();
		}
		return instance;
	}
}
