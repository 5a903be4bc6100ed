#region 命名空间

using UnityEngine;

#endregion 命名空间

/// <summary> 右键直接寻路有问题，所以扩展checkbox完成点击功能 </summary>
public class MyCheckBoxEx : MonoBehaviour
{
    /// <summary> UICheckBox组件 </summary>
    public UICheckbox mUICheckBox;

    /// <summary> 点击标记 </summary>
    private bool m_bOnClick;   

    /// <summary> 构造函数 </summary>
    public MyCheckBoxEx()
    {
    }

    /// <summary> 点击标记 </summary>
    public bool mbOnClick
    {
        get
        {
            return m_bOnClick;
        }
    }

    /// <summary> OnClick </summary>
    private void OnClick()
    {
        // Records whether the box was checked when clicked. AreaMap's click handler reads this to
        // tell a second click from a first.
        if (mUICheckBox.isChecked)
        {
            m_bOnClick = true;
        }
        else
        {
            m_bOnClick = false;
        }
    }
}
