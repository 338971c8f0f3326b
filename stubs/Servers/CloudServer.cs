// Stand-in for the cloud message server. Frames are a 4-byte big-endian length and the payload.
// It answers the connect frame (op 12) with a private-key frame and each listen request (op 39)
// with a success frame, and keeps which connection listens on which channel. Push sends a
// SERVER_LISTENDATA frame with the given messages to a channel's listener; CLIENT_SEND frames
// (gzipped after the id when the op byte is above 128) are shown and kept in Replies. On the
// control port, POST /push?channel=C with the messages as body pushes them in one frame (each
// message starts a line with its <?xml declaration), GET /replies lists the replies.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using GALDALIA.Basic.Util;
using GALDALIA.Plugin.Entity.NetworkChannel;

namespace GALDALIA.StandInServers
{
    public class CloudServer
    {
        private const int Header = SerializeData.BYTE_LENGTH * 2 + SerializeData.UUID_LENGTH;
        private readonly TcpListener listener;
        private readonly HttpListener control = new HttpListener();
        private readonly Dictionary<string, NetworkStream> channels = new Dictionary<string, NetworkStream>();
        public readonly List<string> Replies = new List<string>();

        public CloudServer(int port, int controlPort)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            control.Prefixes.Add("http://127.0.0.1:" + controlPort + "/");
        }

        public void Start()
        {
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
            control.Start();
            new Thread(Control) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Stop();
            control.Close();
        }

        private void Accept()
        {
            try
            {
                for (;;)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(() => Serve(client.GetStream())) { IsBackground = true }.Start();
                }
            }
            catch (Exception)
            {
            }
        }

        private static byte[] ReadFull(Stream stream, int length)
        {
            byte[] buffer = new byte[length];
            for (int read = 0, n; read < length; read += n)
            {
                if ((n = stream.Read(buffer, read, length - read)) <= 0) return null;
            }
            return buffer;
        }

        private static void Send(NetworkStream stream, byte[] payload)
        {
            lock (stream)
            {
                stream.Write(SerializeData.IntToByteArray(payload.Length), 0, 4);
                stream.Write(payload, 0, payload.Length);
            }
        }

        private static byte[] Simple(byte operation)
        {
            byte[] frame = new byte[Header];
            frame[0] = operation;
            SerializeData.PutBytes(frame, SerializeData.StringToByteArray(SerializeData.GetUUID()), 2);
            return frame;
        }

        private void Serve(NetworkStream stream)
        {
            try
            {
                byte[] head;
                while ((head = ReadFull(stream, 4)) != null)
                {
                    byte[] frame = ReadFull(stream, SerializeData.ByteArrayToInt(head, 0));
                    if (frame == null) break;
                    if (frame[0] == 12)
                        Send(stream, Simple(0x34));
                    else if (frame[0] == 39)
                    {
                        string channel = SerializeData.ByteArrayToString(frame, Header + 4, SerializeData.ByteArrayToInt(frame, Header));
                        lock (channels) channels[channel] = stream;
                        Console.WriteLine("cloud: listening on " + channel);
                        Send(stream, Simple(0x00));
                    }
                    else if (frame[0] == 0x0F || frame[0] == 256 - 0x0F)
                        Received(frame);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("cloud: connection ended: " + ex.Message);
            }
        }

        /// <summary>A CLIENT_SEND frame: header, int queue length and queue, then count times an int length and a record.</summary>
        private void Received(byte[] frame)
        {
            byte[] body = SerializeData.GetData(frame, Header, frame.Length - Header);
            if (frame[0] > 128)
            {
                using (var gzip = new GZipStream(new MemoryStream(body), CompressionMode.Decompress))
                using (var inflated = new MemoryStream())
                {
                    gzip.CopyTo(inflated);
                    body = inflated.ToArray();
                }
            }
            int index = 4 + SerializeData.ByteArrayToInt(body, 0);
            for (int i = 0; i < frame[1]; i++)
            {
                int length = SerializeData.ByteArrayToInt(body, index);
                int at = index + 4 + SerializeData.UUID_LENGTH;
                int idLength = SerializeData.ByteArrayToInt(body, at);
                string requestId = SerializeData.ByteArrayToString(body, at + 4, idLength);
                at += 4 + idLength + 1;
                string data = SerializeData.ConvertData(body, body[at - 1], at + 4, SerializeData.ByteArrayToInt(body, at)).ToString();
                Console.WriteLine("cloud: reply to " + requestId + (frame[0] > 128 ? " (compressed)" : "") + ":\n" + data);
                lock (Replies) Replies.Add(data);
                index += 4 + length;
            }
        }

        /// <summary>
        /// Pushes the messages in one frame to the channel's listener, each with a new request id;
        /// false when none listens. The frame holds all record lengths, then the records.
        /// </summary>
        public bool Push(string channel, params string[] messages)
        {
            NetworkStream stream;
            lock (channels)
            {
                if (!channels.TryGetValue(channel, out stream)) return false;
            }
            byte[] queue = SerializeData.StringToByteArray(channel);
            var frame = new MemoryStream();
            var records = new MemoryStream();
            frame.WriteByte(0x3C);
            frame.WriteByte((byte)messages.Length);
            frame.Write(SerializeData.IntToByteArray(queue.Length), 0, 4);
            frame.Write(queue, 0, queue.Length);
            foreach (string message in messages)
            {
                var record = new MessageData(SerializeData.GetUUID());
                record.SetRequestId(SerializeData.GetUUID());
                record.SetData(message);
                byte[] recordBytes = record.ToBytes();
                frame.Write(SerializeData.IntToByteArray(recordBytes.Length), 0, 4);
                records.Write(recordBytes, 0, recordBytes.Length);
                Console.WriteLine("cloud: pushed " + record.GetRequestId() + " to " + channel);
            }
            records.WriteTo(frame);
            Send(stream, frame.ToArray());
            return true;
        }

        private void Control()
        {
            while (control.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = control.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                string answer;
                if (context.Request.Url.AbsolutePath == "/push")
                {
                    string message = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    string[] messages = Regex.Split(message, @"(?m)^(?=<\?xml)").Where(m => m.Trim().Length > 0).ToArray();
                    answer = Push(context.Request.QueryString["channel"], messages) ? "pushed\n" : "nobody listens on that channel\n";
                }
                else
                    lock (Replies) answer = string.Join("\n\n", Replies) + "\n";
                byte[] body = Encoding.UTF8.GetBytes(answer);
                context.Response.ContentType = "text/plain; charset=utf-8";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }
    }
}
