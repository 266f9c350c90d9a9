/*
 * col1 and col2 act as a switch. Entering while col1 is enabled flips to col2, plays the sound and
 * spawns Boss at point. Exiting while col2 is enabled flips back and destroys that boss, so only
 * one boss spawns per entry.
 */
using UnityEngine;

public class SpawningBoss : MonoBehaviour
{
    public AudioSource audioGeneral;
    public AudioClip Sound8d;
    public Transform point;
    public GameObject Boss;
    public Collider2D col1;
    public Collider2D col2;
    private GameObject boss;


    private void OnTriggerEnter2D(Collider2D other) {
        if (other.name == "Player" && col1.enabled) {
        col1.enabled = false;
        col2.enabled = true;
        audioGeneral.PlayOneShot(Sound8d);
        boss = Instantiate(Boss, point.transform.position, Boss.transform.rotation);
        }
    }

    private void OnTriggerExit2D(Collider2D other) {
        if (other.name == "Player" && col2.enabled) {
            col1.enabled = true;
            col2.enabled = false;
            Destroy(boss);
        }
    }
}
