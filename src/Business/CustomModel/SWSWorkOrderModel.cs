using System;

namespace OPC.FendaFen.Business.CustomModel
{
    /// <summary>
    /// 手动称量工位(SWS)工单
    /// </summary>
    public class SWSWorkOrderModel : IDisposable
    {
        /// <summary>
        /// 工单编码
        /// </summary>
        public string WorkOrderNo { get; set; }

        /// <summary>
        /// 配方编码
        /// </summary>
        public string FormulaNo { get; set; }

        /// <summary>
        /// 物料编码
        /// </summary>
        public string MaterialNo { get; set; }

        /// <summary>
        /// 物料名称
        /// </summary>
        public string MaterialName { get; set; }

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
        /// 设定值(g)
        /// </summary>
        public decimal SetValue { get; set; }

        /// <summary>
        /// 秤实时值
        /// </summary>
        public decimal RealScaleValue { get; set; }

        /// <summary>
        /// 称量重量(g)
        /// </summary>
        public decimal WeighingValue { get; set; }

        /// <summary>
        /// 计量中
        /// </summary>
        public bool Metering { get; set; }

        /// <summary>
        /// 当前缸次是否完成
        /// </summary>
        public bool isComplete { get; set; }

        /// <summary>
        /// 工单是否结束
        /// </summary>
        public bool workOrderEnd { get; set; }

        /// <summary>
        /// 清空工单，以便读取下一张
        /// </summary>
        public void Dispose()
        {
            WorkOrderNo = "";
            FormulaNo = "";
            MaterialNo = "";
            MaterialName = "";
            Batch = 0;
            CurrentBatch = 0;
            StartBatch = 0;
            SetValue = 0;
            RealScaleValue = 0;
            WeighingValue = 0;
            Metering = false;
            isComplete = false;
            workOrderEnd = false;
        }
    }
}
