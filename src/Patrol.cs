/*
 * Moves the object sideways by a fixed step each physics tick and turns it around when it touches
 * one of two trigger markers. Touching point1 or point2 sets the direction, the sprite's facing
 * and the collider's mirrored offset. StopMov and MoveAgain let other code pause and resume it.
 */
using JetBrains.Annotations;
using UnityEngine;

public class Patrol : MonoBehaviour
{
    private int side = 1;
    private bool can_move = true;
    public Collider2D col;
    public float speed;
    public Transform point1;
    public Transform point2;
    public SpriteRenderer sprite;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if (can_move) {
          // side 1 moves toward local -x and side -1 toward +x. Speed is not scaled by
          // Time.deltaTime, so it is a distance per physics tick.
          transform.Translate(Vector3.left * side * speed); 
        }
    }

    public void StopMov() 
    {
        can_move = false;
    }

    public void MoveAgain()
    {
        can_move = true;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject == point1.gameObject)
        {
            // Negates the collider's x offset on each marker hit so the collider mirrors along
            // with the sprite.
            if(col != null) col.offset = new Vector2(col.offset.x * -1,col.offset.y);
            sprite.flipX = true;
            side = -1;
        }
        if(other.gameObject == point2.gameObject)
        {
            if(col != null) col.offset = new Vector2(col.offset.x * -1,col.offset.y);
            sprite.flipX = false;
            side = 1;
        }

    }
}
