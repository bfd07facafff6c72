namespace OPC.FendaFen.Business.CustomModel
{
    /// <summary>
    /// 管道（料斗）对照
    /// </summary>
    public class ConduitModel
    {
        /// <summary>
        /// 管道编号 "NO.01"
        /// </summary>
        public string ConduitNo { get; set; }

        /// <summary>
        /// 管道序号
        /// </summary>
        public int ConduitSerialNo { get; set; }

        /// <summary>
        /// 料桶编号 "NO.01"
        /// </summary>
        public string BucketNo { get; set; }
    }
}
