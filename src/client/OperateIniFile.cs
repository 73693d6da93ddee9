using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace client
{
    /// <summary>
    /// Reads and writes INI values through the Windows profile API and only ever works on a file
    /// that already exists.
    /// </summary>
    public class OperateIniFile
    {
        /// <summary>
        /// 用于读取Ini文件
        /// </summary>
        /// <param name="Section">节点名</param>
        /// <param name="Key">键名</param>
        /// <param name="NoText">指定默认值</param>
        /// <param name="iniFilePath">文件路径</param>
        /// <returns>读取内容,如果为空返回NoText</returns>
        public static string ReadIniData(string Section, string Key, string NoText, string iniFilePath)
        {
            // A missing file yields an empty string, not NoText; NoText comes back only when the
            // file exists but the section or key does not.
            if (File.Exists(iniFilePath))
            {
                // Values longer than 1023 characters come back cut short, since the 1024-character
                // buffer includes the terminator.
                StringBuilder temp = new StringBuilder(1024);
                GetPrivateProfileString(Section, Key, NoText, temp, 1024, iniFilePath);
                return temp.ToString();
            }
            else
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// 写入Ini文件
        /// </summary>
        /// <param name="Section">节点名</param>
        /// <param name="Key">键名</param>
        /// <param name="Value">值</param>
        /// <param name="iniFilePath">文件路径</param>
        public static bool WriteIniData(string Section, string Key, string Value, string iniFilePath)
        {
            // The file is never created here; a missing file makes the write report false.
            if (File.Exists(iniFilePath))
            {
                // Zero from WritePrivateProfileString means the write failed.
                if (WritePrivateProfileString(Section, Key, Value, iniFilePath) == 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 声明自定义INI文件写入函数
        /// </summary>
        /// <param name="section">将文件信息写入到哪个节点下</param>
        /// <param name="key">将文件信息写入到节点下的那个键下</param>
        /// <param name="val">将此内容作为文本信息写入到节点和键下</param>
        /// <param name="filePath">具体的ini文件路径</param>
        [DllImport("kernel32")]
        private static extern int WritePrivateProfileString(string section, string key, string val, string filePath);


        /// <summary>
        /// 声明自定义INI文件读取函数
        /// </summary>
        /// <param name="section">要读取的小节名</param>
        /// <param name="key">要从那个键下读取键值</param>
        /// <param name="def">如果读取不到，则返回此默认值</param>
        /// <param name="retVal">将要输出的内容</param> 
        /// <param name="size">将要输出的长度limit</param>
        /// <param name="filePath">要读取的目标INI文件路径</param>
        [DllImport("kernel32")]
        private static extern long GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);
    }
}
