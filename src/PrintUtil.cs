using System;
using System.Diagnostics;

namespace Kimaya.Utils
{
    public static class PrintUtil
    {
        // Runs the command through the Windows shell and waits for it to finish.
        public static void ExecuteCommandSync(string command)
        {
            try
            {
                ProcessStartInfo info = new ProcessStartInfo("cmd", "/c " + command);
                info.UseShellExecute = false;
                info.CreateNoWindow = true;
                Process.Start(info).WaitForExit();
            }
            catch (Exception e)
            {
                UnityEngine.Debug.Log("Print failed: " + e.Message);
            }
        }
    }
}
