/*
 * Runs an account registration form. PrepareReg shows the panel with all three inputs cleared, and
 * the back button hides it again. The next button checks the inputs in a fixed order and stops at
 * the first failure, whose tips key is shown in an OK box. When every check passes, the account is
 * remembered on m_MainControl, a create-account message is sent, and a wait starts for the
 * server's reply.
 */
using UnityEngine;

public class OwnLogin_Reg : MonoBehaviour
{
    [SerializeField] private OwnLoginControl m_MainControl;

    //account
    [SerializeField] private UIInput m_InputAccount;
    [SerializeField] private UIInput m_InputPwd;
    [SerializeField] private UIInput m_InputConfirm;

    //-------------------------------------------------
    //接口
    //-------------------------------------------------
    public void PrepareReg()
    {
        this.gameObject.SetActive(true);

        m_InputAccount.text = string.Empty;
        m_InputPwd.text = string.Empty;
        m_InputConfirm.text = string.Empty;
    }

    //-------------------------------------------------
    //内部逻辑
    //-------------------------------------------------
    private void OnBackBtnClick()
    {
		this.gameObject.SetActive(false); 
    }

    private void OnNextBtnClick()
    {
        // Every failing branch below overwrites this key, so the initial value never reaches the
        // tips box.
        string strTipsName = "Login_Begin";
        // Only the first failing check is reported. For example, account "abc", password "ab12"
        // and confirm "ab13" give Login_RegDiffPwd, even though the password is also too short.
        if (m_InputAccount.text.Length > 0)
        {
            if(m_InputPwd.text.Length > 0)
            {
                if(m_InputConfirm.text.Length > 0)
                {
                    if(m_InputPwd.text == m_InputConfirm.text)
                    {
                        // The account must not be flagged by GlobalFunc.HasChinese. The password
                        // must pass IsAlphabetOrNumStr and have at least 6 characters, so "abc12"
                        // gives Login_RegLessPwd while "abc123" passes.
                        if(GlobalFunc.HasChinese(m_InputAccount.text) == false)
                        {
                            if (GlobalFunc.IsAlphabetOrNumStr(m_InputPwd.text))
                            {
                                if(m_InputPwd.text.Length >= 6)
                                {
                                    //更新账户数据
                                    m_MainControl.RemeberTempAcc(m_InputAccount.text, m_InputPwd.text);

                                    //发送帐号登陆消息
                                    GameMsg_C2S_CreateAccount AccountMsg = new GameMsg_C2S_CreateAccount();
                                    AccountMsg.m_strAccount = m_InputAccount.text;
                                    // The account is sent as typed, but the password is sent only
                                    // as the XQMD5.getMd5Hash result; the plain text went to
                                    // RemeberTempAcc above.
                                    AccountMsg.m_arPwd = XQMD5.getMd5Hash(m_InputPwd.text);

                                    MainLogic.SendMsg(AccountMsg);
                                    MsgWaitControl.StartWaiting(GameMsgType.MSG_ACCOUNT_CreateAccountResult,
                                                                    GameMsgType.MSG_S2C_RequireCreateRole);
                                    // Returning here skips the tips box, which is reached only
                                    // when a check fails.
                                    return;
                                }
                                else
                                {
                                    strTipsName = "Login_RegLessPwd";
                                }
                            }
                            else
                            {
                                strTipsName = "Login_RegChinesePwd";
                            }
                        }
                        else
                        {
                            strTipsName = "Login_RegChineseAcc";
                        }
                    }
                    else
                    {
                        strTipsName = "Login_RegDiffPwd";
                    }
                }
                else
                {
                    strTipsName = "Login_RegEmptyConfirm";
                }
            }
            else
            {
                strTipsName = "Login_RegEmptyPwd";
            }
        }
        else
        {
            strTipsName = "Login_RegEmptyAcc";
        }

        // SystemTips turns the key into display text. The form is left open, so the user can
        // correct the inputs and press next again.
        string msgLogTips = SystemTips.GetTipsContent(strTipsName);
        TipsBoxControl.ShowOKTipsBox(msgLogTips, null);
    }
}
