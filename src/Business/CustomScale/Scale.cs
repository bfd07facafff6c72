/*
 * Declares the state and public events of one part of the partial Scale class. The state covers
 * the OPC server handle, the system settings, the PLC channel, a formula list, handshake objects,
 * Dountdown countdowns, OPC groups sorted into regions by task, two System.Timers timers and a log
 * list. Most regions pair a handshake or a Dountdown with the IOPCGroup it works with. Only the
 * Dountdown fields with a `new Dountdown()` initializer hold a value at construction. Every other
 * field keeps its type's default value until another member of Scale assigns it.
 */
using System.Collections;
using System.Collections.Generic;
using DeviceServiceEx;
using DeviceServiceEx.Device;
using Common;
using System.Windows.Forms;
using OPC.FendaFen.Model;
using OPC.FendaFen.Model.CustomModel;
using OPC.FendaFen.Business.Common.Class;
using System.Timers;
using DeviceServiceEx.Handshake;
using OPC.FendaFen.Business.CustomModel;

namespace OPC.FendaFen.Business.CustomScale
{
    /// <summary>
    /// 秤
    /// </summary>
    partial class Scale
    {
        /// <summary>
        /// 通过服务器
        /// </summary>
        private IOPCServer IOPCServer;
        /// <summary>
        /// 系统设置参数
        /// </summary>
        private Common.SystemManage.SystemClass.SystemSetting systemSetting;

        #region 实时数据

        /// <summary>
        /// PLC通讯监控设备
        /// </summary>
        private Channel<Group<Item>> IDeviceChannel;

        /// <summary>
        /// 临时存储配方信息
        /// </summary>
        private List<FormulaDetailModel> listBucketFormulas;

        #endregion

        #region 系统运行验证握手

        /// <summary>
        /// 系统运行确认握手信号
        /// </summary>
        private IPCRequestHandshake IPCRequestHandshakeSystemRun;
        #endregion

        #region 秤配方握手
        /// <summary>
        /// 秤配方验证握手
        /// </summary>
        public IPLCRepuestHandshake IPLCRepuestHandshakeFormula;
        /// <summary>
        /// 等待配方下载
        /// </summary>
        Dountdown DountdownFormula = new Dountdown();
        /// <summary>
        /// 配方握手（PC下载）
        /// </summary>
        IOPCGroup IOPCGroupFormula;
        #endregion

        #region 单斗称量完成握手
        /// <summary>
        /// 单斗称量完成握手
        /// </summary>
        public IPLCRepuestHandshake IPLCRepuestHandshakeDataUpload;
        #endregion

        #region 单斗称量完成

        /// <summary>
        /// 单斗数据上传等待超时计时器
        /// </summary>
        Dountdown DountdownBucketWeighing = new Dountdown();

        /// <summary>
        /// 配方完成确认标志（PC写入）
        /// </summary>
        IOPCGroup IOPCGroupBucketWeighing;

        #endregion

        #region 继续插补标志
        /// <summary>
        /// 下一个配方标志写入超时
        /// </summary>
        Dountdown DountdownNextMeasuringFlag = new Dountdown();

        /// <summary>
        /// OPC group paired with DountdownNextMeasuringFlag in this region. It has no initializer,
        /// so it is null until assigned, and any use before that throws.
        /// </summary>
        IOPCGroup IOPCGroupNextMeasuringFlag;
        #endregion

        #region 测定状态检测

        /// <summary>
        /// OPC group for measuring-state detection. Unlike the neighbouring regions, it has no
        /// handshake or Dountdown beside it.
        /// </summary>
        IOPCGroup IOPCGroupMeasuringFlag;

        #endregion

        #region 分斗称量完成

        /// <summary>
        /// 各分斗PC组数据
        /// </summary>
        Group<Item>[] OPCGroupConduitWeighing;

        /// <summary>
        /// Interface-typed counterpart to the OPCGroupConduitWeighing array above. Both arrays are
        /// null until created, and nothing here fixes their lengths. Code that indexes one by the
        /// other relies on them being built with the same size.
        /// </summary>
        IOPCGroup[] IOPCGroupConduitWeighing;

        #endregion

        #region 报警参数
        /// <summary>
        /// OPC group for alarm parameters, declared alone in its region with no handshake or
        /// countdown.
        /// </summary>
        IOPCGroup IOPCGroupAlarm;
        #endregion

        #region 二次实时数据获取

        /// <summary>
        /// OPC group for the second real-time read of scale values. It has the same IOPCGroup type
        /// as the other groups and starts unassigned.
        /// </summary>
        IOPCGroup IOPCGroupScaleRealValue;

