/*
 * Marks the Resource as shopping 0.3 seconds after this object is enabled, and clears the mark
 * when it is disabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OpenShop : MonoBehaviour
{
    public Resource playerResc;

    void OnEnable()
    {
        StartCoroutine(activeShop());
    }

    private IEnumerator activeShop(){
        yield return new WaitForSeconds(0.3f);
        playerResc.shoping = true;
    }

    private void OnDisable() {
        playerResc.shoping = false;
    }

}
