/*
 * Builds and parses the plugin's binary socket frames. Outgoing frames start with an operation
 * byte and a count byte, followed by a UUID and length-prefixed fields, and GetSocketBytes puts a
 * length prefix in front of a whole frame. Incoming frames go through Decrypt, which gunzips the
 * body when the operation byte is above OperationDefine.COMPRESS, and are then read by the
 * Resolution methods and FromBytes. Each parser checks a field with CheckRange before reading it,
 * so truncated input raises an exception instead of reading past the array.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GALDALIA.Plugin.Entity.NetworkChannel;
using GALDALIA.Basic.Util;
using GALDALIA.FenraRen.Plugin.Model;
using System.Security.Cryptography;
using System.Globalization;
using System.IO.Compression;
using System.IO;

namespace GALDALIA.FenraRen.Plugin.Core
{
    public static class SocketHelper
    {
        /// <summary>
        /// Throws unless src holds length bytes starting at index. Subtracting from src.Length
        /// rather than adding index + length keeps large lengths from overflowing; for example, a
        /// 10-byte array with index 8 and length 4 fails because 8 &gt; 6.
        /// </summary>
        private static void CheckRange(byte[] src, int index, int length)
        {
            if (src == null || index < 0 || length < 0 || index > src.Length - length)
                throw new Exception("数据非法，数据长度越界");
        }

        /// <summary>
        /// Reads one message at index: a fixed-length UUID, a length-prefixed request id, a type
        /// byte, and a length-prefixed payload that SerializeData.ConvertData decodes by that type
        /// byte and stores in string form. The caller's index is not advanced, so
        /// ResolutionListenMessageDatas steps over each message with its own length table.
        /// </summary>
        public static MessageData FromBytes(byte[] src, int index)
        {
            CheckRange(src, index, SerializeData.UUID_LENGTH);
            MessageData messageData = new MessageData(SerializeData.ByteArrayToString(src, index, SerializeData.UUID_LENGTH));
            index += SerializeData.UUID_LENGTH;
            CheckRange(src, index, SerializeData.INTEGER_LENGTH);
            int length = SerializeData.ByteArrayToInt(src, index);
            index += SerializeData.INTEGER_LENGTH;
            CheckRange(src, index, length);
            messageData.SetRequestId(SerializeData.ByteArrayToString(src, index, length));
            index += length;

            CheckRange(src, index, SerializeData.BYTE_LENGTH);
            Byte type = src[index];
            index += SerializeData.BYTE_LENGTH;

            CheckRange(src, index, SerializeData.INTEGER_LENGTH);
            length = SerializeData.ByteArrayToInt(src, index);
            index += SerializeData.INTEGER_LENGTH;
            CheckRange(src, index, length);
            messageData.SetData(SerializeData.ConvertData(src, type, index, length).ToString());
            return messageData;
        }

        //获取消息
        public static List<MessageData> ResolutionListenMessageDatas(byte[] src)
        {
            if (src == null || src.Length < SerializeData.BYTE_LENGTH + SerializeData.BYTE_LENGTH)
                throw new Exception("数据非法，获取dataCount失败");
            // The second byte is the message count; being a byte, it caps a frame at 255 messages.
            Byte dataCount = src[SerializeData.BYTE_LENGTH];
            if (src == null || src.Length < SerializeData.BYTE_LENGTH + SerializeData.BYTE_LENGTH + SerializeData.INTEGER_LENGTH + SerializeData.INTEGER_LENGTH * dataCount)
                throw new Exception("数据非法，获取resolutionListenMessageDatas失败");

            // After the two header bytes come a length-prefixed queue name, which is skipped, then
            // one integer length per message, then the messages back to back.
            int index = SerializeData.BYTE_LENGTH + SerializeData.BYTE_LENGTH;
            int queueLength = SerializeData.ByteArrayToInt(src, index);
            CheckRange(src, index + SerializeData.INTEGER_LENGTH, queueLength);
            index += queueLength;//跳过queue
            index += SerializeData.INTEGER_LENGTH;//跳过length值

            CheckRange(src, index, SerializeData.INTEGER_LENGTH * dataCount);
            List<int> lengthList = new List<int>(dataCount);
            for (int i = 0; i < dataCount; i++)
            {
                lengthList.Add(SerializeData.ByteArrayToInt(src, index));
                index += SerializeData.INTEGER_LENGTH;
            }

            List<MessageData> result = new List<MessageData>(dataCount);
            // Each message starts where the previous one ended, so offsets are running sums of the
            // lengths read above; a count of zero returns an empty list.
            for (int i = 0; i < dataCount; i++)
            {
                result.Add(FromBytes(src, index));
                index += lengthList[i];
            }
            return result;
        }

        //获取操作符
        public static Byte ResolutionOperation(byte[] src)
        {
            if (src == null || src.Length == 0)
                throw new Exception("数据非法，获取ResolutionOperation失败");
            Byte result = src[0];

            // Values above OperationDefine.COMPRESS are stored as 256 minus the operation, so a
            // first byte of 250 above that limit yields 6; smaller values come back unchanged.
            if (result > OperationDefine.COMPRESS)//128以后才是操作符，反码中的哪个值为负
                return (Byte)(256 - result);

            return result;
        }

        //获取队列名称
        public static String ResolutionUUID(byte[] src)
        {
            // The UUID follows the operation and count bytes, where GetSimple and CreateConnect
            // write it.
            int index = SerializeData.BYTE_LENGTH + SerializeData.BYTE_LENGTH;
            CheckRange(src, index, SerializeData.UUID_LENGTH);
            return SerializeData.ByteArrayToString(src, index, SerializeData.UUID_LENGTH);
        }

        //获取MD5加密
        public static string MD5(string str)
        {
            // Returns the 32 hexadecimal characters of the MD5 hash of the UTF-8 text,
            // upper-cased.
            byte[] b = System.Security.Cryptography.MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(str));
            StringBuilder sb = new StringBuilder(16);
            for (int i = 0; i < b.Length; i++)
                sb.Append(b[i].ToString("x2", CultureInfo.InvariantCulture));
            return sb.ToString().ToUpper();
        }


        #region version 2 2013年11月14日版本
        /// <summary>
        /// Writes operation, count, UUID, queue-name length and queue-name bytes in that order. The
        /// count is cast to a byte, so only its low eight bits survive: 300 becomes 44.
        /// </summary>
        public static byte[] GetSimple(byte operation, string queue, string uuid, int count)
        {
            byte[] queueBytes = SerializeData.StringToByteArray(queue);
            byte[] data = new byte[SerializeData.BYTE_LENGTH + SerializeData.BYTE_LENGTH +
                                   SerializeData.UUID_LENGTH + SerializeData.INTEGER_LENGTH + queueBytes.Length];
            //操作   
            data[0] = operation;
            //数量
            data[1] = (Byte)count;

            int index = SerializeData.BYTE_LENGTH + SerializeData.BYTE_LENGTH;
            SerializeData.PutBytes(data, SerializeData.StringToByteArray(uuid), index);
            index += SerializeData.UUID_LENGTH;
            SerializeData.PutBytes(data, SerializeData.IntToByteArray(queueBytes.Length), index);
            index += SerializeData.INTEGER_LENGTH;
            SerializeData.PutBytes(data, queueBytes, index);
            return data;

        }
        #endregion

        //获取封好的协议数据
        public static byte[] GetSocketBytes(Byte[] data)
        {
            // BitConverter gives the length in machine byte order; reversing it on a little-endian
            // machine puts the most significant byte first, so a 300-byte frame gets the prefix 00
            // 00 01 2C.
            byte[] lengthBytes = BitConverter.GetBytes(data.Length);
            Array.Reverse(lengthBytes);

            byte[] newBytes = new byte[data.Length + SerializeData.INTEGER_LENGTH];
            Buffer.BlockCopy(lengthBytes, 0, newBytes, 0, SerializeData.INTEGER_LENGTH);
            Buffer.BlockCopy(data, 0, newBytes, SerializeData.INTEGER_LENGTH, data.Length);
            return newBytes;
        }

        //字节还原
        public static Byte[] Decrypt(Byte[] data)
        {
            int indexUUID = SerializeData.BYTE_LENGTH + SerializeData.BYTE_LENGTH + SerializeData.UUID_LENGTH;
            // Compressed frames keep their two header bytes and UUID as they are; everything after
            // them is gunzipped and appended to that header. Other frames come back as the same
            // array.
            if (data[0] > OperationDefine.COMPRESS)
            {
                CheckRange(data, 0, indexUUID);
                byte[] bodBytes = Decompress(data, indexUUID);
                if (bodBytes == null)
                    throw new Exception("数据非法，解压失败");
                byte[] socketBody = new byte[bodBytes.Length + indexUUID];
                SerializeData.PutBytes(socketBody, SerializeData.GetData(data, 0, indexUUID), 0);
                SerializeData.PutBytes(socketBody, bodBytes, indexUUID);
                return socketBody;
            }
            else
                return data;
        }

        //生成连接
        public static byte[] CreateConnect(string uuid)
        {
            // The passport is the MD5 of four characters of a 13-character random string, starting
            // at the position named by its first digit; with a first digit of 3, characters 3 to 6
            // are hashed.
            string random = SerializeData.GetRandom(13);
            int randomSite = int.Parse(random.Substring(0, 1));
            byte[] passport = SerializeData.StringToByteArray(MD5(random.Substring(randomSite, 4)));

            // Layout: operation byte, a second byte left at zero, UUID, 13 bytes for the random
            // string, passport length, then the passport.
            byte[] data = new byte[SerializeData.BYTE_LENGTH + SerializeData.BYTE_LENGTH + SerializeData.UUID_LENGTH + 13 + SerializeData.INTEGER_LENGTH + passport.Length];
            //操作   
            data[0] = OperationDefine.CLIENT_CREATE_CONNECT;

            //验证
            int index = SerializeData.BYTE_LENGTH + SerializeData.BYTE_LENGTH;
            SerializeData.PutBytes(data, SerializeData.StringToByteArray(uuid), index);
            index += SerializeData.UUID_LENGTH;
            SerializeData.PutBytes(data, SerializeData.StringToByteArray(random), index);
            index += 13;
            SerializeData.PutBytes(data, SerializeData.IntToByteArray(passport.Length), index);
            index += SerializeData.INTEGER_LENGTH;
            SerializeData.PutBytes(data, passport, index);
            return data;
        }

        //解压
        public static Byte[] Decompress(Byte[] data, int offset)
        {
            // Gunzips everything from offset to the end in 4 KB reads; any failure returns null,
            // which Decrypt turns into an exception.
            MemoryStream resultBytes = new MemoryStream();
            GZipStream gis = new GZipStream(new MemoryStream(data, offset, data.Length - offset), CompressionMode.Decompress);
            try
            {
                byte[] buffer = new byte[4 * 1024];
                int n;
                while ((n = gis.Read(buffer, 0, buffer.Length)) != 0)
                {
                    resultBytes.Write(buffer, 0, n);
                }
                gis.Close();
                return resultBytes.ToArray();
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                resultBytes.Close();
                gis.Close();
            }
        }
    }
}
