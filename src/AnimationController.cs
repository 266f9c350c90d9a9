using UnityEngine;

public class AnimationController : MonoBehaviour
{
    public bool attack ;
    public bool ground = true  ;
    public bool run ;
    public bool jump ;
    public bool fall;
    public GameObject weapon;
    public bool magic_atk;
    private int frameCounter;
    private float vertical_Y; //Solo para saber si estas cayendo y variar la animación de caida
    private float horizontal_X ; //Para saber si cambiar la animacion de run o la de puño
    private Animator animation ; 
    private SpriteRenderer spriteRenderer; // Atributo para editar la imagen del sprite de Teo (flipide)
    private int frameRate = 3; //Cuantos frames dura el ataque antes de desactivarse solo


    // Start is called before the first frame update
    void Start()
    {
        animation = GetComponent<Animator>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        animation.SetBool("Ground", ground); //Cuando inicia se pone de modo inicial en el suelo sin importar que al principio este por los aires
    }

    // Update is called once per frame
    void Update()
    {
        //Son los 3 posibles estados que puede estar el personaje

        AnimationHorizontal(); 
        // Attack runs every frame so its frame count keeps advancing.
        this.Attack(); // Sea con magia o con puño
        Jump();
    }

    private void Jump(){
        vertical_Y = Input.GetAxis("Vertical"); //Se guarda la información del C# del salto en la variable

        if(!ground) { //Si no esta en el suelo
            // Airborne with downward velocity counts as falling. Any other airborne frame counts
            // as jumping.
            if(GetComponent<Rigidbody2D>().velocity.y < 0 ){ //Si la velocidad de la tecla del salto es menor a 0 (esta cayendo porque suelta el espacio)

                Debug.Log("Falling");
                fall = true;
                jump = false;
            }
            else {
                jump = true;
                fall = false;
            }
        } else {
            jump = false;
            fall = false;
        }

        animation.SetBool("Jump",jump); //Se le envia al animador el dato del atributo al animador.
        animation.SetBool("Fall",fall); //Se le envia al animador el dato del atributo al animador.
        animation.SetBool("Ground",ground); //Se le envia al animador el dato del atributo al animador.
    }

    private void AnimationHorizontal(){
        horizontal_X = Input.GetAxis("Horizontal");
        if(horizontal_X > 0) {
            run = true ;
            animation.SetBool("Run", run);
            
            // The weapon is mirrored only when facing changes: X scale -1 for left, 1 for right.
            if(spriteRenderer.flipX){
                spriteRenderer.flipX = false;
                weapon.transform.localScale = Vector3.one ; 
            }

        } else if(horizontal_X < 0) {
                run = true ;
                animation.SetBool("Run", run);   
            if(!spriteRenderer.flipX){
                spriteRenderer.flipX = true;
                weapon.transform.localScale = new Vector3(-1,1,1) ;     
            }
        } else {

            run = false ; 
            animation.SetBool("Run",run);
        }
    }

    public void Attack(){
        if(attack || magic_atk){ //Si el ataque de puño o el de magia esta activo, los frames cuentan como cantidad de tiempo desde que atacaste
            // With frameRate 3, a K press on frame n counts 1, 2 and 3 on the next frames and
            // clears on n+3, so the attack flag stays set for three frames. A second K during that
            // window does not restart the count.
            frameCounter ++ ;    //Cantidad de frames que estas atacando 
        }
        if(Input.GetKeyDown(KeyCode.K)) {
            print ("Attacks");
            attack = true ;
            magic_atk = false ;
        }else if(frameCounter == frameRate) { //Si lleva el numero de frames que debe llevar se vuelve a estado natural 
            attack = false ;
            magic_atk = false ;
            frameCounter = 0 ;
        }
        if(Input.GetKeyDown(KeyCode.J)){ //Igual que arriba
            magic_atk = true ;
            attack = false ; 
        } else if (frameCounter == frameRate){
            attack = false ;
            magic_atk = false ;
            frameCounter = 0 ;
        }
        animation.SetBool("Atk", attack) ;
        animation.SetBool("Shot",magic_atk);
    }

    // CAIDA

    private void OnCollisionEnter2D(Collision2D other) {
        // Any contact with layer 10 sets ground, whatever the speed.
        if(other.gameObject.layer == 10 ){ 
            ground = true ;
        }
    }

    private void OnCollisionExit2D(Collision2D other) {
        // At a vertical speed of 3 or less, ground stays true after the contact ends.
        if(other.gameObject.layer == 10 && Mathf.Abs(GetComponent<Rigidbody2D>().velocity.y) > 3){
            ground = false ; //Se cambia si es que cae y no si esta a nivel de una plataforma
        }
    }
}
