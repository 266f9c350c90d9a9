/*
 * At start it finds the house and archer objects by name, replacing the inspector references where
 * found, and enables the home archer's Interactuar. Each frame, once hp.actualHp reaches 0 or
 * less, it destroys the wandering archer, shows the home archer and restores the house colour.
 */
using UnityEngine;

public class QuestArcher : MonoBehaviour
{
    public SpriteRenderer casa ;
    public GameObject arqueroEnCasa ;
    public GameObject arqueroDesaparecer ;
    public HpEnemy hp ;

    private void Start() {

        if(GameObject.Find("CasaArcher")){
            casa = GameObject.Find("CasaArcher").GetComponent<SpriteRenderer>();
        }
        if(GameObject.Find("ArqueroEnCasa")){
            arqueroEnCasa = GameObject.Find("ArqueroEnCasa");
            // Opaque white leaves the sprite with no tint.
            arqueroEnCasa.GetComponent<SpriteRenderer>().color = new Color(1f , 1f , 1f , 1f);
            arqueroEnCasa.GetComponent<Interactuar>().enabled = true ;
        }
        if(GameObject.Find("Arquero")){
            arqueroDesaparecer = GameObject.Find("Arquero");
        }
    }
    void Update()
    {
        if(hp.actualHp <= 0){
            QuestComplete();
        }
    }

    private void QuestComplete(){
        Destroy(arqueroDesaparecer);
        arqueroEnCasa.SetActive(true);
        casa.color = new Color(1f , 1f , 1f , 1f); //Se pone del mismo color que el resto de la casa
    }
}
