/*
 * When AnimateFinish is called, a coroutine turns off the Animator on this object, and with
 * AutoHide any Image on it too. It waits DelayTime seconds and then turns both back on.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class AnimatorDelay : MonoBehaviour
{
    public bool AutoHide;
    public float DelayTime = 2.0f;

	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void AnimateFinish()
    {
        StartCoroutine(ShowShopAnim());
    }

    IEnumerator ShowShopAnim()
    {
        Animator anim = GetComponent<Animator>();
        Image renderer = GetComponent<Image>();

        anim.enabled = false;
        // The Image check lets AutoHide be set on objects that have no Image; only the Animator is
        // paused there.
        if (AutoHide && renderer)
        {
            renderer.enabled = false;
        }

        yield return new WaitForSeconds(DelayTime);

        anim.enabled = true;
        if (AutoHide && renderer)
        {
            renderer.enabled = true;
        }
    }
}
