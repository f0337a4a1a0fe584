using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// The start: "Connectivity" (Client, KRDB) and the MessageBox holder with its MsgBox prefab, both
/// kept across scenes, and the login screen run by LoginScript.
/// </summary>
public static class LoginScene
{
    public static void Build()
    {
        var connectivity = new GameObject("Connectivity", typeof(Client), typeof(KRDB));
        Object.DontDestroyOnLoad(connectivity);

        // MsgBox/Panel/Transaction is the first grandchild that ShowTransactionMsg shows.
        var msgBox = new GameObject("MsgBox", typeof(Image));
        var box = msgBox.AddComponent<MsgBoxScript>();
        var panel = Obj("Panel", msgBox.transform, typeof(Image));
        Label(panel.transform, "Transaction", "Please wait...").gameObject.SetActive(false);
        box.messageText = Label(panel.transform, "Message", "");
        // Wired to the script itself, so each copy closes its own box.
        Btn(panel.transform, "OK", null).onClick.AddListener(box.Close);
        msgBox.SetActive(false);
        Object.DontDestroyOnLoad(msgBox);
        var holder = new GameObject("MessageBox").AddComponent<MessageBox>();
        holder.messageBox = msgBox;
        Object.DontDestroyOnLoad(holder.gameObject);

        var screen = new GameObject("LoginScreen", typeof(Image));
        var login = screen.AddComponent<LoginScript>();
        login.m_welcomeString = "Welcome to Casino Server";
        login.m_userId = Input(screen.transform, "UserId");
        login.m_password = Input(screen.transform, "Password");
        login.m_password.contentType = InputField.ContentType.Password;
        Btn(screen.transform, "Login", login.LoginClicked);
        var change = Obj("ChangePasswordPanel", screen.transform, typeof(Image));
        Label(change.transform, "Title", "Please change your password");
        login.m_newPassword = Input(change.transform, "NewPassword");
        login.m_newPassword.contentType = InputField.ContentType.Password;
        Btn(change.transform, "ChangePassword", login.ChangePasswordClicked);
        change.SetActive(false);
        login.m_changePasswordPanel = change;
    }

    static InputField Input(Transform parent, string name)
    {
        var field = Obj(name, parent, typeof(Image), typeof(InputField)).GetComponent<InputField>();
        field.textComponent = Label(field.transform, "Text", "");
        return field;
    }
}
