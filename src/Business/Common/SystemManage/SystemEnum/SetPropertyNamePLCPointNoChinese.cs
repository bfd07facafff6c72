namespace OPC.FendaFen.Business.Common.SystemManage.SystemEnum
{
    /// <summary>
    /// 秤实时值的属性名（ToString() 即 MeasuringRealValueNotify 的属性名），值为秤号
    /// </summary>
    public enum SetPropertyNamePLCPointNoChinese
    {
        /// <summary>
        /// 1号秤实时值
        /// </summary>
        MeasuringScaleRealValue_NO_01 = 1,
        /// <summary>
        /// 2号秤实时值
        /// </summary>
        MeasuringScaleRealValue_NO_02 = 2,
        /// <summary>
        /// 3号秤实时值
        /// </summary>
        MeasuringScaleRealValue_NO_03 = 3,
        /// <summary>
        /// 4号秤实时值
        /// </summary>
        MeasuringScaleRealValue_NO_04 = 4,
        /// <summary>
        /// 5号秤实时值
        /// </summary>
        MeasuringScaleRealValue_NO_05 = 5,
        /// <summary>
        /// 6号秤实时值
        /// </summary>
        MeasuringScaleRealValue_NO_06 = 6,
        /// <summary>
        /// 7号秤实时值
        /// </summary>
        MeasuringScaleRealValue_NO_07 = 7,
        /// <summary>
        /// 8号秤实时值
        /// </summary>
        MeasuringScaleRealValue_NO_08 = 8,
        /// <summary>
        /// 9号秤实时值
        /// </summary>
        MeasuringScaleRealValue_NO_09 = 9,
        /// <summary>
        /// 10号秤实时值
        /// </summary>
        MeasuringScaleRealValue_NO_10 = 10,
        /// <summary>
        /// 11号秤实时值
        /// </summary>
        MeasuringScaleRealValue_NO_11 = 11,
        /// <summary>
        /// 12号秤实时值
        /// </summary>
        MeasuringScaleRealValue_NO_12 = 12,
    }
}
