/*
 * Routes a click on an NPC panel button, chosen by Type, to the matching action on the
 * NewNpcPanel, NewNpc_Dialog, NewNpc_TaskDetail or NewNpc_FunctionButtonControl singleton.
 */
using UnityEngine;
using StateData;

public class NewNpc_Control : MonoBehaviour
{
    public enum eType
    {
        Exit,
        ReciveAll,
        FinishAll,
        ContinueDialog,
        EndDialog,
        GetOrFinish,
        KillNpc,
    }
    public eType Type;

    void OnClick()
    {
        switch(Type)
        {
            case eType.Exit:
                {
                    NewNpcPanel.Instance.Close();
                }
                break;
            case eType.ContinueDialog:
                {
                    // The order of checks matters: an active task detail closes the whole panel
                    // even while State is Dialog, and only otherwise is the dialog advanced or
                    // closed.
                    if (NewNpc_TaskDetail.Instance.gameObject.activeSelf == true)
                    {
                        NewNpcPanel.Instance.Close();
                    }
                    else if (NewNpcPanel.Instance.State == NewNpcPanel.eState.Dialog)
                    {
                        // SetNextDialog shows one line and returns false. Once the lines are used
                        // up it returns true, so the click after the last line ends the dialog.
                        if (NewNpc_Dialog.Instance.SetNextDialog() == true)
                        {
                            NewNpc_Dialog.Instance.SetDialogEnd();
                        }
                    }
                    else if (NewNpcPanel.Instance.State == NewNpcPanel.eState.OpenDialog)
                    {
                        NewNpcPanel.Instance.Close();
                    }
                }
                break;
            case eType.EndDialog:
                {
                    NewNpc_Dialog.Instance.SetDialogEnd();
                }
                break;
            case eType.GetOrFinish:
                {
                    NewNpc_TaskDetail.Instance.AcceptOrFinish();
                }
                break;
            case eType.ReciveAll:
                {
                    NewNpcPanel.Instance.ReciveAllCapableTask();
                }
                break;
            case eType.FinishAll:
                {
                    NewNpcPanel.Instance.FinishAllCompletedTask();
                }
                break;
            case eType.KillNpc:
                {
                    NewNpc_FunctionButtonControl.Instance.KillNpc();
                }
                break;
            default:
                break;
        }
    }
}
