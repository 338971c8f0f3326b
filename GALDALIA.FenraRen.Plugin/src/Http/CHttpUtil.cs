/*
 * Performs a blocking HTTP GET and returns every outcome as a CResponseResult instead of throwing.
 * Success gives Code "0" with the raw bytes and the decoded text. An error status from the server
 * gives its number, a failure with no response gives the WebException status name, and any other
 * exception gives "-1". Callers have to check Code rather than catch exceptions.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using GALDALIA.FenraRen.Plugin.Model;

namespace GALDALIA.FenraRen.Plugin.Http
{
    public class CHttpUtil
    {
        /// <summary>
        /// GET请求,成功时Code为"0",Message为返回的文本;失败时为错误码和错误信息
        /// </summary>
        /// <param name="url">地址</param>
        /// <param name="contentType">内容类型,空时不设置</param>
        /// <param name="encoding">返回文本的编码</param>
        /// <param name="timeout">超时(毫秒)</param>
        public static CResponseResult HttpGetResult(string url, string contentType, Encoding encoding, int timeout)
        {
            CResponseResult result = new CResponseResult();
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "GET";
                request.Timeout = timeout;
                if (!string.IsNullOrEmpty(contentType))
                {
                    request.ContentType = contentType;
                }
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (MemoryStream stream = new MemoryStream())
                {
                    // The whole body is buffered before decoding, so Bytes and Message hold the
                    // same content.
                    response.GetResponseStream().CopyTo(stream);
                    result.Bytes = stream.ToArray();
                    result.Code = "0";
                    result.Message = encoding.GetString(result.Bytes);
                }
            }
            catch (WebException ex)
            {
                HttpWebResponse response = ex.Response as HttpWebResponse;
                // A 404 reply gives "404", and a timeout with no response gives "Timeout"; in both
                // cases Bytes is left unset.
                result.Code = response != null ? ((int)response.StatusCode).ToString() : ex.Status.ToString();
                result.Message = ex.Message;
            }
            catch (Exception ex)
            {
                result.Code = "-1";
                result.Message = ex.Message;
            }
            return result;
        }
    }
}
