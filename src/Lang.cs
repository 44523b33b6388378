/*
 * Loads localized strings from the compressed Data/Lang asset and formats them for the system
 * language.
 */
using renrivel;
using System;
using UnityEngine;

public class Lang : MonoBehaviourSingleton<Lang>
{
	private PList texts;

	public string CurrentLang;

	public void Init()
	{
		Debug.Log("CurrentLang:" + Application.systemLanguage);
		// The enum name is upper-cased, so SystemLanguage.English gives ENGLISH, matching the
		// fallback key below.
		CurrentLang = Application.systemLanguage.ToString().ToUpperInvariant();
		TextAsset textAsset = NBAssetBundleManager.GetSingleton().LoadAsset<TextAsset>("Data/Lang");
		texts = new PList(GameUtil.Decompress(textAsset.bytes));
		Resources.UnloadAsset(textAsset);
	}

	public string GetText(string key, params string[] replaces)
	{
		if (!texts.ContainsKey(key))
		{
			// An unknown key comes back unchanged, and the replaces are not applied.
			return key;
		}
		PList pList = texts[key] as PList;
		string format = key;
		if (pList.ContainsKey(CurrentLang))
		{
			format = (pList[CurrentLang] as string);
		}
		else if (pList.ContainsKey("ENGLISH"))
		{
			format = (pList["ENGLISH"] as string);
		}
		return string.Format(format, replaces);
	}
}
