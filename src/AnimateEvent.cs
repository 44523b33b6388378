/*
 * Lets animation events trigger one-shot callbacks. Each public method calls its delegate if one
 * is set and then clears it, so a callback runs at most once until it is assigned again. Attack
 * also sets Attacked, whether or not a callback is present.
 */
using UnityEngine;

public class AnimateEvent : MonoBehaviour
{
    public delegate void VoidDelegate();
    [HideInInspector]
    public bool Attacked;
    public VoidDelegate onAttack;
    public VoidDelegate onDead;
    public VoidDelegate onAnimateFinish;
    public VoidDelegate onAnimateSpecial;    

    public void Attack()
    {
        Attacked = true;
        if (onAttack != null)
        {
            onAttack();
            onAttack = null;
        }
    }

    /// <summary>
    /// onDead runs before onAnimateFinish, so a finish callback registered for the death animation
    /// still fires even if no AnimateFinish event follows.
    /// </summary>
    public void Dead()
    {
        if (onDead != null)
        {
            onDead();
            onDead = null;
        }

        if (onAnimateFinish != null)
        {
            onAnimateFinish();
            onAnimateFinish = null;
        }
    }

    public void AnimateFinish()
    {
        if (onAnimateFinish != null)
        {
            onAnimateFinish();
            onAnimateFinish = null;
        }
    }

    public void AnimateSpecial()
    {
        if (onAnimateSpecial != null)
        {
            onAnimateSpecial();
            onAnimateSpecial = null;
        }
    }
}
