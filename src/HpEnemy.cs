/*
 * Tracks enemy health. reciveDmg subtracts damage, pulses the Dmg animator bool for 0.1 seconds
 * and checks for death. At zero or less it grants exp to the Player-tagged object's LevelPlayer.
 * If there is an animator, it also plays Death, disables every 2D collider and removes Patrol.
 * DestroyEnemy spawns drops and destroys objectDestroyInDeath.
 */
using UnityEngine;
using System.Collections;

public class HpEnemy : MonoBehaviour
{
    public float hp;
    public float actualHp;
    public Animator animation;
    public int exp;
    public GameObject objectDestroyInDeath;

    void Start()
    {
        // Health starts full each time the component starts.
        actualHp = hp;
    }

    public void reciveDmg(int dmg)
    {
        print("DAÑO AL ENEMIGO");
        // Damage is not clamped, so health can go below zero.
        actualHp = actualHp - dmg;
        animation.SetBool("Dmg", true);
        StartCoroutine(desactiveDmg());
        death();
    }

    void death()
    {
        if (actualHp <= 0)
        {
            //agregar exp
            GameObject.FindWithTag("Player").GetComponent<LevelPlayer>().AddExp(exp);
            if(animation != null)
            {
                animation.SetBool("Death", true);
                // Disabling all colliders stops further trigger contacts while the death animation
                // plays.
                foreach (Collider2D col in GetComponents<Collider2D>())
                {
                    col.enabled = false;
                }
                if (GetComponent<Patrol>())
                {
                    Destroy(GetComponent<Patrol>());
                }
            }
            
            
        }
    }

    IEnumerator desactiveDmg()
    {
        yield return new WaitForSeconds(0.1f);
        animation.SetBool("Dmg", false);
    }

    public void DestroyEnemy()
    {
        // Each DropEnemy on the object drops its item, so several components give several drops.
        if (GetComponent<DropEnemy>())
        {
            foreach (DropEnemy drop in GetComponents<DropEnemy>())
            {
                drop.dropItems();
            }
        }
        Destroy(objectDestroyInDeath);
    }
}
