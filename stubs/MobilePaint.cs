// Stand-in for the MobilePaint asset, a painting renderer: only the flag that the game sets.
using UnityEngine;

namespace unitycoder_MobilePaint
{
    public class MobilePaint : MonoBehaviour
    {
        public bool enableMouse = true;
    }
}
