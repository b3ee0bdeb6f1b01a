namespace FenvoVel
{
    // 数据记录、报警的频度：每天、每周、每月、每年
    public enum LogType
    {
        Daily = 0,
        Weekly = 1,
        Monthly = 2,
        Annually = 3,
    }

    // 消息类型 0-无效 1-提示（蓝色） 2-警告（黄色） 3-错误（红色） 4-成功（绿色）
    public enum MsgType
    {
        /// <summary>
        /// Keep these numbers in step with the codes listed above.
        /// </summary>
        Unknown = 0,
        Information = 1,
        Warning = 2,
        Error = 3,
        Success = 4,
    }
}
