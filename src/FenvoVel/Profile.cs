/*
 * Reads and writes single INI keys through the Win32 GetPrivateProfileString and
 * WritePrivateProfileString calls. Values are read into a 200-character buffer, so longer values
 * come back cut short. Under the Win32 rules, a file name without a path is looked up in the
 * Windows directory.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace FenvoVel
{
    /// <summary>
    /// 文件名：profile.cs
    /// 文件功能描述：profile文件操作函数
    /// </summary>
    public class Profile
    {
        //读写ini文件需要用到,windows api kernel32.dll
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key,
            string val, string filePath);
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key,
            string defVal, StringBuilder retVal, int size, string filePath);

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key,
            string defVal, byte[] retVal, int size, string filePath);

        /// <summary>
        /// 读整型Ini文件
        /// </summary>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static int ReadIntValue(string section, string key, string filePath)
        {
            //每次从ini中读取多少字节  
            StringBuilder temp = new StringBuilder(200);
            //section=配置节点名称，key=键名，temp=上面，path=路径 
            GetPrivateProfileString(section, key, "", temp, 200, filePath);
            // A missing key yields the empty default, which Int32.Parse rejects with a
            // FormatException, so the caller must handle that.
            return Int32.Parse(temp.ToString());
        }


        /// <summary>
        /// 写整型Ini文件
        /// </summary>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <param name="filePath"></param>
        public static void WriteIntValue(string section, string key, int value, string filePath)
        {
            // Writes the decimal text of value, adding the section or key if it is not there.
            WritePrivateProfileString(section, key, value.ToString(), filePath);
        }


        //读字符型Ini文件
        public static string ReadStringValue(string section, string key, string filePath)
        {
            //每次从ini中读取多少字节  
            StringBuilder temp = new StringBuilder(200);
            //section=配置节点名称，key=键名，temp=上面，path=路径 
            GetPrivateProfileString(section, key, "", temp, 200, filePath);
            // Returns an empty string when the key or the file is missing.
            return temp.ToString();
        }

        //写字符型Ini文件
        public static void WriteStringValue(string section, string key, string value, string filePath)
        {
            WritePrivateProfileString(section, key, value, filePath);
        }
    }
}
