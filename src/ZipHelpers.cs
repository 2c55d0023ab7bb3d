/*
 * Extracts an archive over files already there; any failure gives false.
 */
using System.IO.Compression;

public static class ZipHelpers
{
    public static bool unzip(string zip, string folder)
    {
        try
        {
            ZipFile.ExtractToDirectory(zip, folder, true);
            return true;
        }
        catch
        {
            return false;
        }
    }
}
