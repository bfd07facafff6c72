/*
 * Names the integer ClientHandle values of the CustomTemplate OPC items, so code reading a group
 * can turn a handle back into a hopper number or a control point. The two nested enums hold hopper
 * numbers directly. The RealTime and manual-signal enums take their values from ControlPointEnum
 * and ManualMeasuringSignal by cast, so a handle compared as an int matches either enum.
 */
using OPC.FendaFen.Business.Common.SystemManage.SystemEnum;

// CustomTemplate 各 OPC 组项目的 ClientHandle（与通道配置 csadmin1 一致）
namespace OPC.FendaFen.Business.CustomMachine
{
    /// <summary>
    /// 组 "MeasuringSignals"、"DataChangeBlankingWay" 的 ClientHandle：值为料斗号 1-24
    /// </summary>
    public static class Param_Config
    {
        /// <summary>
        /// 料斗给料信号，偏移 000-023 对应料斗 1-24
        /// </summary>
        public enum CustomTemplateHoppersignalsOffSet
        {
            /// <summary>
            /// Each value is the offset in the name plus one, so the handle is the hopper number:
            /// offset 000 is hopper 1, offset 005 is hopper 6.
            /// </summary>
            DB206_DBDIntX00_000_Bit03_RV = 1,
            DB206_DBDIntX00_001_Bit03_RV = 2,
            DB206_DBDIntX00_002_Bit03_RV = 3,
            DB206_DBDIntX00_003_Bit03_RV = 4,
            DB206_DBDIntX00_004_Bit03_RV = 5,
            DB206_DBDIntX00_005_Bit03_RV = 6,
            DB206_DBDIntX00_006_Bit03_RV = 7,
            DB206_DBDIntX00_007_Bit03_RV = 8,
            DB206_DBDIntX00_008_Bit03_RV = 9,
            DB206_DBDIntX00_009_Bit03_RV = 10,
            DB206_DBDIntX00_010_Bit03_RV = 11,
            DB206_DBDIntX00_011_Bit03_RV = 12,
            DB206_DBDIntX00_012_Bit03_RV = 13,
            DB206_DBDIntX00_013_Bit03_RV = 14,
            DB206_DBDIntX00_014_Bit03_RV = 15,
            DB206_DBDIntX00_015_Bit03_RV = 16,
            DB206_DBDIntX00_016_Bit03_RV = 17,
            DB206_DBDIntX00_017_Bit03_RV = 18,
            DB206_DBDIntX00_018_Bit03_RV = 19,
            DB206_DBDIntX00_019_Bit03_RV = 20,
            DB206_DBDIntX00_020_Bit03_RV = 21,
            DB206_DBDIntX00_021_Bit03_RV = 22,
            DB206_DBDIntX00_022_Bit03_RV = 23,
            /// <summary>
            /// Handles run 1 to 24 with no gaps; casting a ClientHandle outside that range still
            /// gives an enum value, just an unnamed one, rather than an error.
            /// </summary>
            DB206_DBDIntX00_023_Bit03_RV = 24,
        }

        /// <summary>
        /// 料斗下料方式，组×8+位+1 为料斗号
        /// </summary>
        public enum CustomTemplateBlankingWayOffSet
        {
            /// <summary>
            /// Names carry a group and a bit, and the handle is group×8 + bit + 1, so
            /// DBDIntX000_00_BL gives 0×8+0+1 = 1.
            /// </summary>
            DBDIntX000_00_BL = 1,
            DBDIntX000_01_BL = 2,
            DBDIntX000_02_BL = 3,
            DBDIntX000_03_BL = 4,
            DBDIntX000_04_BL = 5,
            DBDIntX000_05_BL = 6,
            DBDIntX000_06_BL = 7,
            DBDIntX000_07_BL = 8,
            DBDIntX001_00_BL = 9,
            DBDIntX001_01_BL = 10,
            DBDIntX001_02_BL = 11,
            DBDIntX001_03_BL = 12,
            DBDIntX001_04_BL = 13,
            DBDIntX001_05_BL = 14,
            DBDIntX001_06_BL = 15,
            DBDIntX001_07_BL = 16,
            DBDIntX002_00_BL = 17,
            DBDIntX002_01_BL = 18,
            DBDIntX002_02_BL = 19,
            /// <summary>
            /// Worked check: group 002, bit 03 gives 2×8+3+1 = 20.
            /// </summary>
            DBDIntX002_03_BL = 20,
            DBDIntX002_04_BL = 21,
            DBDIntX002_05_BL = 22,
            DBDIntX002_06_BL = 23,
            /// <summary>
            /// The last bit of group 002 gives 2×8+7+1 = 24, matching the 24 hopper signals one for
            /// one.
            /// </summary>
            DBDIntX002_07_BL = 24,
        }
    }

    /// <summary>
    /// 组 "RealTime"：配方下载交握
    /// </summary>
    public enum eFormulaStart
    {
        /// <summary>
        /// Values are copied from ControlPointEnum rather than written here, so changing a point
        /// there moves this handle with it; members with equal values would make a switch on this
        /// enum fail to compile.
        /// </summary>
        ControlPLC开始握手 = (int)ControlPointEnum.PLCFormulaStart,
        ControlPLC请求 = (int)ControlPointEnum.PLCFormulaRequest,
    }

