/*
 * Queues the scene's models, effects and the player's prefab for download into their holder
 * objects, then chooses the opening by player level. Level 1 hides CameraController, Player and
 * the UI camera root, shows Story1 and starts Hide. Levels 2 and 3 show Story4, and any other
 * level changes nothing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class Story_1 : MonoBehaviour {
	public GameObject CameraController;
	public GameObject Player;
	public GameObject Story1;
	public GameObject Story4;
	public GameObject Door;
	public GameObject PlayerP;
	public GameObject Boss;
	public GameObject FS;
	public GameObject ZS;
	public GameObject SR;
	public GameObject QS;
	public GameObject X;
	public GameObject Buff1_1;
	public GameObject Buff1_2;
	public GameObject Buff1_3;
	public GameObject Buff1_4;
	public GameObject Buff1_5;
	public GameObject Buff2;
	public GameObject Buff3;
	public GameObject Buff4;
	/// <summary>
	/// Holds the children that Hide deactivated, in child order; it stays null until Hide first
	/// runs.
	/// </summary>
	public static List<Transform> SaveHide;
    public void Start(){
		DownloadManager.AddDown ("LieYanMoWang_01", StateData.gameType.HALFSTORY, StateData.instanceState.NOLOAD, Boss);
		DownloadManager.AddDown ("GN_FaShiXunLian_01", StateData.gameType.HALFSTORY, StateData.instanceState.NOLOAD, FS);
		DownloadManager.AddDown ("GN_ZhanShiXunLian_01", StateData.gameType.HALFSTORY, StateData.instanceState.NOLOAD, ZS);
		DownloadManager.AddDown ("GN_MuShiXunLian_01", StateData.gameType.HALFSTORY, StateData.instanceState.NOLOAD, SR);
		DownloadManager.AddDown ("GN_QiangShouXunLian_01", StateData.gameType.HALFSTORY, StateData.instanceState.NOLOAD, QS);
		DownloadManager.AddDown ("nvwushen_02", StateData.gameType.HALFSTORY, StateData.instanceState.NOLOAD, X);
		// The player's prefab is looked up in roleTemplate by occupation.
		DownloadManager.AddDown (XmlData.roleTemplate[NetData.player.oc].prefab, StateData.gameType.PLAYER, StateData.instanceState.NOLOAD, PlayerP);
		DownloadManager.AddDown ("efA1_035", StateData.gameType.BACK, StateData.instanceState.NOLOAD, Door);
		DownloadManager.AddDown ("1_buff", StateData.gameType.BACK, StateData.instanceState.NOLOAD, Buff1_1);
		DownloadManager.AddDown ("1_buff", StateData.gameType.BACK, StateData.instanceState.NOLOAD, Buff1_2);
		DownloadManager.AddDown ("1_buff", StateData.gameType.BACK, StateData.instanceState.NOLOAD, Buff1_3);
		DownloadManager.AddDown ("1_buff", StateData.gameType.BACK, StateData.instanceState.NOLOAD, Buff1_4);
		DownloadManager.AddDown ("1_buff", StateData.gameType.BACK, StateData.instanceState.NOLOAD, Buff1_5);
		DownloadManager.AddDown ("2_chuxian", StateData.gameType.BACK, StateData.instanceState.NOLOAD, Buff2);
		DownloadManager.AddDown ("3_chuidi", StateData.gameType.BACK, StateData.instanceState.NOLOAD, Buff3);
		DownloadManager.AddDown ("1_buff", StateData.gameType.BACK, StateData.instanceState.NOLOAD, Buff4);
		if (NetData.player.level == 1) {
			CameraController.SetActive(false);
			Player.SetActive(false);
			Story1.SetActive(true);
			StartCoroutine(Hide());
			UIManager.UIMainCamera.parent.gameObject.SetActive(false);
		}
		else if(NetData.player.level < 4) Story4.SetActive(true);
    }
	/// <summary>
	/// Starts a new SaveHide list right away, dropping any earlier entries. After one second it
	/// deactivates each child of GameData.Normal except the one named LBTerrain and records it.
	/// Children are read only after the wait, so any added during it are included.
	/// </summary>
	private IEnumerator Hide(){
		SaveHide = new List<Transform> ();
		yield return new WaitForSeconds (1);
		foreach(Transform child in GameData.Normal.transform){
			if (child.name != "LBTerrain") {
				child.gameObject.SetActive (false);
				SaveHide.Add (child);
			}
		}
	}
}
