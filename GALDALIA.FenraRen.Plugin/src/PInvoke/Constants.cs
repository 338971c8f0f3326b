namespace GALDALIA.FenraRen.Plugin.PInvoke
{
    /// <summary>
    /// 与开票软件往来的WM_COPYDATA命令(dwData),回复带回请求的命令
    /// </summary>
    public class Constants
    {
        /// <summary>
        /// 购票信息查询
        /// </summary>
        public const int SearchInvoice = 513;

        /// <summary>
        /// 发票开具
        /// </summary>
        public const int OpenInvoice = 515;

        /// <summary>
        /// 金税盘登录
        /// </summary>
        public const int LoginInvoice = 517;
    }
}