        /// <summary>
        /// OPC group for control points, read in the same second real-time pass as
        /// IOPCGroupScaleRealValue.
        /// </summary>
        IOPCGroup IOPCGroupControlPoint;

        #endregion

        #region PLC通讯状态

        /// <summary>
        /// OPC group for the PLC communication state. It is separate from the monitoring objects
        /// declared in the system state region below.
        /// </summary>
        IOPCGroup IOPCGroupPLCConnectionState;

        #endregion

        #region 系统运行启停状态监测

        /// <summary>
        /// 系统运行状态
        /// </summary>
        IOPCGroup IOPCGroupSystemState;

        /// <summary>
        /// 系统运行检测计时器
        /// </summary>
        Dountdown DountdownSystemState = new Dountdown();

        /// <summary>
        /// 系统状态OPC组节点
        /// </summary>
        Group<Item> OPCSystemGroup;

        /// <summary>
        /// 系统监测设备
        /// </summary>
        public IMonitorDevice IMonitorDeviceSystemState;

        #endregion

        #region 系统复位确认握手
        /// <summary>
        /// Reset confirmation handshake. It has the same IPCRequestHandshake type as
        /// IPCRequestHandshakeSystemRun, not the IPLCRepuestHandshake type used by the formula,
        /// upload and calibration handshakes.
        /// </summary>
        IPCRequestHandshake IPCRequestHandshakeSystemRestart;

        #endregion

        #region PC软件系统控制启停

        /// <summary>
        /// PC控系统复位
        /// </summary>
        Dountdown DountdownPCControlReset = new Dountdown();
        /// <summary>
        /// PC系统启停
        /// </summary>
        IOPCGroup IOPCGroupPCControlReset;

        /// <summary>
        /// Pause group. It shares this region with IOPCGroupPCControlReset and
        /// DountdownPCControlReset but has no countdown of its own.
        /// </summary>
        IOPCGroup IOPCGroupPause;

        #endregion

        #region 自动手动远程状态
        /// <summary>
        /// 自动手动远程状态
        /// </summary>
        IOPCGroup IOPCGroupAuto_Manual;

        /// <summary>
        /// Vibration open uses its own group, separate from the close group below. Each has to be
        /// assigned before it is used.
        /// </summary>
        IOPCGroup IOPCGroupVibrationOpen;

        /// <summary>
        /// Vibration close group, the counterpart of IOPCGroupVibrationOpen.
        /// </summary>
        IOPCGroup IOPCGroupVibrationClose;

        #endregion

        #region 称量超时参数
        /// <summary>
        /// 称量超时参数
        /// </summary>
        IOPCGroup IOPCGroupMeasuringTimeout;
        #endregion

        #region 其它系统参数
        /// <summary>
        /// Other system parameters group. Machine type and blanking way follow as two further
        /// separate groups rather than items inside this one.
        /// </summary>
        IOPCGroup IOPCGroupOtherSystemParameter;
        /// <summary>
        /// OPC group for the machine type.
        /// </summary>
        IOPCGroup IOPCGroupMachineType;
        /// <summary>
        /// OPC group for the blanking way.
        /// </summary>
        IOPCGroup IOPCGroupBlankingWay;
        #endregion

        #region 空机参数
        /// <summary>
        /// OPC group for empty-machine parameters.
        /// </summary>
        IOPCGroup IOPCGroupEmptyMachine;

        #endregion

        #region PC报警
        /// <summary>
        /// OPC group for PC alarms, separate from the IOPCGroupAlarm group declared above.
        /// </summary>
        IOPCGroup IOPCGroupPCAlarm;
        #endregion

        #region 条码盒号白动扫描
        /// <summary>
        /// 条码盒号白动扫描
        /// </summary>
        IOPCGroup IOPCGroupBarcodeCodeScanning;

        #region 白动扫描定时器

        /// <summary>
        /// 白动扫描确认计时
        /// </summary>
        System.Timers.Timer ScanBarcodeOKTimer;

        #region 下一桶号取得计时器
        /// <summary>
        /// 下一桶号取得计时器
        /// </summary>
        System.Timers.Timer BucketNOTimer;
        #endregion

        #endregion

        #endregion

        #region 金属遍历

        /// <summary>
        /// OPC group for the manual measuring signal, in the metal traversal region.
        /// </summary>
        IOPCGroup IOPCGroupManualMeasuringSignal;

        #endregion

        #region 校准

        /// <summary>
        /// Calibration scale-number group. The two Dountdown fields below it have no initializer,
        /// unlike the other Dountdown fields in this class, so they keep their default value until
        /// assigned.
        /// </summary>
        IOPCGroup IOPCGroupCheckScaleNo;

