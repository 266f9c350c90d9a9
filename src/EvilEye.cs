using UnityEngine;

/// <summary>
/// Hovers toward a point offsetY above the object named "Player" and sets the "Atk" animator flag
/// once within rangeAtk of that point.
/// </summary>
public class EvilEye : MonoBehaviour
{

    public float followRange;
    public float offsetY;
    public float speedMov;
    public float rangeAtk;
    public Animator animator;
    public GameObject arrow ;

    /// <summary>
    /// Looked up by name in Start, so a scene with no object named "Player" makes Update throw.
    /// </summary>
    GameObject target;
    // Start is called before the first frame update
    void Start()
    {
        // Busco el transform de Player
        target = GameObject.Find("Player");
    }

    // Update is called once per frame
    void Update()
    {

        // Si la distancia es mayor a la distancia de ataque, debe perseguir
        if (Vector2.Distance(transform.position, new Vector2(target.transform.position.x, target.transform.position.y + offsetY)) > rangeAtk)
        {
            // Si el jugador esta en la distancia detectable del demonio, debe perseguir
            if (Vector2.Distance(target.transform.position, transform.position) < followRange)
            {
                animator.SetBool("Atk", false);
                // MoveTowards never passes the target point, so each step covers at most speedMov
                // * deltaTime.
                transform.position = Vector2.MoveTowards(transform.position, new Vector2(target.transform.position.x, target.transform.position.y + offsetY), speedMov * Time.deltaTime);
            }
        }
        // Sino, dispara su flecha
        else
        {
            shotArrow();
        }
    }

    void shotArrow()
    {
        animator.SetBool("Atk", true);
    }

    private void OnDrawGizmos()
    {
        // // radio detectado del personaje
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, followRange);
        // // radio de ataque
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(transform.position, rangeAtk);

    }
}
