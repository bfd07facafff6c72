using AutoScale.BLL.Forms;
using AutoScale.Model;
using Common;
using DeviceServiceEx;
using DeviceServiceEx.Device;
using DeviceServiceEx.NetWork.ReceiveEvent;
using NetPingIp;
using NetRsDevice;
using OPC.FendaFen.Business.Common.SystemManage;
using OPC.FendaFen.Business.Common.SystemManage.SystemClass;
using OPC.FendaFen.Business.CustomModel;
using OPC.FendaFen.Business.CustomScale;
using OPC.FendaFen.Business.PropertyUI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace OPC.FendaFen.Business.CustomMachine
{
    using SystemEnum = OPC.FendaFen.Business.Common.SystemManage.SystemEnum;

    public partial class CustomTemplate : Control
    {
        /// <summary>
        /// Title and colours of the run button; the constructor, isPLCStateChange and
        /// PingIpOrDomainName write the Error look into it directly instead of going through
        /// MState.
        /// </summary>
        private PropertyUI.RunButtonAttributeNotify RunButtonAttribute = new PropertyUI.RunButtonAttributeNotify();
        //机器运行状态
        public SystemEnum.RunningState runningState = SystemEnum.RunningState.Error;
        /// <summary>
        /// runningState starts as Error while this starts as IDLE; the connection code below tests
        /// runningState against Error to decide whether a restored link should reapply MState.
        /// </summary>
        private SystemEnum.RunningState _MState = SystemEnum.RunningState.IDLE;
        /// <summary>
        /// 获取 或设置机器状态
        /// </summary>
        #region   获取 或设置机器状态

        //待机状态
        private SolidColorBrush IDLEBackgroundColor = new SolidColorBrush(Color.FromRgb(0xE6, 0x92, 0x04));
        /// <summary>
        /// IDLE and PAUSE share the same background value and differ only in foreground (white
        /// here, black for PAUSE).
        /// </summary>
        private SolidColorBrush IDLEForegroundColor = new SolidColorBrush(Colors.White);
        //Ready  
        private SolidColorBrush READYBackgroundColor = new SolidColorBrush(Color.FromRgb(0x00, 0x33, 0x99));
        private SolidColorBrush READYForegroundColor = new SolidColorBrush(Colors.White);
        //AUTO
        private SolidColorBrush RUNNINGBackgroundColor = new SolidColorBrush(Color.FromRgb(0x66, 0xcc, 0x00));
        private SolidColorBrush RUNNINGForegroundColor = new SolidColorBrush(Colors.Black);
        //PAUSE
        private SolidColorBrush PAUSEBackgroundColor = new SolidColorBrush(Color.FromRgb(0xE6, 0x92, 0x04));
        /// <summary>
        /// Same background as IDLE; only the black foreground tells the two states apart.
        /// </summary>
        private SolidColorBrush PAUSEForegroundColor = new SolidColorBrush(Colors.Black);
        //MANUAL
        private SolidColorBrush MANUALBackgroundColor = new SolidColorBrush(Color.FromRgb(0x66, 0xcc, 0x00));
        /// <summary>
        /// Same background as RUNNING; MANUAL is told apart only by its white foreground.
        /// </summary>
        private SolidColorBrush MANUALForegroundColor = new SolidColorBrush(Colors.White);
        //Error
        private SolidColorBrush ErrorBackgroundColor = new SolidColorBrush(Color.FromRgb(0xFF, 0x00, 0x00));
        /// <summary>
        /// This pair is the look applied whenever the link is judged lost or a ping has failed for
        /// too long.
        /// </summary>
        private SolidColorBrush ErrorForegroundColor = new SolidColorBrush(Colors.White);


        #endregion

        /// <summary>
        /// 初始化最基础的类
        /// </summary>
        #region   初始化最基础的类
        protected virtual void OnChildConstructors(Business.Common.SystemManage.PrintBarcode printBarcode, Business.Common.SystemManage.PrintBarcode printErrorBarcode, Business.Common.SystemManage.SystemClass.SystemSetting systemSetting)
        {
            // Any exception stops the remaining steps at that point and is only logged, so every
            // later InitLoad call, the barcode setup and the bucket loading are skipped and the
            // caller cannot tell.
            try
            {
                // Must be assigned before any InitLoad call, because each one passes IOPCServer
                // and IDeviceChannel to CreateGroup; if no channel is named "csadmin1",
                // FirstOrDefault leaves IDeviceChannel null.
                IOPCServer = Business.Common.SystemManage.SystemClass.OPCSystemSetting.IOPCServer;
                IDeviceChannel = Business.Common.SystemManage.SystemClass.OPCSystemSetting.IDeviceService.ListItems.Where((Channel<Group<Item>> n) => n.Name == "csadmin1").FirstOrDefault();
                // The three arguments are kept in fields so later handlers can read them;
                // systemSetting.FoolProofing is checked below.
                this.systemSetting = systemSetting;
                this.printBarcode = printBarcode;
                this.printErrorBarcode = printErrorBarcode;


                //初始化秤队列
                InitScaleQueue();
                //初始化报警信息通知
                Alarm.FirstScaleBatchCannelEvent += Alarm_FirstScaleBatchCannelEvent;
                // Handlers are added with +=, so calling this method a second time would deliver
                // every alarm event twice.
                Alarm.ScaleAlarmEvent += Alarm_ScaleAlarmEvent;
                Alarm.ScaleStateEvent += Alarm_ScaleStateEvent;
                //称量信息
                bucketRealValueNotify.MeasuringFlagChangeEvent += MeasuringFlagState_MeasuringFlagChangeEvent;

                //组配方
                InitLoadOPCFormula();

                //秤的实时值，与请求称量配方号加载改为另外一个线程
                InitLoadOPCBucketWeighing();
                // InitLoadPLCConnectionState, InitLoadPCControlReset and InitLoadPause only queue
                // a BackgroundWorker and return, so the order of these calls does not fix the
                // order in which their groups actually exist.
                InitLoadOPCMeasuringFlag();
                //预称量
                InitLoadOPCNextMeasuringFlag();
                //机器报警
                InitLoadOPCAlarm();
                //待机
                InitLoadSystemRun();
                InitLoadOPCScaleRealValue();
                //实际称量重量信号
                InitLoadOPCMeasuringBucketWeighing();

                //初始化通讯
                //机器暂停
                InitLoadPause();
                //自动手动
                InitLoadAuto_Maual();
                //系统初始化复归
                InitLoadPCControlReset();

                //称量信号
                InitLoadManualMeasuringSignal();
                //非自动通讯
                InitLoadPCAlarm();
                //两种称量方式切换通信
                InitLoadDataChangeBlankingWay();
                //追加重量称量
                InitLoadOPCEmptyBucketCheckScale();
                //设备操作状态
                InitLoadOPCControlPoint();
                //检验PLC在线状态
                InitLoadPLCConnectionState();


                // Barcode scanning is set up only when FoolProofing is true; otherwise this method
                // leaves BarcodeScanning unassigned.
                if (systemSetting.FoolProofing)
                {
                    InitLoadBarcodeCodeScanning();
                    //RS232扫描类【需要使用那个就重这个初始化进去】
                    BarcodeScanning = new BarcodeScanning(bucketRealValueNotify, systemSetting);
                    // Handlers are attached after the constructor returns, so anything the
                    // BarcodeScanning constructor raises itself does not reach them.
                    BarcodeScanning.ScanBarcodeComplete += BarcodeScanning_ScanBarcodeComplete;
                    BarcodeScanning.AddBarcodeComplete += BarcodeScanning_AddBarcodeComplete;
                }

                //锁斗
                ShowLockBucket();
                //加载原料料斗初始化链表，用于开工单判断称量斗
                GetMaterialBucket();
                //判断服务器的
                GetOPCServerState();

            }
            catch (Exception ex)
            {
                // Logged under MAIN and not rethrown.
                global::Common.Log.GetIns().WriteErrorLog(ex, Log.LogType.MAIN);
            }
        }
        #endregion

        /// <summary>
        /// 二开变量
        /// </summary>
        #region   初始化最基础的类
        /// <summary>
        /// 自定义机器的队列
        /// </summary>
        public Queue<WorkBatch> QueueWorkBatchs = new Queue<WorkBatch>();
        /// <summary>
        /// 自定义机器的秤参数队列
        /// </summary>
        public List<ConduitModel> listConduitModels = new List<ConduitModel>();
        /// <summary>
        /// 获取或设置当前错误的标识
        /// </summary>
        private SystemEnum.NextMeasuringEnum CurrentMeasuringFlag = SystemEnum.NextMeasuringEnum.MeasuringDefault;
        /// <summary>
        /// 称量区域实时数据加载
        /// </summary>
        public PropertyUI.BucketRealValueNotify bucketRealValueNotify = new PropertyUI.BucketRealValueNotify();
        public PropertyUI.MeasuringRealValueNotify MeasuringRealValue = new PropertyUI.MeasuringRealValueNotify();
        /// <summary>
        /// 报警状态是否出发
        /// </summary>
        public PropertyUI.AlarmNotify Alarm = new PropertyUI.AlarmNotify();
        /// <summary>
        /// 设备状态信息
        /// </summary>
        public PropertyUI.MachineParametersNotify MachineParametersNotify = new PropertyUI.MachineParametersNotify();
        /// <summary>
        /// 条码信息
        /// </summary>
        public PropertyUI.BarcodeNotify BarcodeNotify = new PropertyUI.BarcodeNotify();

        /// <summary>
        /// 当前工单
        /// </summary>
        public WorkOrderModel CurrentWorkOrder = new WorkOrderModel();

        /// <summary>
        /// 配方明细
        /// </summary>
        private ConvertHelper<FormulaDetailModel> chFormulaDetailModel = new ConvertHelper<FormulaDetailModel>();

        /// <summary>
        /// Data-access objects created once per control as field initialisers, before the
        /// constructor body runs.
        /// </summary>
        protected B_WorkOrder b_WorkOrder = new B_WorkOrder();
        protected B_WeighingRecord b_WeighingRecord = new B_WeighingRecord();
        private B_MaterialAndBucket bmb = new B_MaterialAndBucket();

        private B_Alarm b_alarm = new B_Alarm();
        /// <summary> 托盘物料库存、料斗物料条码库存、称量机报警 </summary>
        private B_LTP_MRP_SolidMaterial_TraySorted _bLTP_MRP_SolidMaterial_TraySorted = new B_LTP_MRP_SolidMaterial_TraySorted();
        private B_LTP_MRP_HOPPER_MaterialBarcode _bLTP_MRP_HOPPER_MaterialBarcode = new B_LTP_MRP_HOPPER_MaterialBarcode();
        private B_SS_WeighingMachine_Alarm _bSS_WeighingMachine_Alarm = new B_SS_WeighingMachine_Alarm();


        /// <summary>
        /// 二开接口
        /// </summary>

        public string MSStationName = "OnlinePCMS";                                                               //检查称量完成标识
        public bool isOutsideWeighing = false;                                                                    //判断是否为外部称量
        public List<WorkOrderCompletionBarcodeModel> listWorkOrderCompletionBarcodeModels = new List<WorkOrderCompletionBarcodeModel>();//称量完成
        public List<WorkOrderCompletionBarcodeModel> listMSWorkOrderCompletionBarcodeModels = new List<WorkOrderCompletionBarcodeModel>();//称量完成
        public Queue<WorkBatch> QueueMSWorkBatchs = new Queue<WorkBatch>();                                                                   //配方配料队列用于称量
        /// <summary>
        /// 追加重量
        /// </summary>
        public ObservableCollection<MS_WorkOrderNotify> listWorkOrderNotifys = new ObservableCollection<MS_WorkOrderNotify>();
        public ObservableCollection<MS_WorkOrderNotify> listMSWorkOrderNotifys = new ObservableCollection<MS_WorkOrderNotify>();
        #endregion
        //是否复归中
        private bool isPCControlReset = true;
        //是否暂停中
        private bool isPause = true;
        //是否手动与自动状态
        private bool isAuto_Manual = true;
        //是否正在组配方数据中
        private bool isFormulaWrite = true;
        //是否读花料斗
        private bool isBucketWeighingRead = true;
        //是否正在读取标识改变数据中
        private bool isNextMeasuringFlag = true;
        //是否读取手动称量信号状态
        private bool isManualMeasuringSignal = true;
        //是否正在条码材料秤中
        private bool isBarcodeCodeScanning = true;
        //是否正在报警中
        private bool isPCAlarm = true;
        /// <summary>
        /// 构造方法
        /// </summary>
        public CustomTemplate()
        {
            // FindResource throws when the key "W0514" is not found and Application.Current is
            // null outside a running WPF application; either way the exception is logged and the
            // button keeps its default title.
            try
            {
                // The button starts in the Error look to match runningState's initial Error value,
                // until a connection check or state change replaces it.
                RunButtonAttribute.TitleName = Application.Current.FindResource("W0514").ToString();
                RunButtonAttribute.Background = ErrorBackgroundColor;
                RunButtonAttribute.Foreground = ErrorForegroundColor;

            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, Log.LogType.MAIN);
            }
        }

        #region OPC 连接检测 
        /*
         * CreateMonitor 关键
         * */

        private void InitLoadPLCConnectionState()
        {
            // Builds the PLC-state group, the SystemState heartbeat countdown, the monitor and the
            // SystemState group on a worker thread, so this method returns before any of them
            // exist.
            try
            {
                // Disposing the worker when the using block ends, right after RunWorkerAsync, does
                // not cancel the DoWork already queued.
                using (BackgroundWorker worker = new BackgroundWorker())
                {
                    worker.DoWork += (object send, DoWorkEventArgs args) =>
                    {
                        try
                        {
                            //OPC状态连接检测
                            //PLC连接状态
                            IOPCGroupPLCConnectionState = IOPCServer.CreateGroup(IDeviceChannel, "PLCState", PLCStateDataChangeHandler);

                            // Null when the channel has no group named "SystemState"; CreateGroup
                            // below then receives null.
                            OPCSystemGroup = IDeviceChannel.ListItems.Where(n => n.Name == "SystemState").FirstOrDefault();

                            //创建一个 等待时间 1s 轮询 1s 超时 3s的 倒计时计时器
                            DountdownSystemState = new Dountdown(3);
                            //绑定超时信息
                            DountdownSystemState.TimeElapsedComplete += DountdownSystemState_TimeElapsedComplete;
                            //开启倒计时
                            DountdownSystemState.Start();

                            // The countdown is already running here, so if the SystemState group
                            // never delivers a good heartbeat its timeout still fires and marks
                            // the monitor false.
                            IMonitorDeviceSystemState = IOPCServer.CreateMonitor("SystemState");

                            // The handler reads IMonitorDeviceSystemState.DeviceValue, which
                            // SystemDataChangeHandler sets true and the countdown timeout sets
                            // false.
                            IMonitorDeviceSystemState.DeviceActionComplete += IMonitorDeviceSystemState_DeviceActionComplete;

                            // Created last on purpose: SystemDataChangeHandler uses
                            // IMonitorDeviceSystemState and DountdownSystemState, which are
                            // assigned above by the time data can arrive.
                            IOPCGroupSystemState = IOPCServer.CreateGroup(OPCSystemGroup, SystemDataChangeHandler);
                        }
                        catch (Exception ex)
                        {
                            // A failure part-way leaves the fields not yet assigned null; the
                            // reconnect handler's null checks skip those.
                            global::Common.Log.GetIns().WriteErrorLog(ex, Log.LogType.MAIN);
                        }
                    };
                    //绑定数据完成
                    worker.RunWorkerCompleted += (object send, RunWorkerCompletedEventArgs args) =>
                    {

                    };
                    // The completion handler is empty; errors surface only through the log inside
                    // DoWork.
                    worker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, Log.LogType.MAIN);
            }

        }
        /// <summary>
        /// 监听系统数据的改变
        /// </summary>
        /// <param name="subscriptionHandle"></param>
        /// <param name="requestHandle"></param>
        /// <param name="values"></param>
        public void SystemDataChangeHandler(object subscriptionHandle, object requestHandle, Item[] values)
        {
            // Each item is dispatched by ClientHandle 1 to 4; other handles are ignored, and an
            // item only counts when ResultID is true and Quality reads "good" in any letter case.
            try
            {
                if (values != null)
                {
                    foreach (Item val in values)
                    {
                        switch (val.ClientHandle)
                        {
                            case 1:
                                // A null Quality throws here and the outer catch abandons the rest
                                // of the batch. Handle 1 is the heartbeat: each good reading marks
                                // the monitor true and restarts the countdown, so the timeout
                                // fires only after a full countdown period with no good reading.
                                if (val.ResultID && val.Quality.ToLower() == "good")
                                {
                                    IMonitorDeviceSystemState.DeviceValue = true;
                                    DountdownSystemState.Start();
                                }
                                break;
                            case 2:
                                if (val.ResultID && val.Quality.ToLower() == "good")
                                {
                                    try
                                    {
                                        if (val.Value != null)
                                        {
                                            // The value must be a string array and is joined with
                                            // no separator, e.g. {"A","B"} becomes "AB"; any other
                                            // type throws, the empty catch swallows it and the
                                            // previous value stays.
                                            MachineParametersNotify.LicensedFeatures = String.Join("", (String[])val.Value);
                                        }
                                    }
                                    catch
                                    {
                                    }

                                }
                                break;
                            case 3:
                                if (val.ResultID && val.Quality.ToLower() == "good")
                                {
                                    try
                                    {
                                        if (val.Value != null)
                                        {
                                            // Same joining and silent failure as handle 2, for the
                                            // expired list.
                                            MachineParametersNotify.ExpiredFeatures = String.Join("", (String[])val.Value);
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                                break;

                            case 4:
                                if (val.ResultID && val.Quality.ToLower() == "good")
                                {
                                    try
                                    {
                                        if (val.Value != null)
                                        {
                                            MachineParametersNotify.TimeLimitedFeatures = String.Join("", (String[])val.Value);
                                            // An empty array joins to "" and clears the alarm
                                            // flag, while a null Value leaves the flag as it was.
                                            if (MachineParametersNotify.TimeLimitedFeatures != null && MachineParametersNotify.TimeLimitedFeatures != "")
                                            {
                                                Alarm.TimeLimitedFeatures = true;
                                            }
                                            else
                                            {
                                                Alarm.TimeLimitedFeatures = false;
                                            }
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, Log.LogType.MAIN);
            }
        }
        /// <summary>
        /// 监听OPC服务器PLC的状态
        /// </summary>
        /// <param name="subscriptionHandle"></param>
        /// <param name="requestHandle"></param>
        /// <param name="values"></param>
        public void PLCStateDataChangeHandler(object subscriptionHandle, object requestHandle, Item[] values)
        {
            try
            {
                // Both handles feed the same isConnection, so within one batch the item processed
                // last decides the result.
                if (values != null)
                {
                    foreach (Item val in values)
                    {
                        switch (val.ClientHandle)
                        {
                            case 1:
                                if (val.ResultID && val.Quality.ToLower() == "good")
                                {
                                    // Handle 1 carries the connected state as is.
                                    MachineParametersNotify.isConnection = val.BooleanValue;
                                    isPLCStateChange(val.BooleanValue);
                                }
                                break;
                            case 2:
                                if (val.ResultID && val.Quality.ToLower() == "good")
                                {
                                    // Handle 2 is inverted, e.g. a good true reading sets
                                    // isConnection to false and calls isPLCStateChange(false),
                                    // which switches to Error.
                                    MachineParametersNotify.isConnection = !val.BooleanValue;
                                    isPLCStateChange(!val.BooleanValue);
                                }
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, Log.LogType.MAIN);
            }
        }
        /// <summary>
        /// 监测  读取倒计时超时
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        private void DountdownSystemState_TimeElapsedComplete(object[] ActionEventArgs)
        {
            try
            {
                // Marks the heartbeat lost, logs it and restarts the countdown, so while no
                // heartbeat arrives this log is written once per countdown period.
                IMonitorDeviceSystemState.DeviceValue = false;
                arrLog = new System.Collections.ArrayList();
                arrLog.Add("OPC连接断线");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ALL, "Connection");
                DountdownSystemState.Start();
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, Log.LogType.MAIN);
            }
        }
        /// <summary>
        /// 监听开始与断线
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        private void IMonitorDeviceSystemState_DeviceActionComplete(object ActionEventArgs)
        {
            try
            {
                // The link counts as up only when the heartbeat monitor and the PLC state both say
                // true; if either is false, the else branch switches to Error.
                if (IMonitorDeviceSystemState.DeviceValue && MachineParametersNotify.isConnection)
                {
                    arrLog = new System.Collections.ArrayList();
                    arrLog.Add("OPC 连接状态改变:True");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ALL, "Connection");
                    isPLCStateChange(true);
                    //OPC连接完成后，复归所有与PLC请求握手的订阅
                    if (IPCRequestHandshakeSystemReset != null)
                    {
                        // Refreshing makes the PLC handshakes and groups restart from current
                        // values after a reconnect; any not yet created by their background
                        // workers are null and skipped.
                        IPCRequestHandshakeSystemReset.Refresh();
                    }
                    if (IPCRequestHandshakeSystemRun != null)
                    {
                        IPCRequestHandshakeSystemRun.Refresh();
                    }
                    if (IPLCRepuestHandshakeDataUpload != null)
                    {
                        IPLCRepuestHandshakeDataUpload.Refresh();
                    }
                    if (IPLCRepuestHandshakeEmptyBucketCheckScale != null)
                    {
                        IPLCRepuestHandshakeEmptyBucketCheckScale.Refresh();
                    }
                    if (IPLCRepuestHandshakeFormula != null)
                    {
                        IPLCRepuestHandshakeFormula.Refresh();
                    }
                    if (IOPCGroupAlarm != null)
                    {
                        IOPCGroupAlarm.Refresh();
                    }
                    if (IOPCGroupControlPoint != null)
                    {
                        IOPCGroupControlPoint.Refresh();
                    }
                    if (IOPCGroupMeasuringFlag != null)
                    {
                        IOPCGroupMeasuringFlag.Refresh();
                    }
                }
                else
                {
                    // Reached on any completion where the heartbeat or the PLC state is false,
                    // including a timeout.
                    arrLog = new System.Collections.ArrayList();
                    arrLog.Add("OPC 连接状态改变:False");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ALL, "Connection");
                    isPLCStateChange(false);
                }

            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, Log.LogType.MAIN);
            }
        }
        /// <summary>
        /// 外网检测ip
        /// </summary>
        /// <param name="strIpOrDName"></param>
        private void PingIpOrDomainName(string strIpOrDName)
        {

            // Each call creates a new InternetCheck in the shared netping field and runs the ping
            // on a thread-pool task, so the result is applied after this method returns.
            Task InitTask;

            try
            {
                netping = new InternetCheck();

                InitTask = new Task(() =>
                {

                    // A successful ping records LogDate; if the PLC flag is false and the state is
                    // Error, MState is set back to IDLE.
                    if (netping.BeginPing(strIpOrDName))
                    {
                        LogDate = System.DateTime.Now;
                        if (MachineParametersNotify.isConnection == false)
                        {
                            if (runningState == SystemEnum.RunningState.Error)
                            {
                                MState = SystemEnum.RunningState.IDLE;
                            }
                        }
                    }
                    else
                    {
                        // A failed ping switches to Error only when more than 150 seconds have
                        // passed since LogDate, e.g. last success at t and a failure at t+151 s
                        // gives 151 > 150; LogDate is then reset, so the next switch needs another
                        // 150 s.
                        if ((System.DateTime.Now - LogDate).TotalSeconds > 150)
                        {
                            LogDate = System.DateTime.Now;
                            RunButtonAttribute.TitleName = Application.Current.FindResource("W0514").ToString();
                            RunButtonAttribute.Background = ErrorBackgroundColor;
                            RunButtonAttribute.Foreground = ErrorForegroundColor;
                            runningState = SystemEnum.RunningState.Error;
                        }
                    }

                });
                InitTask.Start();

            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, Log.LogType.MAIN);
            }
        }

        /// <summary>
        /// Switches the button to Error on loss of link and, on restoration, reapplies the current
        /// MState; each branch acts only when the state differs, so repeated calls with the same
        /// value do nothing further.
        /// </summary>
        private void isPLCStateChange(bool isConnection)
        {
            try
            {
                if (isConnection)
                {
                    if (runningState == SystemEnum.RunningState.Error)
                    {
                        // Assigning MState to itself runs its setter again with the current value,
                        // which leaves the Error state; this happens only while runningState is
                        // Error.
                        MState = MState;
                    }
                }
                else
                {
                    if (!(runningState == SystemEnum.RunningState.Error))
                    {
                        // runningState is set directly rather than through MState, so the MState
                        // assignment above is what leaves Error on reconnect.
                        RunButtonAttribute.TitleName = Application.Current.FindResource("W0514").ToString();
                        RunButtonAttribute.Background = ErrorBackgroundColor;
                        RunButtonAttribute.Foreground = ErrorForegroundColor;
                        runningState = SystemEnum.RunningState.Error;
                    }
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, Log.LogType.MAIN);
            }
        }

        /// <summary>
        /// 系统复位  合并OPC复归
        /// 请按下此按钮进行系统启动前复归处理
        /// </summary> 
        private void InitLoadPCControlReset()
        {
            // Creates the reset group, its 90 countdown and the SystemReset handshake on a worker,
            // then starts the first reset.
            try
            {
                using (BackgroundWorker worker = new BackgroundWorker())
                {
                    worker.DoWork += (object send, DoWorkEventArgs args) =>
                    {
                        try
                        {
                            // No data-change handler is passed; this group is only written, and
                            // write results arrive in IOPCGroupPCControlReset_AsyncWriteComplete.
                            IOPCGroupPCControlReset = IOPCServer.CreateGroup(IDeviceChannel, "PCControlReset");

                            IOPCGroupPCControlReset.AsyncWriteComplete += IOPCGroupPCControlReset_AsyncWriteComplete;

                            // Created but not started; PCControlReset starts it for each attempt.
                            DountdownPCControlReset = new Dountdown(90);

                            DountdownPCControlReset.TimeElapsedComplete += DountdownPCControlReset_TimeElapsedComplete;



                            // The same handshake is triggered by SystemReset and refreshed by the
                            // reconnect handler.
                            IPCRequestHandshakeSystemReset = IOPCServer.CreatePCRequestHandshake(IDeviceChannel, "SystemReset");

                            IPCRequestHandshakeSystemReset.DeviceActionComplete += IPCRequestHandshakeSystemReset_DeviceActionComplete;

                            // Called last so the group, countdown and handshake already exist;
                            // earlier, the task inside PCControlReset would fail on null fields
                            // and only log.
                            PCControlReset();

                        }
                        catch (Exception ex)
                        {
                            global::Common.Log.GetIns().WriteErrorLog(ex, Log.LogType.MAIN);
                        }
                    };
                    worker.RunWorkerCompleted += (object send, RunWorkerCompletedEventArgs args) =>
                    {

                    };
                    worker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, Log.LogType.MAIN);
            }
        }
        /// <summary>
        /// PCC 复归初始化所有数据组  IOPCGroupPCControlReset 
        /// 公用
        /// 请按下此按钮进行系统启动前复归处理
        /// </summary>
        public void PCControlReset()
        {
            // isPCControlReset is true when no reset is in progress and starts true, so the first
            // call proceeds; while it is false, further calls are logged and dropped.
            Task InitTask;

            try
            {
                if (!isPCControlReset)
                {
                    arrLog = new System.Collections.ArrayList();
                    arrLog.Add("初始化所有点位过程中........");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ALL);
                    return;
                }

                InitTask = new Task(() =>
                {
                    try
                    {
                        arrLog = new System.Collections.ArrayList();
                        arrLog.Add("开始复归初始化所有点位");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ALL);

                        // The flag is cleared and the countdown started before the write, so a
                        // completion callback that never comes is caught by the timeout handler.
                        isPCControlReset = false;
                        DountdownPCControlReset.Start();
                        //初始化所有点位

                        IOPCGroupPCControlReset.ResetDeviceGroupValue();

                        // Every item is set to the string "0" and all are sent in one AsyncWrite
                        // with the group's TransactionID; success or failure is decided in the
                        // write-complete handler.
                        IOPCGroupPCControlReset.DeviceGroup.ListItems.ForEach(v => v.Value = "0");

                        IOPCGroupPCControlReset.AsyncWrite(IOPCGroupPCControlReset.DeviceGroup.ListItems.ToArray(), IOPCGroupPCControlReset.DeviceGroup.TransactionID);

                        // Logged as soon as AsyncWrite returns, not when the PLC confirms the
                        // write.
                        arrLog = new System.Collections.ArrayList();
                        arrLog.Add("复归初始化所有点位结束");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ALL);


                    }
                    catch (Exception ex)
                    {
                        // Restoring the flag lets a later call retry; if the countdown was already
                        // started, its timeout will call PCControlReset again.
                        isPCControlReset = true;
                        global::Common.Log.GetIns().WriteErrorLog(ex, Log.LogType.MAIN);
                    }
                });
                InitTask.Start();
            }
            catch (Exception ex)
            {
                // Covers a failure to create or start the task.
                isPCControlReset = true;
                global::Common.Log.GetIns().WriteErrorLog(ex, Log.LogType.MAIN);
            }
        }
        /// <summary>
        /// 异步写入 复归 OPC
        /// </summary>
        /// <param name="ItemValues"></param>
        /// <param name="requestHandle"></param>
        private void IOPCGroupPCControlReset_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                // The countdown is stopped and the flag restored first, so the retry in the
                // failure branch passes the busy check.
                DountdownPCControlReset.Stop();

                isPCControlReset = true;

                // Success needs a non-null array in which every item's ResultID is true, e.g. 10
                // items with one false go to the failure branch, which calls PCControlReset again
                // at once and keeps retrying with no limit.
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0)
                {
                    arrLog = new System.Collections.ArrayList();
                    arrLog.Add("PC复归初始化所有点位 成功");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ALL);
                    // After a full write: ResetSystemBool, then the SystemReset handshake, then
                    // the manual-mode window is told about the reset if it is open.
                    ResetSystemBool();

                    SystemReset();

                    if (winManualMode != null)
                        winManualMode.PCRest();

                }
                else
                {
                    arrLog = new System.Collections.ArrayList();
                    arrLog.Add("PC复归初始化所有点位 失败");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ALL);
                    PCControlReset();
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, Log.LogType.MAIN);
            }
        }

        /// <summary>
        /// 复归超时处理
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        private void DountdownPCControlReset_TimeElapsedComplete(object[] ActionEventArgs)
        {
            try
            {
                // Restores the flag so the retry passes the busy check; the retry restarts the
                // countdown, so a PLC that never answers is retried once per countdown period.
                isPCControlReset = true;
                arrLog = new System.Collections.ArrayList();
                arrLog.Add("PC复归初始化所有点位 失败,超时");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ALL);

                PCControlReset();

            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, Log.LogType.MAIN);
            }
        }

        /// <summary>
        /// 启动复归：
        /// 请在开机后，警报状态消除之后按下该按钮进行复归处理. 
        /// </summary>
        private void SystemReset()
        {
            // Does nothing when the handshake has not been created yet; otherwise DeviceAction
            // runs on a task and the result arrives in
            // IPCRequestHandshakeSystemReset_DeviceActionComplete.
            Task InitTask;
            try
            {
                if (IPCRequestHandshakeSystemReset != null)
                {
                    InitTask = new Task(() =>
                    {
                        try
                        {
                            arrLog = new System.Collections.ArrayList();
                            arrLog.Add("PC 启动复归");
                            global::Common.Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ALL);
                            IPCRequestHandshakeSystemReset.DeviceAction();
                        }
                        catch (Exception ex)
                        {
                            global::Common.Log.GetIns().WriteErrorLog(ex, Log.LogType.MAIN);
                        }
                    });
                    InitTask.Start();
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, Log.LogType.MAIN);
            }
        }
        /// <summary>
        /// 启动复归：
        /// 请在开机后，警报状态消除之后按下该按钮进行复归处理. 
        /// </summary>
        private void IPCRequestHandshakeSystemReset_DeviceActionComplete(object ActionEventArgs)
        {
            // The new state depends on the Auto flag read when the handshake finishes: IDLE when
            // automatic, MANUAL otherwise. Queued work is cleared only after the state is set, and
            // MSReset runs last.
            try
            {
                arrLog = new System.Collections.ArrayList();
                arrLog.Add("PC 复归完成 Complete");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ALL);
                if (MachineParametersNotify.Auto)
                {
                    MState = SystemEnum.RunningState.IDLE;
                }
                else
                {
                    MState = SystemEnum.RunningState.MANUAL;
                }

                //清空队列
                InitQueueDispose();
                //将之前未完成的工单状态 改成异常结束
                UpdateWorkOrderState("", 1);

                MSReset();
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, Log.LogType.MAIN);
            }
        }
        #endregion


        #region 机器暂停  合并OPC暂停
        /// <summary>
        /// 初始化暂停数据组  IOPCGroupPause
        /// </summary>
        private void InitLoadPause()
        {
            // Creates the "PCControlPause" group on a worker thread, so IOPCGroupPause stays null
            // until DoWork has run; write results go to IOPCGroupPause_AsyncWriteComplete.
            try
            {
                using (BackgroundWorker worker = new BackgroundWorker())
                {
                    worker.DoWork += (object send, DoWorkEventArgs args) =>
                    {
                        try
                        {
                            IOPCGroupPause = IOPCServer.CreateGroup(IDeviceChannel, "PCControlPause");

                            IOPCGroupPause.AsyncWriteComplete += IOPCGroupPause_AsyncWriteComplete;

                        }
                        catch (Exception ex)
                        {
                            global::Common.Log.GetIns().WriteErrorLog(ex, Log.LogType.MAIN);
                        }
                    };
                    worker.RunWorkerCompleted += (object send, RunWorkerCompletedEventArgs args) =>
                    {

                    };
                    worker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, Log.LogType.MAIN);
            }
        }

        #endregion

    }
}
