/*
 * Floating enemy that chases the player while within followRange, heading for a point offsetY
 * above the player. On reaching rangeAtk of that point it deals dmg once and replaces itself with
 * the Explotion prefab. It flips its sprite each frame to face the player.
 */
using UnityEngine;

public class FuegoFatuo : MonoBehaviour
{
    public int dmg = 1;
    public float speedMov = 1.0f;
    public float offsetY = 0.5f;
    public float followRange = 1.0f, rangeAtk = 1.0f;
    public GameObject Explotion;
    public SpriteRenderer flip;
    GameObject target;
    // Start is called before the first frame update
    void Start()
    {
        target = GameObject.Find("Player");
    }

    // Update is called once per frame
    void Update()
    {
        if (transform.position.x < target.transform.position.x)
        {
            flip.flipX = true;
        }
        else
        {
            flip.flipX = false;
        }

        // The follow check uses the player position, while movement and the hit check use the
        // offset point.
        if (Vector2.Distance(target.transform.position, transform.position) < followRange)
        {
            transform.position = Vector2.MoveTowards(transform.position, new Vector2(target.transform.position.x, target.transform.position.y + offsetY), speedMov * Time.deltaTime);
            if (Vector2.Distance(transform.position, new Vector2(target.transform.position.x, target.transform.position.y + offsetY)) < rangeAtk)
            {
                dmgToPlayer();
            }
        }
    }
    private void OnDrawGizmos()
    {
        // Red shows the follow range and green the attack range.
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, followRange);
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(transform.position, rangeAtk);
    }

    void dmgToPlayer()
    {
        // With health at zero or less it does no damage and does not explode, though it still
        // follows.
        if (GetComponent<HpEnemy>().actualHp > 0)
        {
            target.GetComponent<HpPlayer>().reciveDmg(dmg);
            explodeAtk();
        }
    }

    void explodeAtk()
    {
        // Destroy takes effect at the end of the frame, so transform is still readable for the
        // Instantiate below.
        Destroy(gameObject);
        Instantiate(Explotion, transform.position, transform.rotation);
    }
}
