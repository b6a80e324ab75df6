/*
 * Shows the constellation questions one at a time and collects one answer per question into a
 * single reused answer message. OnButtonClick stores 0, 1 or 2, chosen by the button's name, at
 * index mAnswerCount. After the third answer it sends the message, hides the panel and moves the
 * scene to the door of the matched constellation; before that it shows the next question from
 * ConstellationLobbyData.questionInfos.
 */
using UnityEngine;

public class QuestionController : MonoBehaviour
{
    [SerializeField]
    private UILabel question;
    [SerializeField]
    private UILabel answerA;
    [SerializeField]
    private UILabel answerB;
    [SerializeField]
    private UILabel answerC;

    int mAnswerCount;
    GameMsg_C2S_SendAnswer mSendAnswerMsg = new GameMsg_C2S_SendAnswer();

    /// <summary>
    /// Expects at least three answers in info.
    /// </summary>
    public void UpdatePanel(ConstellationQuestionInfo info)
    {
        question.text = info.question;
        answerA.text = info.answers[0];
        answerB.text = info.answers[1];
        answerC.text = info.answers[2];
    }

    void OnButtonClick(GameObject go)
    {
        // A button with a name other than A, B or C still advances the count and leaves that slot
        // as it was.
        if (go.name == "A")
        {
            mSendAnswerMsg.answers[mAnswerCount] = 0;
        }
        else if (go.name == "B")
        {
            mSendAnswerMsg.answers[mAnswerCount] = 1;
        }
        else if (go.name == "C")
        {
            mSendAnswerMsg.answers[mAnswerCount] = 2;
        }

        ++mAnswerCount;

        // For example, the first click stores at index 0 and shows question 1; the third click
        // brings the count to 3 and sends the message.
        if (mAnswerCount > 2)
        {
            MainLogic.SendMsg(mSendAnswerMsg);
            gameObject.SetActive(false);

            var scene=CSceneBehaviour.Current.GetComponent<ConstellationScene>();
            if(scene!=null)
            {
                scene.MoveToYourDoor(ConstellationLobbyData.CMatchSucInfo.m_nConstellation);
            }
               
        }
        else
        {
            UpdatePanel(ConstellationLobbyData.questionInfos[mAnswerCount]);
        }
    }
}
