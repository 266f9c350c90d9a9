/*
 * Spawns the drop prefab at this position plus offsetPosition. HpEnemy.DestroyEnemy calls this for
 * each DropEnemy on the object.
 */
using UnityEngine;

public class DropEnemy : MonoBehaviour
{
    public GameObject drop;
    public Vector2 offsetPosition;

    public void dropItems()
    {
        Instantiate(drop, new Vector2(transform.position.x + offsetPosition.x, transform.position.y + offsetPosition.y), transform.rotation);
    }
}
