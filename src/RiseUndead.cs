/*
 * Summon attack. For duration seconds it holds the animator Action at this attack's number. Every
 * 2 or 3 seconds it spawns a random prefab from Mobs at the left or right spawner. StopAtk clears
 * attacking and resets Action to -1 when the time runs out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RiseUndead : BaseAttack
{
    public float duration = 10f;
    public GameObject[] Mobs = new GameObject [0]; //Todos los posibles mobs

    public Transform left_spawner;
    public Transform right_spawner;

    public override void Attack(int n)
    {
        base.Attack(n);
        Debug.Log("RISE UNDEAD atk" + n_anim);
        StartCoroutine(StopAtk());
        StartCoroutine(StartAttack());
    }

    IEnumerator StopAtk()
    {
        yield return new WaitForSeconds(duration);
        attacking = false;
        anim.SetInteger("Action", -1);
    }

    IEnumerator StartAttack()
    {
        if (attacking)
        {
            // Action is set again on each pass, and only while attacking.
            anim.SetInteger("Action", n_anim);
            // Integer Random.Range gives 2 or 3, never 4.
            yield return new WaitForSeconds(Random.Range(2, 4));

            if (Random.Range(0, 2) == 0) //Izquierdo
            {
                Instantiate(Mobs[Random.Range(0, Mobs.Length)], left_spawner.position, transform.rotation);
            }
            else
            {
                Instantiate(Mobs[Random.Range(0, Mobs.Length)], right_spawner.position, transform.rotation);
            }

            // The loop ends once attacking is false. A wait already under way can still spawn one
            // more mob.
            yield return StartAttack();
        }
    }
}
