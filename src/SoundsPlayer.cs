using UnityStandardAssets._2D;
using UnityEngine;

public class SoundsPlayer : MonoBehaviour
{
    bool cayendo = false;
    Rigidbody2D r_body;
    AudioSource audio;
    public AudioClip clip;
    void Start()
    {
        r_body = GetComponent<Rigidbody2D>();
        audio = GetComponent<AudioSource>();
    }

   void Update()
{
    // Falling starts only when moving down faster than 0.2 and the character is not grounded.
    if(r_body.velocity.y < -0.2f && !GetComponent<PlatformerCharacter2D>().m_Grounded){
        cayendo = true;
    }

    if(cayendo){
        // Landing is detected as vertical speed dropping under 0.2 after falling.
        if(Mathf.Abs(r_body.velocity.y) < 0.2f){
            audio.PlayOneShot(clip);
            cayendo = false;
        }
    }
}

}
