using System;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// The updater: progress bar, texts, message box, OK and re-download buttons run by
/// CasinoVersionCheck. CASINO_UPDATE_URL, when set, points the download at another address;
/// CASINO_KEYSTORE_PASSWORD, when set, is the keystore password in place of the scene's.
/// </summary>
public static class InstallScene
{
    public static void Build()
    {
        var screen = new GameObject("Installer", typeof(Image));
        var updater = screen.AddComponent<CasinoVersionCheck>();
        updater.m_downloadUrl = Environment.GetEnvironmentVariable("CASINO_UPDATE_URL") ?? updater.m_downloadUrl;
        updater.m_keystorePassword = Environment.GetEnvironmentVariable("CASINO_KEYSTORE_PASSWORD") ?? "KEYSTORE_PASSWORD";
        var box = Obj("MsgBox", screen.transform, typeof(Image));
        updater.m_msgBox = box;
        updater.m_progressBar = Obj("ProgressBar", box.transform, typeof(Slider)).GetComponent<Slider>();
        updater.m_progressBar.maxValue = 100;
        updater.m_fillImage = Obj("Fill", updater.m_progressBar.transform, typeof(Image)).GetComponent<Image>();
        updater.m_progressText = Label(box.transform, "ProgressText", "");
        updater.m_downloadMsgText = Label(box.transform, "DownloadMsg", "");
        updater.m_okBUtton = Btn(box.transform, "OK", updater.OkToQuit);
        updater.m_redownload = Btn(box.transform, "ReDownload", updater.ReDownload);
        updater.m_redownload.interactable = false;
        Btn(box.transform, "Cancel", updater.CancelDownload);
    }
}
