/*
 * Switches an enemy between patrol and its attack animation. When the player is in front of the
 * enemy and within dist, and the enemy still has health, Patrol is disabled and Atk is set.
 * Otherwise Patrol is re-enabled and Atk is cleared.
 */
using UnityEngine;

public class EnemieNormalAtk : MonoBehaviour
{
    Transform player;
    public float dist;
    public Animator animation;
    public SpriteRenderer flip;

    void Start()
    {
        player = GameObject.Find("Player").transform;
        animation = GetComponent<Animator>();
    }

    void Update()
    {
        // flipX true counts as facing positive x, and false as facing negative x.
        if ((flip.flipX == true && player.position.x > transform.position.x) || (flip.flipX == false && player.position.x < transform.position.x))
        {
            if (Vector2.Distance(transform.position, player.position) < dist && GetComponent<HpEnemy>().actualHp > 0)
            {
                GetComponent<Patrol>().enabled = false;
                animation.SetBool("Atk", true);
                // Returning skips the reset below for this frame.
                return;
            }
        }

        // This is checked because HpEnemy destroys Patrol on death.
        if(GetComponent<Patrol>())
        {
            GetComponent<Patrol>().enabled = true;
        }
        animation.SetBool("Atk", false);
    }
    private void OnDrawGizmos()
    {
        // Shows the attack distance dist in the editor.
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, dist);
    }
}
