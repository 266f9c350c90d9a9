/*
 * Base for boss attacks. Attack marks the attack as running and stores the number that subclasses
 * send to the animator.
 */
using UnityEngine;

public class BaseAttack : MonoBehaviour
{
    [HideInInspector] public Animator anim;
    public bool attacking;
    public int n_anim;
    public float cooldown_atk = 1f;
    public float dmg_atk = 1f;

    public virtual void Attack(int n)
    {
        attacking = true;
        n_anim = n;
    }
}
