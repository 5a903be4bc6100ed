/*
 * Sets up a scripted story scene. Awake hides the player and moves it away, then Start queues
 * downloads of the boss, the three training models and the player's role prefab into their holder
 * objects. Start also shows Story6 and turns off the camera controller and the UI camera root.
 * After one second every child of GameData.Normal except LBTerrain is hidden.
 */
using System.Collections;
using UnityEngine;






public class Story_2 : MonoBehaviour
{
	public GameObject CameraController;
	public GameObject Player;
	public GameObject Story6;
	public GameObject PlayerP;
	public GameObject Boss;
	public GameObject FS;
	public GameObject ZS;
	public GameObject QS;
	
	public void Awake()
	{
		// Awake runs before Start, so the player is already hidden before any downloads are
		// queued.
		Player.SetActive(false);
		Player.transform.position = new Vector3(100f, 100f, 100f);
	}
	
	public void Start()
	{
		
		DownloadManager.AddDown( "LieYanMoWang_01", StateData.gameType.BOSS, StateData.instanceState.BATTLE, Boss);
		DownloadManager.AddDown("GN_FaShiXunLian_01", StateData.gameType.BOSS, StateData.instanceState.BATTLE,FS);
		DownloadManager.AddDown("GN_ZhanShiXunLian_01", StateData.gameType.BOSS, StateData.instanceState.BATTLE,ZS);
		DownloadManager.AddDown("GN_QiangShouXunLian_01", StateData.gameType.BOSS, StateData.instanceState.BATTLE,QS);
		// The role prefab comes from the player's class oc, through roleTemplate.
		DownloadManager.AddDown(XmlData.roleTemplate[NetData.player.oc].prefab, StateData.gameType.ROLE, StateData.instanceState.BATTLE, PlayerP);
		Story6.SetActive(true);
		StartCoroutine(Hide());
		CameraController.SetActive(false);
		UIManager.UIMainCamera.parent.gameObject.SetActive(false);
    }
	
	private IEnumerator Hide()
	{
		yield return new WaitForSeconds(1f);
		foreach (Transform child in GameData.Normal.transform)
		{
			// LBTerrain stays active so the ground remains visible.
			if(child.name != "LBTerrain")
			{
				child.gameObject.SetActive(false);
			}
		}                
	}
}
