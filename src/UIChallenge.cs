/*
 * Md5Sum gives the lowercase hex MD5 of a string's UTF-8 bytes; GetDate turns Unix seconds into a
 * UTC DateTime.
 */
using System;
using System.Security.Cryptography;
using System.Text;

public class UIChallenge
{
    public static string Md5Sum(string input)
    {
        return Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(input)));
    }

    public static DateTime GetDate(long timestamp)
    {
        return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(timestamp);
    }
}
