/*
 * Calls the Windows user32 library to read a window's title or to move and resize it; a zero
 * handle skips the call.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

public static class user32
{
    [DllImport("user32.dll", CharSet = CharSet.Unicode)]
    private static extern int GetWindowText(IntPtr hwnd, StringBuilder text, int count);

    [DllImport("user32.dll")]
    private static extern bool MoveWindow(IntPtr hwnd, int x, int y, int width, int height, bool repaint);

    public static string get_title_hwnd(IntPtr hwnd)
    {
        if (hwnd == IntPtr.Zero)
        {
            return "";
        }
        var title = new StringBuilder(256);
        // The buffer holds 256 characters, so a longer title comes back cut short.
        GetWindowText(hwnd, title, title.Capacity);
        return title.ToString();
    }

    public static void setWindowSize(IntPtr hwnd, int x, int y, int width, int height)
    {
        if (hwnd != IntPtr.Zero)
        {
            MoveWindow(hwnd, x, y, width, height, true);
        }
    }
}
