/*
 * Lets the player drop through a platform: for timingDesactive seconds its TriggeredEnviroment is
 * switched off, so it cannot re-enable the collider that DownPlatform disabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DesactiveXTime : MonoBehaviour
{
    public float timingDesactive = 0.5f;
    public void desactiveMomentPlatform(Collider2D actual){
        StartCoroutine(recoveryScript(actual));
    }

    private IEnumerator recoveryScript(Collider2D actualCollider){
        actualCollider.GetComponent<TriggeredEnviroment>().enabled = false ;
        yield return new WaitForSeconds (timingDesactive);
        actualCollider.GetComponent<TriggeredEnviroment>().enabled = true ;
    }
}
