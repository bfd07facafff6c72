namespace OPC.FendaFen.Business.Common.SystemManage.SystemEnum
{
    /// <summary>
    /// Values start at 1, so a default 0 names no signal. StartTheManualMeasurement (4) and
    /// ManualStopWeighing (5) form the start/stop pair.
    /// </summary>
    public enum ManualMeasuringSignal
    {
        /// <summary>
        /// 手动下载配方
        /// </summary>
        DownloadManualFormulaSignal = 1,
        /// <summary>
        /// 创新轴起降
        /// </summary>
        MachineUpAndDown = 2,
        /// <summary>
        /// 手动移动链条传送带
        /// </summary>
        ManualMobileChainConveyor = 3,
        /// <summary>
        /// 手动称量开始
        /// </summary>
        StartTheManualMeasurement = 4,
        /// <summary>
        /// 手动称量结束
        /// </summary>
        ManualStopWeighing = 5,
        /// <summary>
        /// 称量标定
        /// </summary>
        ScaleCheckStart = 6,
    }
}
