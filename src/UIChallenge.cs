using System;
using System.Security.Cryptography;
using System.Text;

public class UIChallenge
{
    public static string Md5Sum(string input)
    {
        byte[] hash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(input));
        StringBuilder hex = new StringBuilder();
        foreach (byte b in hash)
        {
            hex.Append(b.ToString("x2"));
        }
        return hex.ToString();
    }

    public static DateTime GetDate(long timestamp)
    {
        return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(timestamp);
    }
}
