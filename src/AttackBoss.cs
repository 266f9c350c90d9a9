/*
 * Fires the boss's two attack sets. Each attack sets the Attack bool on every animator in its
 * array and plays a sound, then clears the bools 0.1 seconds later, so the animators see a short
 * pulse. Other components request an attack by setting atkT or atkTu. Update consumes each flag
 * and resets it before the call, so each request runs one time.
 */
using UnityEngine;
using System.Collections;


public class AttackBoss : MonoBehaviour
{
    public Animator[] tentacleAttack = new Animator[3];
    public Animator[] thunderAttack = new Animator[4];
	public bool atkT;
	public bool atkTu;

    public AudioSource audio;
    public AudioClip thunder;
    public AudioClip tentacle;

    public void Thunder()
    {
        for (int i = 0; i < thunderAttack.Length; i++)
        {
            thunderAttack[i].SetBool("Attack", true);
        }
        audio.PlayOneShot(thunder);
        StartCoroutine(StopThunder());
    }

    IEnumerator StopThunder()
    {
        // The short wait lets the animators read the true value before it is cleared again.
        yield return new WaitForSeconds(0.1f);
        for (int i = 0; i < thunderAttack.Length; i++)
        {
            thunderAttack[i].SetBool("Attack", false);
        }
    }

    public void Tentacle()
    {
        for (int i = 0; i < tentacleAttack.Length; i++)
        {
            tentacleAttack[i].SetBool("Attack", true);
        }
        audio.PlayOneShot(tentacle);
        StartCoroutine(StopTentacle());
    }

    IEnumerator StopTentacle()
    {
        yield return new WaitForSeconds(0.1f);
        for (int i = 0; i < tentacleAttack.Length; i++)
        {
            tentacleAttack[i].SetBool("Attack", false);
        }
    }

	void Update () {
		// Both flags can be served in the same frame.
		if (atkT) 
		{
            atkT = false;
            Tentacle();
        }
		if (atkTu) 
		{
            atkTu = false;
            Thunder();
		}
	}
}
