using UnityEngine;

public class QuestChild : MonoBehaviour
{   
    public GameObject child ;
    public bool finishState ;
    public GameObject family ;
    public GameObject House ;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Unity's null check is true once the child object has been destroyed.
        if(child == null){
            finishState = true ;
        }
        if(finishState && !family.activeInHierarchy){
            family.SetActive(true);
            Destroy(House);
            // Destroying this object makes the completion run only once.
            Destroy(gameObject);
        }
    }
}
