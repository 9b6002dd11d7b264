/*
 * Builds and tracks the game's map progression. The constructor creates every Episode and Map from
 * GameDataGet's counts, puts each map into the episode its episodeid names, and picks a starting
 * currentMap. The other methods read or move currentMap and flip the Locked and EpisodeLocked
 * flags, which are saved by their own setters. currentMap is the state the rest of the game
 * shares: whenever it changes, CurrentMapInEveryEpisodes has to run so that each episode's
 * currentMapIndexIn points at it again. Building the manager also sets the static Instance, so
 * GameDataGet must be ready before it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class MapManager
{
    /// <summary>
    /// Set by the constructor, so it always refers to the most recently built MapManager.
    /// </summary>
    public static  MapManager Instance;
    public List<Map> mapList = new List<Map>();
    public Map currentMap;
    public Episode[] Episodes;

    public MapManager()
    {
        Instance = this;
        Episodes = new Episode[GameDataGet.Instance.EpisodeCount];
        for (int i = 0; i < GameDataGet.Instance.EpisodeCount; i++)
        {
            Episodes[i]=new Episode(i);
        }
        // Maps are created in id order, so each episode's list keeps its maps in ascending id
        // order, and Episode.ExamMap treats the last one as the exam.
        for (int i = 0; i < GameDataGet.Instance.MapCount; i++)
        {
            var map = new Map(i);
            mapList.Add(map);
            Episodes[map.episodeid].maps.Add(map);
        }

        for (int i = 0; i < Episodes.Length; i++)
        {
            // Each episode starts at its last unlocked map that is not an exam. If no map
            // qualifies, currentMapIndexIn keeps its default of 0.
            InitIndex(Episodes[i],ref Episodes[i].currentMapIndexIn);
        }
        //检测新手引导
        if (Episodes[0].EpisodeLocked)
        {
            // On the first run this unlocks episode 0 and its first map so there is always
            // something to play. On later runs the saved flag is already false and this step is
            // skipped.
            Episodes[0].EpisodeLocked = false;
            Episodes[0].maps[0].Locked = false;
        }

        // The loop keeps overwriting currentMap, so it ends on the last unlocked map in id order,
        // exam maps included. It stays null only when no map is unlocked.
        for (int i = 0; i < mapList.Count; i++)
        {
            if (!mapList[i].Locked)
            {
                currentMap = mapList[i];
            }
        }
    }

    /// <summary>
    /// Writes through ref directly into the episode's field. Later matches overwrite earlier ones,
    /// so the highest qualifying index wins.
    /// </summary>
    void InitIndex(Episode episode,ref int index)
    {
        for (int i = 0; i < episode.maps.Count; i++)
        {
            if (!episode.maps[i].Locked&&episode.maps[i].isexam==false)
            {
                index = i;
            }
        }
    }

    /// <summary>
    /// 当主界面更改地图的时候调用，用于在主界面显示正确的位置
    /// </summary>
    public void CurrentMapInEveryEpisodes()
    {
        for (int i = 0; i < Episodes.Length; i++)
        {
            if (Episodes[i].maps.Contains(currentMap))
            {
                Episodes[i].currentMapIndexIn = Episodes[i].maps.IndexOf(currentMap);
            }
        }
    }

    /// <summary>
    /// 获得(主界面)当前显示的是哪一个Episodes
    /// </summary>
    /// <returns></returns>
    public int GetCurrentMapInEpisode()
    {
        if (currentMap == null)
        {
            // Returns 0 both for a null currentMap and for a map found in no episode, so a result
            // of 0 does not prove the map is in episode 0.
            return 0;
        }
        for (int i = 0; i < Episodes.Length; i++)
        {
            if (Episodes[i].maps.Contains(currentMap))
            {
                return i;
            }
        }
        return 0;
    }

    /// <summary>
    /// 获得当前Episode的地图显示索引
    /// </summary>
    /// <returns></returns>
    public int GetCurrentMapInEpisodeIndex()
    {
        // Also falls back to 0 when currentMap is not found in the chosen episode.
        int episodeIndex = GetCurrentMapInEpisode();
        for (int i = 0; i < Episodes[episodeIndex].maps.Count; i++)
        {
            if (Episodes[episodeIndex].maps[i]== currentMap)
            {
                return i;
            }
        }
        return 0;
    }

    /// <summary>
    /// 当玩家解锁新Episode的时候,由商店直接调用
    /// </summary>
    public void UnLockedEpisode(int byEpisodeid)
    {
        // Unlocks every map of the episode at once, the exam included, and jumps to its first map.
        // currentMapIndexIn is not updated here.
        Episodes[byEpisodeid].EpisodeLocked = false;
        for (int i = 0; i < Episodes[byEpisodeid].maps.Count; i++)
        {
            Episodes[byEpisodeid].maps[i].Locked = false;
        }

        currentMap= Episodes[byEpisodeid].maps[0];
    }
    /// <summary>
    /// 当地图触碰passPoint的时候由LevelPassPoint调用
    /// </summary>
    public void UnLockedNextEpisodeOrNextMap()
    {
        // Finds currentMap. If it is in no episode, both indexes stay at 0.
        int mapIndexIn=0;
        int episodeIndex = 0;
        for (int i = 0; i < Episodes.Length; i++)
        {
            if (Episodes[i].maps.Contains(currentMap))
            {
                episodeIndex = i;
                mapIndexIn = Episodes[i].maps.IndexOf(currentMap);
            }
        }

        // Example: in an episode with maps 0–4, map 4 is the exam. Finishing map 3 (Count-2)
        // unlocks the next episode and moves to its first map. Finishing maps 0–2 unlocks the next
        // map in the same episode. In the last episode, finishing map Count-2 leaves everything
        // unchanged.
        if (episodeIndex<Episodes.Length-1&& mapIndexIn == Episodes[episodeIndex].maps.Count - 2)
        {
            Episodes[episodeIndex+1].EpisodeLocked = false;
            Episodes[episodeIndex+1].maps[0].Locked = false;
            currentMap = Episodes[episodeIndex+1].maps[0];
            CurrentMapInEveryEpisodes();
        }
        else if(mapIndexIn<Episodes[episodeIndex].maps.Count - 2)
        {
            Episodes[episodeIndex].maps[mapIndexIn + 1].Locked = false;
            currentMap = Episodes[episodeIndex].maps[mapIndexIn + 1];
            CurrentMapInEveryEpisodes();
        }
        else if (mapIndexIn == Episodes[episodeIndex].maps.Count - 1)
        {
            // Reached only when currentMap is the exam map. It sets the current episode's
            // EpisodeLocked to false again and does not change currentMap.
            Episodes[currentMap.episodeid].EpisodeLocked = false;
        }
    }

    /// <summary>
    /// 返回过了多少关
    /// </summary>
    /// <returns></returns>
    public int PassMaxLevel()
    {
        // An unlocked map counts even before it has been finished, so the newest unlocked map is
        // included in the total. Exam maps are never counted.
        int count = 0;
        for (int i = 0; i < mapList.Count; i++)
        {
            if (!mapList[i].isexam && !mapList[i].Locked)
            {
                count++;
            }
        }

        return count;
    }

    /// <summary>
    /// Counts only maps whose StarNum is exactly 3.
    /// </summary>
    public int OneMapThreeStar()
    {
        int count = 0;
        for (int i = 0; i < mapList.Count; i++)
        {
            if (mapList[i].StarNum==3)
            {
                count++;
            }
        }

        return count;
    }
}
