using System;
using System.Text;
using System.Runtime.InteropServices;

namespace GALDALIA.FenraRen.Plugin
{
    //发票查询客户端组件对外接口 
    [ComImport]
    [Guid("D7F9D105-9E5E-4443-B64A-32B0108427D5")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IInvoiceQuery
    {
        //发票查询请求报文
        [PreserveSig]
        void SetRequestStr([MarshalAs(UnmanagedType.LPWStr)][In] string SetRequestStr);
        //执行发票查询
        [PreserveSig]
        void Execute();
        //获取发票查询返回码
        [PreserveSig]
        int GetRetCode();
        //获取发票查询返回报文的长度
        [PreserveSig]
        int GetRetStrLength();
        //获取发票查询返回报文
        [PreserveSig]
        void GetRetStr([MarshalAs(UnmanagedType.LPWStr)][Out] StringBuilder value);
    } 
}
