using UnityEngine;

public class AdaptiPhoneX : MonoBehaviour
{
    /// <summary>
    /// How the adjustment is applied: as an absolute value or as an offset.
    /// </summary>
    public enum TYPE
    {
        ABSOLUTE,//绝对值
        OFFSET,//偏移
    }
    public TYPE Type;


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

}
