/*
 * Starts processes and looks them up by id, turning failures into 0, null or IntPtr.Zero; the
 * command-line search reads Linux's /proc.
 */
using System;
using System.Diagnostics;
using System.IO;

public static class ProcessHelpers
{
    public static int StartProcess(string app, string arguments, ProcessWindowStyle style)
    {
        try
        {
            // Gives the new process id, or 0 when the process cannot be started.
            return Process.Start(new ProcessStartInfo(app, arguments) { UseShellExecute = false, WindowStyle = style }).Id;
        }
        catch
        {
            return 0;
        }
    }

    public static Process GetProcessById(int id)
    {
        try
        {
            return Process.GetProcessById(id);
        }
        catch
        {
            return null;
        }
    }

    public static IntPtr GetHwndProcessId(int id)
    {
        try
        {
            // Zero when the process is gone or has no main window.
            return GetProcessById(id)?.MainWindowHandle ?? IntPtr.Zero;
        }
        catch
        {
            return IntPtr.Zero;
        }
    }

    public static int checkExistsCommandLineOfProcess(string name, string text)
    {
        foreach (Process process in Process.GetProcesses())
        {
            try
            {
                // cmdline separates arguments with NUL bytes, and replacing them with spaces lets
                // text span several arguments; both checks are case-sensitive, and a process whose
                // file cannot be read is skipped.
                if (StringHelpers.contains(process.ProcessName, name) && StringHelpers.contains(File.ReadAllText("/proc/" + process.Id + "/cmdline").Replace('\0', ' '), text))
                {
                    return process.Id;
                }
            }
            catch
            {
            }
        }
        return 0;
    }
}
