using UnityEngine;

namespace renrivel
{
	/// <summary>
	/// Loads the game's assets by path; they all come from Resources.
	/// </summary>
	public class NBAssetBundleManager
	{
		private static NBAssetBundleManager instance;

		public static NBAssetBundleManager GetSingleton()
		{
			if (instance == null)
			{
				instance = new NBAssetBundleManager();
			}
			return instance;
		}

		public T LoadAsset<T>(string path) where T : Object
		{
			return Resources.Load<T>(path);
		}
	}
}
