// Stand-in for the game's tile board (the gameplay is not part of this project): a level's score,
// star thresholds and blockers on a plain 9 x 9 grid, with the calls the host uses to play it.
using System.Collections.Generic;
using UnityEngine;
using Logic;

public class LevelManager
{
    private static LevelManager m_instance;
    public static LevelManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new LevelManager();
            }
            return m_instance;
        }
    }

    public Map Map = new Map();
    public int CurLevelCore;
    public int CurLevelTargetCore;
    public List<int> StarScoreList = new List<int>();
    public Tiled CoinBlocker;
    public Tiled RedPacketBlocker;

    // The fly targets the HUD hands over on entering a level, in world space.
    public Vector3 SliderPos;
    public Vector3 CoinFlyStartPos;
    public Vector3 CoinIconPos;
    public Vector3 RedPacketFlyStartPos;
    public Vector3 ScoreFlyPos;
    public Vector3 PiggyFlyEndPos;

    public bool CurLevelTargetSuccess
    {
        get
        {
            return CurLevelCore >= CurLevelTargetCore;
        }
    }

    /// <summary>
    /// How many star thresholds the score has reached.
    /// </summary>
    public int GetCurrentStarLevel()
    {
        int count = 0;
        for (int i = 0; i < StarScoreList.Count; i++)
        {
            if (CurLevelCore >= StarScoreList[i])
            {
                count++;
            }
        }
        return count;
    }

    public void OnReceiveSliderRectPos(Vector3 slider, Vector3 coinFlyStart, Vector3 coinIcon,
        Vector3 redPacketFlyStart, Vector3 scoreFly, Vector3 piggyFlyEnd)
    {
        SliderPos = slider;
        CoinFlyStartPos = coinFlyStart;
        CoinIconPos = coinIcon;
        RedPacketFlyStartPos = redPacketFlyStart;
        ScoreFlyPos = scoreFly;
        PiggyFlyEndPos = piggyFlyEnd;
    }

    /// <summary>
    /// Lays a new grid and zeroes the score, then ends the loading and enters the game.
    /// </summary>
    public void EnterLevel(int targetCore, List<int> starScores)
    {
        Map = new Map();
        CurLevelCore = 0;
        User.Instance.AllCore = 0;
        CurLevelTargetCore = targetCore;
        StarScoreList = starScores;
        CoinBlocker = null;
        RedPacketBlocker = null;
        EventDispatcher.Notify(GlobalEventsName.Events_EndLoading);
        EventDispatcher.Notify(GlobalEventsName.Events_EnterGame);
    }

    /// <summary>
    /// Removes the first standing tile and adds its score; a blocker on it goes with it.
    /// </summary>
    public void DestroyBlocker(int score)
    {
        int index = Map.CheckEnd();
        if (index != -1)
        {
            Tiled tiled = Map.GetTiled(index);
            tiled.IsStanding = false;
            if (tiled == CoinBlocker)
            {
                CoinBlocker = null;
            }
            if (tiled == RedPacketBlocker)
            {
                RedPacketBlocker = null;
            }
        }
        CurLevelCore += score;
        User.Instance.AllCore += score;
        EventDispatcher.Notify(GlobalEventsName.Events_DestroyBlokcer);
    }

    public void PlaceCoinBlocker(int index)
    {
        CoinBlocker = Map.GetTiled(index);
    }

    public void PlaceRedPacketBlocker(int index)
    {
        RedPacketBlocker = Map.GetTiled(index);
    }
}
