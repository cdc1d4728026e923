/*
 * Computes an HMAC-SHA512 signature of a UTF-8 message with a hex-encoded key and returns it as
 * uppercase hex.
 */
using Shared.MivaLin.Contracts.Requests;
using System;
using System.Security.Cryptography;
using System.Text;

namespace Shared.MivaLin.Utils
{
    public static class HashUtils
    {
        public static string HmacCalc(String message, String secret)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            byte[] key = HexDecode(secret);
            byte[] msg = encoding.GetBytes(message);
            var hmac = new HMACSHA512(key);
            byte[] hash = hmac.ComputeHash(msg);
            // Removing the dashes from BitConverter output leaves 128 hex characters for the
            // 64-byte hash.
            String sig = BitConverter.ToString(hash).Replace("-", "").ToUpper();
            return sig;
        }

        public static byte[] HexDecode(string hex)
        {
            // Each pair of characters becomes one byte, so "0aff" gives 0x0A, 0xFF. An odd
            // trailing character is dropped, and a non-hex pair throws FormatException.
            byte[] decArray = new byte[hex.Length / 2];
            for (int i = 0; i < decArray.Length; i++)
            {
                decArray[i] = byte.Parse(hex.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber);
            }
            return decArray;
        }
    }
}
