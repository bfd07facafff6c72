namespace OPC.FendaFen.Business.Common.SystemManage.SystemEnum
{
    /// <summary>
    /// OPC 交握组名（ToString() 即通道中的组名）
    /// </summary>
    public enum HandShareDataBlockNameChinese
    {
        /// <summary>
        /// PC 请求系统启动交握
        /// </summary>
        SystemRun,
        /// <summary>
        /// PLC 请求配方下载交握
        /// </summary>
        PCHandShakeFormula,
    }
}
