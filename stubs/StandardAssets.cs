// Stand-in for the Standard Assets' 2D character: only its grounded flag, true while its body
// touches ground (layer 10). Own code, not the Standard Assets' script.
using UnityEngine;

namespace UnityStandardAssets._2D
{
    public class PlatformerCharacter2D : MonoBehaviour
    {
        public bool m_Grounded;
        int groundContacts;

        void OnCollisionEnter2D(Collision2D other)
        {
            if (other.gameObject.layer == 10) m_Grounded = ++groundContacts > 0;
        }

        void OnCollisionExit2D(Collision2D other)
        {
            if (other.gameObject.layer == 10) m_Grounded = --groundContacts > 0;
        }
    }
}
