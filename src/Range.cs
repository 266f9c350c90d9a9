/*
 * Rock rain attack. Start caches the world positions of parent_spawns' children. Attack sets the
 * animator Action to this attack's number and starts two coroutines. StopAtk ends the attack after
 * time_atking seconds. FallRocks repeats while attacking: it waits 0.3 to 1 second, then drops a
 * rock at a random cached point with downward velocity 50.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Range : BaseAttack
{
    public Transform parent_spawns;
    Vector2[] positions;

    public GameObject rock;
    public float time_atking = 3f;


    void Start()
    {
        // Positions are read only once, so moving the spawn children later has no effect.
        positions = new Vector2[parent_spawns.childCount];
        for (int i = 0; i < parent_spawns.childCount; i++)
        {
            positions[i] = parent_spawns.GetChild(i).position;
        }
    }

    public override void Attack(int n)
    {
        base.Attack(n);
        Debug.Log("RANGE ACTION" + n);

        anim.SetInteger("Action", n);
        StartCoroutine(StopAtk());
        StartCoroutine(FallRocks());
    }

    IEnumerator StopAtk()
    {
        yield return new WaitForSeconds(time_atking);
        anim.SetInteger("Action", -1);
        attacking = false;
    }

    IEnumerator FallRocks()
    {
        if (attacking)
        {
            yield return new WaitForSeconds(Random.Range(0.3f, 1.0f));
            var obj = Instantiate(rock, positions[Random.Range(0, positions.Length)], rock.transform.rotation);
            obj.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -50f);
            // Each pass waits and then re-enters. If a wait is under way when StopAtk clears
            // attacking, one more rock still falls.
            yield return FallRocks();
        }

    }
}
