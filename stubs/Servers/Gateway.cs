// Stand-in for the HTTP gateway. GET heads checks the request's sign (SHA-1 of the query values
// and the shared appSecret) and answers the heads of heads.json in the wire format the assistant
// parses: records end with '^', fields are split by '→', the name carries a two-character prefix
// and the other fields before the unique code a one-character prefix. POST upload keeps each
// invoice by code and number: a new one is accepted, a known one gets 已经存在, and one listed
// in refused.txt (code/number a line) is refused. GET invoices lists what it holds.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using GALDALIA.Basic.Util;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GALDALIA.StandInServers
{
    public class Gateway
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string dataDir;
        private readonly string appId;
        private readonly string appSecret;
        private readonly Dictionary<string, string> headTimes = new Dictionary<string, string>();
        public readonly Dictionary<string, string> Invoices = new Dictionary<string, string>();

        public Gateway(int port, string dataDir, string appId, string appSecret)
        {
            this.dataDir = dataDir;
            this.appId = appId;
            this.appSecret = appSecret;
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public void Start()
        {
            listener.Start();
            listener.BeginGetContext(OnRequest, null);
        }

        public void Stop() { listener.Close(); }

        private void OnRequest(IAsyncResult ar)
        {
            HttpListenerContext context;
            try
            {
                context = listener.EndGetContext(ar);
                listener.BeginGetContext(OnRequest, null);
            }
            catch (Exception)
            {
                return;
            }
            int status = 200;
            string answer;
            try
            {
                string path = context.Request.Url.AbsolutePath.TrimEnd('/');
                if (path.EndsWith("/heads"))
                    answer = Heads(HttpUtility.ParseQueryString(context.Request.Url.Query, Encoding.UTF8), out status);
                else if (path.EndsWith("/upload"))
                    answer = Upload(new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd());
                else if (path.EndsWith("/invoices"))
                    lock (Invoices) answer = string.Join("\n", Invoices.Keys) + "\n";
                else
                {
                    status = 404;
                    answer = "not found";
                }
            }
            catch (Exception ex)
            {
                status = 500;
                answer = ex.Message;
            }
            Console.WriteLine("gateway: " + context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " -> " + status);
            byte[] body = Encoding.UTF8.GetBytes(answer);
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/plain; charset=utf-8";
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        public string Heads(NameValueCollection query, out int status)
        {
            string expected = Encrypt.SHA1("2" + query["nsrsbh"] + query["jqbh"] + query["kpddm"] + query["currentTime"] + appId + appSecret);
            if (query["appId"] != appId || !string.Equals(query["sign"], expected, StringComparison.OrdinalIgnoreCase))
            {
                Console.WriteLine("gateway: heads refused, bad sign for " + query["nsrsbh"]);
                status = 403;
                return "sign error";
            }
            status = 200;
            var sb = new StringBuilder();
            foreach (JObject head in JArray.Parse(File.ReadAllText(Path.Combine(dataDir, "heads.json"))))
            {
                string code = (string)head["uniqueCode"];
                lock (headTimes)
                {
                    if (!headTimes.ContainsKey(code)) headTimes[code] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    sb.Append("N:" + head["name"] + "→:" + head["nsrsbh"] + "→:" + head["address"] + "→:" + head["accountNumber"] + "→:" + headTimes[code] + "→" + code + "→^");
                }
            }
            return sb.ToString();
        }

        public string Upload(string json)
        {
            JObject invoice = JObject.Parse(json);
            string key = invoice["InvoiceCode"] + "/" + invoice["InvoiceNo"];
            string refusedPath = Path.Combine(dataDir, "refused.txt");
            bool refused = File.Exists(refusedPath) && File.ReadAllLines(refusedPath).Any(l => l.Trim() == key);
            lock (Invoices)
            {
                string error = refused ? "发票校验未通过,拒绝接收" : Invoices.ContainsKey(key) ? "发票已经存在" : null;
                if (error == null) Invoices[key] = json;
                Console.WriteLine("gateway: upload " + key + " " + (error ?? "accepted"));
                return JsonConvert.SerializeObject(new { Code = error == null ? "0" : "1", Success = error == null, ErrorMessage = error ?? "" });
            }
        }
    }
}
