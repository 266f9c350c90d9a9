/*
 * Counts scaled play time. When it reaches finishTime seconds (240 by default), it shows EndFade
 * and plays clipFinish on source. finishGame keeps that from running more than once. ActivateEnd
 * can also be called directly.
 */
using UnityEngine;

public class EndGame : MonoBehaviour
{
    private float CounterEnd;
    private bool endGame;
    public GameObject EndFade;
    private bool finishGame;
    public AudioSource source;
    public AudioClip clipFinish;
    public float finishTime = 240f;

    void Update()
    {
        CounterEnd += Time.deltaTime;
        if (CounterEnd >= finishTime && !finishGame)
        {
            finishGame = true;
            endGame = true;
            ActivateEnd();
        }
    }

    public void ActivateEnd()
    {
        EndFade.SetActive(true);
        source.clip = clipFinish;
        source.Play();
    }
}
