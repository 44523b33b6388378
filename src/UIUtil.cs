/*
 * Static UI helpers: graying out images, instantiating UI prefabs through a shared name-keyed
 * cache, showing an OK-only message box through UISystem.BoxYesNo, and formatting seconds as
 * hours, minutes and seconds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using renrivel;

public class UIUtil
{
    /// <summary>
    /// The cache is static, so a prefab loaded once is reused by every later LoadUI call with the
    /// same name.
    /// </summary>
    static Dictionary<string, GameObject> UICache = new Dictionary<string, GameObject>();

    public UIUtil()
    {
    }

    public static void setImagesGray(Transform tf, bool enableGray, float grayScale = 0.2f)
    {
        if (tf)
        {
            Image[] imgArray = tf.gameObject.GetComponentsInChildren<Image>(true);
            for (int idx = 0; idx < imgArray.Length; ++idx)
            {
                setImageGray(imgArray[idx], enableGray, grayScale);
            }
        }
    }

    public static void setImageGray(Image img, bool enableGray, float grayScale = 0.2f)
    {
        if (img)
        {
            if (enableGray)
            {
                // Each image gets its own copy of the gray material, so images can use different
                // grayScale values. Turning gray off sets the material back to null.
                Material grayMat = UnityEngine.Object.Instantiate(
                    Resources.Load<Material>("Materials/UIGray"));
                grayMat.SetFloat("_grayScale", grayScale);
                img.material = grayMat;
            }
            else
            {
                img.material = null;
            }
        }
    }

    public static GameObject LoadUI(string szName, Vector3 position, Transform parent)
    {
        GameObject prefab;
        UICache.TryGetValue(szName, out prefab);
        // Unity's null check also treats a cached prefab that has since been destroyed as missing,
        // so it is loaded again.
        if (prefab == null)
        {
            prefab = NBAssetBundleManager.GetSingleton().LoadAsset<GameObject>(szName);
            GameUtil.Assert(prefab != null, ("can not load asset:" + szName));
            UICache[szName] = prefab;
        }
        GameObject temp = UnityEngine.Object.Instantiate(prefab, parent) ;

        // Vector3.zero means the instance keeps the prefab's placement under its parent. Any other
        // value sets the world position, so this call can't place an object at the world origin.
        if (!position.Equals(Vector3.zero))
        {
            temp.transform.position = position;
        }
        return temp;
    }

    public static void ShowMessageBox(string text, MessageBoxCallback callback = null)
    {
        // No button labels are passed. The setup delegate hides Btn_OFF and Btn_On, leaving Btn_OK
        // as the only button.
        MonoBehaviourSingleton<UISystem>.GetSingleton().BoxYesNo(text, null, null, callback, string.Empty, delegate (IUIWidget ui) {
            ui.Show("Btn_OFF", false);
            ui.Show("Btn_On", false);
            ui.Show("Btn_OK");
        });
    }

    public static string GetTimeStr(int seconds)
    {
        int h = seconds / 3600;
        int m = (seconds % 3600) / 60;
        int s = seconds % 60;

        // Only seconds are zero-padded, so 3725 gives h=1, m=2, s=5 and the string "1:2:05".
        return string.Format("{0}:{1}:{2}", h, m, s.ToString("D2"));
    }
}
