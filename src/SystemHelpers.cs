/*
 * Gives the runtime's description of the operating system, whatever that system is.
 */
using System.Runtime.InteropServices;

public static class SystemHelpers
{
    public static string getWindowVersion()
    {
        return RuntimeInformation.OSDescription;
    }
}
