using UnityEngine;

public class ComprarCasa : MonoBehaviour
{
    public bool habilitarVenta ;
    public float valorCasa = 50f;
    public Interactuar interact;
    public SpriteRenderer casa;
    public Resource recursos;
    public GameObject[] desactiveObjects = new GameObject[0] ;
    public GameObject[] activeObjects = new GameObject[0] ;
    private bool comprada ;
    private bool puedeComprar;

    private void Activar(){
        for (int i = 0 ; i < activeObjects.Length ; i++){
            activeObjects[i].SetActive(true);
        }
    }

    private void Desactivar(){
        interact.enabled = false;
        for (int i = 0 ; i < desactiveObjects.Length ; i++){
            desactiveObjects[i].SetActive(false);
        }
    }


    public void Comprar (){
        // comprada stops a second purchase from charging again.
        if(recursos.plata >= valorCasa && !comprada){
            comprada = true;
            casa.color = new Color(1f, 1f, 1f, 1f); //Se pone del mismo color que el resto de la casa
            recursos.modif_plata(-valorCasa); //Se resta el precio de la casa
            // Activar runs before Desactivar, so an object listed in both arrays ends up inactive.
            Activar();
            Desactivar();
        }
    }

    /// <summary>
    /// Enables both the collider and Interactuar so the house can be used.
    /// </summary>
    public void habilitarInteract(){
        GetComponent<Collider2D>().enabled = true ;
        interact.enabled = true;
    }

    private void OnTriggerEnter2D(Collider2D other) {
        if(other.name == "Player"){
            puedeComprar = true;
        }
    }

    private void OnTriggerExit2D(Collider2D other) {
        puedeComprar = false;
    }

    void Update()
    {
        // C buys only after habilitarVenta is set, which QuestCasa does on E, and only with the
        // player at the house.
        if(habilitarVenta && puedeComprar && Input.GetKeyDown(KeyCode.C)){
            Comprar();
        }
    }
}
