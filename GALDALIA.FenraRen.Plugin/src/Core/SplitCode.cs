using System;

namespace GALDALIA.FenraRen.Plugin.Core
{
   public class SplitCode
    { 
        /// <summary>
        /// 字符串拆分
        /// </summary>
        /// <param name="text">字符串</param>
        /// <param name="code">//未分割符,用于拆分文本字符串的字符。</param>
        /// <returns>拆分后的字符串集合</returns>
        public static string[] SplitString(string text, char code)
        {
            // Empty pieces are kept: "a,,b" gives "a", "" and "b". Null text throws.
            return text.Split(code);
        }
    }
}
