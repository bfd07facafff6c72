namespace OPC.FendaFen.Business.PropertyUI
{
    /// <summary>
    /// 报警文字：固定前缀 + 语言资源键
    /// </summary>
    public class AlarmValue
    {
        /// <summary>
        /// 固定文字，如 "NO.21 "
        /// </summary>
        public string FixedText { get; set; }

        /// <summary>
        /// 语言资源键，如 "AA000"
        /// </summary>
        public string LanguageCode { get; set; }
    }
}
