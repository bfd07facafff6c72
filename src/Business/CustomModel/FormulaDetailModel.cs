using OPC.FendaFen.Business.Common.SystemManage.SystemEnum;
using AutoScale.Model.ManualPC;

namespace OPC.FendaFen.Business.CustomModel
{
    /// <summary>
    /// 工单配方明细（每个管道一行，列名同工单配方数据表）
    /// </summary>
    public class FormulaDetailModel
    {
        /// <summary>
        /// 基地编码
        /// </summary>
        public string BU_Code { get; set; }

        /// <summary>
        /// 线体编码
        /// </summary>
        public int LineNo { get; set; }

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
        /// 是否跳分
        /// </summary>
        public bool IsJump { get; set; }

        /// <summary>
        /// 配方分组序号
        /// </summary>
        public int DenseRank { get; set; }

        /// <summary>
        /// 管道编号 "NO.01"；"MT." 开头或空为桶外（手工磅）物料
        /// </summary>
        public string ConduitNo { get; set; }

        /// <summary>
        /// 管道序号
        /// </summary>
        public int ConduitSerialNo { get; set; }

        /// <summary>
        /// 秤号
        /// </summary>
        public int ScaleNo { get; set; }

        /// <summary>
        /// 料桶编号
        /// </summary>
        public string BucketNo { get; set; }

        /// <summary>
        /// 物料编码
        /// </summary>
        public string MaterialNo { get; set; }

        /// <summary>
        /// 物料名称
        /// </summary>
        public string MaterialName { get; set; }

        /// <summary>
        /// 设定值
        /// </summary>
        public decimal SetValue { get; set; }

        /// <summary>
        /// 实际值
        /// </summary>
        public decimal ActualValue { get; set; }

        /// <summary>
        /// 快速
        /// </summary>
        public decimal Speed1 { get; set; }

        /// <summary>
        /// 中速
        /// </summary>
        public decimal Speed2 { get; set; }

        /// <summary>
        /// 慢速
        /// </summary>
        public decimal Speed3 { get; set; }

        /// <summary>
        /// 落差
        /// </summary>
        public decimal Drop { get; set; }

        /// <summary>
        /// 点动
        /// </summary>
        public decimal Inch { get; set; }

        /// <summary>
        /// 公差
        /// </summary>
        public decimal Tolerance { get; set; }

        /// <summary>
        /// 上限（设定值 + 公差）
        /// </summary>
        public decimal UpperLimit { get; set; }

        /// <summary>
        /// 超差上限
        /// </summary>
        public decimal OverproofUp { get; set; }

        /// <summary>
        /// 超差下限
        /// </summary>
        public decimal OverproofDown { get; set; }

        /// <summary>
        /// 报警类型
        /// </summary>
        public AlarmEnum AlarmType { get; set; }

        /// <summary>
        /// 手工磅计量状态
        /// </summary>
        public MaterialMeteringStateEnum MaterialMeteringState { get; set; }
    }
}
