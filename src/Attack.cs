using UnityEngine;

public class Attack : MonoBehaviour
{
    public int dmg ; 
    public static int prosperidad ;
    public bool oneTime ;
    public AudioClip SwordSwing ;
    public AudioSource audio ;

    private void OnTriggerEnter2D(Collider2D other) {
        print("Intenta golpear");
        // oneTime allows one hit per 0.1 s window, and the swing sound plays only on a hit.
        if (other.tag == "Enemy" && !oneTime){ //Si es el enemigo y se debe ejecutar el daño, se pone en true toda esta linea
            oneTime = true ;
            audio.PlayOneShot(SwordSwing);
            if(other.GetComponent<HpEnemy>()){ //Envia al enemigo el dano en caso que el otro sea enemigo
                other.GetComponent<HpEnemy>().reciveDmg(dmg); //Envia al enemigo el da;o si es que lo recibe, no lo recibe si es que es secundario
            } else {
                // HpEnemy is looked up on the object, then on its children. An "Enemy" with
                // neither throws.
                other.GetComponentInChildren<HpEnemy>().reciveDmg(dmg);
            }

            // Invoke takes the method name as a string, so renaming oneTimeAgain stops the reset.
            Invoke("oneTimeAgain", 0.1f); //Desp de 0.1 segundos resetea a false el oneTime
        } 
    }

    private void oneTimeAgain(){
        oneTime = false;
    }
}
