/*
 * Drives one puzzle-grid cell built from child images (black, grass, tent, tree, highlight,
 * wrong). Init shows the images that match Type. OnClicked and OnUnclicked step Type forward or
 * back through Types and animate the change. Highlight and wrong markers are placed over the cell
 * images, and two methods give grid distances between cells. DelayShow is a coroutine that brings
 * the cell in after a random delay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;


using UnityEngine;
using UnityEngine.UI;

public class UICell : UI_CellBase
{
    public enum TYPE { BLACK, GRASS, TENT, TREE }
    private int ImageIndex { get; set; }
    /// <summary>
    /// Cycle order for clicks, indexed by ImageIndex. TREE is not in it, so clicking only ever
    /// yields these three states.
    /// </summary>
    public TYPE[] Types = new TYPE[]{ TYPE.BLACK, TYPE.GRASS, TYPE.TENT};
    private bool Highlight { get; set; }
    public TYPE Type { get; set; }
    public Vector2 Pos;
    public Animator Animator;
    /// <summary>
    /// Has one entry per TYPE value, in enum order.
    /// </summary>
    public static readonly string[] CLICK_SFX = new string[]{ string.Empty, "UIAudios/sea", "UIAudios/ship" , string.Empty};
    public static readonly string[] Images = new string[] { "Img_black", "Img_Grasses", "Img_Tent" };

    public int RelatedIndex = -1;

    public void Init() {
        if (Type == TYPE.TREE)
        {
            Show(Img_black, false);
            Show(Img_Tent, false);
            Show(Img_Tree, true);
        }
        else
        {
            // Syncs ImageIndex with Type so the next click continues from the current state. For
            // example, TENT gives 2, so OnClicked wraps to 0 (BLACK).
            ImageIndex = Array.IndexOf(Types, Type);
            Show(Img_black, Type == TYPE.BLACK);
            // Grass stays visible under a tent, so TENT shows both images.
            Show(Img_Grasses, Type != TYPE.BLACK); 
            Show(Img_Tent, Type == TYPE.TENT);
        }
    }

    public void SetEdtiorMode() {
        // Trees are kept, and every other cell is cleared to BLACK.
        if (Type != TYPE.TREE)
            Type = TYPE.BLACK;
        Init();
    }

    public void SetGrass(int index) {
        // Shows one of the three grass variants. Index 0 shows variant 1, and any index outside
        // 0..2 hides all three.
        for (int i = 1; i < 4; ++i)
            Show(Img_GrassPREFIX + i, i == index + 1);
    }

    public void ResetEffect() {
        Show(Img_Highlight, false);
        Show(Img_wrong, false);
    }
    public void ShowHighlight(bool enable)
    {
        if(enable)
        {
            // Tents and trees flash through their own animators. Other cells use the overlay,
            // moved to the last sibling so it draws on top.
            if(Type == TYPE.TENT)
                Child[Img_Tent].GetComponent<Animator>().SetTrigger("Highlight");
            else if(Type == TYPE.TREE)
                Child[Img_Tree].GetComponent<Animator>().SetTrigger("Highlight");
            else
            {
                Child[Img_Highlight].transform.SetAsLastSibling();
                Show(Img_Highlight, enable);
            }
        }
        else if (Highlight)
        {
            Show(Img_Highlight, false);
            if (Child[Img_black].activeSelf)
                Child[Img_black].GetComponent<Animator>().Play("Idle");
            if (Child[Img_Tent].activeSelf)
                Child[Img_Tent].GetComponent<Animator>().Play("Idle");
            if (Child[Img_Tree].activeSelf)
                Child[Img_Tree].GetComponent<Animator>().Play("Idle");
        }
        Highlight = enable;
    }

    public void ShowWrong(bool enable) {
        Show(Img_wrong, enable);
        if (enable)
            Child[Img_wrong].transform.SetAsLastSibling();
    }
    public int GetDistance(UICell other)
    {
        // Manhattan distance, truncated to int. For example, (1,2) and (3,5) give 2+3=5.
        return (int)(Math.Abs(Pos.x - other.Pos.x) + Math.Abs(Pos.y - other.Pos.y));
    }
    public int GetSquareDistance(UICell other) {
        // Chebyshev distance. The same pair gives max(2,3)=3, and a result of 1 means the cells
        // touch, diagonals included.
        return (int)Math.Max(Math.Abs(Pos.x - other.Pos.x), Math.Abs(Pos.y - other.Pos.y));
    }
    public void OnClicked()
    {
        ImageIndex++;
        ImageIndex = ImageIndex % Types.Length;
        Type = Types[ImageIndex];
        UpdateImages();
    }

    public void OnUnclicked()
    {
        // Adding Length-1 and then taking the modulo steps back one without going negative. With 3
        // types, 0 becomes 2 (TENT).
        ImageIndex += Types.Length -1;
        ImageIndex = ImageIndex % Types.Length;
        Type = Types[ImageIndex];
        UpdateImages();
    }

    /// <summary>
    /// Animates the state being entered. Entering TENT from BLACK re-shows the grass, which BLACK
    /// had hidden.
    /// </summary>
    void UpdateImages()
    {
        if (Type == TYPE.GRASS)
        {
            Child[Img_Tent].GetComponent<Animator>().SetTrigger("Hide");
            Show(Img_Grasses, true);
            Show(Img_black, false);
            Child[Img_Grasses].transform.SetAsLastSibling();
            Child[Img_Grasses].GetComponent<Animator>().SetTrigger("Show");
        }
        else if (Type == TYPE.TENT)
        {
            Show(Img_black, false);
            Show(Img_Tent, true);
            Child[Img_Tent].transform.SetAsLastSibling();
            Child[Img_Tent].GetComponent<Animator>().SetTrigger("Show");
            if (!Child[Img_Grasses].activeSelf)
            {
                Show(Img_Grasses, true);
                Child[Img_Grasses].GetComponent<Animator>().SetTrigger("Show");
            }
        }
        else if (Type == TYPE.BLACK)
        {
            Show(Img_black, true);
            Child[Img_Tent].GetComponent<Animator>().SetTrigger("Hide");
            Show(Img_Grasses, false);
            Child[Img_black].transform.SetAsLastSibling();
            Child[Img_black].GetComponent<Animator>().SetTrigger("Show");
        }
    }

    protected override void Awake()
    {
        base.Awake();
        Show(Img_Highlight, false);
        Show(Img_wrong, false);
        Show(Img_Tree, false);
    }

    void Start()
    {
        Animator = GetComponent<Animator>();
    }

    public IEnumerator DelayShow()
    {
        // Hides the cell for a random 0 to 0.3 seconds, so cells started together appear at
        // different times.
        gameObject.SetActive(false);

        yield return new WaitForSeconds(UnityEngine.Random.value * 0.3f);
        gameObject.SetActive(true);

        yield return null;
        Init();
        if (Type == TYPE.TREE)
        {
            Show(Img_Tree, false);

            // A tree starts hidden and pops in 0.2 seconds later with its Show animation.
            yield return new WaitForSeconds(0.2f);

            Show(Img_Tree, true);

            GetChildComponent<Animator>(Img_Tree).SetTrigger("Show");
        }
        else
        {
            Show(Img_Tent, true);
            UpdateImages();
        }
        // Moves the wrong marker back to the last sibling, above the images that UpdateImages may
        // have just moved there.
        if (Child[Img_wrong].activeSelf)
            Child[Img_wrong].transform.SetAsLastSibling();
    }
    // Update is called once per frame
    void Update()
    {
    }
}
