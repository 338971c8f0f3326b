/*
 * Checks the rules the jobs depend on, without the running form: the frames SocketConnect sends
 * and SocketHelper reads, JkData parsing and writing, the FPKJ reply XML, turning an order's XML
 * into models, and the SqlLite store. Frame offsets are built from SerializeData's own lengths, so
 * the tests follow the layout and not fixed byte counts. The store tests need StaticHost.Host,
 * which UseHost sets once to a host in a fresh temp folder unless one is already set. Because
 * parallel runs are disabled for the assembly, these tests never run while JobTests drives the
 * shared form.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web.Script.Serialization;
using GALDALIA.Basic.Util;
using GALDALIA.FenraRen.Plugin.Core;
using GALDALIA.FenraRen.Plugin.Model;
using GALDALIA.Plugin.Entity.ConfigModel;
using GALDALIA.Plugin.Entity.NetworkChannel;
using GALDALIA.PluginHost;
using Xunit;

namespace GALDALIA.Tests
{
    /// <summary>The rules the jobs rest on: socket frames, the cloud's XML, the replies and the local store.</summary>
    public class RuleTests
    {
        /// <summary>
        /// The data folder beside the test assembly, the same files the fixture copies for
        /// JobTests.
        /// </summary>
        private static readonly string Data = Path.Combine(Path.GetDirectoryName(typeof(RuleTests).Assembly.Location), "data");

        /// <summary>
        /// Each message gets a new UUID plus the given request id and data.
        /// </summary>
        private static MessageData Message(string requestId, string data)
        {
            var message = new MessageData(SerializeData.GetUUID());
            message.SetRequestId(requestId);
            message.SetData(data);
            return message;
        }

        [Fact]
        public void DataProcessSend_GzipsOnlyFramesOver1024BytesAfterTheirHeader()
        {
            // DataProcessSend reads the queue from the config; if no config is loaded, a minimal
            // one with a queue is set, and if one is already loaded its queue is used.
            if (ConfigManager.sysConfigModel == null) ConfigManager.sysConfigModel = new SysConfigModel { Queue = "FenraRen" };
            // The frame header is the operation byte, the message count and the UUID. A record's
            // data starts after the header, a 4-byte queue length, the queue bytes and a 4-byte
            // record length.
            int header = 2 + SerializeData.UUID_LENGTH;
            int queue = SerializeData.StringToByteArray(ConfigManager.Instance.SysConfigModel.Queue).Length;

            byte[] small = SocketConnect.DataProcessSend(new List<MessageData> { Message("r1", "<ROOT>短</ROOT>") });
            Assert.Equal(OperationDefine.CLIENT_SEND, small[0]);
            Assert.Equal(1, small[1]);
            Assert.Equal("<ROOT>短</ROOT>", SocketHelper.FromBytes(small, header + 4 + queue + 4).GetData());

            // 800 copies of a CJK character are 1600 bytes in UTF-16 and 2400 in UTF-8, so the
            // frame is well over 1024 bytes and gets compressed.
            string text = new string('票', 800);
            byte[] large = SocketConnect.DataProcessSend(new List<MessageData> { Message("r2", text) });
            // In a compressed frame the operation byte is stored as 256 - CLIENT_SEND, and
            // ResolutionOperation maps it back. Only the part after the header is compressed, so
            // decompression starts at the header offset.
            Assert.Equal(256 - OperationDefine.CLIENT_SEND, large[0]);
            Assert.Equal(OperationDefine.CLIENT_SEND, SocketHelper.ResolutionOperation(large));
            byte[] body = SocketHelper.Decompress(large, header);
            MessageData record = SocketHelper.FromBytes(body, 4 + queue + 4);
            Assert.Equal("r2", record.GetRequestId());
            Assert.Equal(text, record.GetData());
        }

        [Fact]
        public void ListenFrame_YieldsItsMessageAndTruncationIsRejected()
        {
            // The listen frame is built by hand: operation, count 1, queue length and queue, then
            // record length and record.
            byte[] record = Message("req-9", "<ROOT><JKBM>SKPFPKJ</JKBM></ROOT>").ToBytes();
            byte[] queue = SerializeData.StringToByteArray("661234567890");
            var frame = new List<byte> { OperationDefine.SERVER_LISTENDATA, 1 };
            frame.AddRange(SerializeData.IntToByteArray(queue.Length));
            frame.AddRange(queue);
            frame.AddRange(SerializeData.IntToByteArray(record.Length));
            frame.AddRange(record);

            MessageData message = SocketHelper.ResolutionListenMessageDatas(frame.ToArray())[0];
            Assert.Equal("req-9", message.GetRequestId());
            Assert.Equal("<ROOT><JKBM>SKPFPKJ</JKBM></ROOT>", message.GetData());
            // Cutting 5 bytes off the end leaves a record shorter than its stated length, and
            // parsing must throw an error whose message starts with 数据非法.
            Exception ex = Assert.ThrowsAny<Exception>(() => SocketHelper.ResolutionListenMessageDatas(frame.GetRange(0, frame.Count - 5).ToArray()));
            Assert.StartsWith("数据非法", ex.Message);
            // GetSocketBytes puts a 4-byte big-endian length in front: 300 = 0x012C gives 0, 0, 1,
            // 0x2C.
            Assert.Equal(new byte[] { 0, 0, 1, 0x2C }, SocketHelper.GetSocketBytes(new byte[300]).AsSpan(0, 4).ToArray());
        }

        [Fact]
        public void JkData_ParsesTheCloudOrderAndWritesTheReplyHeader()
        {
            JkData order = JkData.parse(File.ReadAllText(Path.Combine(Data, "push-skpfpkj.xml")));
            Assert.Equal("SKPFPKJ", order.InterfaceCode);
            Assert.Equal("SKPFPKJ-0001", order.InterfaceId);
            Assert.Contains("<business comment=\"发票开具\" id=\"FPKJ\">", order.body);

            // A reply built from the order must parse back with the same interface code and the
            // same body, CDATA included, and its RETURNMSG text must have & escaped as &amp;.
            order.returncode = "0";
            order.returnmsg = "开具成功&已打印";
            order.body = "<business id=\"FPKJ\"><returnmsg><![CDATA[A&B]]></returnmsg></business>";
            JkData reply = JkData.parse(JkData.toXml(order));
            Assert.Equal("SKPFPKJ", reply.InterfaceCode);
            Assert.Equal("91440300MA5D8X2K1Q", reply.TaxpayerId);
            Assert.Equal(order.body, reply.body);
            Assert.Contains("<RETURNCODE>0</RETURNCODE>", JkData.toXml(order));
            Assert.Contains("<RETURNMSG>开具成功&amp;已打印</RETURNMSG>", JkData.toXml(order));
        }

        [Fact]
        public void FpkjReplies_EscapeTheTaxCodeAndCarryTheCheckCodeOnlyForElectronicAndPlainInvoices()
        {
            // The type code goes in with Replace and not string.Format, because the JSON's own
            // braces would break Format.
            string issued = "{\"result\":\"true\",\"data\":{\"InvoiceTypeCode\":\"{0}\",\"InvoiceCode\":\"044031900111\",\"InvoiceNo\":\"10000001\",\"IssueDate\":\"2026-12-14 10:00:00\",\"TotalAmount\":1000,\"TaxControlCode\":\"12<3>4&5\",\"CheckCode\":\"01234567890123456789\",\"returncode\":\"0\",\"returnmsg\":\"成功\"}}";
            string electronic = SocketConnect.FpkjReturnXml(issued.Replace("{0}", "026"));
            Assert.Contains("<skm>12&lt;3&gt;4&amp;5</skm>", electronic);
            Assert.Contains("<jym>01234567890123456789</jym>", electronic);
            Assert.Contains("<fphm>10000001</fphm>", electronic);
            // Type 004 gets no check code element, while type 026 does.
            Assert.DoesNotContain("<jym>", SocketConnect.FpkjReturnXml(issued.Replace("{0}", "004")));
            Assert.Contains("<returncode>1111111</returncode>", SocketConnect.FpkjFalseXml("{\"result\":\"false\"}"));
        }

        [Fact]
        public void IssueOrderXml_BecomesTheInputJsonForTheInvoicingSoftware()
        {
            // The order's body becomes the business model; its input, serialized to JSON, is what
            // the invoicing software gets, and hjje keeps the text "1000.00".
            business bus = XmlChangeModel.XmlToModel<business>(JkData.parse(File.ReadAllText(Path.Combine(Data, "push-skpfpkj.xml"))).body);
            Assert.Equal("FPKJ", bus.id);
            Assert.Equal("1", bus.body.yylxdm);
            string json = new JavaScriptSerializer().Serialize(bus.body.input);
            Assert.Contains("\"fplxdm\":\"026\"", json);
            Assert.Contains("\"hjje\":\"1000.00\"", json);
            Assert.Contains("\"GoodsName\":\"办公用品\"", json);

            // The order's goods line has no ggxh (specification).
            DocumentModel line = Assert.Single(JkData.GetDocumentModels(JkData.parse(File.ReadAllText(Path.Combine(Data, "push-skpfpkj.xml"))).body));
            Assert.Equal("办公用品", line.Goods);
            Assert.Null(line.ModelNumber);
            Assert.Equal("箱", line.Unit);
        }

        private static void UseHost()
        {
            // Only set when no host exists yet, so a host that is already set is kept; the empty
            // settings path is passed as is.
            if (StaticHost.Host == null)
            {
                string root = Path.Combine(Path.GetTempPath(), "fenraren-rules-" + Guid.NewGuid().ToString("N"));
                StaticHost.Host = new PluginHostServices("", Path.Combine(root, "user"), Path.Combine(root, "sys"), Path.Combine(root, "host.log"));
            }
        }

        [Fact]
        public void SqlLite_KeepsAFailedInvoiceUntilDeletedByNumberAndCode()
        {
            UseHost();
            // The seller tax number and the error message both contain an apostrophe, so insert,
            // search and delete must work with quotes in values.
            var model = new HXFPModel { InvoiceKind = "026", InvoiceCode = "1234567890", InvoiceNo = "00000001", IssueDate = "2019-03-04 10:00:00", SellerTaxNo = "O'Brien" };
            Assert.True(SqlLite.InsertTable(model, new PostResultModel { Success = false, ErrorMessage = "拒绝'接收" }, "{\"InvoiceNo\":\"00000001\"}"));
            Assert.True(SqlLite.GetInvoice("00000001", "1234567890", "026"));
            // SearchData selects by issue date and returns the stored JSON, so the March range
            // finds the row and the April range finds nothing.
            Assert.Equal(new List<string> { "{\"InvoiceNo\":\"00000001\"}" }, SqlLite.SearchData("2019-03-01", "2019-03-31"));
            Assert.Empty(SqlLite.SearchData("2019-04-01", "2019-04-30"));
            // Deletion is by number, code and kind, in the same order as GetInvoice.
            Assert.True(SqlLite.DeleteInvoice("00000001", "1234567890", "026"));
            Assert.False(SqlLite.GetInvoice("00000001", "1234567890", "026"));
        }

        [Fact]
        public void SqlLite_HeadTableForgetsHeadsOlderThanAnHour()
        {
            UseHost();
            // One head is two hours old and one ten minutes old; GetHeadTable must return the
            // recent one and leave out the one older than an hour.
            SqlLite.insertHeadTable("rule-old", DateTime.Now.AddHours(-2).ToString("yyyy-MM-dd HH:mm:ss"));
            SqlLite.insertHeadTable("rule-new", DateTime.Now.AddMinutes(-10).ToString("yyyy-MM-dd HH:mm:ss"));
            List<HeadMessage> heads = SqlLite.GetHeadTable();
            Assert.Contains(heads, h => h.uniqueCode == "rule-new");
            Assert.DoesNotContain(heads, h => h.uniqueCode == "rule-old");
        }
    }
}
