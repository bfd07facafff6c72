/*
 * Holds machine and station configuration values as plain get/set properties with no logic or
 * validation. Until assigned, ints are 0, bools are false and strings are null.
 */
using Common;

namespace OPC.FendaFen.Business.Common.SystemManage.SystemClass
{
    /// <summary>
    /// Each property stores only what is assigned, and nothing here ties one value to another.
    /// Consistency between related counts, such as ScaleNum and Scale2Num, is up to whoever fills
    /// the object.
    /// </summary>
    public class SystemSetting
    {
        /// <summary>
        /// 第一料号下的称量机子机台数量
        /// </summary>
        private int _ScaleNum;

        public int ScaleNum
        {
            get { return _ScaleNum; }
            set { _ScaleNum = value; }
        }

        /// <summary>
        /// 第二料号下的称量机子机台数量
        /// </summary>
        private int _Scale2Num;

        public int Scale2Num
        {
            get { return _Scale2Num; }
            set { _Scale2Num = value; }
        }

        private int _MachineNum;

        public int MachineNum
        {
            get { return _MachineNum; }
            set { _MachineNum = value; }
        }

        private int _EachScaleBucketNum;

        public int EachScaleBucketNum
        {
            get { return _EachScaleBucketNum; }
            set { _EachScaleBucketNum = value; }
        }

        private int _MachineID;

        public int MachineID
        {
            get { return _MachineID; }
            set { _MachineID = value; }
        }

        private bool _MESExist;

        public bool MESExist
        {
            get { return _MESExist; }
            set { _MESExist = value; }
        }

        private string _BU_Code;

        public string BU_Code
        {
            get { return _BU_Code; }
            set { _BU_Code = value; }
        }

        private bool _ContinuousProduction;

        public bool ContinuousProduction
        {
            get { return _ContinuousProduction; }
            set { _ContinuousProduction = value; }
        }

        private bool _PrintBarcode;

        /// <summary>
        /// This bool flag shares its name with the PrintBarcode class in the parent namespace, but
        /// nothing in this class connects the two.
        /// </summary>
        public bool PrintBarcode
        {
            get { return _PrintBarcode; }
            set { _PrintBarcode = value; }
        }

        private bool _FoolProofing;

        public bool FoolProofing
        {
            get { return _FoolProofing; }
            set { _FoolProofing = value; }
        }

        private bool _CreateBarcode;

        public bool CreateBarcode
        {
            get { return _CreateBarcode; }
            set { _CreateBarcode = value; }
        }

        private string _FactoryCode;

        public string FactoryCode
        {
            get { return _FactoryCode; }
            set { _FactoryCode = value; }
        }

        private string _ScanBarcodeCOM;

        /// <summary>
        /// Stored as free text with no format check; it is null until set.
        /// </summary>
        public string ScanBarcodeCOM
        {
            get { return _ScanBarcodeCOM; }
            set { _ScanBarcodeCOM = value; }
        }

        private int _BucketLowGaugeValue;

        public int BucketLowGaugeValue
        {
            get { return _BucketLowGaugeValue; }
            set { _BucketLowGaugeValue = value; }
        }

        private string _OperatorID;

        public string OperatorID
        {
            get { return _OperatorID; }
            set { _OperatorID = value; }
        }

        /// <summary>
        /// 成品包装条码有效期
        /// </summary>
        private int _CompletedBarcodeExDateAddDays;

        /// <summary>
        /// A day count that is 0 until assigned.
        /// </summary>
        public int CompletedBarcodeExDateAddDays
        {
            get { return _CompletedBarcodeExDateAddDays; }
            set { _CompletedBarcodeExDateAddDays = value; }
        }

        /// <summary>
        /// 机台类型
        /// MS：记加机
        /// </summary>
        private string _MachineType;

        /// <summary>
        /// Free text; only MS is documented above, and an unassigned instance holds null.
        /// </summary>
        public string MachineType
        {
            get { return _MachineType; }
            set { _MachineType = value; }
        }

        /// <summary>
        /// 功能模式
        /// 1：正常模式
        /// 2：强制模式(程序控制称量)
        /// </summary>
        private int _FunctionType;

        /// <summary>
        /// Until assigned it holds 0, which is neither documented mode 1 nor mode 2, so anything
        /// reading it sees an undocumented value unless it has been set.
        /// </summary>
        public int FunctionType
        {
            get { return _FunctionType; }
            set { _FunctionType = value; }
        }

        /// <summary>
        /// 在线、手动称量机器类型
        /// 1：在线式称量机
        /// 2：手动工作台称量机 (转动腰式称)
        /// </summary>
        private int _OnLineManualScaleType;

        /// <summary>
        /// Like FunctionType, it defaults to 0, outside the documented values 1 and 2.
        /// </summary>
        public int OnLineManualScaleType
        {
            get { return _OnLineManualScaleType; }
            set { _OnLineManualScaleType = value; }
        }

        /// <summary>
        /// 手动称量机治具码放信
        /// 为true封信，称量显示‘抽走空桶’ 则放回称量完成
        /// </summary>
        private bool _MSBucket;

        /// <summary>
        /// Defaults to false until set.
        /// </summary>
        public bool MSBucket
        {
            get { return _MSBucket; }
            set { _MSBucket = value; }
        }

        /// <summary>
        /// 启用固体物料托盘分拣：料桶物料取自托盘库存，否则取自料斗条码库存
        /// </summary>
        private bool _EnableSolidMaterial_TraySorted;

        public bool EnableSolidMaterial_TraySorted
        {
            get { return _EnableSolidMaterial_TraySorted; }
            set { _EnableSolidMaterial_TraySorted = value; }
        }
    }
}
