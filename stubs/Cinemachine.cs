// Stand-in for Cinemachine's confiner: there is no camera here, so the bounding shape is all it holds.
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineConfiner : MonoBehaviour
    {
        public Collider2D m_BoundingShape2D;
    }
}
