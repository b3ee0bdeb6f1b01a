/*
 * Appends messages to one file per day, log\yyyy-MM-dd.log under the application base directory,
 * through a single static writer kept open between calls. Write and Dispose share one lock. A
 * failure while opening or writing is swallowed, so that message is dropped.
 */
using System;
using System.IO;

namespace FenvoVel
{
    /// <summary>
    /// 文件名：Log.cs
    /// 文件功能描述：运行日志，按天（LogType.Daily）写入程序目录下的 log\yyyy-MM-dd.log
    /// </summary>
    public class Log
    {
        private static readonly object mLock = new object();
        private static StreamWriter mWriter;
        private static string mFileName;

        public static void Write(string text, MsgType type)
        {
            Msg msg = new Msg(text, type);
            lock (mLock)
            {
                try
                {
                    string logDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log");
                    string fileName = Path.Combine(logDir, msg.Datetime.ToString("yyyy-MM-dd") + ".log");
                    // Reopens on first use or when the message's date gives a new name. For
                    // example, the first message after midnight switches to the next day's file.
                    if (mWriter == null || fileName != mFileName)
                    {
                        Dispose();
                        Directory.CreateDirectory(logDir);
                        mWriter = new StreamWriter(fileName, true);
                        mFileName = fileName;
                    }
                    mWriter.Write(msg.ToString());
                    mWriter.Flush();
                }
                catch
                {
                }
            }
        }

        public static void Dispose()
        {
            lock (mLock)
            {
                if (mWriter != null)
                {
                    mWriter.Close();
                    mWriter = null;
                }
            }
        }
    }
}
