namespace OPC.FendaFen.Business.Common.SystemManage.SystemEnum
{
    /// <summary>
    /// Groups are spaced with gaps. 3–10, 13–20, 23–30, 32–33 and 38–80 have no member, and
    /// ConveyorJogLight (83) follows the platform pair 81/82.
    /// </summary>
    public enum ControlPointEnum
    {
        /// <summary>
        /// Each start/request pair differs by one and the pairs sit ten apart: formula 1/2, data
        /// 11/12, empty-bucket scale check 21/22.
        /// </summary>
        PLCFormulaStart = 1,
        PLCFormulaRequest = 2,
        PLCDataStart = 11,
        PLCDataRequest = 12,
        PLCEmptyBucketCheckScaleStart = 21,
        PLCEmptyBucketCheckScaleRequest = 22,


        /// <summary>
        /// 计量暂停
        /// </summary>
        Pause = 31,
        /// <summary>
        ///  计量继续
        /// </summary>
        Measureing = 34,
        /// <summary>
        /// 自动计量
        /// </summary>
        Auto = 35,
        /// <summary>
        ///  手动称量
        /// </summary>
        Manual = 36,
        /// <summary>
        /// 手动计量
        /// </summary>
        ManualMeasurement = 37,
        /// <summary>
        /// 平台上升
        /// </summary>
        PlatformUp = 81,
        /// <summary>
        /// 平台下降
        /// </summary>
        PlatformDn = 82,
        /// <summary>
        /// 空桶输送带
        /// </summary>
        ConveyorJogLight = 83,
        /// <summary>
        /// 桶⑴空桶
        /// </summary>
        BucketNo_NO_01 = 1001,
        /// <summary>
        /// 桶⑵空桶
        /// </summary>
        BucketNo_NO_02 = 1002,
        /// <summary>
        /// 桶⑶空桶
        /// </summary>
        BucketNo_NO_03 = 1003,
        /// <summary>
        /// 桶⑷空桶
        /// </summary>
        BucketNo_NO_04 = 1004,
        /// <summary>
        /// 桶⑸空桶
        /// </summary>
        BucketNo_NO_05 = 1005,
        /// <summary>
        /// 桶⑹空桶
        /// </summary>
        BucketNo_NO_06 = 1006,
        /// <summary>
        /// 桶⑺空桶
        /// </summary>
        BucketNo_NO_07 = 1007,
        /// <summary>
        /// 桶⑻空桶
        /// </summary>
        BucketNo_NO_08 = 1008,
        /// <summary>
        /// 桶⑼空桶
        /// </summary>
        BucketNo_NO_09 = 1009,
        /// <summary>
        /// 桶⑽空桶
        /// </summary>
        BucketNo_NO_10 = 1010,
        /// <summary>
        /// 桶⑾空桶
        /// </summary>
        BucketNo_NO_11 = 1011,
        /// <summary>
        /// 桶⑿空桶
        /// </summary>
        BucketNo_NO_12 = 1012,
        /// <summary>
        /// 桶⒀空桶
        /// </summary>
        BucketNo_NO_13 = 1013,
        /// <summary>
        /// 桶⒁空桶
        /// </summary>
        BucketNo_NO_14 = 1014,
        /// <summary>
        /// 桶⒂空桶
        /// </summary>
        BucketNo_NO_15 = 1015,
        /// <summary>
        /// 桶⒃空桶
        /// </summary>
        BucketNo_NO_16 = 1016,
        /// <summary>
        /// 桶⒄空桶
        /// </summary>
        BucketNo_NO_17 = 1017,
        /// <summary>
        /// 桶⒅空桶
        /// </summary>
        BucketNo_NO_18 = 1018,
        /// <summary>
        /// 桶⒆空桶
        /// </summary>
        BucketNo_NO_19 = 1019,
        /// <summary>
        /// 桶⒇空桶
        /// </summary>
        BucketNo_NO_20 = 1020,
        /// <summary>
        /// 桶{21}空桶
        /// </summary>
        BucketNo_NO_21 = 1021,
        /// <summary>
        /// 桶{22}空桶
        /// </summary>
        BucketNo_NO_22 = 1022,
        /// <summary>
        /// 桶{23}空桶
        /// </summary>
        BucketNo_NO_23 = 1023,
        /// <summary>
        /// 桶{24}空桶
        /// </summary>
        BucketNo_NO_24 = 1024,
    }
}
