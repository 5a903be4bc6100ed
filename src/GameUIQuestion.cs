using UnityEngine;

/// <summary>
/// The quiz (QuestionPanel). Opening asks the server for the current question (10301); each 10401
/// shows it from questionsTemplate, and an answer (10302) comes back as right or wrong (10402), after
/// which the next question is asked for. Each answer's label sits on its button, named 1 to 4 (a to
/// d); the buttons reach ButtonAnswer, ButtonHelp and ButtonClose by UIButtonMessage.
/// </summary>
public class GameUIQuestion : MonoBehaviour
{
	public static GameUIQuestion Instance;
	public UILabel Title;           // question n / max
	public UILabel Content;
	public UILabel[] Answers;       // a, b, c, d
	public UILabel Info;            // right answers, exp and gold won so far, helps left
	public UILabel Result;

	void Awake()
	{
		Instance = this;
		UIManager.AddEvent(UIManager.UIEvent.QuestionRefresh, Refresh);
		UIManager.AddEvent(UIManager.UIEvent.QuestionAnswerRefresh, AnswerRefresh);
	}

	void Start()
	{
		SetShow(false);
	}

	public void SetShow(bool bValue)
	{
		gameObject.SetActive(bValue);
		if (bValue)
		{
			Result.text = string.Empty;
			NetWorkManager.Send_Question_Info();
		}
	}

	void Refresh(Message m)
	{
		PlayerData p = NetData.player;
		Info.text = "答对 " + p.questionRightNum + "   经验 " + p.questionAllExp + "   金币 " + p.questionAllGold + "   求助 " + p.questionHelpNum;
		// Past the last question the quiz is over and no question is shown.
		bool over = p.questionIndex > p.questionMaxNum;
		Title.text = over ? "答题结束" : p.questionIndex + "/" + p.questionMaxNum;
		XmlData.s_questionsTemplate q;
		XmlData.questionsTemplate.TryGetValue(p.questionID, out q);
		Content.text = over ? string.Empty : LBTool.GetLanguage(q.content);
		int[] texts = { q.a, q.b, q.c, q.d };
		for (int i = 0; i < Answers.Length; i++)
		{
			Answers[i].text = LBTool.GetLanguage(texts[i]);
			Answers[i].gameObject.SetActive(!over);
		}
	}

	void AnswerRefresh(Message m)
	{
		Result.text = NetData.player.questionAnswerResult == 1 ? "[00FF00]回答正确[-]" : "[FF0000]回答错误[-]";
		NetWorkManager.Send_Question_Info();
	}

	void ButtonAnswer(GameObject button)
	{
		NetWorkManager.Send_Question_Answer(false, byte.Parse(button.name));
	}

	// A help item answers the question.
	void ButtonHelp()
	{
		NetWorkManager.Send_Question_Answer(true);
	}

	void ButtonClose()
	{
		SetShow(false);
	}
}
