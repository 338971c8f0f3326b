/*
 * Drives the tax disk library through a native object. CreateObj returns the object pointer. Each
 * wrapper passes that pointer and a slot index (0 to 3) to FPYTTForm.GetInterfaceMethod to get a
 * delegate, then calls it with the same pointer as the this argument. Each delegate signature has
 * to match its native function exactly.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace GALDALIA.FenraRen.Plugin.PInvoke
{
    /// <summary>
    /// 金税盘接口(OpenDisk.dll),与开票接口一样由CreateObj创建,按序号取函数
    /// </summary>
    public class OpenDisk
    {
        [DllImport("OpenDisk.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr CreateObj();

        /// <summary>
        /// ThisCall passes the object pointer the way a native member function expects it; a wrong
        /// convention corrupts the call stack.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.ThisCall)]
        private delegate bool OpenDisk_InitializeHandler([In]IntPtr @this);

        [UnmanagedFunctionPointer(CallingConvention.ThisCall)]
        private delegate bool OpenDisk_IsAvaliableVerHandler([In]IntPtr @this);

        /// <summary>
        /// For an [Out] StringBuilder, the marshaller passes a buffer as large as the builder's
        /// capacity and copies the text back after the call.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.ThisCall)]
        private delegate bool OpenDisk_GetStringHandler([In]IntPtr @this, [Out] StringBuilder value);

        /// <summary>
        /// 初始化金税盘
        /// </summary>
        public static bool Initialize(IntPtr ptr)
        {
            return FPYTTForm.GetInterfaceMethod<OpenDisk_InitializeHandler>(ptr, 0)(ptr);
        }

        /// <summary>
        /// 检查版本是否可用
        /// </summary>
        public static bool IsAvaliableVer(IntPtr ptr)
        {
            return FPYTTForm.GetInterfaceMethod<OpenDisk_IsAvaliableVerHandler>(ptr, 1)(ptr);
        }

        /// <summary>
        /// 获取机器编号
        /// </summary>
        public static bool GetTaxCardNumber(IntPtr ptr, ref StringBuilder value)
        {
            // Whatever builder the caller passed in is replaced; its capacity of 256 characters
            // sets the size of the buffer given to the native function.
            value = new StringBuilder(256);
            return FPYTTForm.GetInterfaceMethod<OpenDisk_GetStringHandler>(ptr, 2)(ptr, value);
        }

        /// <summary>
        /// 获取企业税号
        /// </summary>
        public static bool GetTaxCode(IntPtr ptr, ref StringBuilder value)
        {
            value = new StringBuilder(256);
            return FPYTTForm.GetInterfaceMethod<OpenDisk_GetStringHandler>(ptr, 3)(ptr, value);
        }
    }
}
