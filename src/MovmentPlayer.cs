/*
 * Reads the input axes every frame and writes the Rigidbody2D velocity directly. Horizontal input
 * sets x to plus or minus speed, or to 0. Vertical input sets y to jumpFactor once per press, and
 * only while inGround, which layer-10 collisions keep up to date.
 */
using UnityEngine;

public class MovmentPlayer : MonoBehaviour
{
    public float speed;
    public float jumpFactor;
    public bool inGround ; 
    public bool permitMovmentHorizontal = true;
    public bool permitMovmentVertical = true;
    /// <summary>
    /// Holds a jump until the vertical axis is back to exactly 0, so holding up does not jump again
    /// on landing.
    /// </summary>
    bool pressJump;
    private float movment_X;
    private float movment_Y ;
    private Rigidbody2D rBody ;

    // Start is called before the first frame update
    void Start()
    {
        Debug.Log( Random.Range(0,2) == 0 ? "Comico" : "SERIO");
        rBody = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    // Dependiendo de cuan rapido es el sistema que uses para correr el juego, update se llama varias veces cuando tenes muchos frames
    void Update()
    {
        HorizontalMove();
        VerticalMove();
        
    }

    private void VerticalMove(){
        movment_Y = Input.GetAxis("Vertical");

        // The axis is read before this return, so movment_Y stays current even while vertical
        // movement is blocked.
        if(!permitMovmentVertical) return ;
        if(movment_Y > 0){
            if(inGround && !pressJump){
                pressJump = true ;
                rBody.velocity = new Vector2(rBody.velocity.x, jumpFactor );
            }
        }

        // Only an exact 0 clears the latch, so any small leftover axis value keeps it set.
        if(movment_Y == 0){
            pressJump = false;
        }
    }

    private void HorizontalMove(){
        movment_X = Input.GetAxis("Horizontal");

        // When horizontal movement is blocked, x velocity is zeroed only on the ground; in the
        // air, input still steers.
        if(!permitMovmentHorizontal && inGround){
            rBody.velocity = new Vector2(0 , rBody.velocity.y);
            return;
        }

        if(movment_X >0 ){
            rBody.velocity = new Vector2(speed , rBody.velocity.y);
        } else if(movment_X < 0){
            rBody.velocity = new Vector2( - speed , rBody.velocity.y);
        } else {
            rBody.velocity = new Vector2(0 , rBody.velocity.y);
        }
    }

    public void permissionMovmentHorizontal(){
        permitMovmentHorizontal = true;
    }

    public void stopMovmentHorizontal(){
        permitMovmentHorizontal = false;
    }
    //Jump detection
    private void OnCollisionEnter2D(Collision2D other) {
        if(other.gameObject.layer == 10 ){
            inGround = true ;
        }
    }

    /// <summary>
    /// Leaving any layer-10 collider clears inGround, even if another one is still touching.
    /// </summary>
    private void OnCollisionExit2D(Collision2D other) {
        if(other.gameObject.layer == 10 ){
            inGround = false ;
        }
    }
}
