namespace OPC.FendaFen.Business.Common.SystemManage.SystemEnum
{
    /// <summary>
    /// DataUpload is 0, so an unassigned field of this type reads as the high-speed upload flag.
    /// </summary>
    public enum DicDoubleFlagEnum
    {
        /// <summary>
        /// PC后台高速线程使用
        /// </summary>
        DataUpload = 0,
        /// <summary>
        /// PC后台计量线程使用
        /// </summary>
        TankMeasuring = 1,
        ScaleRealValue = 2,
    }
}
