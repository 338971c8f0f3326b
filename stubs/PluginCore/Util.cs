// Stand-in for the framework's utilities (GALDALIA.Basic.Util): the wire encoding the socket
// frames use (UTF-8 text, big-endian ints, 32-character ids), hashing, ping and debug output.
using System;
using System.Diagnostics;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;

namespace GALDALIA.Basic.Util
{
    public static class SerializeData
    {
        public const int UUID_LENGTH = 32;
        public const int INTEGER_LENGTH = 4;
        public const int BYTE_LENGTH = 1;
        public const byte TYPE_STRING = 1;
        private static readonly Random random = new Random();

        public static long CurrentTimeMillis()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }

        public static string GetUUID()
        {
            return Guid.NewGuid().ToString("N");
        }

        /// <summary>A string of count random digits.</summary>
        public static string GetRandom(int count)
        {
            var sb = new StringBuilder(count);
            lock (random)
            {
                for (int i = 0; i < count; i++) sb.Append((char)('0' + random.Next(10)));
            }
            return sb.ToString();
        }

        public static byte[] StringToByteArray(string value)
        {
            return Encoding.UTF8.GetBytes(value ?? string.Empty);
        }

        public static string ByteArrayToString(byte[] src, int index, int length)
        {
            return Encoding.UTF8.GetString(src, index, length).TrimEnd(' ', '\0');
        }

        public static byte[] IntToByteArray(int value)
        {
            return new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
        }

        public static int ByteArrayToInt(byte[] src, int index)
        {
            return (src[index] << 24) | (src[index + 1] << 16) | (src[index + 2] << 8) | src[index + 3];
        }

        public static byte[] GetData(byte[] src, int index, int length)
        {
            byte[] result = new byte[length];
            Buffer.BlockCopy(src, index, result, 0, Math.Min(length, src.Length - index));
            return result;
        }

        public static void PutBytes(byte[] dest, byte[] src, int index)
        {
            Buffer.BlockCopy(src, 0, dest, index, Math.Min(src.Length, dest.Length - index));
        }

        /// <summary>The record's data by its type byte: text for TYPE_STRING, else the bytes.</summary>
        public static object ConvertData(byte[] src, byte type, int index, int length)
        {
            if (type == TYPE_STRING)
                return Encoding.UTF8.GetString(src, index, length);
            return BitConverter.ToString(GetData(src, index, length));
        }
    }

    public static class Encrypt
    {
        /// <summary>Lower-case hex SHA-1 of the UTF-8 text.</summary>
        public static string SHA1(string text)
        {
            using (var sha = System.Security.Cryptography.SHA1.Create())
            {
                var sb = new StringBuilder();
                foreach (byte b in sha.ComputeHash(Encoding.UTF8.GetBytes(text))) sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }
    }

    public static class INIHelper
    {
        public static bool PingIpOrDomainName(string host)
        {
            try
            {
                using (var ping = new Ping())
                {
                    return ping.Send(host, 1000).Status == IPStatus.Success;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    public static class DebugUtil
    {
        public static void PrintDebugInfo(string message)
        {
            Debug.WriteLine(message);
        }
    }
}
