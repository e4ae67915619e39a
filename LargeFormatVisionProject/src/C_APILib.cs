/*
 * Wraps the Win32 private-profile API so the program can read and write INI values by section and
 * key; each call opens the named file directly, so there is no caching or shared state between
 * calls.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace LargeFormatVisionProject
{
    public sealed class C_APILib
    {
        [DllImport("kernel32", EntryPoint = "WritePrivateProfileString")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString", CharSet = CharSet.Unicode)]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);


        /// <summary>
        /// 写入INI文件
        /// </summary>
        /// <param name="lpSectionName">INI文件键名</param>
        /// <param name="lpKeyName">INI文件中辉应键名</param>
        /// <param name="lpString">INI文件中辉应键值</param>
        /// <param name="lpFilePath">INI文件的完整的路径和文件名</param>
        public static void WriteIni
           (
              string lpSectionName,
              string lpKeyName,
              string lpString,
              string lpFilePath
           )
        {
            // Under the Win32 API, a null key deletes the whole section and a null value deletes
            // the key. Both arguments pass straight through with that meaning.
            WritePrivateProfileString(lpSectionName, lpKeyName, lpString, lpFilePath);
        }

        /// <summary>
        /// 读取INI文件
        /// </summary>
        /// <param name="lpSectionName">INI文件键名</param>
        /// <param name="lpKeyName">INI文件中辉应键名</param>
        /// <param name="lpDefault">无该数据返回记认值</param>
        /// <param name="lpFilePath">INI文件的完整的路径和文件名</param>
        /// <returns></returns>
        public static string ReadIni(string lpSectionName, string lpKeyName, string lpDefault, string lpFilePath)
        {
            // GetPrivateProfileString copies at most 499 characters plus a terminator into this
            // 500-character buffer, so longer values come back cut short. When the section or key
            // is missing, the buffer receives lpDefault instead.
            var temp = new StringBuilder(500);
            GetPrivateProfileString(lpSectionName, lpKeyName, lpDefault, temp, 500, lpFilePath);
            return temp.ToString();
        }
    }
}
