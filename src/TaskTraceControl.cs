/*
 * Handles clicks on one task-trace entry whose GameObject name is the quest id. For a quest in
 * XmlData.questTemplate it auto-walks only when the player holds the quest in state ACCEPT, and
 * opens the mercenary quest panel for other states. For an id not in questTemplate it always
 * auto-walks. Update counts down the mercenary auto-finish time on the label given to
 * SetMercenartQuest and notifies the server once that time has passed.
 */
using UnityEngine;

public class TaskTraceControl : MonoBehaviour
{
    public UICheckbox cb;

    private int id;
    private UILabel TargetLB;

    void Start()
    {

    }

    void OnRelease()
    {
    }

    void OnClick()
    {
        // The object name must parse as an int, or int.Parse throws FormatException.
        id = int.Parse( gameObject.name );

        if ( XmlData.questTemplate.ContainsKey( id ) )
        {
            if ( NetData.player.quest.ContainsKey( id ) )
            {
                StateData.questState state = NetData.player.quest[ id ];
                if ( state == StateData.questState.ACCEPT )
                {
                    // name is this GameObject's name, so this equals id.
                    int temp = int.Parse( name );

                    int x = -1;
                    int y = -1;
                    StateData.gameType gameType = StateData.gameType.NONE;

                    int questID = temp;
                    // GetAutoWalkInfo fills x, y and gameType through ref; StartAutoWalk receives
                    // y first and x second, and that order must be kept when editing.
                    UIDataShare.GetAutoWalkInfo( questID, ref x, ref y, ref gameType, -1 );

                    UIDataShare.StartAutoWalk( y, x, gameType, questID );
                }
                else
                {
                    MercenaryQuestPanel.Instance.Open();
                }
            }
        }
        else
        {
            int temp = int.Parse( name );

            int x = -1;
            int y = -1;
            StateData.gameType gameType = StateData.gameType.NONE;

            int questID = temp;
            UIDataShare.GetAutoWalkInfo( questID, ref x, ref y, ref gameType, -1 );

            UIDataShare.StartAutoWalk( y, x, gameType, questID );
        }

        // Every click ends with the checkbox checked and the trace panel restored, whichever
        // branch ran.
        if ( !cb.isChecked )
        {
            cb.isChecked = true;
        }

        TaskTracePanel.Instance.RestoreTaskTracePanel();
    }

    void OnActivate( bool b )
    {
    }

    public void SetMercenartQuest( UILabel lb )
    {
        id = int.Parse( gameObject.name );
        TargetLB = lb;
    }

    void Update()
    {
        // Only the entry whose id matches the auto-finish quest, and which has a label, shows the
        // countdown.
        if ( id == MercenaryQuestPanel.MercenaryQuestAutoFinishID && TargetLB != null && MercenaryQuestPanel.MercenaryQuestAutoFinishID > 0 )
        {
            long milliseconds = MercenaryQuestPanel.MercenaryQuestAutoFinishTime - LBTool.GetMilliseconds( System.DateTime.Now );
            if ( milliseconds > 0 )
            {
                // Example: 3,725,000 ms is 3725 s, which shows as "01:02:05".
                TargetLB.text = ( milliseconds / 1000 / 60 / 60 ).ToString().PadLeft( 2, '0' ) + ":" + ( milliseconds / 1000 / 60 % 60 ).ToString().PadLeft( 2, '0' ) + ":" + ( milliseconds / 1000 % 60 ).ToString().PadLeft( 2, '0' );
            }
            else
            {
                TargetLB.text = "00:00:00";
                // Once the remaining time is below -1 ms, the timeup notice is sent again on every
                // frame for as long as the auto-finish id still matches.
                if ( milliseconds < -1 )
                {
                    NetWorkManager.MercenaryQuest_AutoFinishTimeup( id );
                }
            }
        }
    }
}
