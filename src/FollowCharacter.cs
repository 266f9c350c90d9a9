using UnityEngine;

public class FollowCharacter : MonoBehaviour
{
    public GameObject followTarget ;
    public float speed = 10f ; //Velocidad del aliado
    /// <summary>
    /// Only |offsetX| is read, so its sign does not choose a side.
    /// </summary>
    public float offsetX = -3f; //Separacion en X con el jugador
    public float cooldown = 1f ; //Tiempo para que lo siga (de esta manera no le afecta el saltito que da el player al hacer salto)
    private float countRight ; //Cuenta del tiempo hacia la derecha
    private float countLeft ; //Cuenta del tiempo hacia la izquierda
    private int side = 1 ; //Lado desde donde viene si viene desde la derecha (+1) o izquierda (-1)
    private Rigidbody2D r_body ;
    private Animator animation ;

    // Start is called before the first frame update
    void Start()
    {
        animation = GetComponent<Animator>();
        r_body = GetComponent<Rigidbody2D>();
    }

    void FixedUpdate()
    {
            // When both x positions are equal, side and facing keep their previous values.
            if(followTarget.transform.position.x > transform.position.x){ //Si el jugador esta a la derecha el aliado debe mirar hacia allá
                side = 1 ;
                GetComponent<SpriteRenderer>().flipX = true ; 
            } else if(followTarget.transform.position.x < transform.position.x){ //Si el jugador esta a la izquierda el aliado debe mirar hacia allá
                side = -1 ;
                GetComponent<SpriteRenderer>().flipX = false ;  
            }
        //Desde el lado derecho, posiciona al aliado 3 unidades en X desde el playre, no se debe mover mientras la distancia sea menor a estas 3 unidades
        if(Mathf.Abs(followTarget.transform.position.x - transform.position.x) > Mathf.Abs(offsetX) && side == 1){ 
            // In FixedUpdate, deltaTime is the fixed step. With cooldown 1 and a 0.02 s step, the
            // ally needs 50 steps outside the gap before it moves.
            countRight += Time.deltaTime ;
            if(countRight >= cooldown){
                countLeft = 0 ;
                // Full speed is set at once, and only the y velocity is kept from physics.
                r_body.velocity = new Vector2(speed ,r_body.velocity.y);
                animation.SetInteger("AnimState",2);
            }
        } else if(Mathf.Abs(followTarget.transform.position.x - transform.position.x) > Mathf.Abs(offsetX) && side == -1){ //Idem pero lado izquierdo
            countLeft += Time.deltaTime ;
            if(countLeft >= cooldown){
                countRight = 0 ; 
                r_body.velocity = new Vector2(-speed,r_body.velocity.y);
                animation.SetInteger("AnimState",2);
            }
        } else { //No se mueve mas y deja de correr
            // Inside the gap both timers reset, so the wait starts over the next time.
            countRight = 0 ;
            countLeft = 0 ;
            r_body.velocity = new Vector2(0,r_body.velocity.y);
            animation.SetInteger("AnimState",0);
        }
    }
}
