/*
 * Closes the popup on a background tap; Play closes it and shows the "Luckybox" reward ad, sending
 * event -42200 when the reward is given.
 */
using UnityEngine;
using UnityEngine.Events;

public class UILuckyBox : UI_LuckyboxBase
{
    private void Start()
    {
        AddButtonOnClick(Btn_bg, CloseSelf);
        AddButtonOnClick(Btn_Play, OnPlay);
    }

    private void OnPlay()
    {
        // The handler clears itself after one call, so later rewards do not resend the event.
        Polymer.UPSDK.UPRewardDidGivenCallback = (placeId, msg) =>
        {
            ScriptableSingleton<GameEngine>.GetSingleton().SendEvent(new IEvent(-42200, null));
            Polymer.UPSDK.UPRewardDidGivenCallback = null;
        };
        this.CloseSelf();
        MonoBehaviourSingleton<UPSDKMgr>.GetSingleton().showRewardAd("Luckybox");
    }

    private void Update()
    {
    }
}
