/*
 * Removes its own object when a collider named Player enters its trigger.
 */
using UnityEngine;

public class DestroyInTriggerPlayer : MonoBehaviour
{
    void OnTriggerEnter2D (Collider2D other)
    {
        if(other.name == "Player")
        {
            Destroy(this.gameObject);
        }
    }
}
