/*
 * Draws each character uniformly from the chosen sets with a cryptographic generator; choosing no
 * set gives an empty string.
 */
using System.Security.Cryptography;

public static class RandHelpers
{
    public static string RandomString(int length, bool lower, bool upper, bool digits)
    {
        string chars = (lower ? "abcdefghijklmnopqrstuvwxyz" : "") + (upper ? "ABCDEFGHIJKLMNOPQRSTUVWXYZ" : "") + (digits ? "0123456789" : "");
        return chars == "" ? "" : RandomNumberGenerator.GetString(chars, length);
    }
}
