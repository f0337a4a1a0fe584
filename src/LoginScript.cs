using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// The login screen: connects to the server picked by Globals.m_gameIndex, asks for a new password
/// while the server still wants one changed, then opens the lobby.
/// </summary>
public class LoginScript : MonoBehaviour
{
    public InputField m_userId;
    public InputField m_password;
    public InputField m_newPassword;
    public GameObject m_changePasswordPanel;
    public string m_welcomeString = "";

    void Update()
    {
        // The reply to Resetpassword reaches ResetpasswordHandler, which raises ispasssetReq.
        if (Globals.ispasssetReq)
        {
            Globals.ispasssetReq = false;
            OpenLobby();
        }
    }

    public void LoginClicked()
    {
        Globals.socketdetl server = Globals.socketList[Globals.m_gameIndex];
        Globals.IP = server.ip;
        Globals.ServerPort = server.server_port;
        Globals.KRDBPort = server.krdb_port;
        Globals.ReportLink = server.reportLink;
        Globals.Welcome_String_Local = m_welcomeString;
        Globals.UserName = m_userId.text;
        Globals.UserPassword = m_password.text;
        Globals.changePasswd = true;
        if (!Client.clientObj.ConnectToServer())
        {
            return;
        }
        Globals.isLoggedIn = true;
        if (Globals.changePasswd)
        {
            m_changePasswordPanel.SetActive(true);
            return;
        }
        OpenLobby();
    }

    public void ChangePasswordClicked()
    {
        Client.clientObj.Resetpassword(Globals.UserPassword, m_newPassword.text);
    }

    void OpenLobby()
    {
        KRDB.objKrdb.Get_Menu();
        KRDB.objKrdb.Get_Sale();
        MenuScript.boolSetupLeftPanel = true;
        SceneManager.LoadScene(Globals.m_gameName[Globals.m_gameIndex]);
    }
}
