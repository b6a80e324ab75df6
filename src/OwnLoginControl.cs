/*
 * Runs the account login window. Start registers handlers for the connect, account-creation,
 * login-result and create-role messages. OnAwake loads any remembered account and password from an
 * encrypted two-line file, and OnShowWnd copies them into the inputs. Logging in stores the typed
 * values as pending; only a successful login or account creation then calls _RemeberRealAcc, which
 * writes them to the file or deletes it according to the remember toggle. A server role request
 * drives the switch to the role-creation scene.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Text;

public class OwnLoginControl : UIWnd 
{
    #region EDITOR
    [SerializeField]
    OwnLogin_Reg m_RegisterUI;
    [SerializeField]
    UIInput m_InputAccount;
    [SerializeField]
    UIInput m_InputPwd;
    [SerializeField]
    UICheckboxExtern m_RadioRemember;
    #endregion

    bool m_bRememberPwd = false;             //是否记住密码
    string m_strAccount = string.Empty;      //账户
    string m_strPwd = string.Empty;          //密码
    /// <summary>
    /// The file holds two lines: the encrypted account first, the encrypted password second.
    /// </summary>
    string m_strAccFilePath = GlobalValue.s_ConfDir + "AccountSetting";

    void Start()
    {
        //连接服务器响应
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_SYSTEM_CONNECT, OnConnectRes);
        //注册账户响应
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_ACCOUNT_CreateAccountRes, OnCreateAccountRes);
        //角色登录响应（基本的账户名，密码等认证结果）
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_RoleLoginResult, OnRoleLoginRes);
        //请求创建角色响应
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_REQUIRE_ROLE, OnRequireRole);
    }

    public override void OnAwake()
    {
        _InitAcc();
    }
    public override void OnShowWnd(WndData wndData)
    {
        m_RegisterUI.gameObject.SetActive(false);
        m_InputAccount.text = m_strAccount;
        m_InputPwd.text = m_strPwd;
        m_RadioRemember.CheckedInstantly = m_bRememberPwd;

        MainLogic.FirstEnterWorld = true;
        MainLogic.FirstEnterMall = true;
        MainLogic.FirstOpenPersonalBoard = true;
        base.OnShowWnd(wndData);
    }

    // Public Method
    public void RemeberTempAcc(string strAccount, string strPwd)
    {
        m_strAccount = strAccount;
        m_strPwd = strPwd;
    }

    //注册按钮回调
    void OnRegBtnClick()
    {
        m_RegisterUI.PrepareReg();
    }
    //登录按钮回调
    void OnLoginBtnClick()
    {
        // The account is checked before the password, so with both fields empty only the
        // empty-account tip appears.
        if (m_InputAccount.text.Length > 0)
        {
            if (m_InputPwd.text.Length > 0)
            {
                //Remember Account
                RemeberTempAcc(m_InputAccount.text, m_InputPwd.text);

                // The password goes out as the value of XQMD5.getMd5Hash rather than as typed,
                // while the remembered copy keeps the typed text.
                MainLogic.SendMsg(new GameMsg_C2S_Login
                {
                    m_strAccountName = m_InputAccount.text,
                    m_nPID = (uint)LoginPlatform.NORMAL_LOGIN,
                    m_nPUID = string.Empty,
                    m_strToken = string.Empty,
                    m_arPwd = XQMD5.getMd5Hash(m_InputPwd.text)
                });

                MsgWaitControl.StartWaiting(GameMsgType.MSG_ACCOUNT_LoginResult);
            }
            else
            {
                TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Login_MainEmptyPwd"), null);
            }
        }
        else
        {
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Login_MainEmptyAcc"), null);
        }
    }
    //记住密码回调
    void OnRemeberClick()
    {
        // Only flips the flag; nothing is written until the next successful login or account
        // creation.
        m_bRememberPwd = !m_bRememberPwd;
    }

    //连接服务器响应
    void OnConnectRes(GameMsgBase msg)
    {
        GAMEMSG_SYSTEM_connect smsg = (GAMEMSG_SYSTEM_connect)msg;
        //关掉等待界面
        if (!smsg.m_bSucceed)
        {
            MsgWaitControl.StopWaiting();
        }
    }

    //注册产生账户响应
    void OnCreateAccountRes(GameMsgBase msg)
    {
        GameMsg_S2C_CreateAccountRes smsg = (GameMsg_S2C_CreateAccountRes)msg;
        // Account creation signals success with 1, whereas the role-login handler treats 0 as
        // success.
        if (smsg.m_nRes != 1)
        {
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(smsg.m_strError), null);
        }
        else
        {
            _RemeberRealAcc();
        }
    }

    //角色登录响应（基本的账户名，密码等认证结果）
    void OnRoleLoginRes(GameMsgBase msg)
    {
        GameMsg_LoginResult smsg = (GameMsg_LoginResult)msg;
        if (smsg.nResult != 0) //未成功
        {
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(smsg.m_strError), null);
        }
        else
        {
            _RemeberRealAcc();
        }
    }

    //服务器请求创建角色响应
    void OnRequireRole(GameMsgBase msg)
    {
        //请求通过，转到创建角色界面 (由服务器推送)
        MainGame.maingame.StartCoroutine(OnShowCreateRoleUI());
    }
    /// <summary>
    /// Each step is pumped to completion before the next: switching screen shown, client resources
    /// loaded, all UI destroyed, stage scene loaded, create-role window shown, then switching
    /// screen hidden.
    /// </summary>
    IEnumerator OnShowCreateRoleUI()
    {
        var itor = SwitchingControl.ShowSwitching();
        while (itor.MoveNext())
            yield return null;

        itor = MainGame.LoadClientResource();
        while (itor.MoveNext())
            yield return null;

        UIMgr.DestoryAllUI();

        itor = SceneLoader.LoadStageScene("world_2015");
        while (itor.MoveNext())
            yield return null;

        itor = UIMgr.ShowUIAsync(UIFlag.UI_CreateRole, null, UIID);
        while (itor.MoveNext())
            yield return null;

        SwitchingControl.HideSwitching();
    }

    //初始化账户名和密码
    void _InitAcc()
    {
        if (PlayerSetting.RemeberPwd)         //记住密码
        {
            m_bRememberPwd = true;
            // With remembering on but no file, or a file with fewer than two lines, the account
            // and password keep their initial empty values.
            if (File.Exists(m_strAccFilePath))
            {
                using (StreamReader reader = new StreamReader(m_strAccFilePath, System.Text.Encoding.GetEncoding(GlobalFunc.GetCharsetType())))
                {
                    string sr1 = reader.ReadLine();
                    string sr2 = reader.ReadLine();

                    if ((sr1 != null) &&
                        (sr2 != null))
                    {
                        m_strAccount = XQConvert.Decrypt(sr1);
                        m_strPwd = XQConvert.Decrypt(sr2);
                    }
                    reader.Close();
                }
            }
        }
        else
        {
            m_bRememberPwd = false;
            m_strAccount = string.Empty;
            m_strPwd = string.Empty;
        }
    }
    //记住账户名和密码
    void _RemeberRealAcc()
    {
        PlayerSetting.RemeberPwd = m_bRememberPwd;
        if (PlayerSetting.RemeberPwd)
        {
            // Writing needs both values non-empty; otherwise any existing file is left as it is.
            // The false argument overwrites rather than appends, so the file only ever holds the
            // latest pair.
            if (m_strAccount.Length > 0 && m_strPwd.Length > 0)
            {
                string sw1 = XQConvert.Encrypt(m_strAccount);
                string sw2 = XQConvert.Encrypt(m_strPwd);
                using (StreamWriter writer = new StreamWriter(m_strAccFilePath, false, Encoding.GetEncoding(GlobalFunc.GetCharsetType())))
                {
                    writer.WriteLine(sw1);
                    writer.WriteLine(sw2);
                    writer.Close();
                }
            }
        }
        else
        {
            // Turning remembering off clears the pending values and deletes the file; File.Delete
            // does not throw when the file is absent.
            m_strAccount = string.Empty;
            m_strPwd = string.Empty;
            File.Delete(m_strAccFilePath);
        }
    }

    void OnSinaBtnClick()
    {
    }
}
