// Stand-in for the plug-in host framework's entities (GALDALIA.Plugin.Entity.*): the members the
// project reads and writes.
using System;
using System.Collections.Generic;
using GALDALIA.Basic.Util;

namespace GALDALIA.Plugin.Entity.ConfigModel
{
    public class UserDataModel
    {
        public string MachineCode { get; set; }
        public string TaxCode { get; set; }
        public string OpenInvoiceCode { get; set; }
        public string CertificateCode { get; set; }
    }

    /// <summary>The host's settings (HostSettings.json) plus the plug-in's DataExtraction.json.</summary>
    public class SysConfigModel
    {
        public string SocketIP { get; set; }
        public int SocketPort { get; set; }
        public string Queue { get; set; }
        public string HttpUrl { get; set; }
        public string SecretKeyUrl { get; set; }
        public string BaseUrl { get; set; }
        public string Version { get; set; }
        public string IsOpenInvoice { get; set; }
        public string IsRead { get; set; }
        public string OftenTime { get; set; }
    }
}

namespace GALDALIA.Plugin.Entity.InvoiceModel
{
    public class InvoiceConigurationModel
    {
        public string StartTime { get; set; }
        public string EndTime { get; set; }
        public string DiskType { get; set; }
    }
}

namespace GALDALIA.Plugin.Entity.NetworkChannel
{
    public class HttpConfig
    {
    }

    public class HttpPostParams
    {
        public string URL { get; set; }
        public string SecretKeyUrl { get; set; }
        public bool IsCompress { get; set; }
        public bool IsEncryption { get; set; }
        public string PostData { get; set; }
    }

    public class PostResultModel
    {
        public string Code { get; set; }
        public bool Success { get; set; }
        public string ErrorMessage { get; set; }
    }

    public class SocketParams
    {
        public string ServerIp { get; set; }
        public int ServerPort { get; set; }
    }

    /// <summary>
    /// One message record: UUID_LENGTH bytes of id, int length and request id, a type byte, int
    /// length and the data; the layout SocketHelper.FromBytes reads.
    /// </summary>
    public class MessageData
    {
        private readonly string uuid;
        private string requestId = string.Empty;
        private string data = string.Empty;

        public MessageData(string uuid) { this.uuid = uuid; }

        public void SetRequestId(string value) { requestId = value; }
        public string GetRequestId() { return requestId; }
        public void SetData(string value) { data = value; }
        public string GetData() { return data; }

        public byte[] ToBytes()
        {
            byte[] id = SerializeData.StringToByteArray(requestId);
            byte[] body = SerializeData.StringToByteArray(data);
            var result = new List<byte>();
            result.AddRange(SerializeData.GetData(SerializeData.StringToByteArray(uuid.PadRight(SerializeData.UUID_LENGTH)), 0, SerializeData.UUID_LENGTH));
            result.AddRange(SerializeData.IntToByteArray(id.Length));
            result.AddRange(id);
            result.Add(SerializeData.TYPE_STRING);
            result.AddRange(SerializeData.IntToByteArray(body.Length));
            result.AddRange(body);
            return result.ToArray();
        }
    }
}
