/*
 * Shared integer codes for task indices, step codes, test direction and status-bar cells.
 */
namespace ZentaNia
{
    /// <summary>
    /// 文件名：Const.cs
    /// 文件功能描述：任务、任务步骤等常量
    /// </summary>
    public class Const
    {
        // 任务，顺序与 mTaskName 一致
        public const int TASK_PREWRITE = 0;
        /// <summary>
        /// The task indices run consecutively from 0 to 8.
        /// </summary>
        public const int TASK_4mA = 1;
        public const int TASK_20mA = 2;
        public const int TASK_PV_ZERO = 3;
        public const int TASK_LOWER_TRIM = 4;
        public const int TASK_UPPER_TRIM = 5;
        public const int TASK_FCTY_TEST = 6;
        public const int TASK_WRITE_PARAM = 7;
        public const int TASK_COMPLETE = 8;

        // 任务步骤
        public const int TASK_READY = 0;
        public const int TASK_CONST = 1;
        public const int TASK_READ = 2;
        public const int TASK_SECTION_CHANGE = 3;
        /// <summary>
        /// TASK_FIX has the same value as TASK_CONST, so a comparison against either one matches
        /// both.
        /// </summary>
        public const int TASK_FIX = 1;

        // 测试方向
        public const int TEST_DIR_UP = 0;
        public const int TEST_DIR_DOWN = 1;

        public const byte BROADCAST = 0;
        public const int CHANNEL_TYPE_IIC = 32;

        // 状态栏单元格
        public const int CELL_INDEX_PRESSURE = 1;
        public const int CELL_INDEX_AMMETER = 2;

        public const int BIAS_POINT_NUM = 3;
        /// <summary>
        /// A standard .NET numeric format with three decimals, so 1.23456 becomes "1.235".
        /// </summary>
        public const string BIAS_DOT_NUM = "F3";
        // 低频日志间隔（秒）
        public const int LOW_LOG_INTERVAL = 1;
        /// <summary>
        /// Equals the index of TP1P2 in the device pane's channel-box list, after 无(单台), CC08C and
        /// M195C.
        /// </summary>
        public const int DEV_TP1P2 = 3;
    }
}
