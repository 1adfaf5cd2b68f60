// Stand-in for the game's tile board (the gameplay is not part of this project): one tile of the grid.
using UnityEngine;

namespace Logic
{
    public class Tiled
    {
        public Vector3 Position;
        public bool IsStanding = true;
    }
}
