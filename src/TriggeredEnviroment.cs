/*
 * Works as a one-way platform: the collider turns on when the player is above it and off when the
 * player is below.
 */
using UnityEngine;

public class TriggeredEnviroment : MonoBehaviour
{
    public Collider2D platform ;
    public Transform player ; 
    public float offsetY = -0.1f;
    // Start is called before the first frame update
    void Start()
    {
        platform = GetComponent<Collider2D>();
        player = GameObject.Find("Player").transform;
    }

    void FixedUpdate()
    {
        // With offsetY -0.1 and the platform at y 2, a player at 2.05 is neither above nor below,
        // so nothing changes.
        if( player.position.y + offsetY > transform.position.y  && !platform.enabled ){
            platform.enabled = true ;
        } else if (player.position.y  < transform.position.y && enabled) {
            platform.enabled = false ;
        }
    }
}
