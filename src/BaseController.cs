/*
 * Runs the boss attack loop. After a 4 second wait it picks a random BaseAttack and waits until
 * that attack clears attacking. It then picks a random idle point and glides there before the next
 * wait. Start gives the shared animator to every attack before the loop begins. BackToPosition is
 * polled by the coroutine and turns on the reposition flag that lets Update move and face the
 * boss.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BaseController : MonoBehaviour
{
    public GameObject boss_parent;
    public Transform player;
    public float speed_mov = 1f;
    public Animator anim;
    public BaseAttack[] attack = new BaseAttack[0];
    public Transform[] idle_points = new Transform[3];

    Vector3 velocity = Vector3.zero;

    int rdm_atk;
    int rdm_pos;

    bool reposition = false;

    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < attack.Length; i++)
        {
            // Attacks animate through this controller's animator, so this must run before any
            // Attack call.
            attack[i].anim = anim;
        }
        StartCoroutine(DelayAttack());
    }

    IEnumerator DelayAttack()
    {
        yield return new WaitForSeconds(4f);
        // DelayAttack and ChangeAttack yield to each other, so the cycle repeats while the object
        // stays active.
        yield return ChangeAttack();
    }

    IEnumerator ChangeAttack()
    {
        rdm_atk = Random.Range(0, attack.Length);
        // The array index doubles as the animation number, so the order of attack must match the
        // animator's Action values.
        attack[rdm_atk].Attack(rdm_atk);

        yield return new WaitUntil(() => { return !attack[rdm_atk].attacking; });
        rdm_pos = Random.Range(0, idle_points.Length);
        // Arrival is judged on x only, within 0.1 units.
        yield return new WaitUntil(() => { return BackToPosition(); });
        reposition = false;
        yield return DelayAttack();
    }

    // Update is called once per frame
    void Update()
    {
        if (reposition)
        {
            if (player.position.x < transform.position.x)
            {
                transform.localScale = Vector3.one;
            }
            else
            {
                transform.localScale = new Vector3(-1, 1, 1);
            }
            // The SmoothDamp smooth time is speed_mov * deltaTime, so a larger speed_mov gives a
            // slower approach.
            transform.position = Vector3.SmoothDamp(transform.position, idle_points[rdm_pos].position, ref velocity, speed_mov * Time.deltaTime);
        }
    }

    public bool BackToPosition()
    {
        reposition = true;
        if (Mathf.Abs(transform.position.x - idle_points[rdm_pos].position.x) < 0.1f)
            return true;

        return false;
    }

    public void DestroyBoss()
    {
        Destroy(boss_parent);
    }

}
