/*
 * Mirrors the Win32 COPYDATASTRUCT sent with WM_COPYDATA, where cbData gives the byte count of the
 * block lpData points to.
 */
using System;

namespace GALDALIA.FenraRen.Plugin.PInvoke
{
    /// <summary>
    /// WM_COPYDATA 消息的数据结构
    /// </summary>
    public struct COPYDATASTRUCT
    {
        //自定义结构体，结构体成员必须和C#中的一致     
        public IntPtr dwData;     //要发送的信息     
        public uint cbData;       //发送信息的大小     
        public IntPtr lpData;     //包含发送信息的地址     
    }

    [FlagsAttribute]
    public enum WinMsg
    {
        WM_USER = 0x0400,
        WM_COPYDATA = 0x004A
    }
}
