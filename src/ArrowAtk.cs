/*
 * Steers a projectile each frame toward a fixed point. It is destroyed near that point, or when it
 * touches the object named Player, which it damages through the HpPlayer on the stored target.
 */
using UnityEngine;

public class ArrowAtk : MonoBehaviour
{
    public float speedMov;
    public int dmg;
    public GameObject target;
    public Vector2 targetPosition;
    float angle;


    void Start()
    {
        
    }


    void Update()
    {
        // Atan2 of arrow minus target gives the angle from the target back to the arrow; e.g.
        // arrow at (2,0) and target at (0,0) gives 0 degrees.
        angle = Mathf.Rad2Deg * Mathf.Atan2(transform.position.y - targetPosition.y, transform.position.x - targetPosition.x);
        transform.eulerAngles = new Vector3(0, 0, angle);
        // Subtracting that direction moves the arrow toward targetPosition at speedMov units per
        // second.
        transform.position -= new Vector3(Mathf.Cos(angle * Mathf.Deg2Rad) * speedMov * Time.deltaTime, Mathf.Sin(angle * Mathf.Deg2Rad) * speedMov * Time.deltaTime);
        // Within 0.5 units of the point the arrow is removed even without a hit.
        if (Vector2.Distance(transform.position, targetPosition) < 0.5)
            Destroy(gameObject);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.name == "Player")
        {
            dmgToPlayer();
            Destroy(gameObject);
        }
    }

    void dmgToPlayer()
    {
        // Damage goes to the target set by EvilEye2, not to the collider that was hit.
        target.GetComponent<HpPlayer>().reciveDmg(dmg);
    }
}
