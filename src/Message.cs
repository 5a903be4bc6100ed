using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 由UI生产的消息对象
/// </summary>
public class Message
{
    /// <summary>
    /// 想要发送出去的 UI 消息类型
    /// </summary>
    public UIManager.UIEvent msgID;
    /// <summary>
    /// UI按钮消息，第一个参数
    /// </summary>
    public int arg1;
    /// <summary>
    /// UI按钮消息，第二个参数
    /// </summary>
    public int arg2;
    /// <summary>
    /// Gcontrol的第三个参数
    /// </summary>
    public float arg3;
    /// <summary>
    /// 摇杆或者Gcontrol控制的消息
    /// </summary>
    public GControl.GEvent ge;
    /// <summary>
    /// 消息携带的参数
    /// </summary>
    public object obj;

    /// <summary>
    /// UI-event constructor: ge and arg3 keep their field defaults, so a receiver must read msgID
    /// to know which kind this is. A call with no arguments matches both constructors and will not
    /// compile.
    /// </summary>
    public Message(UIManager.UIEvent msgID = default(UIManager.UIEvent), int arg1=0, int arg2=0, object obj=null)
    {
        this.msgID = msgID;
        this.arg1 = arg1;
        this.arg2 = arg2;
        this.obj = obj;
    }

    /// <summary>
    /// Joystick/GControl constructor: msgID keeps its default enum value and arg1, arg2 stay zero.
    /// </summary>
    public Message(GControl.GEvent ge = GControl.GEvent.None, float arg3=0, object obj=null)
    {
        this.ge = ge;
        this.arg3 = arg3;
        this.obj = obj;
    }
}
