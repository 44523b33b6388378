/*
 * Animates coins flying to this button and credits them one at a time. GetCoin plays one sound and
 * starts a coroutine per coin. Each coroutine waits a random delay, spawns a coin near pos, tweens
 * it to the button in 0.8 s, then adds one coin, saves, updates the label and punches the button's
 * scale.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class UIButtonCoin : MonoBehaviour {
	private Text Txt_Coin;

	public UIButtonCoin() {
	}

	// Use this for initialization
	void Start () {
		Txt_Coin = GetComponentInChildren<Text>();
	}

	// Update is called once per frame
	void Update () {

	}

	public void GetCoin(int amount, Vector3 pos) {
		MonoBehaviourSingleton<UISoundHandler>.GetSingleton ().playSound ("UIAudios/gold");
		for (int i = 0; i < amount; i++) {
			StartCoroutine (CoinAnim (pos));
		}
	}

	private IEnumerator CoinAnim(Vector3 pos) {
		{
			// Random.value lies in [0,1], so the delay is 0.1 to 0.6 s and the scale below is 0.6
			// to 0.8.
			float delay = Random.value*0.5f+0.1f;
			yield return new WaitForSeconds (delay);
			GameObject coin = UIUtil.LoadUI ("UI/Coin", Vector3.zero, transform);
			float scale = Random.value * 0.2f + 0.6f;
			coin.transform.localScale = new Vector3 (scale,scale,1f);
			coin.transform.position = pos + new Vector3(Random.insideUnitCircle.x*1f,Random.insideUnitCircle.x*1f);
			Vector3 target = transform.position + new Vector3 (Random.insideUnitCircle.x * 0.5f, 0);
			iTween.MoveTo (coin, iTween.Hash ("position", target, "time", 0.8f, "easetype", "easeInQuart"));
			// The coin object is removed 1.9 s after spawning, well after its 0.8 s flight ends.
			Destroy (coin, 1.9f);
		}
		yield return new WaitForSeconds (0.8f);
		MonoBehaviourSingleton<GameUser>.GetSingleton ().UserInfo.Coin += 1;
		MonoBehaviourSingleton<GameUser>.GetSingleton ().SaveData ();
		Txt_Coin.text = MonoBehaviourSingleton<GameUser>.GetSingleton ().UserInfo.Coin.ToString ();
		// Any iTween left on the button is removed and its scale reset, so each punch starts from
		// normal size.
		Destroy (GetComponent<iTween> ());
		transform.localScale = Vector3.one;
		iTween.PunchScale (gameObject, new Vector3 (1.2f, 1.2f,1f), 0.2f);
	}
	
}
