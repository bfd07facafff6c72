namespace OPC.FendaFen.Business.Common.SystemManage.SystemEnum
{
    /// <summary>
    /// 报警类型
    /// </summary>
    public enum AlarmEnum
    {
        /// <summary>
        /// 无机器报警，初始化
        /// </summary>
        None = 0,
        /// <summary>
        /// 计量超时
        /// </summary>
        TimeOut = 10,
        /// <summary>
        /// 计量超余量
        /// </summary>
        MeasuringSurplus = 20,
        /// <summary>
        /// 称重稳定超时 
        /// </summary>
        ScaleWeightChecking = 30,

        /// <summary>
        /// 电机过载
        /// </summary>
        MotorOverload = 40,

        /// <summary>
        /// 小车前移异常/倾倒桶运动异常/小车传送带控制异常
        /// </summary>
        Abnormal = 50,

        /// <summary>
        /// 系统稳定重量超时
        /// </summary>
        StableTimeOut = 60,

        /// <summary>
        /// 系统感知低料位
        /// </summary>
        Low_Level = 70,
        /// <summary>
        /// 无称量
        /// </summary>
        NoMeasurement = 90,
        /// <summary>
        /// 其他报警
        /// </summary>
        OtherAlarm = 100,
    }
}
