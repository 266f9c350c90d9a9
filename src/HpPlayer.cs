using UnityEngine;

public class HpPlayer : MonoBehaviour
{
    public Animator animator;
    public float max_hp;
    public float Hp ;

    public void reciveDmg(float dmg){ // Metodo de calcular el daño recibido
        animator.SetBool("Hurts", true);
		// Death happens on the hit that brings Hp to zero or less, and on a hit taken at 0 Hp or
		// less.
		if(Hp > 0) {// Se pregunta si esta vivo o no
			Hp -= dmg ; //Le resta el daño ya que esta vivo
			if(Hp <= 0) { morir(); return; } //Muere con el golpe que lo deja sin vida
			inmunidad(); //Le da inmunidad al actualizar la vida
            // Invoke takes method names as strings, so renaming these stops immunity and the hurt
            // flag from clearing.
            Invoke("desactivarInmunidad", 2f); //Después de 2 segundos le saca la inmunidad
            Invoke("offHurt", 0.5f);
		} else { //Sino, muere
            morir();
		}
	}

    private void morir(){ //Muere
        inmunidad(); //Le da inmunidad en caso de que la tenga para que no se sigan calculando otras muertes en caso de que le peguen después de morir 2 veces en el mismo instante de tiempo
        animator.SetBool("Death", true);
        GetComponent<AnimationController>().enabled = false;
        // Movement is cut 0.7 s after animation control.
        Invoke("desactivateController", 0.7f);
    }

    private void desactivateController(){
        GetComponent<MovmentPlayer>().enabled =false;
    }
 
    private void desactivarInmunidad(){ //Desactiva la inmunidad y lo vuelve a poner en el layer normal
        gameObject.layer = 11;
    }

    private void inmunidad(){ //Le da la inmunidad
        gameObject.layer = 16;
    }

    public void offHurt(){ // Método para apagar la animación de dañado
        print("OFF HURTS!!");
        animator.SetBool("Hurts", false);
    }
}
