/*
 * Handles a battle position check box. On activation it brightens its child label, sets
 * NetData.player.battleSite to 1 for id 1 and to 0 for any other id, and sends the new value
 * through Battle_Site_Change. On deactivation it only dims the label.
 */
using UnityEngine;

public class RoleInfo_ModelCheckBoxControl : MonoBehaviour {

    public int id;

    void OnActivate(bool b)
    {
        if (b)
        {
            UILabel ui = gameObject.GetComponentInChildren<UILabel>();
            if (ui != null)
            {
                ui.color = new Color(0.427450f, 1f, 0.996078f);
                ui.effectColor = new Color(0.003921f, 0.227450f, 0.647058f);
            }

            if (id == 1)
            {
                NetData.player.battleSite = 1;
            }
            else
            {
                NetData.player.battleSite = 0;
            }

            NetWorkManager.Battle_Site_Change(NetData.player.battleSite);

            
        }
        else
        {
            UILabel ui = gameObject.GetComponentInChildren<UILabel>();
            if (ui != null)
            {
                ui.effectColor = new Color(0.525490f, 0.631372f, 0.698039f);
                ui.color = new Color(0.121568f, 0.180392f, 0.168627f);
            }
        }
    }

}
