using UnityEngine;

/// <summary>
/// Only logs its local position on start, and Update does nothing.
/// </summary>
public class PositionWeapon : MonoBehaviour
{
    public float positionWeapon ;
    public SpriteRenderer flip ;


    // Start is called before the first frame update
    void Start()
    {
        print(transform.localPosition); //On Start saco la posicion del personaje (no lo estoy usando tanto)
    }

    // Update is called once per frame
    void Update()
    {
        
        
    }
}
