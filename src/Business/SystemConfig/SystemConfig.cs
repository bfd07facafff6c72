/*
 * Holds one configuration item's name, two integer handles, display text, a decimal-digit count,
 * an untyped value, a pid and five decimal PLC parameters as mutable properties, each reading and
 * writing its own private backing field with no checks or other logic.
 */
namespace OPC.FendaFen.Business.SystemConfig
{
    /// <summary>
    /// 系统配置
    /// </summary>
    public class SystemConfig
    {
        private string _itemName;
        /// <summary>
        /// Unset string properties such as this one and ShowMassage stay null, not empty, until a
        /// caller assigns them.
        /// </summary>
        public string ItemName
        {
            get { return this._itemName; }
            set { this._itemName = value; }
        }
        /// <summary>
        /// 服务器句柄
        /// </summary>
        private int _serverHandle;
        /// <summary>
        /// Both handle properties start at 0 and accept any int, so a stored 0 cannot be told apart
        /// from a handle that was never set.
        /// </summary>
        public int ServerHandle
        {
            get { return this._serverHandle; }
            set { this._serverHandle = value; }
        }
        /// <summary>
        /// 客户端句柄
        /// </summary>
        private int _clientHandle;
        public int ClientHandle
        {
            get { return this._clientHandle; }
            set { this._clientHandle = value; }
        }
        /// <summary>
        /// 显示文本
        /// </summary>
        private string _showMassage;
        public string ShowMassage
        {
            get { return this._showMassage; }
            set { this._showMassage = value; }
        }
        /// <summary>
        /// 数值小数点数量
        /// </summary>
        private int _decimalDigit;
        /// <summary>
        /// No range is enforced: a negative or very large count is stored as given, and this class
        /// does no rounding with it.
        /// </summary>
        public int DecimalDigit
        {
            get { return this._decimalDigit; }
            set { this._decimalDigit = value; }
        }
        /// <summary>
        /// 数值
        /// </summary>
        private object _value;
        /// <summary>
        /// Typed as object, so an assigned value type is boxed and callers must cast or convert it
        /// back; it starts null.
        /// </summary>
        public object Value
        {
            get { return this._value; }
            set { this._value = value; }
        }
        /// <summary>
        /// PID值
        /// </summary>
        private int _pid;
        public int pid
        {
            get { return this._pid; }
            set { this._pid = value; }
        }
        #region PLC参数
        /// <summary>
        /// 螺旋下料速度大于,重量范围
        /// </summary>
        private decimal _speed2;
        /// <summary>
        /// The PLC parameters are decimal and default to 0; their setters store any value,
        /// including negatives, with no check of one against another.
        /// </summary>
        public decimal Speed2
        {
            get { return this._speed2; }
            set { this._speed2 = value; }
        }

        /// <summary>
        /// 螺旋下料速度小于
        /// </summary>
        private decimal _speed3;
        public decimal Speed3
        {
            get { return this._speed3; }
            set { this._speed3 = value; }
        }
        /// <summary>
        /// 螺旋进刀速度
        /// </summary>
        private decimal _inching;
        public decimal Inching
        {
            get { return this._inching; }
            set { this._inching = value; }
        }

        /// <summary>
        /// 滴落偏差值 DropDiff
        /// </summary>
        private decimal _DropDiff;
        public decimal DropDiff
        {
            get { return this._DropDiff; }
            set { this._DropDiff = value; }
        }
        /// <summary>
        /// 公差 Tolerance
        /// </summary>
        private decimal _Tolerance;
        public decimal Tolerance
        {
            get { return this._Tolerance; }
            set { this._Tolerance = value; }
        }
        #endregion
    }
}
