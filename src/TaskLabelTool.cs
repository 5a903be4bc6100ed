using UnityEngine;

public static class TaskLabelTool
{
	/// <summary>
	/// The quest label's text (language key -91100 minus the label, so main reads -91101) and its
	/// colour: main gold, activity pink, branch light orange, every other label white.
	/// </summary>
	public static void GetTaskLable(StateData.questLabel label, ref string text, ref Color color)
	{
		text = LBTool.GetLanguage(-91100 - (byte)label);
		switch (label)
		{
			case StateData.questLabel.main:
				color = new Color32(255, 207, 0, 255);
				break;
			case StateData.questLabel.activity:
				color = new Color32(255, 184, 184, 255);
				break;
			case StateData.questLabel.branch:
				color = new Color32(255, 210, 145, 255);
				break;
			default:
				color = Color.white;
				break;
		}
	}
}
