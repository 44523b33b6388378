/*
 * Shows only one of two assigned images at startup, chosen by the device's system language; Update
 * does nothing.
 */
using UnityEngine;

public class SwitchImage : MonoBehaviour
{
    public GameObject ImageCn;
    public GameObject ImageEn;

    // Use this for initialization.
    void Start()
    {
        // If either reference is unassigned, neither object is touched and both keep their scene
        // state.
        if (ImageEn != null && ImageCn != null)
        {
            ImageEn.SetActive(true);
            ImageCn.SetActive(true);
            // Only ChineseSimplified keeps ImageCn shown. ChineseTraditional and every other
            // language go to the else branch and keep ImageEn.
            if (Application.systemLanguage.Equals(SystemLanguage.ChineseSimplified))
            {                              
                ImageEn.SetActive(false);                
            }
            else
            {                
                ImageCn.SetActive(false);                
            }          
            
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
    }
}
