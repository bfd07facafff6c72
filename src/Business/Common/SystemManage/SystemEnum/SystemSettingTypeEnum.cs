namespace OPC.FendaFen.Business.Common.SystemManage.SystemEnum
{
    public enum SystemSettingTypeEnum
    {
        /// <summary>
        /// An unassigned field holds this 0 member. Opening and closing vibration prompts are two
        /// separate codes (1 and 2) rather than one value with an on/off flag.
        /// </summary>
        defualt = 0,
        /// <summary>
        /// 开启振动提示
        /// </summary>
        VibrationOpen = 1,
        /// <summary>
        /// 关闭振动提示
        /// </summary>
        VibrationClose = 2,
        /// <summary>
        /// 计量超时
        /// </summary>
        MeasuringTimeout = 3,
        /// <summary>
        /// 其他系统参数
        /// </summary>
        OtherSystemParameter = 4,
        /// <summary>
        /// 线体类型 1:单机线 2:多机线
        /// </summary>
        MachineType = 5,
        /// <summary>
        /// 桶是否三种重量类型
        /// </summary>
        BucketType = 6,
        /// <summary>
        /// 空回测试使用
        /// </summary>
        EmptyMachine = 7,
    }
}
