namespace OPC.FendaFen.Business.Common.SystemManage.SystemEnum
{
    /// <summary>
    /// IDLE is 0, so an unassigned state reads as idle; 5 to 9 are unused.
    /// </summary>
    public enum RunningState
    {
        IDLE = 0,//默认
        Ready = 1,//准备开始
        RUNNING = 2,//运行
        Pause = 3,//暂停
        MANUAL = 4,//在线手动平台    
        Error = 10,//运行时报警 不能移除
    }
}
