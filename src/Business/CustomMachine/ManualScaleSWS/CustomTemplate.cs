/*
 * A WPF templated control that drives one weighing station. It shows a start button whose caption,
 * colors and enabled state follow the station's running state, and it watches the PLC and OPC
 * connection through OPC group subscriptions. A click loads the first pending work order for this
 * MachineCode, marks it started, and runs a chain of steps: zero check, empty-bucket check,
 * weighing, then weight upload. The checks run on BackgroundWorkers whose completion handlers
 * start the next step, and after each batch NextMeteringJudge either loops back for another batch
 * or ends the order and returns the button to IDLE. Steps share CurrentWorkOrder, the IsZeroing
 * and IsEmptyBucketing flags and the arrLog list, and report to the hosting control through the
 * WorkOrderStateChange, WorkOrderBatchChange and MaterialStockChange events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Data;
using AutoScale.Model;
using Common;
using OPCClient;
using OPC.FendaFen.Business.Common.SystemManage;
using DeviceServiceEx;
using System.Data;
using DeviceServiceEx.Device;
namespace OPC.FendaFen.Business.CustomMachine.ManualScaleSWS
{
    using SystemEnum = OPC.FendaFen.Business.Common.SystemManage.SystemEnum;

    /// <summary>
    /// The control template must contain a Button named PART_ButtonStart. OnApplyTemplate casts it
    /// directly, so an element of another type throws; the exception is caught and logged, and the
    /// control then has no working start button.
    /// </summary>
    [TemplatePart(Name = "PART_ButtonStart", Type = typeof(Button))]
    public class CustomTemplate : System.Windows.Controls.Control
    {
        #region 构造模板初始化参数
        /// <summary>
        /// Overriding DefaultStyleKey makes WPF look up the default style, and with it the
        /// template, keyed by this exact type instead of the base Control style.
        /// </summary>
        static CustomTemplate()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomTemplate), new FrameworkPropertyMetadata(typeof(CustomTemplate)));
        }

        /// <summary>
        /// Stays null until OnApplyTemplate runs. The MState setter and the Dispatcher.Invoke calls
        /// at the end of a work order rely on it.
        /// </summary>
        private Button btnStart;

        /// <summary>
        /// Wires the template's start button to RunButtonAttribute. From then on the button is
        /// restyled only by changing properties on that object, never by touching the button
        /// itself.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            try
            {
                // GetTemplateChild returns null when the part is missing, which skips all wiring
                // below. A wrong element type makes the cast throw instead.
                btnStart = (Button)GetTemplateChild("PART_ButtonStart");
                if (btnStart != null)
                {
                    btnStart.Click += btnStart_Click;
                    // All five bindings use RunButtonAttribute as their Source. Values set on it
                    // in the constructor, before the template existed, appear as soon as these
                    // bindings are created.
                    BindingOperations.SetBinding(btnStart, ContentControl.ContentProperty, new Binding("TitleName") { Source = RunButtonAttribute });
                    BindingOperations.SetBinding(btnStart, System.Windows.Controls.Control.BackgroundProperty, new Binding("Background") { Source = RunButtonAttribute });
                    BindingOperations.SetBinding(btnStart, System.Windows.Controls.Control.ForegroundProperty, new Binding("Foreground") { Source = RunButtonAttribute });
                    BindingOperations.SetBinding(btnStart, UIElement.IsEnabledProperty, new Binding("Enable") { Source = RunButtonAttribute });
                    BindingOperations.SetBinding(btnStart, System.Windows.Controls.Control.FontSizeProperty, new Binding("FontSize") { Source = RunButtonAttribute });
                }
            }
            catch (Exception e)
            {
                global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.UpdateDisplayLog);
            }
        }

        /// <summary>
        /// Binding source for the start button's caption, brushes, enabled flag and font size. It
        /// is created with the control, so the constructor can style it before any template is
        /// applied.
        /// </summary>
        PropertyUI.RunButtonAttributeNotify RunButtonAttribute = new PropertyUI.RunButtonAttributeNotify();

        /// <summary>
        /// The state the button is currently painted for. Unlike _MState it can be Error, and
        /// isPLCStateChange uses it to decide whether a repaint is needed when the connection
        /// changes.
        /// </summary>
        public SystemEnum.RunningState runningState = SystemEnum.RunningState.Error;
        /// <summary>
        /// The state last requested through MState. It is kept separately so the button can be
        /// repainted to it once the connection returns from Error.
        /// </summary>
        SystemEnum.RunningState _MState = SystemEnum.RunningState.IDLE;
        /*配色*/
        SolidColorBrush IDLEBackgroundColor = new SolidColorBrush(System.Windows.Media.Color.FromRgb(230, 146, 4));
        /// <summary>
        /// Each running state has a background and foreground brush pair. The IDLE and PAUSE pairs
        /// use the same RGB values, as do the RUNNING and MANUAL pairs, and the Error pair is also
        /// used by the constructor.
        /// </summary>
        SolidColorBrush IDLEForegroundColor = new SolidColorBrush(System.Windows.Media.Colors.White);
        SolidColorBrush READYBackgroundColor = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 51, 153));
        SolidColorBrush READYForegroundColor = new SolidColorBrush(System.Windows.Media.Colors.White);
        SolidColorBrush RUNNINGBackgroundColor = new SolidColorBrush(System.Windows.Media.Color.FromRgb(102, 204, 0));
        SolidColorBrush RUNNINGForegroundColor = new SolidColorBrush(System.Windows.Media.Colors.White);
        SolidColorBrush PAUSEBackgroundColor = new SolidColorBrush(System.Windows.Media.Color.FromRgb(230, 146, 4));
        SolidColorBrush PAUSEForegroundColor = new SolidColorBrush(System.Windows.Media.Colors.White);
        SolidColorBrush MANUALBackgroundColor = new SolidColorBrush(System.Windows.Media.Color.FromRgb(102, 204, 0));
        SolidColorBrush MANUALForegroundColor = new SolidColorBrush(System.Windows.Media.Colors.White);
        SolidColorBrush ErrorBackgroundColor = new SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 0, 0));
        SolidColorBrush ErrorForegroundColor = new SolidColorBrush(System.Windows.Media.Colors.White);
        #endregion

        #region 图标管理

        #region 所有工单
        public Queue<CustomModel.WorkBatch> QueueWorkBatchs = new Queue<CustomModel.WorkBatch>();
        public List<CustomModel.ConduitModel> listConduitModels = new List<CustomModel.ConduitModel>();
        #endregion
        /// <summary>
        /// 计量计数Flag
        /// </summary>
        SystemEnum.NextMeasuringEnum CurrentMeasuringFlag = SystemEnum.NextMeasuringEnum.MeasuringDefault;
        /// <summary>
        /// Station number used to pick the OPC channel, to query work orders, as the log file key
        /// and to build the channel number in weighing records. Only station 1 also updates the
        /// shared PLC connection flag.
        /// </summary>
        int MachineCode = 0;
        #endregion
        #region 模板参数通道
        /*通道万向节*/
        public CustomTemplate()
        {
            // OnChildConstructors is virtual and called from the constructor, so an override runs
            // before any derived constructor body. The fields passed in still hold their initial
            // values here: null for the three settings objects and 0 for MachineCode.
            try
            {
                ///构造时调用
                OnChildConstructors(printBarcode, printErrorBarcode,systemSetting, MachineCode);
                // The button starts in the Error look until a good PLC connection value arrives.
                // runningState already starts as Error, so both agree from the start.
                RunButtonAttribute.TitleName = Application.Current.FindResource("W0514").ToString();
                RunButtonAttribute.Background = ErrorBackgroundColor;
                RunButtonAttribute.Foreground = ErrorForegroundColor;
            }
            catch (Exception e)
            {
                global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.UpdateDisplayLog);
            }
        }

        /// <summary>
        /// Stores the arguments and starts the connection monitoring. The order matters: arrLog
        /// must exist before UpdateWorkOrderState's completion handler logs through it, and
        /// IOPCServer and IDeviceChannel must be set before InitLoadPLCConnectionState's worker
        /// uses them.
        /// </summary>
        protected virtual void OnChildConstructors(Common.SystemManage.PrintBarcode printBarcode, Common.SystemManage.PrintBarcode printErrorBarcode, Common.SystemManage.SystemClass.SystemSetting systemSetting, int MachineCode)
        {
            try
            {
                this.MachineCode = MachineCode;
                this.systemSetting = systemSetting;
                this.printBarcode = printBarcode;
                this.printErrorBarcode = printErrorBarcode;
                arrLog = new ArrayList();
                // Called with an empty work order number and state 1 during construction. Its
                // completion handler raises WorkOrderStateChange only if a subscriber has attached
                // by then.
                UpdateWorkOrderState("", 1);
                IOPCServer = Common.SystemManage.SystemClass.OPCSystemSetting.IOPCServer;
                // Picks the first device channel whose LineNo is "SWS" plus the station number
                // padded to two digits. For example, 3 gives "SWS03" and 12 gives "SWS12", while
                // PadLeft never truncates, so 123 gives "SWS123". With no match the channel is
                // null and the worker in InitLoadPLCConnectionState fails and logs.
                IDeviceChannel = Common.SystemManage.SystemClass.OPCSystemSetting.IDeviceService.ListItems.Where(line => line.LineNo == "SWS" + this.MachineCode.ToString().PadLeft(2, '0')).FirstOrDefault();
                InitLoadPLCConnectionState();
            }
            catch (Exception e)
            {
                global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.UpdateDisplayLog);
            }
        }

        /// <summary>
        /// 通道状态
        /// </summary>
        public SystemEnum.RunningState MState
        {
            // Reading returns the last requested state, whether or not the button has been
            // repainted for it.
            get { return _MState; }
            // Setting always stores the value, but the button is repainted and runningState
            // updated only after the template has supplied btnStart. Error has no case in the
            // switch, so setting Error only stores it.
            set
            {
                _MState = value;
                if (btnStart != null)
                {
                    try
                    {
                        switch (value)
                        {
                            // Each case sets caption, brushes, enabled flag and runningState
                            // together, so the bound button and runningState stay consistent.
                            // Caption text comes from application resources by key, and a missing
                            // key throws and is logged.
                            case SystemEnum.RunningState.IDLE:
                                {
                                    RunButtonAttribute.TitleName = Application.Current.FindResource("W0510").ToString();
                                    RunButtonAttribute.Background = IDLEBackgroundColor;
                                    RunButtonAttribute.Foreground = IDLEForegroundColor;
                                    RunButtonAttribute.Enable = true;
                                    runningState = SystemEnum.RunningState.IDLE;
                                }
                                break;
                            case SystemEnum.RunningState.Ready:
                                {
                                    RunButtonAttribute.TitleName = Application.Current.FindResource("W0511").ToString();
                                    RunButtonAttribute.Background = READYBackgroundColor;
                                    RunButtonAttribute.Foreground = READYForegroundColor;
                                    RunButtonAttribute.Enable = true;
                                    runningState = SystemEnum.RunningState.Ready;
                                }
                                break;
                            case SystemEnum.RunningState.RUNNING:
                                {
                                    RunButtonAttribute.TitleName = Application.Current.FindResource("W0512").ToString();
                                    RunButtonAttribute.Background = RUNNINGBackgroundColor;
                                    RunButtonAttribute.Foreground = RUNNINGForegroundColor;
                                    RunButtonAttribute.Enable = true;
                                    runningState = SystemEnum.RunningState.RUNNING;
                                }
                                break;
                            case SystemEnum.RunningState.Pause:
                                {
                                    RunButtonAttribute.TitleName = Application.Current.FindResource("W0513").ToString();
                                    RunButtonAttribute.Background = PAUSEBackgroundColor;
                                    RunButtonAttribute.Foreground = PAUSEForegroundColor;
                                    RunButtonAttribute.Enable = true;
                                    runningState = SystemEnum.RunningState.Pause;
                                }
                                break;
                            case SystemEnum.RunningState.MANUAL:
                                {
                                    RunButtonAttribute.TitleName = Application.Current.FindResource("W0515").ToString();
                                    RunButtonAttribute.Background = MANUALBackgroundColor;
                                    RunButtonAttribute.Foreground = MANUALForegroundColor;
                                    RunButtonAttribute.Enable = true;
                                    runningState = SystemEnum.RunningState.MANUAL;

                                }
                                break;
                        }

                    }
                    catch (Exception e)
                    {
                        global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.ProductionLog);
                    }
                }
            }
        }

        public PropertyUI.BucketRealValueNotify bucketRealValueNotify = new PropertyUI.BucketRealValueNotify();
        public PropertyUI.MeasuringRealValueNotify MeasuringRealValue = new PropertyUI.MeasuringRealValueNotify();
        /// <summary>
        /// Alarm flags shown by the UI; only TimeLimitedFeatures is set here, from OPC handle 4 of
        /// the system-state group.
        /// </summary>
        public PropertyUI.AlarmNotify Alarm = new PropertyUI.AlarmNotify();
        /// <summary>
        /// Holds the PLC connection flag and the feature strings read from OPC.
        /// DeviceActionComplete also reads isConnection from here.
        /// </summary>
        public PropertyUI.MachineParametersNotify MachineParametersNotify = new PropertyUI.MachineParametersNotify();
        public CustomModel.SWSWorkOrderModel CurrentWorkOrder = new CustomModel.SWSWorkOrderModel();
        /// <summary>
        /// Used only to write work-order state changes back to the server, while b_MWorkOrder below
        /// is used only to read the next pending work order.
        /// </summary>
        public AutoScale.BLL.Forms.B_WorkOrder b_WorkOrder = new AutoScale.BLL.Forms.B_WorkOrder();
        AutoScale.BLL.Manual.B_WorkOrder b_MWorkOrder = new AutoScale.BLL.Manual.B_WorkOrder();

        AutoScale.BLL.Forms.B_WeighingRecord b_WeighingRecord = new AutoScale.BLL.Forms.B_WeighingRecord();

        /// <summary>
        /// Public loop-exit flags for the zero and empty-bucket checks. Each check resets its flag
        /// before starting, and setting it true from outside ends that check's wait loop at its
        /// next pass.
        /// </summary>
        public bool IsZeroing = false;
        public bool IsEmptyBucketing = false;
        #endregion

        #region 接口方法
        #region OPCServer接口
        protected Common.SystemManage.SystemClass.SystemSetting systemSetting;
        protected Common.SystemManage.PrintBarcode printBarcode;
        protected Common.SystemManage.PrintBarcode printErrorBarcode;
        IOPCServer IOPCServer;
        Channel<Group<Item>> IDeviceChannel;
        IOPCGroup IOPCGroupPLCConnectionState;
        IOPCGroup IOPCGroupSystemState;
        /// <summary>
        /// Started with 3 and restarted on every good heartbeat. If it runs out before the next
        /// heartbeat, its elapsed handler marks the OPC connection as down.
        /// </summary>
        Dountdown DountdownSystemState;
        Group<Item> OPCSystemGroup;
        /// <summary>
        /// Monitor whose DeviceValue is set true on each good heartbeat and false when the
        /// countdown expires. Its DeviceActionComplete event combines that value with the PLC flag.
        /// </summary>
        DeviceServiceEx.Handshake.IMonitorDevice IMonitorDeviceSystemState;
        #endregion

        #region 自定义方法
        /// <summary>
        /// Shared by every log call on the UI thread and on workers. Each caller clears it or
        /// replaces it with a new list before adding its single message.
        /// </summary>
        protected ArrayList arrLog;

        /// <summary>
        /// 初始化线程状态监测
        /// </summary>
        public void InitLoadPLCConnectionState()
        {
            try
            {
                using (BackgroundWorker backgroundWorker = new BackgroundWorker())
                {
                    // The OPC setup runs on a worker so group creation does not block the UI
                    // thread. Any failure in it is only logged, leaving the connection fields
                    // unset.
                    backgroundWorker.DoWork += (send, args) =>
                    {
                        #region 初始化
                        try
                        {

                            // Subscribes to the channel's "PLCState" items;
                            // PLCStateDataChangeHandler receives their changes.
                            this.IOPCGroupPLCConnectionState = this.IOPCServer.CreateGroup(IDeviceChannel, "PLCState", PLCStateDataChangeHandler);
                            // Finds the channel's "SystemState" group by name; null if the channel
                            // has none, in which case the subscription below fails.
                            OPCSystemGroup = IDeviceChannel.ListItems.Where(n => n.Name == "SystemState").FirstOrDefault();

                            // The countdown and monitor are created before the SystemState
                            // subscription because SystemDataChangeHandler uses both as soon as
                            // values arrive. Subscribing first could deliver a heartbeat to null
                            // fields.
                            DountdownSystemState = new Dountdown(3);
                            DountdownSystemState.TimeElapsedComplete += DountdownSystemState_TimeElapsedComplete;
                            DountdownSystemState.Start();

                            IMonitorDeviceSystemState = IOPCServer.CreateMonitor("SystemState");
                            IMonitorDeviceSystemState.DeviceActionComplete += IMonitorDeviceSystemState_DeviceActionComplete;

                            IOPCGroupSystemState = IOPCServer.CreateGroup(OPCSystemGroup, SystemDataChangeHandler);
                        }
                        catch (Exception e)
                        {
                            global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.UpdateDisplayLog);
                        }
                        #endregion
                    };
                    // The worker disposes itself after finishing; the using block around it only
                    // ends the local scope.
                    backgroundWorker.RunWorkerCompleted += (send, args) =>
                    {
                        backgroundWorker.Dispose();
                    };
                    backgroundWorker.RunWorkerAsync();
                }
            }
            catch (Exception e)
            {
                global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.UpdateDisplayLog);
            }
        }

        /// <summary>
        /// 系统状态
        /// </summary>
        public void SystemDataChangeHandler(object subscriptionHandle, object requestHandle, Item[] values)
        {
            try
            {
                // A null batch is ignored. Each item is routed by its ClientHandle, and handles
                // other than 1 to 4 are skipped.
                if (values != null)
                {
                    foreach (var value in values)
                    {
                        switch (value.ClientHandle)
                        {
                            case 1:
                                // An item counts only if ResultID is true and its quality is
                                // "good" in any letter case. Bad-quality updates leave every value
                                // unchanged.
                                if (value.ResultID && value.Quality.ToLower() == "good")
                                {
                                    // Handle 1 is the heartbeat. Each good value marks the device
                                    // alive and restarts the countdown, so the timeout fires only
                                    // when heartbeats stop.
                                    IMonitorDeviceSystemState.DeviceValue = true;
                                    DountdownSystemState.Start();
                                }

                                break;
                            case 2:
                                if (value.ResultID && value.Quality.ToLower() == "good")
                                {
                                    try
                                    {
                                        if (value.Value != null)
                                        {
                                            // The value is expected to be a string array and is
                                            // joined with no separator, so ["A","B"] becomes "AB".
                                            // Anything that is not a string array is dropped by
                                            // the empty catch, and the previous text stays.
                                            MachineParametersNotify.LicensedFeatures = String.Join("", (string[])value.Value);
                                        }
                                    }
                                    catch
                                    {

                                    }
                                }
                                break;
                            case 3:
                                if (value.ResultID && value.Quality.ToLower() == "good")
                                {
                                    try
                                    {
                                        if (value.Value != null)
                                        {
                                            MachineParametersNotify.ExpiredFeatures = String.Join("", (string[])value.Value);
                                        }
                                    }
                                    catch
                                    {

                                    }
                                }
                                break;
                            case 4:
                                if (value.ResultID && value.Quality.ToLower() == "good")
                                {
                                    try
                                    {
                                        if (value.Value != null)
                                        {
                                            MachineParametersNotify.TimeLimitedFeatures = String.Join("", (string[])value.Value);
                                            // An empty or null joined string clears the
                                            // time-limited alarm; any text raises it. For example,
                                            // [""] joins to "" and clears it.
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
            catch (Exception e)
            {
                global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.UpdateDisplayLog);
            }

        }



        /// <summary>
        /// PLC连接状态、机台开机状态
        /// </summary>
        public void PLCStateDataChangeHandler(object subscriptionHandle, object requestHandle, Item[] values)
        {
            try
            {
                if (values != null)
                {
                    foreach (var value in values)
                    {
                        // Both handles feed the same connection flag with opposite meaning. Handle
                        // 1's value is used as is and handle 2's is inverted, so true on handle 2
                        // means disconnected.
                        switch (value.ClientHandle)
                        {
                            case 1:
                                if (value.ResultID && value.Quality.ToLower() == "good")
                                {
                                    MachineParametersNotify.isConnection = value.BooleanValue;
                                    isPLCStateChange(value.BooleanValue);
                                }
                                break;
                            case 2:
                                if (value.ResultID && value.Quality.ToLower() == "good")
                                {
                                    MachineParametersNotify.isConnection = !value.BooleanValue;
                                    isPLCStateChange(!value.BooleanValue);
                                }
                                break;

                        }
                    }
                }
            }
            catch (Exception e)
            {
                global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.UpdateDisplayLog);
            }

        }

        /// <summary>
        /// Runs when no heartbeat arrived in time. It marks the monitor false, logs the drop, and
        /// restarts the countdown, so the entry repeats for every further timeout until heartbeats
        /// resume.
        /// </summary>
        public void DountdownSystemState_TimeElapsedComplete(object[] ActionEventArgs)
        {
            try
            {
                IMonitorDeviceSystemState.DeviceValue = false;
                arrLog = new ArrayList();
                arrLog.Add("OPC连接断线");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.OPCLog, "Connection");
                ///启动监视时间
                DountdownSystemState.Start();
            }
            catch (Exception e)
            {
                global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.UpdateDisplayLog);
            }
        }
        /// <summary>
        /// 系统检测状态闭环事件
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        public void IMonitorDeviceSystemState_DeviceActionComplete(object ActionEventArgs)
        {
            try
            {
                // The station counts as connected only when both the OPC heartbeat monitor and the
                // PLC flag are true; either being false paints the Error look.
                if (IMonitorDeviceSystemState.DeviceValue && MachineParametersNotify.isConnection)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("OPC 连接状态改变:True");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.OPCLog, "Connection");
                    isPLCStateChange(true);


                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("OPC 连接状态改变:False");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.OPCLog, "Connection");
                    isPLCStateChange(false);

                }
            }
            catch (Exception e)
            {
                global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.UpdateDisplayLog);
            }

        }

        /// <summary>
        /// Moves the button between the Error look and its stored state. The runningState guards
        /// keep repeated true or false reports from repainting each time.
        /// </summary>
        public void isPLCStateChange(bool isConnection)
        {
            try
            {
                if (isConnection)
                {
                    if (runningState == SystemEnum.RunningState.Error)
                    {
                        // Assigning MState to itself re-runs the setter with the stored _MState.
                        // This repaints the button for that state and sets runningState out of
                        // Error; if the stored state is itself Error, the setter has no case for
                        // it and the Error look stays.
                        MState = MState;
                    }
                    // Only station 1 writes to the process-wide PLC connection state, so the other
                    // stations' reports never change it.
                    if (MachineCode == 1) OPCConnectionState.plcConnectionState.PLCState = true;
                }
                else
                {
                    // Enable is not touched here, so the button keeps the enabled flag of its last
                    // state while showing the Error look.
                    if (runningState != SystemEnum.RunningState.Error)
                    {
                        RunButtonAttribute.TitleName = Application.Current.FindResource("W0514").ToString();
                        RunButtonAttribute.Background = ErrorBackgroundColor;
                        RunButtonAttribute.Foreground = ErrorForegroundColor;
                        runningState = SystemEnum.RunningState.Error;
                    }
                    if (MachineCode == 1) OPCConnectionState.plcConnectionState.PLCState = false;
                }
            }
            catch (Exception e)
            {
                global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.UpdateDisplayLog);
            }
        }
        #endregion

        /// <summary>
        /// 触发按钮事件
        /// </summary>
        public void WOMeteringStart()
        {
            try
            {
                // Logs to this station's OPC log, keyed by MachineCode. arrLog is cleared rather
                // than replaced and must already exist from OnChildConstructors.
                arrLog.Clear();
                arrLog.Add("工单计量启动");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.OPCLog, MachineCode.ToString());
                // GetWorkOrder fills CurrentWorkOrder in place. On true, the order is marked state
                // 2, the button shows RUNNING and the weighing chain starts; on false, the button
                // returns to IDLE.
                if (GetWorkOrder())
                {
                    arrLog.Clear();
                    arrLog.Add("获取工单成功");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.OPCLog, MachineCode.ToString());
                    UpdateWorkOrderState(CurrentWorkOrder.WorkOrderNo, 2);
                    MState = SystemEnum.RunningState.RUNNING;
                    CurrentWorkOrder.Metering = true;
                    // Returns as soon as the zero-check worker is started. The rest of the batch
                    // runs from worker completion handlers, so this method finishing does not mean
                    // the batch finished.
                    MaterialWeighingRun();
                }
                else
                {
                    arrLog.Clear();
                    arrLog.Add("无可计量工单");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.OPCLog, MachineCode.ToString());
                    MState = SystemEnum.RunningState.IDLE;
                }
            }
            catch (Exception e)
            {
                // Any exception while starting puts the button back to IDLE so it can be clicked
                // again.
                MState = SystemEnum.RunningState.IDLE;
                global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.UpdateDisplayLog);
            }
        }
        /// <summary>
        /// Decides after each uploaded batch what happens next. For example, with Batch 3 and
        /// CurrentBatch 1, the batch counter goes to 2 and then 3 with a new run each time; after
        /// batch 3, 3 &gt; 3 is false and WorkCommandEnd closes the order. Batches CurrentBatch
        /// through Batch are therefore each weighed once.
        /// </summary>
        public void NextMeteringJudge()
        {
            try
            {
                arrLog.Clear();
                arrLog.Add("判断下一次的计量");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.OPCLog, MachineCode.ToString());
                if (CurrentWorkOrder.Batch > CurrentWorkOrder.CurrentBatch)
                {
                    // workOrderEnd ends the order early, before all batches are done. isComplete
                    // chooses state 3 or state 1 for the write-back.
                    if (CurrentWorkOrder.workOrderEnd)
                    {
                        if (CurrentWorkOrder.isComplete)
                        {
                            UpdateWorkOrderState(CurrentWorkOrder.WorkOrderNo, 3);//结束成功
                        }
                        else
                        {
                            UpdateWorkOrderState(CurrentWorkOrder.WorkOrderNo, 1);//异常
                        }
                        // CurrentWorkOrder is disposed before the button goes to IDLE, so the next
                        // click's GetWorkOrder starts from a cleared model.
                        CurrentWorkOrder.Dispose();
                        ///工单Id继续获取开启下一个工单装换状态
                        btnStart.Dispatcher.Invoke(new Action(() =>
                        {
                            MState = SystemEnum.RunningState.IDLE;
                        }));
                    }
                    else
                    {
                        arrLog.Clear();
                        arrLog.Add("工单批次未结束，继续下一批次原料计量");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.OPCLog, MachineCode.ToString());
                        // The batch counter advances before the next run, so UpdateWorkOrderBatch
                        // in IntelWeightingRun reports the new batch number.
                        CurrentWorkOrder.CurrentBatch += 1;
                        MaterialWeighingRun();
                    }
                }
                else
                {
                    arrLog.Clear();
                    arrLog.Add(string.Format("工单{0}，批次全部完成", CurrentWorkOrder.WorkOrderNo));
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.OPCLog, MachineCode.ToString());
                    WorkCommandEnd();
                }
            }
            catch (Exception e)
            {
                global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.UpdateDisplayLog);
                throw e;
            }
        }
        /// <summary>
        /// Entry point for one batch. Each batch, whether first or later, starts here and continues
        /// with the zero check.
        /// </summary>
        public void MaterialWeighingRun()
        {
            try
            {
                arrLog.Clear();
                arrLog.Add("原料计量开始");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.OPCLog, MachineCode.ToString());
                IsZeroCheck();
            }
            catch (Exception e)
            {
                global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.UpdateDisplayLog);
                throw e;
            }
        }
        /// <summary>
        /// Waits on a worker until the scale value has stayed in the zero range long enough, then
        /// continues with WeightingScaleUp from the completion handler. RunWorkerCompleted is
        /// raised through the synchronization context that RunWorkerAsync captured, so when started
        /// from the UI thread the next step runs there.
        /// </summary>
        public void IsZeroCheck()
        {
            try
            {
                // Seeds RealScaleValue with the station number, which is the value the loop below
                // compares against the zero limits.
                CurrentWorkOrder.RealScaleValue = Convert.ToDecimal(MachineCode.ToString());
                arrLog.Clear();
                arrLog.Add("零点检测开始");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.OPCLog, MachineCode.ToString());
                // Reset before the worker starts so a true left over from the previous batch does
                // not skip this wait.
                IsZeroing = false;
                using (BackgroundWorker backgroundWorker = new BackgroundWorker())
                {
                    backgroundWorker.DoWork += new DoWorkEventHandler(
                            delegate(object send, DoWorkEventArgs args)
                            {
                                #region 初始化
                                try
                                {
                                    arrLog.Clear();
                                    arrLog.Add("空桶重量判断确认");
                                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.OPCLog, MachineCode.ToString());
                                    decimal i = 0;
                                    // i counts consecutive 100 ms samples inside the range and
                                    // resets to 0 on any sample outside it. The loop ends when
                                    // i/10 exceeds ZeroStableTimes; with ZeroStableTimes 2, i must
                                    // reach 21, about 2.1 s of steady readings. A value that never
                                    // enters the range waits until IsZeroing is set from outside.
                                    while (!IsZeroing)
                                    {
                                        // The limits are multiplied by 1000 to match
                                        // RealScaleValue's scale. For example, limits -0.05 and
                                        // 0.05 accept values from -50 through 50 inclusive.
                                        if (CurrentWorkOrder.RealScaleValue >= Properties.Settings.Default.ZeroLowerlimit * 1000 && CurrentWorkOrder.RealScaleValue <= Properties.Settings.Default.ZeroUpperlimit * 1000)
                                        {
                                            i++;
                                        }
                                        else
                                        {
                                            i = 0;
                                        }
                                        if (i / 10 > Properties.Settings.Default.ZeroStableTimes)
                                        {
                                            break;
                                        }
                                        Thread.Sleep(100);
                                    }
                                    // Set after the loop so code outside can see the check has
                                    // finished, whether it ended by stability or by an outside
                                    // request.
                                    IsZeroing = true;
                                    arrLog.Clear();
                                    arrLog.Add("空桶重量判断确认成功");
                                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.OPCLog, MachineCode.ToString());

                                }
                                catch (Exception e)
                                {
                                    global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.DataBaseLog);
                                }
                                #endregion
                            });

                    backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
                            delegate(object send, RunWorkerCompletedEventArgs args)
                            {
                                #region UI更新完成后
                                // Runs even if the loop threw, because DoWork catches and logs its
                                // own exceptions, so the chain always continues to the
                                // empty-bucket step.
                                this.WeightingScaleUp();
                                backgroundWorker.Dispose();
                                #endregion
                            });
                    backgroundWorker.RunWorkerAsync();
                }
            }
            catch (Exception e)
            {

                global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.UpdateDisplayLog);
                throw e;
            }
        }
        /// <summary>
        /// Logs the scale-up step and starts the empty-bucket check, which continues the chain on
        /// its own worker.
        /// </summary>
        public void WeightingScaleUp()
        {

            try
            {
                arrLog.Clear();
                arrLog.Add("称位上升开始");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.OPCLog, MachineCode.ToString());

                #region 空桶重量检测 进入
                IsEmptyBuketCheck();
                #endregion
            }
            catch (Exception e)
            {
                global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.UpdateDisplayLog);
                throw e;
            }
        }
        public void WeightingScaleUpState()
        {
            try
            {

            }
            catch (Exception e)
            {
                global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.UpdateDisplayLog);
                throw e;
            }
        }
        /// <summary>
        /// Same stability wait as IsZeroCheck, but against the bucket weight limits. On completion
        /// it runs ScaleNetWeight and then IntelWeightingRun in that order.
        /// </summary>
        public void IsEmptyBuketCheck()
        {
            try
            {
                // Seeds RealScaleValue with 3000 plus the station number; for station 2 that is
                // 3002, which must fall within the bucket limits times 1000.
                CurrentWorkOrder.RealScaleValue = 3000 + Convert.ToDecimal(MachineCode.ToString());
                arrLog.Clear();
                arrLog.Add("空桶重量检测开始");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.OPCLog, MachineCode.ToString());
                IsEmptyBucketing = false;
                using (BackgroundWorker backgroundWorker = new BackgroundWorker())
                {
                    backgroundWorker.DoWork += new DoWorkEventHandler(
                            delegate(object send, DoWorkEventArgs args)
                            {
                                #region 初始化
                                try
                                {
                                    arrLog.Clear();
                                    arrLog.Add("空桶重量判断确认");
                                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.OPCLog, MachineCode.ToString());
                                    decimal i = 0;
                                    while (!IsEmptyBucketing)
                                    {
                                        // Bucket limits are scaled by 1000 like the zero limits.
                                        // For example, limits 2.9 and 3.1 accept 2900 through
                                        // 3100.
                                        if (CurrentWorkOrder.RealScaleValue >= Properties.Settings.Default.BucketWgLowerLimit * 1000 && CurrentWorkOrder.RealScaleValue <= Properties.Settings.Default.BucketWgUpperLimit * 1000)
                                        {
                                            i++;
                                        }
                                        else
                                        {
                                            i = 0;
                                        }
                                        // The stability count reuses ZeroStableTimes, so both
                                        // checks need the same run of steady samples.
                                        if (i / 10 > Properties.Settings.Default.ZeroStableTimes)
                                        {
                                            break;
                                        }
                                        Thread.Sleep(100);
                                    }
                                    IsEmptyBucketing = true;
                                    arrLog.Clear();
                                    arrLog.Add("空桶重量判断确认成功");
                                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.OPCLog, MachineCode.ToString());

                                }
                                catch (Exception e)
                                {
                                    global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.DataBaseLog);
                                }
                                #endregion
                            });

                    backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
                            delegate(object send, RunWorkerCompletedEventArgs args)
                            {
                                #region UI更新完成后
                                // Both steps run on the completion thread. ScaleNetWeight runs
                                // first so its log entry comes before the weighing start.
                                this.ScaleNetWeight();
                                this.IntelWeightingRun();
                                backgroundWorker.Dispose();
                                #endregion
                            });
                    backgroundWorker.RunWorkerAsync();
                }

            }
            catch (Exception e)
            {
                global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.UpdateDisplayLog);
                throw e;
            }
        }
        /// <summary>
        /// Logs the tare step; it is called just before IntelWeightingRun in the empty-bucket
        /// completion handler.
        /// </summary>
        public void ScaleNetWeight()
        {
            try
            {
                //开始秤体去皮
                arrLog.Clear();
                arrLog.Add("磅秤去皮开始");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.OPCLog, MachineCode.ToString());
            }
            catch (Exception e)
            {
                global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.UpdateDisplayLog);
                throw e;
            }
        }
        /// <summary>
        /// Reports the batch being started, then waits on a worker before lowering the scale and
        /// uploading the weight. The upload in the completion handler leads on to
        /// NextMeteringJudge, which closes the batch loop.
        /// </summary>
        public void IntelWeightingRun()
        {
            try
            {
                arrLog.Clear();
                arrLog.Add("智能计量开始");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.OPCLog, MachineCode.ToString());
                // Raises WorkOrderBatchChange with the current batch and MachineCode so the host
                // control can show the batch in progress.
                UpdateWorkOrderBatch(CurrentWorkOrder.WorkOrderNo, CurrentWorkOrder.CurrentBatch);//更新启动批次
                CurrentWorkOrder.RealScaleValue = 0.1m;
                using (BackgroundWorker backgroundWorker = new BackgroundWorker())
                {
                    backgroundWorker.DoWork += new DoWorkEventHandler(
                            delegate(object send, DoWorkEventArgs args)
                            {
                                #region 初始化
                                try
                                {
                                    decimal i = 0;
                                    // Ends after ten 1 s sleeps, about 10 s, or earlier if the
                                    // work order number becomes blank. Trace: i goes 1 to 10 with
                                    // a sleep after each, and at i = 11 the loop breaks.
                                    while (!string.IsNullOrWhiteSpace(CurrentWorkOrder.WorkOrderNo))
                                    {
                                        i++;
                                        if (i > 10)
                                        {
                                            break;
                                        }
                                        Thread.Sleep(1000);
                                    }

                                }
                                catch (Exception e)
                                {
                                    global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.DataBaseLog);
                                }
                                #endregion
                            });

                    backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
                            delegate(object send, RunWorkerCompletedEventArgs args)
                            {
                                #region UI更新完成后
                                this.WeightingScaleDown();
                                // WeighingValue is set after WeightingScaleDown and before
                                // WeightUpLoad, which copies it into the weighing record.
                                this.CurrentWorkOrder.WeighingValue = 199;//原料称量重量
                                WeightUpLoad();
                                backgroundWorker.Dispose();
                                #endregion
                            });
                    backgroundWorker.RunWorkerAsync();
                }
            }
            catch (Exception e)
            {
                global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.UpdateDisplayLog);
                throw e;
            }
        }
        public void WeightingScaleDown()
        {
            try
            {
                arrLog.Clear();
                arrLog.Add("称位下降开始");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.OPCLog, MachineCode.ToString());
            }
            catch (Exception e)
            {
                global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.UpdateDisplayLog);
                throw e;
            }
        }
        /// <summary>
        /// Builds one completion model holding a single weighing record for the current batch,
        /// starts both saves, then moves on. The saves run on their own workers, and
        /// NextMeteringJudge is called without waiting for them.
        /// </summary>
        public void WeightUpLoad()
        {
            try
            {
                CurrentWorkOrder.RealScaleValue = 0.2m;
                arrLog.Clear();
                arrLog.Add("原料计量结束，重量上报");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog,global::Common.Log.LogType.OPCLog, MachineCode.ToString());
                // With no work order number nothing is saved, but NextMeteringJudge still runs so
                // the batch logic keeps going.
                if (CurrentWorkOrder != null && !string.IsNullOrWhiteSpace(CurrentWorkOrder.WorkOrderNo))
                {
                    
                    AutoScale.Model.WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel = new AutoScale.Model.WorkOrderCompletionBarcodeModel();
                    workOrderCompletionBarcodeModel.listWeighingRecordModels = new List<AutoScale.Model.WeighingRecordModel>();
                    workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels = new List<AutoScale.Model.WeighingRecordModel>();
                    workOrderCompletionBarcodeModel.ProductNo = CurrentWorkOrder.FormulaNo;
                    workOrderCompletionBarcodeModel.WorkOrderNo = CurrentWorkOrder.WorkOrderNo;
                    workOrderCompletionBarcodeModel.Batch = CurrentWorkOrder.CurrentBatch;
                    workOrderCompletionBarcodeModel.OperatorID = systemSetting.OperatorID;
                    WeighingRecordModel weighingRecordModel = new WeighingRecordModel();
                    weighingRecordModel.WorkOrderNo = CurrentWorkOrder.WorkOrderNo;
                    weighingRecordModel.Batch = CurrentWorkOrder.CurrentBatch;
                    weighingRecordModel.MaterialNo = CurrentWorkOrder.MaterialNo;
                    weighingRecordModel.MaterialName = CurrentWorkOrder.MaterialName;
                    // Channel number is "SS." plus the station number padded to two digits;
                    // station 5 gives "SS.05".
                    weighingRecordModel.ChannelNo = "SS." + MachineCode.ToString().PadLeft(2,'0');
                    weighingRecordModel.SetValue = CurrentWorkOrder.SetValue;
                    // The record holds a thousandth of the working value, so 199 is saved as
                    // 0.199. The print methods multiply by 1000 again before appending " g".
                    weighingRecordModel.WeighingValue = CurrentWorkOrder.WeighingValue / 1000m;
                    workOrderCompletionBarcodeModel.listWeighingRecordModels.Add(weighingRecordModel);
                    ///记录实时下料
                    AddRealTimeWeighingRecord(weighingRecordModel);
                    AddWeighingRecord(workOrderCompletionBarcodeModel);
                }
                NextMeteringJudge();
            }
            catch (Exception e)
            {
                global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.UpdateDisplayLog);
                throw e;
            }
        }
        /// <summary>
        /// Closes a finished work order: clears Metering, writes state 3, disposes the model and
        /// returns the button to IDLE on the button's dispatcher.
        /// </summary>
        public void WorkCommandEnd()
        {
            try
            {
                arrLog.Clear();
                arrLog.Add("工单结束");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.OPCLog, MachineCode.ToString());
                // Metering is cleared first so the still-running AddWeighingRecord completion
                // handler sees the order as ended and raises WorkOrderStateChange.
                CurrentWorkOrder.Metering = false;
                UpdateWorkOrderState(CurrentWorkOrder.WorkOrderNo, 3);
                ///启动工单计量触发查询功能
                CurrentWorkOrder.Dispose();
                ///工单Id继续获取开启下一个工单装换状态
                btnStart.Dispatcher.Invoke(new Action(() =>
                {
                    MState = SystemEnum.RunningState.IDLE;
                }));
            }
            catch (Exception e)
            {
                global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.UpdateDisplayLog);
                throw e;
            }
        }

        /// <summary>
        /// Raises WorkOrderBatchChange only when something has subscribed; the station number is
        /// passed so one handler can serve several stations.
        /// </summary>
        private void UpdateWorkOrderBatch(string WorkOrderNo, int Batch)
        {
            if (WorkOrderBatchChange != null)
            {
                WorkOrderBatchChange(WorkOrderNo, Batch,MachineCode);
            }
        }

        /// <summary>
        /// Clears CurrentWorkOrder and loads the first row returned for this station into it.
        /// Returns false when there are no tables or no rows, and also on any parse or database
        /// error, which is logged.
        /// </summary>
        public bool GetWorkOrder()
        {
            try
            {
                CurrentWorkOrder.Dispose();
                // The query is by station number as text; only the first table is read.
                DataSet ds = b_MWorkOrder.GetWorkOrder(MachineCode.ToString());
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // The loop returns inside its first pass, so only the first row is used
                        // and any others are ignored.
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            CurrentWorkOrder.workOrderEnd = false;
                            CurrentWorkOrder.Batch = int.Parse(dr["Batch"].ToString());
                            CurrentWorkOrder.CurrentBatch = int.Parse(dr["CurrentBatch"].ToString());
                            // StartBatch and CurrentBatch both come from the CurrentBatch column,
                            // so StartBatch records where this run began.
                            CurrentWorkOrder.StartBatch = int.Parse(dr["CurrentBatch"].ToString());
                            CurrentWorkOrder.MaterialNo = dr["MaterialNo"].ToString();
                            CurrentWorkOrder.MaterialName = dr["MaterialName"].ToString();
                            CurrentWorkOrder.FormulaNo = dr["ProductNo"].ToString();
                            // SetValue is scaled by 1000 and rounded to one decimal with banker's
                            // rounding. For example, "1.23456" becomes 1234.6, and 1234.65 rounds
                            // to 1234.6.
                            CurrentWorkOrder.SetValue = Math.Round((decimal.Parse(dr["SetValue"].ToString()) * 1000),1);
                            CurrentWorkOrder.WorkOrderNo = dr["WorkOrderNo"].ToString();
                            return true;
                        }
                        return false;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }

            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.DataBaseLog);
                return false;
            }
        }

        /// <summary>
        /// 更新工单状态
        /// </summary>
        /// <param name="strWorkOrderNo"></param>
        /// <param name="OrderState"></param>
        public void UpdateWorkOrderState(string strWorkOrderNo, int OrderState)
        {
            BackgroundWorker backgroundWorker;
            try
            {
                // This worker is neither in a using block nor disposed in its handlers, unlike the
                // other workers here.
                backgroundWorker = new BackgroundWorker();
                backgroundWorker.DoWork += new DoWorkEventHandler(

                       delegate(object send, DoWorkEventArgs args)
                        {
                            #region 初始化
                            #region 处理数据
                            try
                            {
                                #region 工单服务端保存
                                // The write-back runs off the UI thread. A failure is only logged,
                                // so callers keep going whether or not the server accepted the
                                // state.
                                b_WorkOrder.UpdateWorkOrderState(strWorkOrderNo, OrderState);
                                #endregion
                            }
                            catch (Exception e)
                            {
                                global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.DataBaseLog);
                            }
                            #endregion
                            #endregion
                        });

                backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
                        delegate(object send, RunWorkerCompletedEventArgs args)
                        {
                            // The completion handler runs even when the update threw, because
                            // DoWork catches its own exceptions; the success log and
                            // WorkOrderStateChange follow in both cases.
                            arrLog.Clear();
                            arrLog.Add(string.Format("更新工单状态[{0}]成功", OrderState.ToString()));
                             global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.OPCLog, MachineCode.ToString());
                            #region 工单数量处理g
                            if (WorkOrderStateChange != null)
                            {
                                WorkOrderStateChange(null);
                            }

                            #endregion
                        });
                backgroundWorker.RunWorkerAsync();
            }
            catch (Exception e)
            {
                global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.UpdateDisplayLog);
            }
        }

        /// <summary>
        /// Saves the completion model on a worker, then logs success or failure on completion. It
        /// notifies WorkOrderStateChange only when the order is no longer metering.
        /// </summary>
        public void AddWeighingRecord(AutoScale.Model.WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel)
        {
            try
            {
                using (BackgroundWorker backgroundWorker =
                    new BackgroundWorker())
                {
                    backgroundWorker.DoWork += new DoWorkEventHandler(
                            delegate(object send, DoWorkEventArgs args)
                        {
                            #region 初始化
                            #region 处理数据
                            try
                            {
                                arrLog = new ArrayList();
                                arrLog.Add("准备保存称量数据");
                                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.OPCLog);
                                bool isSave = b_WeighingRecord.AddWeighingRecord(workOrderCompletionBarcodeModel);
                                // Result is set only when the save call returns. If it throws,
                                // Result stays null, and the completion check below treats null
                                // the same as false.
                                args.Result = isSave;

                            }
                            catch (Exception e)
                            {
                                global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.DataBaseLog);
                            }
                            #endregion
                            #endregion
                        });

                    backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
                            delegate(object send, RunWorkerCompletedEventArgs args)
                            {
                                #region UI更新完成后
                                try
                                {
                                    // Anything other than a boolean true counts as failure, logs,
                                    // and returns early without notifying.
                                    if (!(args.Result is bool) || !(bool)args.Result)
                                    {
                                        arrLog = new ArrayList();
                                        arrLog.Add("称量数据保存失败");
                                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.OPCLog);
                                        return;
                                    }
                                    arrLog = new ArrayList();
                                    arrLog.Add("称量数据保存成功");
                                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.OPCLog);

                                    if (systemSetting.PrintBarcode)
                                    {
                                        arrLog = new ArrayList();
                                        arrLog.Add("开始打印条码");
                                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.OPCLog);
                                    }
                                    // During a running order the notification is left to the
                                    // end-of-order path; after WorkCommandEnd has cleared
                                    // Metering, the last save's completion raises it here.
                                    if (!CurrentWorkOrder.Metering)
                                    {
                                        if (WorkOrderStateChange != null)
                                        {
                                            WorkOrderStateChange(null);
                                        }
                                    }
                                }
                                catch (Exception e)
                                {
                                    global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.DataBaseLog);
                                }
                                backgroundWorker.Dispose();
                                #endregion
                            });
                    backgroundWorker.RunWorkerAsync();
                }
            }
            catch (Exception e)
            {
                global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.UpdateDisplayLog);
            }
        }

        /// <summary>
        /// Saves the single real-time record on a worker, then logs and raises MaterialStockChange
        /// on completion. Because DoWork catches its own errors, completion always logs success and
        /// notifies.
        /// </summary>
        public void AddRealTimeWeighingRecord(AutoScale.Model.WeighingRecordModel weighingRecordModel)
        {
            try
            {
                BackgroundWorker backgroundWorker =
                    new BackgroundWorker();
                backgroundWorker.DoWork += new DoWorkEventHandler(
                        delegate(object send, DoWorkEventArgs args)
                    {
                        #region 初始化
                        #region 处理数据
                        try
                        {
                            arrLog = new ArrayList();
                            arrLog.Add("准备保存原料条码数据");
                            global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.OPCLog);
                            b_WeighingRecord.AddRealTimeWeighingRecord(weighingRecordModel);

                        }
                        catch (Exception e)
                        {
                            global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.DataBaseLog);
                        }
                        #endregion
                        #endregion
                    });

                backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
                        delegate(object send, RunWorkerCompletedEventArgs args)
                        {
                            #region UI更新完成后
                            arrLog = new ArrayList();
                            arrLog.Add("原料条码数据保存成功");
                            global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.OPCLog);
                            // Lets the host refresh material stock after each real-time record
                            // save.
                            if (MaterialStockChange != null)
                            {
                                MaterialStockChange(null);
                            }
                            backgroundWorker.Dispose();
                            #endregion
                        });
                backgroundWorker.RunWorkerAsync();
            }
            catch (Exception e)
            {
                global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.UpdateDisplayLog);
            }
        }

        /// <summary>
        /// Fills the label template's text fields and barcodes from the completion model, prints
        /// it, and prints the error label as well when any record has an error. Nothing is printed
        /// when barcode printing is off in settings or no label template was given.
        /// </summary>
        public void PrintBarcode(AutoScale.Model.WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel)
        {
            try
            {
                if (!systemSetting.PrintBarcode) return;
                if (printBarcode != null)
                {
                    String key = "";
                    String strWords = "";
                    String Words = "";
                    double d =0;
                    DataTable dt;
                    DataRow dr;
                    if (printBarcode.printWords != null)
                    {

                        foreach (PrintBarcode.PrintWord   printWord in printBarcode.printWords)
                        {
                            strWords = printWord.Text;
                            // Label text is used as a resource key when the application has such a
                            // resource, otherwise as literal text. Keys not matched by a case
                            // below keep their previous Content.
                            Words = Application.Current.TryFindResource(strWords) == null ? strWords : Application.Current.TryFindResource(strWords).ToString();
                            key = printWord.Key;

                            switch (key)
                            {
                                case "WorkCommand":
                                    printWord.Content = Words + workOrderCompletionBarcodeModel.WorkOrderNo;
                                    break;
                                case "Batch":
                                    printWord.Content = Words + workOrderCompletionBarcodeModel.Batch;
                                    break;
                                case "FormulaName":
                                    printWord.Content = Words + workOrderCompletionBarcodeModel.ProductNo;
                                    break;
                                case "MaterialPackageWeight":
                                    d = 0;

                                    // Adds inside and outside records, each sum times 1000, and a
                                    // null list counts as 0. For example, records 0.199 and 0.1
                                    // print as 299 g.
                                    d = (workOrderCompletionBarcodeModel.listWeighingRecordModels != null ? workOrderCompletionBarcodeModel.listWeighingRecordModels.Sum(av => (double)av.WeighingValue) * 1000 : 0)
                                        + (workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels != null ? workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels.Sum(av => (double)av.WeighingValue) * 1000 : 0);
                                    printWord.Content = Words + d +" g";
                                    break;
                                case "MachineName":
                                    printWord.Content = Words + systemSetting.MachineID;
                                    break;
                                case "WeighingTime":
                                    printWord.Content = Words + DateTime.Now.ToString(DateFormatConst.ShowLongDateTimeFormat);
                                    break;
                                case "EffectiveTime":
                                    // Validity is always 7 days from now on the text label, while
                                    // the 2D code's ExDate below uses the
                                    // CompletedBarcodeExDateAddDays setting.
                                    printWord.Content = Words + DateTime.Now.AddDays(7).ToString(DateFormatConst.ShowDateFormat);
                                    break;
                                case "Barcode":
                                    // The barcode text is printed only when barcode creation is on
                                    // and the upper-cased factory code equals
                                    // Mtd.FactoryCode2DBarcode; otherwise the field is emptied.
                                    if (systemSetting.CreateBarcode && systemSetting.FactoryCode.ToUpper() == Mtd.FactoryCode2DBarcode)
                                    {
                                        printWord.Content = Words + workOrderCompletionBarcodeModel.Barcode;
                                    }
                                    else
                                    {
                                        printWord.Content = string.Empty;
                                    }
                                    break;
                            }
                        }
                    }
                    if (printBarcode.printCodes != null)
                    {

                        // Every 1D code on the label gets the same completion barcode.
                        printBarcode.printCodes.ForEach(b => b.Code = workOrderCompletionBarcodeModel.Barcode);
                    }
                    if (systemSetting.CreateBarcode && systemSetting.FactoryCode.ToUpper() == Mtd.FactoryCode2DBarcode)
                    {
                        if (printBarcode.print2DCodeTypes != null && printBarcode.print2DCodes != null && printBarcode.print2DCodeTypes.Count > 0 && printBarcode.print2DCodes.Count > 0)
                        {
                            // Reads extra fields for the 2D code from the first row returned for
                            // this order and batch. An empty result throws on Rows[0], which is
                            // logged, and nothing is printed.
                            dt = b_WeighingRecord.GetPrint2DBarcode(workOrderCompletionBarcodeModel.WorkOrderNo, workOrderCompletionBarcodeModel.Batch);
                            dr = dt.Rows[0];
                            // Only fields with ValidFlag are filled, in ascending Order. Types
                            // without a case keep their previous Text.
                            foreach (var print2DCodeType in printBarcode.print2DCodeTypes.Where(ww => ww.ValidFlag).OrderBy(order => order.Order))
                            {
                                key = print2DCodeType.Type;
                                switch (key)
                                {
                                    case "CompletionBarcode":
                                        print2DCodeType.Text = workOrderCompletionBarcodeModel.Barcode;
                                        break;
                                    case "ProductNo":
                                        print2DCodeType.Text = dr["ProductNo"].ToString();
                                        break;
                                    case "CusWorkOrderNo":
                                        print2DCodeType.Text = dr["CusWorkOrderNo"].ToString();
                                        break;
                                    case "WorkOrderNo":
                                        print2DCodeType.Text = workOrderCompletionBarcodeModel.WorkOrderNo;
                                        break;
                                    case "Batch":
                                        print2DCodeType.Text = workOrderCompletionBarcodeModel.Batch.ToString();
                                        break;
                                    case "FormulaCode":
                                        print2DCodeType.Text = workOrderCompletionBarcodeModel.ProductNo;
                                        break;
                                    case "FormulaName":
                                        print2DCodeType.Text = dr["FormulaName"].ToString();
                                        break;
                                    case "PartClass":
                                        print2DCodeType.Text = "2";
                                        break;
                                    case "WeighingWeight":
                                        print2DCodeType.Text = ((workOrderCompletionBarcodeModel.listWeighingRecordModels != null ? workOrderCompletionBarcodeModel.listWeighingRecordModels.Sum(av => (double)av.WeighingValue) * 1000 : 0)).ToString();
                                        break;
                                    case "Unit":
                                        print2DCodeType.Text = "g";
                                        break;
                                    case "WeighingTime":
                                        print2DCodeType.Text = DateTime.Now.ToString(print2DCodeType.Format);
                                        break;
                                    case "ExDate":
                                        print2DCodeType.Text = DateTime.Now.AddDays(systemSetting.CompletedBarcodeExDateAddDays).ToString(print2DCodeType.Format);
                                        break;
                                    case "MachineNo":
                                        print2DCodeType.Text = systemSetting.MachineID.ToString();
                                        break;
                                    case "Retain1":
                                        print2DCodeType.Text = string.Empty;
                                        break;
                                    case "Retain2":
                                        print2DCodeType.Text = string.Empty;
                                        break;
                                    case "Retain3":
                                        print2DCodeType.Text = string.Empty;
                                        break;
                                }

                            }
                            // Each 2D code's content is the filled field texts joined by commas in
                            // the same filtered order. For example, fields WorkOrderNo "W1", Batch
                            // 2 and Unit give "W1,2,g".
                            printBarcode.print2DCodes.ForEach(
                                b => b.Code = String.Join(",", printBarcode.print2DCodeTypes.Where(ww => ww.ValidFlag).OrderBy(order => order.Order).Select(barcode1 => barcode1.Text)));
                        }
                    }
                    // The main label is printed before the error label, so the error label always
                    // follows its completion label.
                    printBarcode.TSCBarcodePrint();
                    if (workOrderCompletionBarcodeModel.listWeighingRecordModels != null)
                    {
                        // The error label is printed when at least one record has a non-zero
                        // IsError.
                        if (workOrderCompletionBarcodeModel.listWeighingRecordModels.Where(err => err.IsError != 0).Count() > 0)
                        {
                            PrintErrorBarcode(workOrderCompletionBarcodeModel);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.UpdateDisplayLog);
            }
            ///判断称料超出时，调用异常打印条码


        }
        /// <summary>
        /// Fills and prints the error label template: order number, batch, one headline error row,
        /// and a grid of per-channel error values.
        /// </summary>
        public void PrintErrorBarcode(AutoScale.Model.WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel)
        {
            try
            {
                if (!systemSetting.PrintBarcode) return;
                if (printErrorBarcode != null)
                {
                   
                    if (printErrorBarcode.printWords != null)
                    {
                        // Every field is blanked first, so values from the previous error label
                        // never carry over into unfilled fields.
                        printErrorBarcode.printWords.ForEach(c => c.Content = "");

                        if (workOrderCompletionBarcodeModel.listWeighingRecordModels != null)
                        {
                            PrintBarcode.PrintWord printWord=null;
                            string strWord;
                            printWord = printErrorBarcode.printWords.Where(name => name.Key == "WorkCommand").FirstOrDefault();
                            if (printWord != null)
                            {
                                strWord = printWord.Text;
                                // Here the template text is used as literal text, with no resource
                                // lookup as in PrintBarcode.
                                printWord.Content = strWord + workOrderCompletionBarcodeModel.WorkOrderNo;
                            }
                            printWord = printErrorBarcode.printWords.Where(name => name.Key == "Batch").FirstOrDefault();
                            if (printWord != null)
                            {
                                strWord = printWord.Text;
                                printWord.Content = strWord + workOrderCompletionBarcodeModel.Batch;
                            }
                            printWord = printErrorBarcode.printWords.Where(name => name.Key == "RowError").FirstOrDefault();
                            if (printWord != null)
                            {
                                // The headline row shows the alarm station text and the weight, in
                                // grams, of the first record with PrintError 1. If none exists,
                                // RowError stays blank.
                                WeighingRecordModel weighingRecordModel = workOrderCompletionBarcodeModel.listWeighingRecordModels.Where(pe => pe.PrintError == 1).FirstOrDefault();
                                if (weighingRecordModel != null)
                                {
                                    printWord.Content = workOrderCompletionBarcodeModel.AlarmStation +
                                        (double)(weighingRecordModel.WeighingValue * 1000) + " g";
                                }
                            }

                            // Records with PrintError 2 fill fields named "Row{row}_{column}" in
                            // ChannelNo_Sort order, four per row across at most five rows. For
                            // example, the 4th record fills Row1_4 and the 5th fills Row2_1; after
                            // 20 records row becomes 6 and the rest are skipped.
                            int row = 1;
                            int column = 1;
                            foreach (WeighingRecordModel weigh in workOrderCompletionBarcodeModel.listWeighingRecordModels.OrderBy(cns=>cns.ChannelNo_Sort))
                            {

                                if (weigh.PrintError == 2)
                                {
                                    switch (row)
                                    {
                                        case 1:
                                        case 2:
                                        case 3:
                                        case 4:
                                        case 5:
                                            switch (column)
                                            { 
                                                case 1:
                                                case 2:
                                                case 3:
                                                    printWord = printErrorBarcode.printWords.Where(_name => _name.Key == "Row" + row + "_" + column).FirstOrDefault();
                                                    if (printWord != null)
                                                    {
                                                        printWord.Content = "[" + weigh.ChannelNo_Sort + "]" + (double)(weigh.WeighingValue * 1000) + " g";
                                                    }
                                                    column++;
                                                    break;
                                                // The fourth column fills its field and then wraps
                                                // to column 1 of the next row. A missing field name
                                                // still advances the position.
                                                case 4:
                                                    printWord = printErrorBarcode.printWords.Where(_name => _name.Key == "Row" + row + "_" + column).FirstOrDefault();
                                                    if (printWord != null)
                                                    {
                                                        printWord.Content = "[" + weigh.ChannelNo_Sort + "]" + (double)(weigh.WeighingValue * 1000) + " g";
                                                    }
                                                    column = 1; 
                                                    row++;
                                                    break;

                                            }
                                            break;
                                    }
                                }
                            }
                         
                        }
                    }
                   
                    printErrorBarcode.TSCBarcodePrint();

                }
            }
            catch (Exception e)
            {
                global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.UpdateDisplayLog);
            }
        }
        #endregion

        #region 事件

        /// <summary>
        /// 图标按钮单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void btnStart_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // When the configured empty-bucket check mode is on, the click only shows a
                // message and starts nothing.
                if (global::Common.ConfigJudge.GetEmptyBucketCheckScaleMode(global::Common.Mtd.EmptyBucketCheckScaleMode))
                {
                    MessageBox.Show(Application.Current.FindResource("A250").ToString());
                    return;
                }


                // runningState in the switch below reflects this call: RUNNING when a work order
                // was loaded and IDLE when none was found or starting threw.
                WOMeteringStart();
                switch (runningState)
                {
                    case SystemEnum.RunningState.IDLE:
                        {
                            // In the IDLE case a subscriber to LicenseEvent decides whether to try
                            // starting again; with no subscriber, or a false result, nothing more
                            // happens.
                            if (this.LicenseEvent != null)
                            {
                                if (this.LicenseEvent(null))
                                {
                                    WOMeteringStart();
                                }
                            }
                        }
                        break;
                    case SystemEnum.RunningState.Ready:
                        {
                        }
                        break;
                    case SystemEnum.RunningState.RUNNING:
                        {
                        }
                        break;
                    case SystemEnum.RunningState.Pause:
                        {

                        }
                        break;
                    case SystemEnum.RunningState.MANUAL:
                        {

                        }
                        break;
                    case SystemEnum.RunningState.Error:
                        {

                        }
                        break;
                }



            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.UpdateDisplayLog);
            }
        }
        #endregion

        #region 自定义事件
        /// <summary>
        /// Handler type for LicenseEvent. The bool it returns is consulted only when a click leaves
        /// the station IDLE.
        /// </summary>
        public delegate bool CustomActionEventArgs(object obj);
        public event CustomActionEventArgs LicenseEvent;

        /// <summary>
        /// MaterialStockChange is raised with null after each real-time weighing record save
        /// completes.
        /// </summary>
        public delegate void MaterialStockChangeEventArgs(object obj);
        public event MaterialStockChangeEventArgs MaterialStockChange;

        public delegate void WorkOrderStateChangeEventArgs(object obj);
        /// <summary>
        /// 工单状态改变时，通知用户控件，更新对应工单状态
        /// </summary>
        public event WorkOrderStateChangeEventArgs WorkOrderStateChange;

        /// <summary>
        /// Handlers get the work order number, the batch just started and the station number, in
        /// that order.
        /// </summary>
        public delegate void WorkOrderBatchChangeEventArgs(string workOrderNo, int Batch, int MachineCode);
        /// <summary>
        /// 工单计量批次改变时，通知用户控件，更新对应工单批次
        /// </summary>
        public event WorkOrderBatchChangeEventArgs WorkOrderBatchChange;

        #endregion


    }
}