    /// <summary>
    /// 组 "RealTime"：数据上传交握
    /// </summary>
    public enum eDataUpload
    {
        /// <summary>
        /// The data upload handshake follows the same start and request pair taken from
        /// ControlPointEnum.
        /// </summary>
        ControlPLC开始 = (int)ControlPointEnum.PLCDataStart,
        ControlPLC请求 = (int)ControlPointEnum.PLCDataRequest,
    }

    /// <summary>
    /// 组 "RealTime"：空桶复秤交握
    /// </summary>
    public enum eEmptyBucketCheckScale
    {
        ControlPLC开始 = (int)ControlPointEnum.PLCEmptyBucketCheckScaleStart,
        ControlPLC请求 = (int)ControlPointEnum.PLCEmptyBucketCheckScaleRequest,
    }

    /// <summary>
    /// 组 "RealTime"：机台控制状态
    /// </summary>
    public enum eController
    {
        /// <summary>
        /// Member names differ from the ControlPointEnum names, so match on the int value, not on
        /// ToString().
        /// </summary>
        WorkFlowParameter模拟自动 = (int)ControlPointEnum.Auto,
        WorkFlowParameter模拟手动 = (int)ControlPointEnum.Manual,
        手动测量 = (int)ControlPointEnum.ManualMeasurement,
        模拟机台上升 = (int)ControlPointEnum.PlatformUp,
        模拟机台下降 = (int)ControlPointEnum.PlatformDn,
        手动进输送带 = (int)ControlPointEnum.ConveyorJogLight,
    }

    /// <summary>
    /// 组 "RealTime"：桶锁信号 1-24
    /// </summary>
    public enum eBucketLock
    {
        /// <summary>
        /// Lock signals for buckets 1 to 24 map one to one onto BucketNo_NO_01 through
        /// BucketNo_NO_24.
        /// </summary>
        桶锁信号_01 = (int)ControlPointEnum.BucketNo_NO_01,
        桶锁信号_02 = (int)ControlPointEnum.BucketNo_NO_02,
        桶锁信号_03 = (int)ControlPointEnum.BucketNo_NO_03,
        桶锁信号_04 = (int)ControlPointEnum.BucketNo_NO_04,
        桶锁信号_05 = (int)ControlPointEnum.BucketNo_NO_05,
        桶锁信号_06 = (int)ControlPointEnum.BucketNo_NO_06,
        桶锁信号_07 = (int)ControlPointEnum.BucketNo_NO_07,
        桶锁信号_08 = (int)ControlPointEnum.BucketNo_NO_08,
        桶锁信号_09 = (int)ControlPointEnum.BucketNo_NO_09,
        桶锁信号_10 = (int)ControlPointEnum.BucketNo_NO_10,
        桶锁信号_11 = (int)ControlPointEnum.BucketNo_NO_11,
        桶锁信号_12 = (int)ControlPointEnum.BucketNo_NO_12,
        桶锁信号_13 = (int)ControlPointEnum.BucketNo_NO_13,
        桶锁信号_14 = (int)ControlPointEnum.BucketNo_NO_14,
        桶锁信号_15 = (int)ControlPointEnum.BucketNo_NO_15,
        桶锁信号_16 = (int)ControlPointEnum.BucketNo_NO_16,
        桶锁信号_17 = (int)ControlPointEnum.BucketNo_NO_17,
        桶锁信号_18 = (int)ControlPointEnum.BucketNo_NO_18,
        桶锁信号_19 = (int)ControlPointEnum.BucketNo_NO_19,
        桶锁信号_20 = (int)ControlPointEnum.BucketNo_NO_20,
        桶锁信号_21 = (int)ControlPointEnum.BucketNo_NO_21,
        桶锁信号_22 = (int)ControlPointEnum.BucketNo_NO_22,
        桶锁信号_23 = (int)ControlPointEnum.BucketNo_NO_23,
        桶锁信号_24 = (int)ControlPointEnum.BucketNo_NO_24,
    }

    /// <summary>
    /// 组 "ManualMeasuringSignal"：与 SystemEnum.ManualMeasuringSignal 同值
    /// </summary>
    public enum eManualMeasuringSignal
    {
        /// <summary>
        /// Members mirror ManualMeasuringSignal under other names, for example JoggingConveyor
        /// equals ManualMobileChainConveyor and WeighingFlag equals StartTheManualMeasurement, so
        /// convert between them by int cast rather than by name.
        /// </summary>
        DownloadManualFormula = (int)ManualMeasuringSignal.DownloadManualFormulaSignal,
        MachineUpAndDown = (int)ManualMeasuringSignal.MachineUpAndDown,
        JoggingConveyor = (int)ManualMeasuringSignal.ManualMobileChainConveyor,
        WeighingFlag = (int)ManualMeasuringSignal.StartTheManualMeasurement,
        StopWeighingFlag = (int)ManualMeasuringSignal.ManualStopWeighing,
        ScaleCheckStartButton = (int)ManualMeasuringSignal.ScaleCheckStart,
    }
}
