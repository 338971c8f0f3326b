/*
 * Keeps a client socket connection open to a message service and answers invoice requests that
 * arrive on listened channels. SocketConnection registers the receive callbacks, sends a connect
 * frame and then one listen request per channel, and waits after each send until some reply has
 * arrived. Incoming frames go through PushArriveInfo to ChannelRead, which hands each listen
 * message to PostXmlData. The reply builders (BuyInvoiceSearch, FpKjToBW and ReturnToBW) wrap
 * their XML in the header of the message being answered and frame it with DataProcessSend. They
 * coordinate with ChannelRead through the static messageDatas list and the replied event.
 */
using GALDALIA.FenraRen.Plugin.Core;
using GALDALIA.FenraRen.Plugin.Model;
using GALDALIA.FenraRen.Plugin.PInvoke;
using GALDALIA.Basic.Util;
using GALDALIA.Plugin.Core;
using GALDALIA.Plugin.Entity.NetworkChannel;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading;
using System.Timers;
using System.Web.Script.Serialization;

namespace GALDALIA.FenraRen.Plugin.Core
{
    public class SocketConnect
    {
        /// <summary>
        /// Most recent frame from the server. It is set by every arriving frame except the ignored
        /// one, and cleared by WaitArriveData, which polls it for being non-null.
        /// </summary>
        private static byte[] asyncSrc = null;
        /// <summary>
        /// Timeout in milliseconds, used both by WaitArriveData and by ChannelRead's wait for a
        /// reply: 50000 ms is 50 seconds.
        /// </summary>
        private static int timeOut = 50000;
        /// <summary>
        /// Poll interval in milliseconds for WaitArriveData; a value of 0 or less skips the sleep
        /// and makes the wait loop spin.
        /// </summary>
        private static int sleepTime = 1;
        /// <summary>
        /// Guards the clearing of asyncSrc in WaitArriveData.
        /// </summary>
        private static object lockObj = new object();
        /// <summary>
        /// 心跳定时器
        /// </summary>
        public static System.Timers.Timer _socketTimer = new System.Timers.Timer(1000d);
        /// <summary>
        /// 锁
        /// </summary>
        static object lockTimeObj = new object();

        /// <summary>
        /// 上次发送时间
        /// </summary>       
        private static long lastSendTime = SerializeData.CurrentTimeMillis();

        /// <summary>
        /// socket插件
        /// </summary>
        public static ISocketSwitchUtil SocketPlugin;

        /// <summary>
        /// 插件主机
        /// </summary>
        public IPluginHost Host { get; set; }

        /// <summary>
        /// 构造函数，获取socket插件
        /// </summary>
        public SocketConnect()
        {
            // SocketPlugin is static, so each new instance replaces the shared plugin. An instance
            // must be created before the static reply methods send anything.
            SocketPlugin = StaticHost.Host.SocketSwitch;
        }

        /// <summary>
        /// Order matters here. The callbacks are registered when the socket is created, before
        /// anything is sent, so no reply can arrive without a handler. The connect frame is sent,
        /// and its reply awaited, before the listen requests.
        /// </summary>
        public void SocketConnection()
        {
            // Server address and port come from the system configuration each time a connection is
            // made.
            SocketParams socketParams = new SocketParams();
            socketParams.ServerIp = ConfigManager.Instance.SysConfigModel.SocketIP;
            socketParams.ServerPort = ConfigManager.Instance.SysConfigModel.SocketPort;
            SocketPlugin.CreateSocketConnection(socketParams, PushArriveInfo, PushErrorInfo);
            string uuid = SerializeData.GetUUID();
            // Each outgoing frame passes through GetSocketBytes before sending, as every send in
            // this class does.
            byte[] connBuffer = SocketHelper.CreateConnect(uuid);
            connBuffer = SocketHelper.GetSocketBytes(connBuffer);
            SocketPlugin.SendSocketMessage(connBuffer);
            // Blocks for up to timeOut for any reply. After a timeout it goes on to the listen
            // requests anyway, and the reply's content is not checked here.
            WaitArriveData();
            // Two channels are listened on: the machine code itself and the machine code with
            // ":SYNC" appended.
            List<string> channelIdListening = new List<string>() { ConfigManager.Instance.Current.MachineCode, ConfigManager.Instance.Current.MachineCode + ":SYNC" };

            channelIdListening.ForEach(f =>
            {
                // Each listen request gets its own fresh UUID; the captured uuid variable is
                // overwritten on each pass.
                uuid = SerializeData.GetUUID();
                byte[] listenBuffer = SocketHelper.GetSimple(OperationDefine.CLIENT_ALONELISTEN, f, uuid, 1);
                listenBuffer = SocketHelper.GetSocketBytes(listenBuffer);
                SocketPlugin.SendSocketMessage(listenBuffer);
                WaitArriveData();
            });

        }

