/*
 * Holds process-wide settings as public static fields that the forms and the socket side share,
 * plus small helpers for day counts, a thread-safe tally of upload results per invoice kind,
 * Unix-second conversion and XML escaping. The Instance singleton's properties return the same
 * static fields, so a value assigned through either route is seen through both. Nothing in this
 * class assigns sysUserModel, _current or sysConfigModel, so they stay null until other code sets
 * them.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using GALDALIA.Plugin.Entity.ConfigModel;
using GALDALIA.Plugin.Entity.InvoiceModel;

namespace GALDALIA.FenraRen.Plugin.Core
{
    /// <summary>
    /// 窗体与socket共用的配置
    /// </summary>
    public class ConfigManager
    {
        /// <summary>
        /// 读取发票的启动参数(SysConfig.json)
        /// </summary>
        public static InvoiceConigurationModel sysUserModel;

        /// <summary>
        /// 当前机器的企业信息(UserConfig.json)
        /// </summary>
        public static UserDataModel _current;

        /// <summary>
        /// 主机参数与DataExtraction.json
        /// </summary>
        public static SysConfigModel sysConfigModel;

        /// <summary>
        /// Read once, when the class is first used; a missing key leaves the field null.
        /// </summary>
        public static string appId = ConfigurationManager.AppSettings["appId"];

        public static string appSecret = ConfigurationManager.AppSettings["appSecret"];

        /// <summary>
        /// 按发票种类统计的上传结果:种类 -> {成功数, 失败数}
        /// </summary>
        public static Dictionary<string, int[]> UploadCounts = new Dictionary<string, int[]>();

        private static readonly ConfigManager instance = new ConfigManager();

        public static ConfigManager Instance
        {
            get { return instance; }
        }

        public UserDataModel Current
        {
            get { return _current; }
        }

        public SysConfigModel SysConfigModel
        {
            get { return sysConfigModel; }
        }

        /// <summary>
        /// 从该日期到今天的天数
        /// </summary>
        public static int GetDays(DateTime date)
        {
            // Both sides are cut to midnight, so the time of day does not matter: a date three
            // days ago at 23:59 gives 3, and a future date gives a negative number.
            return (DateTime.Today - date.Date).Days;
        }

        /// <summary>
        /// 统计上传结果
        /// </summary>
        public static void CacluteCount(string kind, bool success)
        {
            // Locks the dictionary itself; UpStateUserControl takes the same lock while reading,
            // so it never enumerates during an update.
            lock (UploadCounts)
            {
                int[] count;
                // A null kind is stored under the empty string because Dictionary rejects null
                // keys.
                if (!UploadCounts.TryGetValue(kind ?? "", out count))
                {
                    count = new int[2];
                    UploadCounts[kind ?? ""] = count;
                }
                // Slot 0 counts successes and slot 1 failures; the array is changed in place, so
                // it does not have to be stored again.
                count[success ? 0 : 1]++;
            }
        }

        /// <summary>
        /// 时间转为Unix时间戳(秒)
        /// </summary>
        public static long ConertDateTimeInt(DateTime time)
        {
            // DateTimeOffset treats Local and Unspecified times as local time and Utc times as
            // UTC, so on a UTC+8 machine a local time of 1970-01-01 08:00 gives 0.
            return new DateTimeOffset(time).ToUnixTimeSeconds();
        }

        /// <summary>
        /// 税控码转义(&amp; &lt; &gt;)
        /// </summary>
        public static string CodeReplace(string code)
        {
            if (code == null)
            {
                return null;
            }
            // The ampersand is replaced first so the entities added afterwards are not escaped
            // again: "a<b&c" becomes "a&lt;b&amp;c".
            return code.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
        }
    }
}
