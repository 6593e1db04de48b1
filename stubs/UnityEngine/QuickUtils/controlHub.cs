// Stand-in for the bike controller plugin's QuickUtils.controlHub, the hub of the bike's controls:
// it keeps whether the player is on the bike.
using UnityEngine;

namespace QuickUtils
{
    public class controlHub : MonoBehaviour
    {
        public bool isOnBike;
    }
}
