/*
 * Plays the assigned clip on the source once an object named Player exits this trigger.
 */
using UnityEngine;

public class NormalMusic : MonoBehaviour
{
   public AudioClip clip;
   public AudioSource source;
     void OnTriggerExit2D(Collider2D other)
     {
        if(other.name=="Player"){
        source.clip=clip;
        source.Play();
        }
     }
}
