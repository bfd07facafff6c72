// Stands in for the maker's model library AutoScale.Model: the records the program hands to the
// AutoScale.BLL stand-ins (only the members the program uses).
using System.Collections.Generic;

namespace AutoScale.Model
{
    /// <summary>
    /// 称量纪录 (one material line of a batch)
    /// </summary>
    public class WeighingRecordModel
    {
        public string WorkOrderNo { get; set; }
        public int Batch { get; set; }
        /// <summary>
        /// 管道号 "NO.xx", or "" for a material weighed outside the buckets
        /// </summary>
        public string ChannelNo { get; set; }
        public int ChannelNo_Sort { get; set; }
        public string MaterialNo { get; set; }
        public string MaterialName { get; set; }
        public decimal SetValue { get; set; }
        public decimal WeighingValue { get; set; }
        /// <summary>
        /// 0 = OK, 1 = over-dose or weight check, 2 = abnormal or not measured
        /// </summary>
        public int IsError { get; set; }
        public int PrintError { get; set; }
        /// <summary>
        /// false until the record is archived
        /// </summary>
        public bool isPackAway { get; set; }
    }

    /// <summary>
    /// 完工条码 (one finished batch with its lines)
    /// </summary>
    public class WorkOrderCompletionBarcodeModel
    {
        public string WorkOrderNo { get; set; }
        public int Batch { get; set; }
        public string ProductNo { get; set; }
        public string OperatorID { get; set; }
        public string Barcode { get; set; }
        /// <summary>
        /// "(n)" over-dosing, "[n]" weight checking on conduit n
        /// </summary>
        public string AlarmStation { get; set; }
        public List<WeighingRecordModel> listWeighingRecordModels { get; set; }
        /// <summary>
        /// 桶外料 (manual scale or outside-bucket materials)
        /// </summary>
        public List<WeighingRecordModel> listOutsideWeighingRecordModels { get; set; }
    }

    /// <summary>
    /// 报警纪录
    /// </summary>
    public class AlarmModel
    {
        public string AlarmCode { get; set; }
        public string AlarmMsg { get; set; }
        public string AlarmGroup { get; set; }
        public string AlarmNote { get; set; }
        public string WorkOrderNo { get; set; }
        public int Batch { get; set; }
    }

    /// <summary>
    /// 原料条码 booked to its bucket
    /// </summary>
    public class MaterialBarcodeModel
    {
        public string Barcode { get; set; }
        /// <summary>
        /// operator
        /// </summary>
        public string op1 { get; set; }
    }

    /// <summary>
    /// 空桶复秤 record
    /// </summary>
    public class ScaleCheckModel
    {
    }
}

namespace AutoScale.Model.ManualPC
{
    /// <summary>
    /// 物料计量状态
    /// </summary>
    public enum MaterialMeteringStateEnum
    {
        Begin,
        Scale_Catch
    }

    /// <summary>
    /// 工单状态 (the State the store keeps; 0 is pending)
    /// </summary>
    public enum WorkOrderStateEnum
    {
        Processing = 1,
        End = 3
    }

    /// <summary>
    /// 手工磅配方明细
    /// </summary>
    public class FormulaDetail
    {
        public string WorkOrderNo { get; set; }
        public string FormulaNo { get; set; }
        public int Batch { get; set; }
        public int CurrentBatch { get; set; }
        public int StartBatch { get; set; }
        public string MaterialNO { get; set; }
        public string MaterialName { get; set; }
        public string BucketNO { get; set; }
        public decimal SetValue { get; set; }
        public decimal OverproofUp { get; set; }
        public decimal OverproofDown { get; set; }
        public decimal Tolerance { get; set; }
        public decimal WeighingValue { get; set; }
    }
}
