/*
 * Moves a projectile along its local right axis. When it touches any trigger not on layer 11, it
 * stops, plays the dest animation and is destroyed half a second later.
 */
using UnityEngine;

public class BulletCharacter : MonoBehaviour
{
    public Animator anim;
    public float speed;
    private bool moving = true;

    void Update()
    {
        if (moving)
            transform.position += transform.right * speed * Time.deltaTime;
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer != 11)
        {
            moving = false;
            anim.SetBool("dest", true);
            // The 0.5 second delay leaves time for the dest animation.
            Destroy(gameObject, 0.5f);
        }    
    }
}
