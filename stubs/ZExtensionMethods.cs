// Stand-in for the Z.ExtensionMethods members that the code calls (NuGet does not serve that package here).
using System;
using System.Security.Cryptography;
using System.Text;

namespace Z.ExtensionMethods { }

public static partial class Extensions
{
    public static string[] Split(this string text, string separator, StringSplitOptions options)
    {
        return text.Split(new[] { separator }, options);
    }

    // The key names the RSA key container; the text is base64 of the encrypted UTF-8 bytes.
    public static string EncryptRSA(this string text, string key)
    {
        using (var rsa = Rsa(key)) return Convert.ToBase64String(rsa.Encrypt(Encoding.UTF8.GetBytes(text), true));
    }

    public static string DecryptRSA(this string text, string key)
    {
        using (var rsa = Rsa(key)) return Encoding.UTF8.GetString(rsa.Decrypt(Convert.FromBase64String(text), true));
    }

    private static RSACryptoServiceProvider Rsa(string key)
    {
        return new RSACryptoServiceProvider(new CspParameters { KeyContainerName = key });
    }
}
