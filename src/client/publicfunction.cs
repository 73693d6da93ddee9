/*
 * Static helpers for the client. They check connectivity through wininet, append a daily log file
 * in a "log" folder beside the executable, and convert image files to Base64 text and back into a
 * Bitmap, falling back to an error image. LoadXML reads the configuration XML at XmlUrl and maps
 * its "url" nodes onto a new ParamMain, so callers get the purchase and version links in one
 * object.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Runtime.InteropServices;

namespace client
{
    public class publicfunction
    {
        /// <summary>
        /// 检查是否存在网络的连接
        /// </summary>
        [DllImport("wininet.dll")]
        extern static bool InternetGetConnectedState(out int flags, int reserved);

        /// <summary>
        /// 获取当前程序目录
        /// </summary>
        public static string GetPath
        {
            get
            {
                // StartupPath has no trailing separator, so the added backslash lets callers
                // append names directly, as in GetPath + "log".
                return Application.StartupPath + "\\";
            }
        }

        /// <summary>
        /// xml地址
        /// </summary>
        public static string XmlUrl
        {
            get
            {
                return "http://www.mapcut.example/mapcutsteup.xml";
            }
        }

        /// <summary>
        /// 检查是否存在网络的连接
        /// </summary>
        public static Boolean IsConnectedToInternet()
        {
            // flags receives the connection flags and is ignored. The second argument is reserved
            // and must be 0.
            int flags;
            return InternetGetConnectedState(out flags, 0);
        }

        /// <summary>
        /// 文件日志记录
        /// </summary>
        /// <param name="mes"></param>
        public static void Log(string mes)
        {
            // The file name holds only the day, so all messages from one day go to the same file.
            string d = DateTime.Now.ToString("yyyy-MM-dd") + ".txt";
            string pathstr = GetPath + "log";
            // AppendAllText creates a missing file but not a missing folder, so the folder is
            // created first.
            if (!Directory.Exists(pathstr))
            {
                Directory.CreateDirectory(pathstr);
            }
            d = GetPath+"log\\" + d;
            // Each line ends with CRLF and is stamped with the date only, not the time.
            File.AppendAllText(d, mes + " 【" + DateTime.Now.ToString("yyyy-MM-dd") + "】\r\n");
        }

        /// <summary>
        /// 图片序列化
        /// </summary>
        /// <param name="imagePath"></param>
        /// <returns></returns>
        public static string SetImages(string imagePath)
        {
            // A missing file yields "", which GetImages turns back into the error image.
            if (System.IO.File.Exists(imagePath))
            {
                System.IO.FileStream fileStream = new System.IO.FileStream(imagePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                byte[] imagebytes = new byte[fileStream.Length];
                fileStream.Read(imagebytes, 0, Convert.ToInt32(fileStream.Length));
                fileStream.Close();
                return System.Convert.ToBase64String(imagebytes);
            }
            return "";
        }

        /// <summary>
        /// 图片字符串还原图片
        /// </summary>
        /// <param name="byteStr"></param>
        /// <returns></returns>
        public static System.Drawing.Bitmap GetImages(string byteStr)
        {
            try
            {
                // A null string fails this test but then throws in FromBase64String, so it also
                // ends in the catch and gets the fallback image.
                if (byteStr == "")
                {
                    return client.Properties.Resources.errorphont;
                }
                byte[] imgbytes = System.Convert.FromBase64String(byteStr);
                System.IO.MemoryStream stream = new System.IO.MemoryStream(imgbytes);
                // The MemoryStream is left open because a Bitmap built from a stream needs that
                // stream for its whole lifetime.
                return new System.Drawing.Bitmap(stream);
            }
            catch
            {
                // Reached for invalid Base64 or for bytes that are not a readable image.
                return client.Properties.Resources.errorphont;
            }
        }

        public static ParamMain LoadXML()
        {
            ParamMain param = new ParamMain();
            try
            {
                XmlDocument doc = new XmlDocument();
                XmlReaderSettings settings = new XmlReaderSettings();
                // Ignore lets a document that has a DOCTYPE load without throwing, and the DTD is
                // skipped.
                settings.DtdProcessing = DtdProcessing.Ignore;
                using (XmlReader reader = XmlReader.Create(publicfunction.XmlUrl, settings))
                {
                    doc.Load(reader);
                }
                XmlElement xmlitems = doc.DocumentElement;

                // GetElementsByTagName searches all descendants, not only direct children.
                XmlNodeList xmlnode = xmlitems.GetElementsByTagName("url");
                foreach (XmlNode node in xmlnode)
                {
                    // The name attribute selects which properties are filled. A missing attribute
                    // gives "", and unknown names are ignored. A later node with the same name
                    // overwrites the earlier values.
                    string url = ((XmlElement)node).GetAttribute("name");
                    XmlNodeList buy = ((XmlElement)node).GetElementsByTagName("buy");
                    XmlNodeList view = ((XmlElement)node).GetElementsByTagName("view");
                    switch (url)
                    {
                        case "cuturl":
                            // Replacing '|' with '&' turns a stored value such as "p?a=1|b=2" into
                            // "p?a=1&b=2". This node reads only its "buy" child. If that child is
                            // missing, buy[0] is null and the exception blanks everything.
                            param.BuyCutSetupUrl = buy[0].InnerText.Replace("|", "&");
                            break;
                        case "mapurl":
                            param.BuyMapUrl = buy[0].InnerText.Replace("|", "&");
                            param.ViewMapUrl = view[0].InnerText.Replace("|", "&");
                            break;
                        case "wpurl":
                            param.BuyWpUrl = buy[0].InnerText.Replace("|", "&");
                            param.ViewWpUrl = view[0].InnerText.Replace("|", "&");
                            break;
                        case "dataurl":
                            param.BuyDataUrl = buy[0].InnerText.Replace("|", "&");
                            param.ViewDataUrl = view[0].InnerText.Replace("|", "&");
                            break;
                        // For this node, "buy" holds the version URL and "view" holds the new
                        // version number.
                        case "version":
                            param.VersionUrl = buy[0].InnerText.Replace("|", "&");
                            param.NewVersionNo = view[0].InnerText.Replace("|", "&");
                            break;
                    }
                }
            }
            catch
            {
                // Any failure discards the values read so far and sets all nine strings to "",
                // whereas after a successful load unmatched properties stay null.
                param.VersionUrl = "";
                param.ViewDataUrl = "";
                param.ViewMapUrl = "";
                param.ViewWpUrl = "";
                param.BuyCutSetupUrl = "";
                param.BuyDataUrl = "";
                param.BuyMapUrl = "";
                param.BuyWpUrl = "";
                param.NewVersionNo = "";
            }
            return param;
        }
    }
}
