/*
 * Scrolls the material's main texture vertically at speedAnim units per second, resetting the
 * offset to zero once it reaches 10.
 */
using UnityEngine;

public class WaterAnim : MonoBehaviour
{

    string hash="";
    public Material material;
    public float speedAnim;
    float offsetY=0;
    void Start()
    {
       
    }

    void Update()
    {
        offsetY+= Time.deltaTime*speedAnim;
        material.SetTextureOffset("_MainTex",new Vector2(0,offsetY));
        if(offsetY>=10){
            offsetY=0;
        }
    }
}
