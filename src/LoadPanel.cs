/*
 * Runs the map loading screen. On wake it clears several NetData tables, trims and rebuilds the
 * team data, unloads every cached asset bundle and resets DownloadManager.loadProgress to null. It
 * then queues a random tip texture, the area scene and the map itself with DownloadManager. While
 * a MAP download is in progress, Update eases the slider toward the reported progress. A repeating
 * one-second call cycles the trailing dots of the LOADING label.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoadPanel : MonoBehaviour
{

    public UISlider s;
    public UILabel loading;
    float velocity;
    int index;
    public float smoothTime = 0.01f;

    static string[] textures = new string[]
    {
        "tips1","tips2","tips3","tips4","tips5"
    };

    void Update()
    {
        if (DownloadManager.downLoadingType == StateData.gameType.MAP)
        {
            // With smoothTime at 0.01 seconds the slider almost snaps to the target. The velocity
            // field must persist between frames because SmoothDamp carries its state in it.
            s.sliderValue = Mathf.SmoothDamp(s.sliderValue, DownloadManager.loadProgress.progress, ref velocity, smoothTime);
        }
    }

    void Awake()
    {
        index = 0;
        // The first call runs at once and moves index from 0 to 1, so the label first reads
        // "LOADING".
        this.InvokeRepeating("RefreshLoading", 0f, 1f);

        ClearNetData();
        SaveTeaminfor();
        ClearDownload();
        s.sliderValue = 0f;
        DownloadManager.loadProgress = null;

        // The integer Random.Range excludes its upper bound, so this picks from 0 to 4 and covers
        // all five tip names.
        int tipIndex = Random.Range(0, textures.Length);
        DownloadManager.AddDown(textures[tipIndex], StateData.gameType.SCENE, StateData.instanceState.NORMAL);
        // When the scene's template has no area name, the fixed "Map13" scene is queued in its
        // place.
        if (XmlData.mapTemplate[NetData.player.sceneID].sAreaName != null)
        {
            DownloadManager.AddDown(XmlData.mapTemplate[NetData.player.sceneID].sAreaName, StateData.gameType.SCENE, StateData.instanceState.MAP);
        }
		else
		{
			DownloadManager.AddDown("Map13", StateData.gameType.SCENE, StateData.instanceState.MAP);
		}
		  
        DownloadManager.AddDown(NetData.player.sceneID, StateData.gameType.MAP, StateData.instanceState.NORMAL);
    }

    void ClearNetData()
    {
        NetData.ND.Clear();
        NetData.RD.Clear();
        NetData.FD.Clear();
    }

    void SaveTeaminfor()
    {
        NetData.TD.Clear();
        List<int> list = new List<int>();
        // The keys are copied first because removing entries from a Dictionary while enumerating
        // it throws.
        foreach (var i in NetData.PD.Keys)
        {
            list.Add(i);
        }
        for (int i = 0; i < list.Count; i++)
        {
            // An entry is dropped if its id is not a team member or is not following. Every entry
            // is dropped when the local player's own state is Hook.
            if (!NetData.player.teamMember.Contains(list[i]) || NetData.player.teamDetails[list[i]].state != StateData.TeamState.Follow || NetData.player.teamDetails[NetData.player.roleID].state==StateData.TeamState.Hook)
            {
                NetData.PD.Remove(list[i]);
            }
        }

        // The team list is rebuilt only when teamID is non-zero and the local player is following.
        // Each following member that still has a PD entry gets the player's lastPosition copied
        // into it.
        if (NetData.player.teamID != 0 && NetData.player.teamDetails[NetData.player.roleID].state == StateData.TeamState.Follow)
        {
            NetData.TD.Add(NetData.player.teamID, new List<int>());
            for (int i = 0; i < NetData.player.teamMember.Count; i++)
            {
                if (NetData.player.teamDetails[NetData.player.teamMember[i]].state == StateData.TeamState.Follow)
                {
                    NetData.TD[NetData.player.teamID].Add(NetData.player.teamMember[i]);
                    if (NetData.PD.ContainsKey(NetData.player.teamMember[i]))
                    {
                        NetData.PD[NetData.player.teamMember[i]].lastPosition = NetData.player.lastPosition;
                    }
                }
            }
        }
    }

    void ClearDownload()
    {
        Clear(DownloadManager.otherAlive);
        Clear(DownloadManager.map);
        Clear(DownloadManager.sound);
        if (DownloadManager.texture != null)
        {
            DownloadManager.texture.Unload(true);
            DownloadManager.texture = null;
        }
    }

    void Clear(Dictionary<string, AssetBundle> bundles)
    {
        List<AssetBundle> list = new List<AssetBundle>();
        foreach (var i in bundles.Values)
        {
            list.Add(i);
        }
        // Unloading happens over a copied list before the dictionary is cleared. Unload(true) also
        // destroys objects already loaded from each bundle.
        for (int i = 0; i < list.Count; i++)
        {
            list[i].Unload(true);
        }
        list = null;
        bundles.Clear();
    }

    void RefreshLoading()
    {
        if (gameObject.activeSelf)
        {
            // The index cycles 1, 2, 3, 0, so the text goes "LOADING", "LOADING.", "LOADING..",
            // "LOADING..." and then repeats.
            index = ((index + 1) % 4);
            if (index == 0)
            {
                loading.text = "LOADING...";
            }
            else if (index == 1)
            {
                loading.text = "LOADING";
            }
            else if (index == 2)
            {
                loading.text = "LOADING.";
            }
            else if (index == 3)
            {
                loading.text = "LOADING..";
            }
        }
    }
}
