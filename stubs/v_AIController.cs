// Stand-in for Invector's enemy AI: it does nothing; the enemy's death removes it.
using UnityEngine;

namespace Invector {
    public class v_AIController : MonoBehaviour {
    }
}
