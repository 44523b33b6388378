using UnityEngine;

/// <summary>
/// One instance of T for the whole game, made on first use.
/// </summary>
public class ScriptableSingleton<T> : ScriptableObject where T : ScriptableObject, new()
{
	private static T instance;

	public static T GetSingleton()
	{
		if (instance == null)
		{
			instance = CreateInstance<T>();
		}
		return instance;
	}
}
