using System;

namespace OPC.FendaFen.Business.PropertyUI
{
    /// <summary>
    /// 各秤（工位）实时值通知，属性按名称反射读取
    /// </summary>
    public class MeasuringRealValueNotify
    {
        /// <summary>
        /// 1号秤（工位）实时值
        /// </summary>
        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_01 { get; set; } = new MeasuringScaleRealValueNotify();
        /// <summary>
        /// 2号秤（工位）实时值
        /// </summary>
        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_02 { get; set; } = new MeasuringScaleRealValueNotify();
        /// <summary>
        /// 3号秤（工位）实时值
        /// </summary>
        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_03 { get; set; } = new MeasuringScaleRealValueNotify();
        /// <summary>
        /// 4号秤（工位）实时值
        /// </summary>
        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_04 { get; set; } = new MeasuringScaleRealValueNotify();
        /// <summary>
        /// 5号秤（工位）实时值
        /// </summary>
        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_05 { get; set; } = new MeasuringScaleRealValueNotify();
        /// <summary>
        /// 6号秤（工位）实时值
        /// </summary>
        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_06 { get; set; } = new MeasuringScaleRealValueNotify();
        /// <summary>
        /// 7号秤（工位）实时值
        /// </summary>
        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_07 { get; set; } = new MeasuringScaleRealValueNotify();
        /// <summary>
        /// 8号秤（工位）实时值
        /// </summary>
        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_08 { get; set; } = new MeasuringScaleRealValueNotify();
        /// <summary>
        /// 9号秤（工位）实时值
        /// </summary>
        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_09 { get; set; } = new MeasuringScaleRealValueNotify();
        /// <summary>
        /// 10号秤（工位）实时值
        /// </summary>
        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_10 { get; set; } = new MeasuringScaleRealValueNotify();
        /// <summary>
        /// 11号秤（工位）实时值
        /// </summary>
        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_11 { get; set; } = new MeasuringScaleRealValueNotify();
        /// <summary>
        /// 12号秤（工位）实时值
        /// </summary>
        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_12 { get; set; } = new MeasuringScaleRealValueNotify();
        /// <summary>
        /// 13号秤（工位）实时值
        /// </summary>
        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_13 { get; set; } = new MeasuringScaleRealValueNotify();
        /// <summary>
        /// 14号秤（工位）实时值
        /// </summary>
        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_14 { get; set; } = new MeasuringScaleRealValueNotify();
        /// <summary>
        /// 15号秤（工位）实时值
        /// </summary>
        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_15 { get; set; } = new MeasuringScaleRealValueNotify();
        /// <summary>
        /// 16号秤（工位）实时值
        /// </summary>
        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_16 { get; set; } = new MeasuringScaleRealValueNotify();
        /// <summary>
        /// 17号秤（工位）实时值
        /// </summary>
        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_17 { get; set; } = new MeasuringScaleRealValueNotify();
        /// <summary>
        /// 18号秤（工位）实时值
        /// </summary>
        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_18 { get; set; } = new MeasuringScaleRealValueNotify();
        /// <summary>
        /// 19号秤（工位）实时值
        /// </summary>
        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_19 { get; set; } = new MeasuringScaleRealValueNotify();
        /// <summary>
        /// 20号秤（工位）实时值
        /// </summary>
        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_20 { get; set; } = new MeasuringScaleRealValueNotify();
        /// <summary>
        /// 21号秤（工位）实时值
        /// </summary>
        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_21 { get; set; } = new MeasuringScaleRealValueNotify();
        /// <summary>
        /// 22号秤（工位）实时值
        /// </summary>
        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_22 { get; set; } = new MeasuringScaleRealValueNotify();
        /// <summary>
        /// 23号秤（工位）实时值
        /// </summary>
        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_23 { get; set; } = new MeasuringScaleRealValueNotify();
        /// <summary>
        /// 24号秤（工位）实时值
        /// </summary>
        public MeasuringScaleRealValueNotify MeasuringScaleRealValue_NO_24 { get; set; } = new MeasuringScaleRealValueNotify();
    }
}
