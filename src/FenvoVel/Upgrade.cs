/*
 * Downloads one file over HTTP into the project folder. The response is copied in 1 KB chunks,
 * with the message queue pumped between chunks so the form stays responsive. It returns true after
 * the whole body is written and false on any exception, which may leave a partial file behind.
 */
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace FenvoVel
{
    /// <summary>
    /// 文件名：Upgrade.cs
    /// 文件功能描述：升级相关函数
    /// </summary>
    public class Upgrade
    {
        public static bool Download(string url, string downloadFileName, string prjPath, string saveFileName)
        {
            // 创建缓存数组
            byte[] ReadBuffer = new byte[1024];
            // The paths are joined by plain concatenation, so url and prjPath must end with a
            // separator.
            string updateUrl = url + downloadFileName;
            string saveFile = prjPath + saveFileName;

            try
            {
                // 创建 WebRequest 对象和 WebResponse 对象
                HttpWebRequest HttpWebRequestObj = (HttpWebRequest)WebRequest.Create(updateUrl);
                // The 2 s timeout covers getting the response, not the chunk reads.
                HttpWebRequestObj.Timeout = 2000;
                // using: released on a failure too, or the connections run out and later checks hang
                using HttpWebResponse HttpWebResponseObj = (HttpWebResponse)HttpWebRequestObj.GetResponse();
                // 获取远程文件数据流
                Stream remoteStream = HttpWebResponseObj.GetResponseStream();
                // 创建本地文件数据流
                using Stream localStream = new FileStream(saveFile, FileMode.Create);

                int ReadLength = remoteStream.Read(ReadBuffer, 0, ReadBuffer.Length);
                while (ReadLength > 0)
                {
                    Application.DoEvents();
                    localStream.Write(ReadBuffer, 0, ReadLength);
                    ReadLength = remoteStream.Read(ReadBuffer, 0, ReadBuffer.Length);
                }
                localStream.Close();
                remoteStream.Close();
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
