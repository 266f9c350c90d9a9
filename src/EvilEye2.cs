/*
 * Ranged enemy that faces the player. While the player is within followRange, it flies toward a
 * point offsetY above the player, and it stops once within rangeAtk of that point. In range, a
 * timer pulses the Atk animation for 0.1 seconds every delayAtk seconds. createArrow spawns an
 * ArrowAtk aimed at the point stored in that frame.
 */
using UnityEngine;

public class EvilEye2 : MonoBehaviour
{
    public SpriteRenderer flip;
    public float delayAtk, followRange, offsetY, speedMov, rangeAtk;
	public Animator animator;
	public GameObject arrow;
    float count;
	GameObject target;
	Vector2 targetPosition;
	// Start is called before the first frame update
	void Start()
    {
        target = GameObject.Find("Player");
    }

    // Update is called once per frame
    void Update()
    {
        if(transform.position.x < target.transform.position.x){
            flip.flipX = true;
        }else
        {
            flip.flipX = false;
        }
        // This aim point is recomputed every frame and is also what new arrows fly to.
        targetPosition = new Vector2(target.transform.position.x, target.transform.position.y + offsetY);
        // Outside rangeAtk it chases only if the player itself, not the offset point, is within
        // followRange; otherwise it holds still.
        if(Vector2.Distance(transform.position, targetPosition) > rangeAtk)
        {
            if(Vector2.Distance(target.transform.position, transform.position) < followRange)
            {
                animator.SetBool("Atk", false);
                transform.position = Vector2.MoveTowards(transform.position, targetPosition, speedMov * Time.deltaTime);
            }
        }else
        {
            // count grows only while in range and keeps its value when out of range, so coming
            // back can fire sooner than delayAtk.
            count += Time.deltaTime;
            if(count >= delayAtk)
            {
                count = 0;
                animator.SetBool("Atk", true);
                // Invoke calls stopAtk by name after 0.1 seconds.
                Invoke("stopAtk", 0.1f);
            }
        }

    }

    void stopAtk()
    {
        animator.SetBool("Atk", false);
    }

	void createArrow()
	{
		GameObject arrowObj = Instantiate(arrow, transform.position, transform.rotation);
        // The arrow keeps the position captured at spawn, so it flies to where the player was, not
        // to where the player goes.
        arrowObj.GetComponent<ArrowAtk>().target = this.target;
		arrowObj.GetComponent<ArrowAtk>().targetPosition = this.targetPosition;
	}
	private void OnDrawGizmos()
	{
		// Red shows the follow range and green the attack range in the editor.
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(transform.position, followRange);
		Gizmos.color = Color.green;
		Gizmos.DrawWireSphere(transform.position, rangeAtk);
	}
}
