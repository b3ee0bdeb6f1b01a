/*
 * Declares static settings shared by every ZentaNia form and the delegate types used to pass
 * updates to the form. The form also implements IMessageFilter, so it can be registered to see
 * messages before they are dispatched. WorkInfo is a plain holder for the state of one run:
 * per-device arrays, the current task and step, error counters, the latest pressure and current
 * readings, and timestamps.
 */
namespace ZentaNia
{
   using DevExpress.XtraEditors;
   using FluentFTP;
   using Microsoft.Win32;
   using NPOI.HSSF.Util;
   using NPOI.SS.UserModel;
   using NPOI.SS.Util;
   using System;
   using System.Data.OleDb;
   using System.IO.Ports;
   using System.Management;
   using System.Security.Cryptography;
   using System.Windows.Forms;
   using FenvoVel;

    public partial class ZentaNia : XtraForm, IMessageFilter
    {
        /// <summary>
        /// Nine bracketed task labels held in a fixed order.
        /// </summary>
        private static string[] mTaskName = new string[] { "[写变送器参数]", "[4mA微调]", "[20mA微调]", "[PV调零]", "[低点微调]", "[高点微调]", "[压力点检测]", "[计算结果]", "[完成]" };
        /// <summary>
        /// A single static 120-byte buffer, so every form instance shares it.
        /// </summary>
        private static byte[] mHartDataBuf = new byte[120];
        /// <summary>
        /// Ends with a backslash so file names such as mIniName can be appended directly.
        /// </summary>
        private static string mRunDir = System.Windows.Forms.Application.StartupPath + "\\";
        /// <summary>
        /// Both base URLs end with a slash, so mUpgradeName or mAppName can be appended directly to
        /// form a download address.
        /// </summary>
        private static string mUpgradeExeUrl = "http://updates.example/pcTools/upgrade/";
        private static string mAppUrl = "http://updates.example/pcTools/ZentaNiaTest/";
        private static string mUpgradeName = "upgrade.exe";
        private static string mAppName = "ZentaNiaTest.exe";
        private static string mIniName = "config.ini";
        private static string mIniName_ = "config_.ini";

        public delegate void MessageBoxUserDelegate(int type, string msg);
        public delegate void UpdateStatusBarDelegate(int barType, string barStr);
        public delegate void UpdateBarErrTipDelegate(string tipStr);
        public delegate void UpdateBarTimeDelegate(int usedMinute);
        /// <summary>
        /// Takes a row index, a field name and a value. complete defaults to false when the caller
        /// leaves it out.
        /// </summary>
        public delegate void UpdateDataTableDelegate(int rowIdx, string fieldName, string fieldValue, bool complete = false);
        public delegate void AppendLogDelegate(string logStr, bool show = true);
        public delegate void UpdateFormTitleDelegate(string titleStr);
    }

    /// <summary>
    /// Nothing here is allocated. The arrays stay null and the counters, flags and timestamps stay
    /// at zero or false until code assigns them.
    /// </summary>
    public class WorkInfo
    {
        public byte[] mfrID;
        public bool[] select;
        public bool[] online;
        /// <summary>
        /// Jagged array: each device has its own byte array, which must be allocated separately.
        /// </summary>
        public byte[][] longAddr;
        public byte[] pvUnit;
        public float[] URV;
        public float[] LRV;
        public int curState;
        public int curTask;
        public int curTaskStep;
        public bool bSwNextChannel;
        /// <summary>
        /// Separate error counters for each kind of link, so a failure on one is counted apart from
        /// the others.
        /// </summary>
        public int cpcErrCount;
        public int ammeterErrCount;
        public int ctrlBoxErrCount;
        public int hartErrCount;
        public byte devIdx;
        public byte presIdx;
        public int direction;
        public int lastValveState;
        public float cpcPres;
        public float ammeterCur;
        public bool currentSteady;
        public bool pressSteady;
        public int totalCnt;
        public float[] pressures;
        public float[] currents;
        public int retryNum;
        public uint lastLogTimestamp;
        public uint lastTimestamp;
        public string reportFilePath;
    }
}
