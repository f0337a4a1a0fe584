using UnityEngine;

/// <summary>Registers one builder per scene (each scene's builder lives in its own file).</summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("Login", LoginScene.Build);
        Engine.RegisterScene("CasinoMain", CasinoMainScene.Build);
        Engine.RegisterScene("8Rollete", RolletScene.Build);
        Engine.RegisterScene("3Rollete", RolletScene.Build);
        Engine.RegisterScene("FunAB", FunABScene.Build);
        Engine.RegisterScene("Keno", KenoScene.Build);
        Engine.RegisterScene("KhiladiER", KhiladiERScene.Build);
        Engine.RegisterScene("Install", InstallScene.Build);
    }
}
