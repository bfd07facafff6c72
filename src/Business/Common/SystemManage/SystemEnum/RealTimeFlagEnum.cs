namespace OPC.FendaFen.Business.Common.SystemManage.SystemEnum
{
    /// <summary>
    /// 线程信号
    /// </summary>
    public enum RealTimeFlagEnum
    {
        /// <summary>
        /// PC通讯状态
        /// </summary>
        PCConnection=0,

        /// <summary>
        /// 与PLC通讯
        /// </summary>
        PLCConnection=1,

        /// <summary>
        /// 计量信号
        /// </summary>
        MeasuringSignals=2,

        /// <summary>
        /// 报警
        /// </summary>
        Alarm=3,

        /// <summary>
        /// 控制点
        /// </summary>
        Control=4,


       

        
    }
}
