using UnityEngine;

/// <summary>
/// The start: sets up the game's services and opens the first screen, the start screen, or the
/// level editor when IsEditor is set.
/// </summary>
public class GameMain : MonoBehaviour
{
	public bool IsEditor;

	private void Start()
	{
		MonoBehaviourSingleton<GameConfig>.GetSingleton().Init();
		MonoBehaviourSingleton<Lang>.GetSingleton().Init();
		MonoBehaviourSingleton<GameUser>.GetSingleton().Init();
		MonoBehaviourSingleton<IAPObserver>.GetSingleton().Init();
		if (IsEditor)
		{
			MonoBehaviourSingleton<UISystem>.GetSingleton().LoadWidget<UIEditor>("UI/UI_Editor");
		}
		else
		{
			MonoBehaviourSingleton<UISystem>.GetSingleton().LoadWidget<UIStart>("UI/UI_Start");
		}
		// The ad consent box, when there is one, opens over the first screen.
		MonoBehaviourSingleton<UPSDKMgr>.GetSingleton().Init();
	}
}
