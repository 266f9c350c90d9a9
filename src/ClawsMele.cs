/*
 * Melee boss attack. Attack picks a point beside the player on the side the boss comes from.
 * Update glides the boss there and then sets the animator's Action to this attack's number. Damage
 * is dealt to Player-tagged triggers only while col is enabled, between ClawAtk and StopAtk.
 * StopAtk clearing attacking is what lets BaseController move on.
 */
using UnityEngine;

public class ClawsMele : BaseAttack
{
    public Collider2D col;
    public float speed = 100f;
    public Vector2 offset;
    Vector2 velocity = Vector2.zero;
    Vector2 position_to_go;

    public override void Attack(int n)
    {
        base.Attack(n);
        Debug.Log("Claws atk");
        position_to_go = GetComponent<BaseController>().player.position;
        // From the right the offset is added as is; from the left its x is mirrored. E.g. offset
        // (2,1) with the player at (0,0) gives (2,1) or (-2,1).
        if(transform.position.x > position_to_go.x)//Ataca por parte derecha
        {
            position_to_go += offset;
        }
        else
        {
            position_to_go = new Vector2(position_to_go.x - offset.x, position_to_go.y + offset.y);
        }
    }

    private void Update()
    {
        if (attacking)
        {
            // Keeps moving while farther than offset plus 0.1 from the goal on either axis.
            if (Mathf.Abs(transform.position.x - position_to_go.x) > offset.x + 0.1f || Mathf.Abs(transform.position.y - position_to_go.y) > offset.y + 0.1f)
            {
                transform.position = Vector2.SmoothDamp(transform.position, position_to_go, ref velocity, Time.deltaTime * speed);
            }
            else
            {
                anim.SetInteger("Action", n_anim);
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "Player" && col.enabled)
        {
            collision.GetComponent<HpPlayer>().reciveDmg(dmg_atk);
        }
    }

    public void StopAtk()
    {
        col.enabled = false;
        // Action -1 returns the animator to its non-attack state.
        anim.SetInteger("Action", -1);
        attacking = false;
    }

    public void ClawAtk()
    {
        col.enabled = true;
    }
}
