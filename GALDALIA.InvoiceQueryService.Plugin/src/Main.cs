/*
 * Command-line entry that queries invoices over a date range through a native library and prints
 * the response. GetData picks a native export by invoice type to obtain the query object, sends a
 * JSON request with the two dates, runs it, then sizes a buffer from the reported length and
 * copies the response into it.
 */
using System;

namespace GALDALIA.InvoiceQueryService.Plugin
{
    public class Program
    {
        public static void Main(string[] args)
        {
            // Expects type, start date and end date as the first three arguments; fewer than three
            // throws IndexOutOfRangeException.
            Console.WriteLine(InvoiceQuery.GetData(args[0], args[1], args[2]));
        }
    }
    public class InvoiceQuery
    {

        [System.Runtime.InteropServices.DllImportAttribute("fpjk.dll", EntryPoint = "HxfpQuery", CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern void ReceiveInterface(out GALDALIA.FenraRen.Plugin.IInvoiceQuery invoice);
        [System.Runtime.InteropServices.DllImportAttribute("fpjk.dll", EntryPoint = "BwfpQuery", CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern void BwReceiveInterface(out GALDALIA.FenraRen.Plugin.IInvoiceQuery invoice);

        public static string GetData(string type, string startDate, string endDate)
        {
            GALDALIA.FenraRen.Plugin.IInvoiceQuery iInvoice = null;
            // Only "1" and "2" fetch an interface; any other type is reported as unsupported.
            if (type == "1")
            {
                BwReceiveInterface(out iInvoice); //接收接口
            }
            else if (type == "2")
            {
                ReceiveInterface(out iInvoice); //接收接口
            }
            else
            {
                throw new ArgumentException("不支持的发票类型: " + type, "type");
            }

            // Dates are pasted in verbatim, so they must not contain quote characters; the xfsh
            // and gfsh fields are always sent empty.
            string strData = "{\"start_date\":\"" + startDate + "\",\"end_date\":\"" + endDate + "\",\"xfsh\":\"\",\"gfsh\":\"\"}";
            iInvoice.SetRequestStr(strData); //设置请求参数，示例：{"start_date":"2020-08-20","end_date":"2020-08-20","xfsh":"","gfsh":""}
            iInvoice.Execute(); //执行请求
            int Rtn = iInvoice.GetRetCode();
            int ret_str_length = iInvoice.GetRetStrLength(); //获取响应参数字符串长度
            // Capacity is twice the reported length plus one: a length of 10 gives room for 21
            // characters.
            System.Text.StringBuilder Dest = new System.Text.StringBuilder(ret_str_length * 2 + 1);
            iInvoice.GetRetStr(Dest); //获取响应参数，其可转换为json格式
            //返回json结果
            return Dest.ToString();
        }
    }

}
