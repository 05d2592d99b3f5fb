/*
 * Computes the MD5 digest of a byte array and returns it as 32 lower-case hex characters, two for
 * each byte.
 */
using System.Security.Cryptography;
using System.Text;

namespace GameUtil
{
    public static class SysUtil
    {
        // The MD5 digest as lower-case hex.
        public static string GetMD5(byte[] data)
        {
            byte[] hash;
            using (MD5 md5 = MD5.Create())
            {
                hash = md5.ComputeHash(data);
            }
            StringBuilder sb = new StringBuilder();
            foreach (byte b in hash)
            {
                // The "x2" format pads each byte to two digits, so 10 becomes "0a".
                sb.Append(b.ToString("x2"));
            }
            return sb.ToString();
        }
    }
}
