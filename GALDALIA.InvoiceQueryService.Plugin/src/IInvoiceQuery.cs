/*
 * Declares the COM vtable layout for a native invoice query object: a caller sets a request
 * string, runs it, then reads a return code, the response length and the response text into a
 * caller-sized buffer.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace GALDALIA.InvoiceQueryService.Plugin
{
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("D7F9D105-9E5E-4443-B64A-32B0108427D5")]
    [ComImportAttribute()]
    public interface IInvoiceQuery
    {
        /// <summary>
        /// Methods must stay in this order, since a ComImport interface maps them to the native
        /// vtable slots by position.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void SetRequestStr(string setRequestStr); //设置请求参数
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void Execute(); //执行请求函数
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        int GetRetCode(); //获取返回代码
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        int GetRetStrLength(); //获取响应参数字符串长度
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void GetRetStr(System.Text.StringBuilder value); //获取响应参数Json字符串
    }
}
