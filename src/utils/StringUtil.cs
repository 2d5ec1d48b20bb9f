using System.Security.Cryptography;
using System.Text;

namespace com.selredor.salvation.utils
{
    /// <summary>
    /// String helpers.
    /// </summary>
    public class StringUtil
    {
        /// <summary>
        /// 计算MD5
        /// </summary>
        /// <param name="str">原字符串，按UTF-8编码</param>
        /// <returns>32位小写十六进制MD5</returns>
        public static string Md5(string str)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(str));
                StringBuilder sb = new StringBuilder();
                foreach (byte b in hash)
                {
                    sb.Append(b.ToString("x2"));
                }
                return sb.ToString();
            }
        }
    }
}
