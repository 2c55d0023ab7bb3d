using System;
using System.IO;

public static class PathHeplers
{
    public static string FolderExe()
    {
        return AppContext.BaseDirectory;
    }

    // Browser data (Data/, Centbrowser/, NST_Custom/, virtual/) lies beside the program.
    public static string getNightOwl()
    {
        return FolderExe();
    }

    public static string getUserProfilePath()
    {
        return Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + Path.DirectorySeparatorChar;
    }
}
