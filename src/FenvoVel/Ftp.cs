/*
 * Uploads one local file into the Calibration folder of a fixed FTP server under its own file
 * name. The connection is disposed after use, and any failure is swallowed, so the caller gets no
 * result.
 */
using FluentFTP;

namespace FenvoVel
{
    /// <summary>
    /// 文件名：Ftp.cs
    /// 文件功能描述：Ftp相关函数
    /// </summary>
    public class Ftp
    {
        //上传本地文件
        public static void UploadFile(string localPath)
        {
            try
            {
                using FtpClient conn = new FtpClient("ftp://upload.example/");
                conn.Credentials = new System.Net.NetworkCredential("FTP_USER_PLACEHOLDER", "FTP_PASSWORD_PLACEHOLDER");

                conn.UploadFile(localPath, "Calibration/" + System.IO.Path.GetFileName(localPath));
            }
            catch
            {

            }
        }
    }
}