        /// <summary>
        /// socket错误異常
        /// </summary>
        /// <param name="errorMessage"></param>
        /// <param name="ex"></param>
        private void PushErrorInfo(string errorMessage, Exception ex)
        {
        }

        /// <summary>
        /// 获取接收到服务端的数据
        /// </summary>
        /// <param name="buffer"></param>
        private void PushArriveInfo(byte[] buffer)
        {
            // The whole buffer is decoded as UTF-8 and compared with this exact text. A match is
            // dropped before asyncSrc is set, so a pending WaitArriveData keeps waiting.
            if (Encoding.UTF8.GetString(buffer) == "code:-10005")
            {
                return;
            }

            asyncSrc = buffer;
            // Processing runs on the callback's thread right after asyncSrc is set, so
            // ChannelRead's waits for replies block that thread.
            ChannelRead(asyncSrc);
        }

        /// <summary>
        /// 服务端数据处理
        /// </summary>
        public void ChannelRead(byte[] byteSrc)
        {
            try
            {
                // The operation byte selects the handling; operation types other than the two
                // below are read and then ignored.
                byte opType = SocketHelper.ResolutionOperation(byteSrc);

                if (opType == OperationDefine.SERVER_PRIVATE_KEY)
                {
                    SocketHelper.ResolutionUUID(byteSrc);
                }
                else if (opType == OperationDefine.SERVER_LISTENDATA)
                {
                    // Only listen-data frames are decrypted before their messages are parsed.
                    byteSrc = SocketHelper.Decrypt(byteSrc);
                    List<MessageData> received = SocketHelper.ResolutionListenMessageDatas(byteSrc);
                    // Each message of a listen frame is dispatched in turn. It is put alone in the
                    // static messageDatas, and the reply methods later read its request id from
                    // there, so the next message waits for that reply, or for timeOut.
                    for (int i = 0; i < received.Count; i++)
                    {
                        // The first message is dispatched at once. Each later one waits until a
                        // reply method sets replied, or until timeOut passes, whichever comes
                        // first.
                        if (i > 0) replied.WaitOne(timeOut);
                        replied.Reset();
                        messageDatas = new List<MessageData> { received[i] };
                        PostXmlData(received[i]);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while parsing or dispatching is rethrown to whoever invoked
                // ChannelRead, which here is the arrive callback.
                throw ex;
            }
        }


        private static void PostXmlData(MessageData data)
        {

            // The full message body is logged before any parsing.
            ILogging Logging = StaticHost.Host.SysLog;
            string messageBody = data.GetData();
            Logging.Info(messageBody);
            JkData jkModel = JkData.parse(messageBody);
            FPYTTForm fpytt = new FPYTTForm();

            // The raw body text is checked before the interface code. Any message containing this
            // text is treated as a purchase query, whatever its InterfaceCode.
            if (messageBody.Contains("购票信息查询"))
            {
                // The disk is opened once and the result is cached in the static isOpen. If
                // opening fails, the message gets no reply, so ChannelRead waits the full timeOut
                // before the next message.
                if (!isOpen) isOpen = fpytt.OpenDiskOperate();
                if (!isOpen) return;
                // The first matching invoice type code wins, checked in the order 026, 004, 007.
                // If none appears, an empty search string is passed.
                string strSearch = "";
                if (messageBody.Contains("<fplxdm>026</fplxdm>")) strSearch = "{\"fplxdm\":\"026\"}";
                else if (messageBody.Contains("<fplxdm>004</fplxdm>")) strSearch = "{\"fplxdm\":\"004\"}";
                else if (messageBody.Contains("<fplxdm>007</fplxdm>")) strSearch = "{\"fplxdm\":\"007\"}";

                fpytt.PutData(strSearch, Constants.SearchInvoice);
            }
            else if (jkModel.InterfaceCode == "SKPFPKJ")
            {
                // Issue requests hand only the parsed body to the form; any other interface code
                // is ignored.
                fpytt.ChangeData(jkModel.body);
            }
        }



        //购票信息查询
        public static void BuyInvoiceSearch(string strJson)
        {
            // Expects strJson to deserialize into a result flag and invoice data. The result is
            // compared with the text "true", and on success the current code and number are filled
            // in.
            ILogging Logging = StaticHost.Host.SysLog;
            // The reply is built from the header of the listen message being answered. Its request
            // id is copied below so the service can match the response to its request.
            JkData jkModel = JkData.parse(messageDatas[0].GetData());
            // Precondition: messageDatas must hold the message being answered. It starts empty, so
            // calling this before any listen message arrives throws.
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            SearchInvoiceModel invoice = serializer.Deserialize<SearchInvoiceModel>(strJson);

            StringBuilder sbXml = new StringBuilder();
            sbXml.AppendLine(@"<?xml version=""1.0"" encoding=""gbk""?>");
            sbXml.AppendLine(@"<business comment=""购票信息查询"" id=""GPXXCX"">");
            sbXml.AppendLine(@"<body yylxdm=""1"">");
            sbXml.AppendLine(@"<output>");
            sbXml.Append("<fplgbw>").Append("").AppendLine("</fplgbw>");
            if (invoice.result.Equals("true"))
            {
                // On failure the fplxdm element is left out entirely, and the code and number
                // elements below are written empty.
                sbXml.Append("<fplxdm>").Append(invoice.data.InvoiceTypeCode).AppendLine("</fplxdm>");
                sbXml.Append("<dqfpdm>").Append(invoice.data.InvoiceCode).AppendLine("</dqfpdm>");
                sbXml.Append("<dqfphm>").Append(invoice.data.InvoiceNo).AppendLine("</dqfphm>");
                sbXml.Append("<fpdm>").Append(invoice.data.InvoiceCode).AppendLine("</fpdm>");
            }
            else
            {
                sbXml.Append("<dqfpdm>").Append("").AppendLine("</dqfpdm>");
                sbXml.Append("<dqfphm>").Append("").AppendLine("</dqfphm>");
                sbXml.Append("<fpdm>").Append("").AppendLine("</fpdm>");
            }
            // The remaining count, the single group and its date are fixed values, written the
            // same whatever the search result.
            sbXml.Append("<zsyfs>").Append("1000").AppendLine("</zsyfs>");
            sbXml.Append("<fpdxx count=\"1\">");
            sbXml.Append("<group xh=\"1\">");
            sbXml.Append("<qshm>0</qshm>");
            sbXml.Append("<zzhm>0</zzhm>");
            sbXml.Append("<fpfs>0</fpfs>");
            sbXml.Append("<syfs>0</syfs>");
            sbXml.Append("<lgrq>").Append("20170101").AppendLine("</lgrq>");
            sbXml.Append("<lgry>0</lgry>");
            sbXml.AppendLine("</group>");
            sbXml.AppendLine(@"</fpdxx>");

            if (invoice.result.Equals("true"))
            {
                // The outcome is written twice, inside the body XML and in the outer header. On
                // failure the header message is longer than the body's.
                sbXml.AppendLine("<returncode>0</returncode>");
                sbXml.AppendLine("<returnmsg>成功</returnmsg>");
                jkModel.returncode = "0";
                jkModel.returnmsg = "成功";
            }
            else
            {
                sbXml.AppendLine("<returncode>1</returncode>");
                sbXml.AppendLine("<returnmsg>失败</returnmsg>");
                jkModel.returncode = "1";
                jkModel.returnmsg = "获取发票号码失败";

            }
            sbXml.AppendLine("</output>");
            sbXml.AppendLine(@"</body>");
            sbXml.AppendLine(@"</business>");
            jkModel.body = sbXml.ToString();

            string strJKXML = JkData.toXml(jkModel);
            // The reply gets a fresh message id but carries the request id of the message being
            // answered.
            MessageData messageData = new MessageData(SerializeData.GetUUID());
            messageData.SetRequestId(messageDatas[0].GetRequestId());
            messageData.SetData(strJKXML);

            byte[] sendBuffer = DataProcessSend(new List<MessageData> { messageData });
            Logging.Info(strJKXML);
            DebugUtil.PrintDebugInfo("发送到百望云");
            //此处发送消息
            SocketPlugin.SendSocketMessage(SocketHelper.GetSocketBytes(sendBuffer));
            // Signals ChannelRead that this message is answered, so the next message in the same
            // listen frame can be dispatched.
            replied.Set();
        }


        /// <summary>
        /// 发票开具－－给百望云
        /// </summary>
        /// <param name="returnStr">系统返回字符串</param>
        public static void FpKjToBW(string returnStr)
        {
            string putXml = "";
            string result = "";
            string ret = "";

            // Success is decided by whether the text contains "true" anywhere, not by parsing the
            // JSON. Any other text, including an empty one, takes the failure path.
            if (returnStr.Contains("true"))
            {
                putXml = FpkjReturnXml(returnStr);
                result = "发票开具成功";
                ret = "0";
            }
            else
            {
                putXml = FpkjFalseXml(returnStr);
                result = "发票开具失败";
                ret = "1";
            }
            ReturnToBW(putXml, result, ret);
        }

        /// <summary>
        /// 转化给百望云的xml（发票开具－－成功开具－返回xml）
        /// </summary>
        /// <param name="returnStr">系统返回json</param>
        /// <returns></returns>
        public static string FpkjReturnXml(string returnStr)
        {
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            // Expects the JSON's data member to carry the type code, invoice code and number,
            // issue date, total amount, tax control code, check code and return code and message.
            ElectronicReturnInfo returnInfo = serializer.Deserialize<ElectronicReturnInfo>(returnStr);
            string kplxdm = returnInfo.data.InvoiceTypeCode;

            string year = SplitCode.SplitString(returnInfo.data.IssueDate, '-')[0];

            StringBuilder sbXml = new StringBuilder();
            sbXml.AppendLine(@"<?xml version=""1.0"" encoding=""gbk""?>");
            sbXml.AppendLine(@"<business comment=""发票开具"" id=""FPKJ"">");
            sbXml.AppendLine(@"<body yylxdm=""1"">");
            sbXml.AppendLine(@"<output>");
            sbXml.Append("<fplxdm>").Append(returnInfo.data.InvoiceTypeCode).AppendLine("</fplxdm>");
            sbXml.Append("<fpdm>").Append(returnInfo.data.InvoiceCode).AppendLine("</fpdm>");
            sbXml.Append("<fphm>").Append(returnInfo.data.InvoiceNo).AppendLine("</fphm>");
            sbXml.Append("<kprq>").Append(returnInfo.data.IssueDate).AppendLine("</kprq>");
            sbXml.Append("<hjje>").Append(returnInfo.data.TotalAmount).AppendLine("</hjje>");
            // The tax control code passes through ConfigManager.CodeReplace before it is written.
            sbXml.Append("<skm>").Append(ConfigManager.CodeReplace(returnInfo.data.TaxControlCode)).AppendLine("</skm>");

            // The check code element is added only when the type code contains 026 or 007.
            if (kplxdm.Contains("026") || kplxdm.Contains("007"))
            {
                sbXml.Append("<jym>").Append(returnInfo.data.CheckCode).AppendLine("</jym>");
            }

            // The body's return code and message come from the returned data, while ReturnToBW
            // sets the header's own code and message.
            sbXml.Append("<returncode>").Append(returnInfo.data.returncode).AppendLine("</returncode>");
            sbXml.Append("<returnmsg>").Append(returnInfo.data.returnmsg).AppendLine("</returnmsg>");
            sbXml.AppendLine("</output>");
            sbXml.AppendLine(@"</body>");
            sbXml.AppendLine(@"</business>");
            return sbXml.ToString();
        }

        /// <summary>
        /// 转化给百望云的xml（发票开具－－失败开具－返回xml）
        /// </summary>
        /// <param name="returnStr">系统返回字符串</param>
        /// <returns></returns>
        public static string FpkjFalseXml(string returnStr)
        {
            // The failure XML does not depend on returnStr: it always carries the fixed return
            // code and message below.
            StringBuilder sbXml = new StringBuilder();
            sbXml.AppendLine(@"<?xml version=""1.0"" encoding=""gbk""?>");
            sbXml.AppendLine(@"<business comment=""发票开具"" id=""FPKJ"">");
            sbXml.AppendLine(@"<body yylxdm=""1"">");
            sbXml.AppendLine(@"<output>");
            sbXml.Append("<returncode>").Append("1111111").AppendLine("</returncode>");
            sbXml.Append("<returnmsg>").Append("发票开具失败").AppendLine("</returnmsg>");
            sbXml.AppendLine("</output>");
            sbXml.AppendLine(@"</body>");
            sbXml.AppendLine(@"</business>");
            return sbXml.ToString();
        }


        #region 发票开具结果返回百望云
        /// <summary>
        /// Same precondition as BuyInvoiceSearch: messageDatas[0] must be the message being
        /// answered. Its header is reused and only the body, return code and message are replaced.
        /// </summary>
        public static void ReturnToBW(string putXml, string result, string ret)
        {
            ILogging Logging = StaticHost.Host.SysLog;

            JkData jkModel = JkData.parse(messageDatas[0].GetData());
            jkModel.body = putXml;
            jkModel.returncode = ret;
            jkModel.returnmsg = result;
            string strJKXML = JkData.toXml(jkModel);

            MessageData messageData = new MessageData(SerializeData.GetUUID());
            // Copying the request id lets the service match this response to its request; the
            // message id itself is new.
            messageData.SetRequestId(messageDatas[0].GetRequestId());
            messageData.SetData(strJKXML);
            byte[] sendBuffer = DataProcessSend(new List<MessageData> { messageData });
            DebugUtil.PrintDebugInfo("发送到百望云");
            Logging.Info(strJKXML);
            SocketPlugin.SendSocketMessage(SocketHelper.GetSocketBytes(sendBuffer));
            // Releases ChannelRead's loop just as BuyInvoiceSearch does.
            replied.Set();
        }
        #endregion


        /// <summary>
        /// 等待socket异步通信返回数据
        /// </summary>
        private void WaitArriveData()
        {
            // Polls asyncSrc every sleepTime ms until a frame arrives or timeOut ms have passed.
            long startTime = SerializeData.CurrentTimeMillis();

            while (asyncSrc == null)
            {
                long execTime = SerializeData.CurrentTimeMillis() - startTime;
                if (timeOut < execTime)
                {
                    // On timeout asyncSrc is left as it is. A frame that arrives later is then
                    // seen at once by the next wait.
                    return;
                }
                if (sleepTime > 0)
                {
                    Thread.Sleep(sleepTime);
                }
            }
            lock (lockObj)
            {
                // Clearing the buffer makes the next wait block until a new frame arrives.
                asyncSrc = null;
            }
        }


        /// <summary>
        /// Builds a send frame. Its layout is operation byte, message-count byte, UUID bytes, the
        /// queue id's length as an integer, the queue id itself, then each message as an integer
        /// length followed by its bytes.
        /// </summary>
        public static byte[] DataProcessSend(List<MessageData> messageDatas)
        {
            string uuid = SerializeData.GetUUID();
            byte[] CId = SerializeData.StringToByteArray(ConfigManager.Instance.SysConfigModel.Queue);
            int contentLength = 0;
            byte[] messageDataBuffer = null;
            List<byte[]> outMsgBuffer = new List<byte[]>(messageDatas.Count);
            for (int i = 0; i < messageDatas.Count; i++)
            {
                messageDataBuffer = messageDatas[i].ToBytes();
                outMsgBuffer.Add(messageDataBuffer);
                // Each message adds its own length plus an integer-sized length prefix. Example:
                // two messages of 100 and 200 bytes add 300 + 2 × INTEGER_LENGTH.
                contentLength += messageDataBuffer.Length + SerializeData.INTEGER_LENGTH;
            }
            messageDataBuffer = new byte[SerializeData.BYTE_LENGTH + SerializeData.BYTE_LENGTH + SerializeData.UUID_LENGTH + SerializeData.INTEGER_LENGTH + CId.Length + contentLength];
            int placeHolder = 0;
            messageDataBuffer[0] = OperationDefine.CLIENT_SEND;
            placeHolder++;
            // The count is stored in one byte.
            messageDataBuffer[1] = (byte)messageDatas.Count;
            placeHolder++;
            byte[] uuidBuffer = SerializeData.StringToByteArray(uuid);
            for (int i = 0; i < uuidBuffer.Length; i++)
            {
                messageDataBuffer[placeHolder] = uuidBuffer[i];
                placeHolder++;
            }
            byte[] lenBuffer = SerializeData.IntToByteArray(CId.Length);
            for (int i = 0; i < lenBuffer.Length; i++)
            {
                messageDataBuffer[placeHolder] = lenBuffer[i];
                placeHolder++;
            }
            for (int i = 0; i < CId.Length; i++)
            {
                messageDataBuffer[placeHolder] = CId[i];
                placeHolder++;
            }
            for (int i = 0; i < outMsgBuffer.Count; i++)
            {
                // Messages are serialized a second time here. The buffer was sized from the first
                // ToBytes results, so ToBytes must return the same length each time.
                byte[] subMsgBuffer = messageDatas[i].ToBytes();
                lenBuffer = SerializeData.IntToByteArray(subMsgBuffer.Length);
                for (int j = 0; j < lenBuffer.Length; j++)
                {
                    messageDataBuffer[placeHolder] = lenBuffer[j];
                    placeHolder++;
                }
                for (int j = 0; j < subMsgBuffer.Length; j++)
                {
                    messageDataBuffer[placeHolder] = subMsgBuffer[j];
                    placeHolder++;
                }
            }
            byte[] buffer = null;
            // Frames larger than 1024 bytes are compressed; smaller ones are sent as built.
            if (messageDataBuffer.Length > 1024)
            {
                // Marks a compressed frame by replacing the operation byte with 256 minus its
                // value; for example, a code of 3 would become 253.
                messageDataBuffer[0] = (byte)(256 - messageDataBuffer[0]);
                // Only the operation byte, count byte and UUID stay uncompressed. Everything from
                // the queue id length onward is gzip-compressed and placed after that header.
                int tagCharArrayLen = (SerializeData.BYTE_LENGTH + SerializeData.BYTE_LENGTH + SerializeData.UUID_LENGTH);
                byte[] compressBuffer = Compress(messageDataBuffer, tagCharArrayLen);
                buffer = new byte[tagCharArrayLen + compressBuffer.Length];
                SerializeData.PutBytes(buffer, SerializeData.GetData(messageDataBuffer, 0, tagCharArrayLen), 0);
                SerializeData.PutBytes(buffer, compressBuffer, tagCharArrayLen);
            }
            else
            {
                buffer = messageDataBuffer;
            }
            return buffer;
        }

        /// <summary>
        /// Gzip-compresses data from offset to the end. It returns null if writing fails.
        /// </summary>
        public static byte[] Compress(byte[] data, int offset)
        {
            MemoryStream memoryStream = new MemoryStream();
            GZipStream zipStream = new GZipStream(memoryStream, CompressionMode.Compress);

            try
            {
                zipStream.Write(data, offset, data.Length - offset);
                // The gzip stream must be closed before ToArray so that its remaining output and
                // trailer are flushed into the memory stream.
                zipStream.Close();
                return memoryStream.ToArray();
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                memoryStream.Close();
                zipStream.Close();
            }
        }


        #region 测试

        /// <summary>
        /// Not read or written by the code shown here.
        /// </summary>
        private static List<byte[]> recBuffer = new List<byte[]>();
        /// <summary>
        /// Holds exactly the listen message currently being answered. ChannelRead replaces it
        /// before each dispatch, and the reply methods read its first element.
        /// </summary>
        private static List<MessageData> messageDatas = new List<MessageData>();
        /// <summary>
        /// Manual-reset event, initially unsignaled. ChannelRead resets it before each dispatch and
        /// the reply methods set it after sending.
        /// </summary>
        private static ManualResetEvent replied = new ManualResetEvent(false);
        /// <summary>
        /// Cached result of opening the disk in PostXmlData. Once true it stays true and the disk
        /// is not opened again.
        /// </summary>
        private static bool isOpen = false;
        #endregion
    }
}
