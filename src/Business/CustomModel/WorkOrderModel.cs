/*
 * Carries one work order's identifying codes, batch range and status flags, together with its
 * bucket formulas and manual-scale details, as a plain data object with no change notification.
 * Dispose writes idle values back so the object can be reused: strings become empty, counters
 * become zero, flags become false, WorkOrderMeasuring goes to IDEL, and both bucket formula lists
 * become null, so readers must check for null after a reset.
 */
using System;
using System.Collections.Generic;
using OPC.FendaFen.Business.PropertyUI.DProperty;
using OPC.FendaFen.Business.Common.SystemManage.SystemEnum;
using Common;
using AutoScale.Model.ManualPC;

namespace OPC.FendaFen.Business.CustomModel
{
    /// <summary>
    /// 工单配方
    /// </summary>
    public class   WorkOrderModel : IDisposable
    {

        public WorkOrderModel()
        {
        }

        /// <summary>
        /// 基地编码
        /// </summary>
        public string BU_Code { get; set; }

        /// <summary>
        /// 线体编码
        /// </summary>
        public string LineNo { get; set; }

        /// <summary>
        /// 工单编码
        /// </summary>
        public string WorkOrderNo { get; set; }

        /// <summary>
        /// 配方编码
        /// </summary>
        public string FormulaNo { get; set; }

        /// <summary>
        /// 产品编码
        /// </summary>
        public string ProductNo { get; set; }

        /// <summary>
        /// 总缸数
        /// </summary>
        public int Batch { get; set; }

        /// <summary>
        /// 当前缸次
        /// </summary>
        public int CurrentBatch { get; set; }

        /// <summary>
        /// 开始缸次
        /// </summary>
        public int StartBatch { get; set; }

        /// <summary>
        /// 结束缸次
        /// </summary>
        public int FinishBatch { get; set; }

        /// <summary>
        /// 是否完成
        /// </summary>
        public bool isComplete { get; set; }

        /// <summary>
        /// 是否跳分
        /// </summary>
        public bool IsJump { get; set; }

        /// <summary>
        /// 标记是否更新值
        /// </summary>
        public bool isUpdateFormula
        {
            get;
            set;
        }

        /// <summary>
        /// 是否为失败桶
        /// </summary>
        public bool ISFailureBarrel
        {
            get;
            set;
        }

        public WorkOrderMeasuring WorkOrderMeasuring
        {
            get;
            set;
        }

        /// <summary>
        /// 记录该工单使用的加料桶配方及此工单是否完成
        /// </summary>
        public List<FormulaDetailModel> listBucketFormulas
        { get; set; }

        /// <summary>
        /// A public field rather than a property, initialised to an empty list. Unlike
        /// listBucketFormulas it is non-null on a new instance, but it is null after Dispose.
        /// </summary>
        public List<FormulaDetailModel> listOutBucketFormulas = new List<FormulaDetailModel>();

        /// <summary>
        /// 手工磅计量明细
        /// </summary>
        public List<FormulaDetail> listFormulaDetails { get; set; } = new List<FormulaDetail>();

        /// <summary>
        /// 完工条码
        /// </summary>
        public string Barcode { get; set; }

        /// <summary>
        /// 称量重量
        /// </summary>
        public decimal WeighingValue { get; set; }

        /// <summary>
        /// IsJump, listFormulaDetails, Barcode and WeighingValue are not touched here and keep
        /// their values across a reset.
        /// </summary>
        public void Dispose()
        {
            Batch = 0;
            BU_Code = "";
            CurrentBatch = 0;
            FinishBatch = 0;
            FormulaNo = "";
            // Resets to false, whereas the WorkBatch reset sets its isComplete to true; code that
            // copies one onto the other should not assume the same default.
            isComplete = false;
            LineNo = "";
            listBucketFormulas = null;
            ProductNo = "";
            StartBatch = 0;
            WorkOrderNo = "";
            isUpdateFormula = false;
            ISFailureBarrel = false;
            // The right-hand side names the enum type, not the property of the same name; C#
            // resolves WorkOrderMeasuring.IDEL to the enum member here.
            WorkOrderMeasuring = WorkOrderMeasuring.IDEL;
            listOutBucketFormulas = null;
        }
    }
}
