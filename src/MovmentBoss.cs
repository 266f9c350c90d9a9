/*
 * Moves a boss between the points in pointsPositions and launches its attacks through AttackBoss.
 * A coroutine chain (cicleChange starts changePoint, which calls cicleChange again) starts 5
 * seconds after Start. Every 3 seconds it picks a new target point and re-enables one attack.
 * Update walks the boss along x toward that point. Within 4 units it launches either a thunder
 * strike at the player's x or a tentacle attack. Each plays a boss animation and sets the matching
 * AttackBoss flag about 1.1 seconds later.
 */
using UnityEngine;
using System.Collections;

public class MovmentBoss : MonoBehaviour
{
    public Transform[] pointsPositions = new Transform[3];
    public float speed;
    public SpriteRenderer bossSprite;
    public HpEnemy bossHp;
    GameObject player;
    float distActual;
    bool atkAvalible;
    public int randomPoint; //Indica cuál punto está eligiendo de PointsPositions
    public AttackBoss atk;
    public Animator animationBoss;
    public GameObject thunders;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("Player");
        Invoke("cicleChange", 5f);
    }

    IEnumerator changePoint()
    {
        yield return new WaitForSeconds(3);
        // Above half health (actualHp * 2 > hp, e.g. 60 of 100) it alternates points 0 and 1; at
        // half or below it picks any of pointsPositions.
        if (bossHp.actualHp * 2 > bossHp.hp)
        {
            if (randomPoint == 1)//ESto para que cuando se va moviendo de un lado a otro
            {
                randomPoint = 0;
            }
            else if (randomPoint == 0)
            {
                randomPoint = 1;
            }
        }
        else
        {
            // Integer Random.Range excludes the upper bound, so every index of pointsPositions is
            // possible.
            randomPoint = Random.Range(0, pointsPositions.Length);
        }
        // This allows at most one attack per 3 second cycle.
        atkAvalible = true;
        cicleChange();
    }

    void cicleChange()
    {
        StartCoroutine(changePoint());
    }

    // Update is called once per frame
    void Update()
    {
        // Movement and attacks stop when bossHp is missing or health is zero or below.
        if (bossHp != null)
        {
            if (bossHp.actualHp > 0)
            {
                // Only x distance is used, and the boss's y is never changed here.
                distActual = Mathf.Abs(transform.position.x - pointsPositions[randomPoint].position.x);

                // Within 1 unit it stops, so the boss halts near the point rather than exactly on
                // it.
                if (distActual > 1)
                {
                    if (transform.position.x > pointsPositions[randomPoint].position.x)//Si está a la derecha del punto
                    {
                        transform.Translate(Vector3.left * speed * Time.deltaTime);
                    }
                    else// está a la izquierda del punto
                    {
                        transform.Translate(Vector3.right * speed * Time.deltaTime);
                    }
                }

                // Because 4 is more than the stop distance of 1, the boss can attack while it is
                // still approaching.
                if (distActual < 4)
                {
                    //ATTACK
                    if (atkAvalible)
                    {
                        atkAvalible = false;
                        // Integer Random.Range(0, 2) gives 0 or 1, an even choice between the two
                        // attacks.
                        if (Random.Range(0, 2) == 0)
                        {
                            // Moves the thunders object to the player's current x, keeping its own
                            // y and z, before the strike.
                            Vector3 pos = thunders.transform.position;
                            pos.x = player.transform.position.x;
                            thunders.transform.position = pos;
                            AttackThunder();
                        }
                        else
                        {
                            AttackTentacle();
                        }
                    }

                    // While in attack range the boss faces the player: flipX false when the player
                    // is to its left.
                    if (transform.position.x > player.transform.position.x)
                        bossSprite.flipX = false;
                    else
                        bossSprite.flipX = true;
                }
            }
        }
    }

    void AttackTentacle()
    {
        animationBoss.SetBool("TentaclesAttack", true);
        StartCoroutine(ActiveTentacles());
    }

    /// <summary>
    /// The animator bool is a 0.1 second pulse, and AttackBoss fires the tentacles one second after
    /// that.
    /// </summary>
    IEnumerator ActiveTentacles()
    {
        yield return new WaitForSeconds(0.1f);
        animationBoss.SetBool("TentaclesAttack", false);
        yield return new WaitForSeconds(1f);
        atk.atkT = true;
    }

    void AttackThunder()
    {
        animationBoss.SetBool("ThunderAttack", true);
        StartCoroutine(ActiveThunder());
    }

    /// <summary>
    /// Same timing as the tentacles: a 0.1 second animation pulse, then after one more second
    /// AttackBoss fires the thunder.
    /// </summary>
    IEnumerator ActiveThunder()
    {
        yield return new WaitForSeconds(0.1f);
        animationBoss.SetBool("ThunderAttack", false);
        yield return new WaitForSeconds(1f);
        atk.atkTu = true;
    }

}
