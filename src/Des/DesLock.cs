using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
namespace Des
{
    /// <summary>
    /// DES (CBC) over text with an 8-character key and IV. EncryptDES gives Base64 text; DecryptDES
    /// takes it back and answers "" when the text does not decrypt. A key or IV shorter than 8
    /// characters is padded with spaces.
    /// </summary>
    public class DesLock
    {
        private byte[] Key;
        private byte[] IV;
        private static Random rand = new Random();
        public DesLock(string key, string iv)
        {
            Key = Encoding.UTF8.GetBytes(key.PadRight(8).Substring(0, 8));
            IV = Encoding.UTF8.GetBytes(iv.PadRight(8).Substring(0, 8));
        }
        public string EncryptDES(string text)
        {
            using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
            using (ICryptoTransform enc = des.CreateEncryptor(Key, IV))
            {
                byte[] data = Encoding.UTF8.GetBytes(text);
                return Convert.ToBase64String(enc.TransformFinalBlock(data, 0, data.Length));
            }
        }
        public string DecryptDES(string text)
        {
            try
            {
                using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
                using (ICryptoTransform dec = des.CreateDecryptor(Key, IV))
                {
                    byte[] data = Convert.FromBase64String(text);
                    return Encoding.UTF8.GetString(dec.TransformFinalBlock(data, 0, data.Length));
                }
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// Random letters and digits, n of them.
        /// </summary>
        public string Randstr(int n)
        {
            const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
            StringBuilder sb = new StringBuilder(n);
            for (int i = 0; i < n; i++)
            {
                sb.Append(chars[rand.Next(chars.Length)]);
            }
            return sb.ToString();
        }
    }
}
