// Stand-in for the game's tile board (the gameplay is not part of this project): a 9 x 9 grid of
// tiles laid out in world space, top row first.
using System.Collections.Generic;
using UnityEngine;

namespace Logic
{
    public class Map
    {
        public const int SIZE = 9;
        private const float TILE_SIZE = 110f;
        private static readonly Vector3 ORIGIN = new Vector3(100f, 1400f, 0f);

        private List<Tiled> m_tileds = new List<Tiled>();

        public Map()
        {
            for (int i = 0; i < SIZE * SIZE; i++)
            {
                Tiled tiled = new Tiled();
                tiled.Position = ORIGIN + new Vector3(i % SIZE * TILE_SIZE, -(i / SIZE) * TILE_SIZE, 0f);
                m_tileds.Add(tiled);
            }
        }

        /// <summary>
        /// The index of the first tile still standing, or -1 when the board is cleared.
        /// </summary>
        public int CheckEnd()
        {
            return m_tileds.FindIndex(tiled => tiled.IsStanding);
        }

        public Tiled GetTiled(int index)
        {
            return m_tileds[index];
        }

        public Vector3 GetTiledUIPos(RectTransform rect, int index)
        {
            return Utils.Get2DRectPos(rect, m_tileds[index].Position);
        }

        /// <summary>
        /// The middle of the board's top edge.
        /// </summary>
        public Vector3 GetTiledTopUIPos(RectTransform rect)
        {
            return Utils.Get2DRectPos(rect, m_tileds[SIZE / 2].Position + new Vector3(0f, TILE_SIZE / 2f, 0f));
        }
    }
}
