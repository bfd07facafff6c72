using System.ComponentModel;

namespace OPC.FendaFen.Business.Common.SystemManage.SystemEnum
{
    public enum NextMeasuringEnum
    {
        /// <summary>
        /// MeasuringDefault (0) is what an unassigned field holds. SameFormulaNotIntoBarrel (4)
        /// only becomes the value when it is set explicitly.
        /// </summary>
        [Description("初始化")]
        MeasuringDefault = 0,
        /// <summary>
        /// 1:执行相同配方进空桶
        /// 进桶执行和上一个桶相同的配方
        /// </summary>
        [Description("执行相同配方进空桶,进桶执行和上一个桶相同的配方")]
        SameFormulaIntoBarrel = 1,

        /// <summary>
        /// 2:执行不同配方进空桶
        /// 进桶执行不同的配方
        /// </summary>
        [Description("执行不同配方进空桶,进桶执行不同的配方")]
        DifferentFormulaIntoBarrel = 2,

        /// <summary>
        /// 3:进空桶不执行配方
        /// 当前桶不计量
        /// </summary>
        [Description("进空桶不执行配方,当前桶不计量")]
        IntoTheEmptyBarrels = 3,

        /// <summary>
        /// 4:执行相同配方不进桶(默认值)
        /// </summary>
        [Description("执行相同配方不进桶")]
        SameFormulaNotIntoBarrel = 4,
        /// <summary>
        /// 计量结束，机器两边不动作
        /// </summary>
        [Description("计量结束")]
        MeasurementEnd = 5,

    }
}
