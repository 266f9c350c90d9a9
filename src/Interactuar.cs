using UnityEngine;

public class Interactuar : MonoBehaviour
{
    public GameObject cartel_a_mostrar; //Atributo publico el cual sera el cartel a mostrar
    public bool cancelWithE = true; //Persnalizado en el viejo
    public GameObject Señal_a_ocultar; //El mensaje de interactuar
    private bool canInteractive = false; //Booleano en el cual se activa si se encuentra en el rango

    /// <summary>
    /// Only the object named "Player" shows the prompt and enables input.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other) {
        if (other.name == "Player"){ //Si es el jugador el que esta dentro del coleccionador se hacen las acciones de abajo, sino no hace nada
            Señal_a_ocultar.SetActive(true);
            canInteractive = true;
        }
    }

    private void OnTriggerExit2D(Collider2D other) {
        if (other.name == "Player"){ //Igual
            Señal_a_ocultar.SetActive(false);
            canInteractive = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(canInteractive){
            if(Input.GetKeyDown(KeyCode.E)){ //Si se esta dentro en el area y se presiona la te
                // activeInHierarchy is also false when a parent is inactive, so E then tries to
                // open the panel.
                if(!cartel_a_mostrar.activeInHierarchy){ //Si el cartel no esta activo se activa
                    // Opening hides the prompt. Closing with E leaves it hidden, and only Escape
                    // shows it again.
                    Señal_a_ocultar.SetActive(false);
                    cartel_a_mostrar.SetActive(true);
                } else if(cancelWithE){ //Si esta activo y se cumple el requisito de cancelacion por la E se desactiva
                    cartel_a_mostrar.SetActive(false);
                }
            }

            if(Input.GetKeyDown(KeyCode.Escape) && cartel_a_mostrar.activeInHierarchy){ //Si es tocado escape y el cartel se activa tambien se cierra
                cartel_a_mostrar.SetActive(false);
                Señal_a_ocultar.SetActive(true);
            }
        } else {
            // Out of range, the panel is forced closed every frame.
            cartel_a_mostrar.SetActive(false);
        }
    }
}
