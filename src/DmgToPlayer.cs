/*
 * Contact damage for enemies. When the object named Player enters, it takes dmg, its MovmentPlayer
 * is disabled and it is pushed away according to the flip sprite. When it leaves, the hit is
 * rearmed, and 0.5 seconds later movement returns and drag is set to 1.
 */
using UnityEngine;


public class DmgToPlayer : MonoBehaviour
{
    public int dmg;
    public bool oneTime = false;
    public SpriteRenderer flip;
    public GameObject player;
    public float knockBackX = 1f, knockBackY = 1f;


    void OnTriggerEnter2D(Collider2D other)
    {
        // oneTime limits damage to one hit per entry.
        if(other.name == "Player" && oneTime == false)
        {
            player = other.gameObject;
            player.GetComponent<HpPlayer>().reciveDmg(dmg);
            // Unflipped pushes the player toward negative x and flipped toward positive x, both
            // with knockBackY upward.
            if (flip.flipX == false)
            {
               player.GetComponent<MovmentPlayer>().enabled = false;
               player.GetComponent<Rigidbody2D>().velocity = new Vector2(-knockBackX, knockBackY);
            }
            else
            {
               player.GetComponent<MovmentPlayer>().enabled = false;
               player.GetComponent<Rigidbody2D>().velocity = new Vector2(knockBackX, knockBackY);
            }
            oneTime = true;
            print("Golpe Enemigo");
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.name == "Player")
        {
            oneTime = false;
            // Invoke finds the method by name, so renaming reactivatePlayer breaks the delay.
            Invoke("reactivatePlayer", 0.5f);
        }
    }

    public void reactivatePlayer()
    {
        Debug.Log("ReactivatePlayer");
        player.GetComponent<Rigidbody2D>().drag = 1.0f;
        player.GetComponent<MovmentPlayer>().enabled = true;
    }
}