        /// <summary>
        /// Calibration countdown with no initializer.
        /// </summary>
        Dountdown DountdownCheckScale;

        /// <summary>
        /// Countdown paired with IOPCGroupCheckScaleNo, also without an initializer.
        /// </summary>
        Dountdown DountdownCheckScaleNo;

        #endregion

        /// <summary>
        /// 日志
        /// </summary>
        protected ArrayList arrLog;

        #region 实时绑定值

        #region 称量返回值

        /// <summary>
        /// 实时测定
        /// </summary>
        public event RealTimeValueEventArgs EConnectionRealTime;

        /// <summary>
        /// 实时称量信号
        /// </summary>
        public event RealTimeValueEventArgs EMeasuringSignalsRealTime;

        /// <summary>
        /// 分斗报警状态
        /// </summary>
        public event RealTimeValueEventArgs EAlarmRealTime;

        /// <summary>
        /// 分斗完成后取得量
        /// </summary>
        public event DicDoubleEventArgs ETankMeasuringComplete;

        /// <summary>
        /// 分斗的实时称量值
        /// </summary>
        public event DicDoubleEventArgs EScaleRealValue;

        #endregion

        #region 控制参数返回值

        /// <summary>
        /// 系统操作控制参动态返回
        /// </summary>
        public event RealTimeValueEventArgs EControlRealValue;

        #endregion

        #endregion

        #region 通讯状态

        #region 系统运行状态

        /// <summary>
        /// Public calibration handshake placed in the system run status region. It has the same
        /// IPLCRepuestHandshake type as the formula and upload handshakes, and being public it can
        /// be reached from outside Scale.
        /// </summary>
        public IPLCRepuestHandshake IPLCRepuestHandshakeCheckScale;

        /// <summary>
        /// 系统运行改变
        /// </summary>
        public event DeviceActionEventArgs ESystemRunCompete;

        #endregion

        #region 系统控制复位确认
        /// <summary>
        /// 系统控制复位确认
        /// </summary>
        public event DeviceActionEventArgs EControlResetCompete;
        #endregion

        #region 系统启动确认
        /// <summary>
        /// 系统复位确认
        /// </summary>
        public event DeviceActionEventArgs ESystemRestartCompete;
        #endregion

        #region 写继续插补标志
        /// <summary>
        /// 写继续插补标志完成
        /// </summary>
        public event DeviceActionEventArgs EWriteNextFlagCompete;
        #endregion

        #region PC→PLC配方下载

        /// <summary>
        /// 配方握手准备完成
        /// </summary>
        public event DeviceActionEventArgs EPCFormulaHandShakeOnComplete;

        /// <summary>
        /// 配方数据传输完成
        /// </summary>
        public event DeviceActionEventArgs EPCFormulaWriteComplete;

        /// <summary>
        /// 配方握手信号断开
        /// </summary>
        public event DeviceActionEventArgs EPCFormulaHandShakeOffComplete;
        #endregion

        #region 单斗称量
        /// <summary>
        /// 单斗数据上传握手准备完成
        /// </summary>
        public event DeviceActionEventArgs EPCDataUploadHandShakeOnComplete;

        /// <summary>
        /// 配方单斗称量完成
        /// </summary>
        public event DicDoubleEventArgs EPCDataUploadComplete;

        /// <summary>
        /// 配方握手信号断开
        /// </summary>
        public event DeviceActionEventArgs EPCDataUploadHandShakeOffComplete;

        #endregion
        #region 校准握手事件

        /// <summary>
        /// Calibration handshake-on event, the first of three events that mirror the on, complete
        /// and off events of the formula and upload handshakes. Like every field-like event here,
        /// it is null while no handler is subscribed, so raising it needs a null check.
        /// </summary>
        public event DeviceActionEventArgs EPCCheckScaleHandShakeOnComplete;

        /// <summary>
        /// Calibration result event. It uses the CheckScaleEventArgs delegate rather than the
        /// DicDoubleEventArgs delegate that carries the upload result.
        /// </summary>
        public event CheckScaleEventArgs EPCCheckScaleComplete;

        /// <summary>
        /// Calibration handshake-off event, the last of the three calibration events.
        /// </summary>
        public event DeviceActionEventArgs EPCCheckScaleHandShakeOffComplete;

        #endregion

        #endregion

        #region 操作结果时间

        /// <summary>
        /// 称量机斜槽复位完成
        /// </summary>
        public event DeviceActionEventArgs EResetInLoadComplete;

        /// <summary>
        /// 操作保存配方完成
        /// </summary>
        public event SaveParameterActionEventArgs ESaveParameterComplete;
        #endregion
    }
}
