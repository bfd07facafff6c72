/*
 * Lists log categories. Each member carries a short English DescriptionAttribute label, which
 * System.ComponentModel supplies.
 */
using System.ComponentModel;

namespace OPC.FendaFen.Business.Common.SystemManage.SystemEnum
{
    /// <summary>
    /// 日志类型
    /// </summary>
    public enum LogTypeEnum
    {
        [Description("Formula")]
        FormulaDownload = 0,

        [Description("Data")]
        DataUpload = 1,

        [Description("Button")]
        ButtonAction = 2,

        [Description("Flag")]
        FlagOfMeasurement = 3,

        [Description("Manual")]
        ManualMeasuring=4,

        [Description("NextMeasurementFlag")]
        NextMeasurementFlag=5,

        [Description("Barcode")]
        Barcode = 6,

        /// <summary>
        /// Other is set to 99, so the values 7 to 98 stay free between Barcode and Other.
        /// </summary>
        [Description("Other")]
        Other = 99,

       




    }
}
