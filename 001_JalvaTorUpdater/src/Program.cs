using System;
using System.IO;
using System.Diagnostics;

namespace JalvaTor.Updater
{
    class Program
    {
        /// <returns>State of execution. 
        /// 205: Invalid arguments. 
        /// 210: "JalvaTor.Launcher.exe" not found. 
        /// -1: Failed to start "JalvaTor.Launcher.exe".</returns>
        static int Main(string[] args)
        {
            // args[0] is the launcher path and args[1] is the main application's process name.
            if (args.Length != 2)
                return 205;

            FileInfo launcher = new FileInfo(args[0]);
            if (!launcher.Exists)
                return 210;

            //Stop TPPC and FirebirdServer.
            StopProcess(args[1]);
            // The main application is stopped first, then the database server.
            StopProcess("fbserver");

            ProcessStartInfo psi = new ProcessStartInfo(launcher.FullName);
            try
            {
                Process.Start(psi);
            }
            catch (Exception)
            {
                // Any exception from starting the launcher gives -1.
                return -1;
            }
            return 0;
        }
        static void StopProcess(string processName)
        {
            Process[] processList = Process.GetProcesses();
            string comparableName;

            foreach (var process in processList)
            {
                // A process that exits while the list is walked has no name any more; it is skipped.
                try { comparableName = process.ProcessName; } catch (InvalidOperationException) { continue; }
                comparableName = comparableName.ToLower();
                // Matching ignores case. ProcessName has no ".exe" extension, so the name passed
                // in must not have one either.
                if (comparableName.CompareTo(processName.ToLower()) == 0)
                {
                    // Waits for the killed process to exit, so it is gone before the next process
                    // is stopped or the launcher starts. A process that has exited meanwhile, or that
                    // this account may not stop, is left, and the launcher still starts.
                    try
                    {
                        process.Kill();
                        process.WaitForExit();
                    }
                    catch (InvalidOperationException) { }
                    catch (System.ComponentModel.Win32Exception) { }
                    break; //Only one instance can exist anyway.
                }
            }
        }
    }
}
