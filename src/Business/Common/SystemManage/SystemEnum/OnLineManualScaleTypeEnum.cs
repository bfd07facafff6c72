namespace OPC.FendaFen.Business.Common.SystemManage.SystemEnum
{
    /// <summary>
    /// 手动称量类型
    /// </summary>
    public enum OnLineManualScaleTypeEnum
    {
         /// <summary>
        /// 0:无在线手动称量
        /// </summary>
        NoManualScale = 0,
        /// <summary>
        /// 1:虚拟桶手动称量
        /// </summary>
        VirtualManualScale = 1,
        /// <summary>
        /// 2:整批完成计量
        /// </summary>
        BatchCompleteMetering=2,
        /// <summary>
        /// 3:整批开始计量
        /// </summary>
        BatchStartMetering=3,
    }
}
