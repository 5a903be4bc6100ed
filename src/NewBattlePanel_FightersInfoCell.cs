/*
 * Keeps one HP bar on a fighter, and Init takes the fighter's id by parsing the GameObject's
 * numeric name. Until Init runs, id is -1 and Update does nothing. After that, while the fighter
 * exists, the bar's fill and position follow it each frame.
 */
using UnityEngine;

public class NewBattlePanel_FightersInfoCell : MonoBehaviour
{
    public UISprite Hp;
    int id;
    // Use this for initialization
    void Awake()
    {
        id = -1;
    }
    void Start()
    {
    }

    // Update is called once per frame
    public void Update()
    {
        if (id == -1)
            return;
        BattleData data = Battle.battleData;
        if (data == null)
        {
            Debug.Log("Remove Fighter info" + id);
            // When the battle data or the fighter is gone, a remove message with this id is queued
            // on every frame until the cell goes away.
            UIManager.AddMessage(UIManager.UIEvent.Battle_Remove_Fighters_Info, id);
            return;
        }

        if (data.fighters.ContainsKey((byte)id)) //Only Out of Battle will not find
        {
            FighterData fd = data.fighters[(byte)id];

            Hp.fillAmount = (float)fd.hp / (float)fd.hpmax;

            transform.localScale = Vector3.one;
            Transform t = null;
            if (fd.mod == null)
                t = fd.frame.transform;
            else
                t = fd.mod.transform;

            // The point 0.2 units below the fighter goes through main camera screen space into the
            // UI camera's world space, and z keeps the cell's own value.
            Vector3 r = Camera.main.WorldToScreenPoint(t.position - new Vector3(0, 0.2f, 0));
            r = UIManager.UIMainCamera.camera.ScreenToWorldPoint(r);
            transform.position = new Vector3(r.x, r.y, transform.position.z);
        }
        else
        {
            UIManager.AddMessage(UIManager.UIEvent.Battle_Remove_Fighters_Info, id);
            return;
        }
    }
    public void Init()
    {
        id = int.Parse(gameObject.name);
    }
}
