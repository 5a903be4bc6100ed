/*
 * Handles clicks on the battle panel's buttons, and the Type set on each instance chooses the
 * action.
 */
using System;
using UnityEngine;

public class NewBattlePanel_Control : MonoBehaviour
{
    public enum ButType
    {
        Auto=0,
        Return,
        SummonPet,
        StopInfinity,
    }
    public UISprite AutoButSpr;
    public ButType Type;
    public void OnClick()
    {
        BattleData data = Battle.battleData;
        switch (Type)
        {
            case ButType.Auto:
                // Toggling also puts the common attacks into Battle.rsID and Battle.psID when they
                // are 0 or less. It sets Battle.pID from the pet site, or sets both pID and psID
                // to -1, and it sets autoTime to -1 so the auto branch in NewBattlePanel.Update
                // can run.
                Battle.Auto = !Battle.Auto;
                if (Battle.rsID <= 0)
                    Battle.rsID = XmlData.roleTemplate[NetData.player.oc].nCommonAttack;
                if (data.petSite > 0 && data.fighters.ContainsKey(data.petSite))
                {
                    Battle.pID = data.fighters[data.petSite].id;
                    if (Battle.psID <= 0)
                        Battle.psID = XmlData.monsterTemplate[data.fighters[data.petSite].rid].commonAttack;
                }
                else
                {
                    Battle.pID = -1;
                    Battle.psID = -1;
                }
                data.autoTime = -1;
                if (Battle.Auto)
                    AutoButSpr.spriteName = "TuiChuZiDong";
                else
                    AutoButSpr.spriteName = "ZiDongZhanDouZi";
                break;
            case ButType.Return:
                // The sub-state steps back first and then the panel returns to BackupState;
                // ChangeState then stores the current state as the new BackupState.
                Battle.battleData.SubStateBack();
                NewBattlePanel.Instance.ChangeState(NewBattlePanel.Instance.BackupState);
                break;
            case ButType.SummonPet:
                NewBattlePanel_PetListGroup.Instance.SummonPet(NewBattlePanel_PetListGroup.Instance.NowFocusID);
                break;
            case ButType.StopInfinity:
                NetWorkManager.Battle_InfinityExit();
                break;
            default:
                break;
        }
    }
}
