/*
 * Handles one tab button of the pet panel. Clicking an unfocused tab checks that tab's feature
 * unlock, asks GameUIPetPanel to switch to it, and highlights itself; CloseChoose removes the
 * highlight.
 */
using UnityEngine;

public class PetChoose : MonoBehaviour {
    /// <summary>
    /// { 全部宠物，满级升品，宠物技能，宠物特训，宠物辅助，宠物图鉴 }
    /// </summary>
    public int index;

    public UISprite focus;
    public UILabel label;

    /// <summary>
    /// 按钮-点击切换标签
    /// </summary>
    public bool ButtonChoose() {
        // A tab that is already focused returns true and does nothing, so repeat clicks don't
        // reselect it.
        bool refrush = !focus.gameObject.activeSelf;
        if (refrush) {
            // Index 0 has no unlock check.
            if (index == 0) {

            } else if (index == 1) {
                // A locked tab returns false before any state changes, so the current tab stays
                // focused.
                if (!LBTool.checkFunctionOpenLevel((int)UIData.Level2Function.宠物升品)) {
                    return false;
                }
            } else if (index == 2) {
                if (!LBTool.checkFunctionOpenLevel((int)UIData.FunctionOpen.宠物技能)) {
                    return false;
                }
            } else if (index == 3) {
                if (!LBTool.checkFunctionOpenLevel((int)UIData.Level2Function.宠物特训)) {
                    return false;
                }
            } else if (index == 4) {
                // Index 4 passes the literal 6 rather than an enum member.
                if (!LBTool.checkFunctionOpenLevel(6)) {
                    return false;
                }
            } else if (index == 5) {
                if (!LBTool.checkFunctionOpenLevel((int)UIData.Level2Function.宠物图鉴)) {
                    return false;
                }
            }

            GameUIPetPanel.Instance.ButtonChoose(index);
            focus.gameObject.SetActive(true);
            // This is the selected label colour; CloseChoose restores white.
            label.color = new Color32(124, 255, 192, 255);
        }
        return true;
    }

    /// <summary>
    /// 主动关闭
    /// </summary>
    public void CloseChoose() {
        focus.gameObject.SetActive(false);
        label.color = Color.white;
    }
}
