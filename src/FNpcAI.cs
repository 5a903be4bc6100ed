using UnityEngine;

/// <summary>
/// One spot of a collect or trigger NPC (NetData.FD): it can be reached, and shows its name and
/// effect, only while one of its bound quests is under way. GControl.RefreshFNpc switches it on a
/// quest's change; here it starts that way.
/// </summary>
public class FNpcAI : MonoBehaviour
{
	public FNpcData fd;
	public int site; //fd中的位置序号
	public Transform namePrefab;
	public Transform effectPrefab;

	void Start()
	{
		bool on = false;
		if (fd.bindTask != null)
			foreach (int q in fd.bindTask)
				if (NetData.player.quest.ContainsKey(q) && NetData.player.quest[q] == StateData.questState.WAITING)
					on = true;
		GetComponent<CharacterController>().enabled = on;
		namePrefab.gameObject.SetActive(on);
		effectPrefab.gameObject.SetActive(on);
	}
}
