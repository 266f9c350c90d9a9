using UnityEngine;

public class DownPlatform : MonoBehaviour
{
    public Collider2D actualCollider ;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    void Update()
    {
        if(Input.GetKey(KeyCode.S) && Input.GetKeyDown(KeyCode.Space) && actualCollider != null){
            // Pauses the platform's TriggeredEnviroment first so disabling the collider is not
            // undone while the player is still above it. The platform needs both DesactiveXTime
            // and TriggeredEnviroment.
            actualCollider.gameObject.GetComponent<DesactiveXTime>().desactiveMomentPlatform(actualCollider);
            actualCollider.enabled = false;
        }
    }

    private void OnCollisionEnter2D(Collision2D other) {
        Debug.Log("Collision");
        if(other.gameObject.tag == "platform"){ //Toma el valor de la plataforma actual con la que choca , por ejemplo 1ra , 2da , etc.
            // Keeps the last collider tagged "platform" that was touched.
            actualCollider = other.gameObject.GetComponent<Collider2D>(); 
        }
    }
}
