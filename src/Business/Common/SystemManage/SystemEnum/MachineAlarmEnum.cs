namespace OPC.FendaFen.Business.Common.SystemManage.SystemEnum
{
    /// <summary>
    /// 机器报警类型
    /// </summary>
    public enum MachineAlarmEnum
    {
        /// <summary>
        /// 空桶跌落报警
        /// </summary>
        FailureBarrel = 1,

        /// <summary>
        /// 急停报警
        /// </summary>
        EmergencyStop = 2,

        /// <summary>
        /// 小车升降 超时报警
        /// </summary>
        AbnormalLifting = 3,

        /// <summary>
        /// 通讯异常报警
        /// </summary>
        PLC_Communication_PLC = 4,

        /// <summary>
        /// 电机报警
        /// </summary>
        MotorOverload = 5,

        /// <summary>
        /// 空桶不足报警
        /// </summary>
        BarrelInsufficient = 6,

        /// <summary>
        /// 倾翻超时异常
        /// </summary>
        BarrelDischarge = 7,

        /// <summary>
        /// 到达配送位置超时
        /// </summary>
        DeliveryLocation = 8,

        /// <summary>
        /// 手动倾倒违规
        /// </summary>
        ManualIllegal = 9,

        /// <summary>
        /// 空桶电机过载
        /// </summary>
        ConveyorOverload = 10,

        /// <summary>
        /// 小车辊道电机过载
        /// </summary>
        RollerConveyorOverload = 11,

        /// <summary>
        /// 小车传送带异常
        /// </summary>
        AbnormalRollerConveyorOverload = 12,
        /// <summary>
        /// 称量总重超差
        /// </summary>
        TotalWeightOverproof = 13,
        /// <summary>
        /// 小车顶升液压缸动作超时
        /// </summary>
        TroubleshootingPushRodCylinder = 14,
        /// <summary>
        /// M区PLC与视窗设备通讯异常
        /// </summary>
        M_PLC_Communication_PLC = 15,
        /// <summary>
        /// 在线手动接口没有收到计量信号
        /// </summary>
        TimeLimitedFeatures = 16,
    }
}
