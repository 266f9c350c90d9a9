using UnityEngine;

public class QuestCasa : MonoBehaviour
{
    //Basicamente la finalidad es activar la interacción con la casa y la venta , en caso de no querer al principio no colocar el interactuar y desactivar esto
    //para el caso del dialogo
    public ComprarCasa questCasa;
    public bool pedirQuest ;
    private void OnTriggerStay2D(Collider2D other) {
        if(other.name == "Player"){
            pedirQuest = true ;
        }
    }
    private void OnTriggerExit2D(Collider2D other) {
        pedirQuest = false ;
    }

    private void Update() {
        // E inside the area enables the house's collider and Interactuar, and allows buying with
        // C.
        if(pedirQuest && Input.GetKeyDown(KeyCode.E)){
            questCasa.habilitarInteract();
            questCasa.habilitarVenta = true ;
        }
    }
}
