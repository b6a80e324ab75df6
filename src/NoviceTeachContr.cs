/*
 * Drives the style choice in the novice tutorial. At Start it sets itself as the target of the
 * scene's NoviceTeachSceneBehaviour and listens for the face-selection reply, and it clears that
 * target on destroy. OnSelectStyle sends the chosen style and waits for the reply. A result of 1
 * sends the reward item ids to the scene object as MainPlayerTryOnCloth. Any other result is
 * logged and goes straight to SwitchToGuide, which reports the opening dance complete and starts
 * the traditional guide.
 */
using UnityEngine;
using System.Collections.Generic;

public class NoviceTeachContr : UIWnd
{
    NoviceTeachSceneBehaviour m_behaviour;

    private byte m_CurrentIndex = 0; //当前进度
	// Use this for initialization
	void Start ()
	{
        m_behaviour = CSceneBehaviour.Current.GetComponent<NoviceTeachSceneBehaviour>();
		if(m_behaviour != null)
		    m_behaviour.Target 					=	gameObject;
        NetObserver.AddNetMsgProcessor(GameMsgType.MsG_S2C_SelectFaceRes, OnSelcetFaceResult);
	}

	void OnDestroy(){
		if( m_behaviour != null )
			m_behaviour.Target			=	null;
	}

    private void OnWelcomEndEvent()
    {
        // 切换动画
        SwitchToGuide();
    }

    private void OnSelectStyle(int styleIndex)
    {  
        //发送选择风格信息
        GameMsg_C2S_SelectFace msg = new GameMsg_C2S_SelectFace();
        // The style index is narrowed to a byte for the message.
        msg.m_style = (byte)styleIndex;
        MainLogic.SendMsg(msg);
        // 等待返回
        MsgWaitControl.StartWaiting(GameMsgType.MsG_S2C_SelectFaceRes);
    }

    private void SwitchToGuide()  //选择风格之后切换
    {
        // 完成开场动画
        GameMsg_C2S_CompleteDanceAni msg = new GameMsg_C2S_CompleteDanceAni();
        MainLogic.SendMsg(msg);

        MainGame.maingame.StartCoroutine( MainLogic.SwitchToTraditionGuide( true));
    }

    void OnSelcetFaceResult( GameMsgBase msg )
    {
        GameMsg_S2C_SelectFaceRes Smsg = (GameMsg_S2C_SelectFaceRes)msg;
        if (Smsg.m_result == 1)
        {
            List<RewardItemElem> ListReward = Smsg.allRewarldItems;
            List<ushort> ListClothID = new List<ushort>();

            foreach (RewardItemElem item in ListReward)
            {
                ListClothID.Add(item.m_nItemID);
            }

            GameObject maingame = CSceneBehaviour.Current.gameObject;
            if (maingame != null)
            {
                // DontRequireReceiver avoids an error if no component on the scene object handles
                // the message; NoviceTeachScene.MainPlayerTryOnCloth is the handler that applies
                // the clothes.
                maingame.SendMessage("MainPlayerTryOnCloth", ListClothID, SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            Debug.Log("error result =" + Smsg.m_result);
            // On failure the clothes are not tried on, and the tutorial moves to the guide.
            SwitchToGuide();
        }
    }
}
