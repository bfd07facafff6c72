namespace OPC.FendaFen.Business.Common.SystemManage.SystemEnum
{
    /// <summary>
    /// OPC 数据块组名（ToString() 即通道中的组名）
    /// </summary>
    public enum DataBlockPointNameChinese
    {
        /// <summary>
        /// PC 自动/手动切换
        /// </summary>
        PCControlAuto_Manual,
        /// <summary>
        /// 各秤实时重量
        /// </summary>
        ScaleRealValue,
        /// <summary>
        /// 配方下载
        /// </summary>
        Formula,
    }
}
