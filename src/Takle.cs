/*
 * Charging boss attack that sweeps across the arena at a random height. Start pairs each
 * left_parent child with the right_parent child at the same index. Attack picks a height index and
 * the side nearer to the boss. Update then runs two phases. start_attack glides to the chosen
 * border, then medium_attack enables col and moves at speed_atk to the opposite border. On arrival
 * the boss faces the player, and a coin flip either ends the attack or waits 3 seconds and charges
 * again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Takle : BaseAttack
{
    public float speed_atk = 500f;
    public GameObject Warning;
    public Collider2D col;
    public Transform left_parent;
    public Transform right_parent;

    Transform[] left_borders;
    Transform[] right_borders;
    int actual_height;
    bool start_attack = false;
    bool medium_attack = false;
    bool atk_again = false;
    int initial_side = 0;

    // Start is called before the first frame update
    void Start()
    {
        left_borders = new Transform[left_parent.childCount];
        right_borders = new Transform[left_parent.childCount];
        for (int i = 0; i < left_parent.childCount; i++)
        {
            left_borders[i] = left_parent.GetChild(i);
            right_borders[i] = right_parent.GetChild(i);
        }
    }

    public override void Attack(int n)
    {
        base.Attack(n);
        Debug.Log("TAKLE ATK");
        actual_height = Random.Range(0, left_borders.Length);
        start_attack = true;

        // Nearness is x distance to index 0 on each side. E.g. the boss at x=8 with borders at -10
        // and 10 gives side 1, the right.
        if (Mathf.Abs(transform.position.x - left_borders[0].position.x) < Mathf.Abs(transform.position.x - right_borders[0].position.x))
        {
            initial_side = 0;
        }
        else
        {
            initial_side = 1;
        }
        //Reposicion
        if (atk_again)
        {
            transform.position = initial_side == 0 ? left_borders[actual_height].position : right_borders[actual_height].position;
        }
    }

    IEnumerator DelayWave()
    {
        yield return new WaitForSeconds(3f);
        Attack(n_anim);
    }

    /// <summary>
    /// SmoothDamp state kept between frames and not reset between waves.
    /// </summary>
    Vector3 velocity = Vector3.zero;
    // Update is called once per frame
    void Update()
    {
        if (start_attack)
        {
            // Action stays -1 during the approach, so the attack animation plays only while
            // sweeping.
            anim.SetInteger("Action", -1);
            float x_axis = initial_side == 0 ? left_borders[actual_height].position.x : right_borders[actual_height].position.x;
            if (Mathf.Abs(transform.position.x - x_axis) > 0.1f)
            {
                // Here the smooth time is deltaTime * speed_atk * 2, so a larger speed_atk
                // approaches more slowly. In the charge below, speed_atk is a speed in units per
                // second.
                transform.position = Vector3.SmoothDamp(transform.position, initial_side == 0 ? left_borders[actual_height].position : right_borders[actual_height].position, ref velocity, Time.deltaTime * speed_atk * 2f);
            }
            else
            {
                start_attack = false;
                medium_attack = true;
            }
        }

        if (medium_attack)
        {
            col.enabled = true;
            anim.SetInteger("Action", n_anim);
            // The charge targets the border on the side opposite initial_side, at the same height.
            float x_axis = initial_side == 0 ? right_borders[actual_height].position.x : left_borders[actual_height].position.x;
            if (Mathf.Abs(transform.position.x - x_axis) > 0.1f)
            {
                transform.position = Vector3.MoveTowards(transform.position, initial_side == 0 ? right_borders[actual_height].position : left_borders[actual_height].position, Time.deltaTime * speed_atk);
            }
            else //Llegó de nuevo
            {
                if (transform.GetComponent<BaseController>().player.position.x < transform.position.x)
                {
                    transform.localScale = Vector3.one;
                }
                else
                {
                    transform.localScale = new Vector3(-1, 1, 1);
                }
                medium_attack = false;
                col.enabled = false;

                // Clearing attacking hands control back to BaseController. Otherwise DelayWave
                // calls Attack again with the same animation number.
                if (Random.Range(0, 2) == 0)
                {
                    anim.SetInteger("Action", -1);
                    atk_again = false;
                    attacking = false;
                }
                else
                {
                    atk_again = true;
                    StartCoroutine(DelayWave());
                }
            }
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // Damage is dealt only while col is enabled, which is during the sweep phase.
        if (collision.tag == "Player" && col.enabled)
        {
            collision.GetComponent<HpPlayer>().reciveDmg(dmg_atk);
        }
    }
}
