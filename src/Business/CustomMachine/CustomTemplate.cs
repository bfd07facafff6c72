/*
 * A WPF templated control that serves as a weighing station's start button and holds the OPC/PLC
 * handshake, countdown, printer, scanner and timer state used by the rest of the class. When the
 * template is applied, the control finds the PART_ButtonStart button, sends its clicks to
 * btnStart_Click and binds its caption, colours, enabled flag and font size to RunButtonAttribute.
 * Resizing writes a new font size into RunButtonAttribute, and setting MState writes the caption,
 * colours and enabled flag. Because of these bindings, the button's look follows
 * RunButtonAttribute rather than being set on the button directly.
 */
#pragma warning disable 1591
namespace OPC.FendaFen.Business.CustomMachine
{
    using AutoScale.BLL;
    using AutoScale.Model;
    using AutoScale.Model.ManualPC;
    using global::Common;
    using DeviceServiceEx;
    using DeviceServiceEx.Device;
    using DeviceServiceEx.Handshake;
    using NetPingIp;
    using OPC.FendaFen.Business.CustomModel;
    using OPC.FendaFen.Business.CustomScale;
    using OPC.FendaFen.Business.Common;
    using OPC.FendaFen.Business.Common.SystemManage;
    using OPC.FendaFen.Business.Common.SystemManage.SystemClass;
    using OPC.FendaFen.Business.PropertyUI;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Threading;
    using System.Timers;
    using System.Windows;
    using System.Windows.Controls;
    using OPC.FendaFen.Business.SystemConfig;
    using System.Windows.Data;
    using SystemEnum = OPC.FendaFen.Business.Common.SystemManage.SystemEnum;

    /// <summary> 自定义模板 </summary>
    [TemplatePart(Name = "PART_ButtonStart", Type = typeof(System.Windows.Controls.Button))]
    public partial class CustomTemplate : Control
    {
        /// <summary>
        /// Overrides the default style key so that WPF looks up a style keyed by this type; without
        /// it the control keeps the base Control style, gets no template, and PART_ButtonStart is
        /// never found.
        /// </summary>
        static CustomTemplate()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomTemplate), new FrameworkPropertyMetadata(typeof(CustomTemplate)));
        }

        /// <summary>
        /// The templated start button. It stays null until OnApplyTemplate finds it, and the MState
        /// setter skips all visual updates while it is null.
        /// </summary>
        private Button btnStart;

        /// <summary> 系统设置接口 </summary>
        protected SystemSetting systemSetting = new SystemSetting();

        /// <summary> 打印机 </summary>
        protected PrintBarcode printBarcode = new PrintBarcode();
        /// <summary> 打印机 </summary>
        protected PrintBarcode printErrorBarcode = new PrintBarcode();

        #region OPC Server Line

        /// <summary> OPC设备服务包 </summary>
        private IOPCServer IOPCServer = new IOPCServer();
        /// <summary> OPC设备连接通道 </summary>
        private Channel<Group<Item>> IDeviceChannel = new Channel<Group<Item>>();

        /// <summary> PLC连接状态 </summary>
        private IOPCGroup IOPCGroupPLCConnectionState;

        private IOPCGroup IOPCGroupSystemState;


        /// <summary> PC静/动态称重系统倒计时  （单位：ms） </summary>
        private Dountdown DountdownSystemState;
        /// <summary> ConsoleMachine - 抽桶系统状态 </summary>
        private Group<Item> OPCSystemGroup;

        /// <summary> 监控握手协议 </summary>
        private IMonitorDevice IMonitorDeviceSystemState = new MonitorDevice();

        /// <summary> PC系统复位 - 请求命令数据patch </summary>
        private IPCRequestHandshake IPCRequestHandshakeSystemReset = new PCRequestHandshake();
        /// <summary> PC静/动态称重系统倒计时 （包装机复位）（Unit：ms） </summary>
        private Dountdown DountdownPCControlReset;
        /// <summary> ConsoleMachine - PC控制复位 </summary>
        private IOPCGroup IOPCGroupPCControlReset;


        /// <summary> 暂停料斗称量数 </summary>
        private IOPCGroup IOPCGroupPause;

        /// <summary> 料斗称重-开始称量 </summary>
        private IOPCGroup IOPCGroupAuto_Manual;

        /// <summary> 料斗称重 - 公式  </summary>
        private IPLCRepuestHandshake IPLCRepuestHandshakeFormula;
        /// <summary> 料斗称重 - 公式（Unit：ms）  </summary>
        private Dountdown DountdownFormula;
        /// <summary> 料斗称重 - 公式  </summary>
        private IOPCGroup IOPCGroupFormula;

        /// <summary> 料斗称重 - 操作空斗 </summary>
        private IPLCRepuestHandshake IPLCRepuestHandshakeEmptyBucketCheckScale;
        /// <summary> 料斗称重 - 操作空斗（Unit：ms）  </summary>
        private Dountdown DountdownEmptyBucketCheckScale;



        /// <summary> 料斗称重 -接收数据 </summary>
        private IPLCRepuestHandshake IPLCRepuestHandshakeDataUpload;
        /// <summary> 料斗称重 - 调用数据上传（Unit：ms）  </summary>
        private Dountdown DountdownBucketWeighing;
        /// <summary> 料斗称重 - 调用数据上传 称量数, 开始称量料斗, 当前开始料斗, 料斗个数  </summary>
        private IOPCGroup IOPCGroupBucketWeighing;
        /// <summary> 料斗称重 - 返回实际重量 </summary>
        private IOPCGroup IOPCGroupScaleRealValue;

        /// <summary> PC/PLC调用下一桶数据 - 请求命令数据patch  </summary>
        private Dountdown DountdownNextMeasuringFlag;
        /// <summary> PC/PLC调用下一桶数据 </summary>
        private IOPCGroup IOPCGroupNextMeasuringFlag;

        /// <summary> 料斗称重 - 料斗重量 </summary>
        private Group<Item>[] OPCGroupConduitWeighing;
        /// <summary> 料斗称重 - 料斗重量 </summary>
        private IOPCGroup[] IOPCGroupConduitWeighing;

        /// <summary> PC联系PLC- 请求命令数据patch </summary>
        private IPCRequestHandshake IPCRequestHandshakeSystemRun;
        /// <summary> PC与PLC通讯控制组 </summary>
        private IOPCGroup IOPCGroupControlPoint;

        /// <summary> PC/PLC调用下一桶数据 </summary>
        private IOPCGroup IOPCGroupMeasuringFlag;


        /// <summary> PC 供料方式 </summary>
        private IOPCGroup IOPCGroupBlankingWay;

        /// <summary> 报警 </summary>
        private IOPCGroup IOPCGroupAlarm;

        /// <summary> 手动测量信号 </summary>
        private IOPCGroup IOPCGroupManualMeasuringSignal;
        /// <summary> 扫描枪 - 二维码信号 </summary>
        private IOPCGroup IOPCGroupBarcodeCodeScanning;

        /// <summary> PC报警组 </summary>
        private IOPCGroup IOPCGroupPCAlarm;

        #endregion

        /// <summary> 日志列表 </summary>
        protected ArrayList arrLog = new ArrayList();

        /// <summary> 扫描条码业务 </summary>
        private BarcodeScanning BarcodeScanning;

        /// <summary> 网络检测 </summary>
        private InternetCheck netping;
        /// <summary> 网络检测记录时间 </summary>
        private DateTime LogDate;

        /// <summary> 手动模式窗口 </summary>
        private ManualMode winManualMode;

        /// <summary> 扫描条码成功定时器 </summary>
        private System.Timers.Timer ScanBarcodeOKTimer;

        /// <summary> 料斗编号定时器 </summary>
        private System.Timers.Timer BucketNOTimer;

        /// <summary>
        /// Called by WPF each time a template is applied. It looks up the named part, wires its
        /// click and binds five button properties to RunButtonAttribute, logging any failure
        /// instead of letting it escape.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            try
            {
                // GetTemplateChild returns null when the template has no part of that name, which
                // the check below handles. A part that exists but is not a Button makes the cast
                // throw, and the catch logs it.
                btnStart = (Button)GetTemplateChild("PART_ButtonStart");
                if (btnStart != null)
                {
                    btnStart.Click += new RoutedEventHandler(btnStart_Click);

                    // Each binding uses RunButtonAttribute as its source, so later writes from
                    // MState and OnRenderSizeChanged reach the button only if that object raises
                    // property change notifications.
                    BindingOperations.SetBinding(btnStart, Button.ContentProperty, new Binding("TitleName") { Source = RunButtonAttribute });
                    BindingOperations.SetBinding(btnStart, Button.BackgroundProperty, new Binding("Background") { Source = RunButtonAttribute });
                    BindingOperations.SetBinding(btnStart, Button.ForegroundProperty, new Binding("Foreground") { Source = RunButtonAttribute }); 
                    // Enable drives IsEnabled. Every state handled in the MState setter sets it to
                    // true, so none of those states greys out the button.
                    BindingOperations.SetBinding(btnStart, Button.IsEnabledProperty, new Binding("Enable") { Source = RunButtonAttribute }); 
                    BindingOperations.SetBinding(btnStart, Button.FontSizeProperty, new Binding("FontSize") { Source = RunButtonAttribute });
                }
            }
            catch (Exception ex)
            {
                // On failure the control still shows, but the button may be left without its click
                // handler or some of its bindings.
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// Scales the button text to the control's height whenever layout gives it a new size.
        /// </summary>
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);

            try
            {
                double dWidth = sizeInfo.NewSize.Width;
                double dHeight = sizeInfo.NewSize.Height;

                // Layout can report a zero size, for example while collapsed; returning here
                // avoids writing a font size of zero.
                if ((dWidth <= 0) || (dHeight <= 0)) return;

                // For example, a new height of 50 gives a font size of 50 / 2.5 = 20, which
                // reaches the button through its FontSize binding.
                RunButtonAttribute.FontSize = dHeight / 2.5;
            }
            catch (Exception ex)
            {
                // Any exception is logged here rather than propagating into the WPF layout pass.
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// The running state of the station. Setting it also restyles the start button and copies
        /// the value into runningState.
        /// </summary>
        public SystemEnum.RunningState MState
        {
            // Returns the stored value even when the button has not been created yet.
            get { return _MState; }
            set
            {
                // The value is stored before the button check. If it is set before the template is
                // applied, _MState changes but runningState and the button appearance are not
                // updated.
                _MState = value;

                if (btnStart != null)
                {
                    try
                    {
                        // Any value not matched by these five cases leaves the button and
                        // runningState unchanged.
                        switch (value)
                        {
                            case SystemEnum.RunningState.IDLE:
                                // FindResource throws if the key is missing from application
                                // resources. The catch below then logs it, and the assignments
                                // after this line in the case are skipped.
                                RunButtonAttribute.TitleName = Application.Current.FindResource("W0510").ToString();
                                RunButtonAttribute.Background = this.IDLEBackgroundColor;
                                RunButtonAttribute.Foreground = this.IDLEForegroundColor;
                                RunButtonAttribute.Enable = true;
                                // runningState mirrors the new state only inside these cases, so
                                // it can lag behind _MState when the button is null or the value
                                // is unmatched.
                                runningState = SystemEnum.RunningState.IDLE;

                                break;

                            case SystemEnum.RunningState.Ready:
                                RunButtonAttribute.TitleName = Application.Current.FindResource("W0511").ToString();
                                RunButtonAttribute.Background = this.READYBackgroundColor;
                                RunButtonAttribute.Foreground = this.READYForegroundColor;
                                RunButtonAttribute.Enable = true;
                                runningState = SystemEnum.RunningState.Ready;

                                break;

                            case SystemEnum.RunningState.RUNNING:
                                RunButtonAttribute.TitleName = Application.Current.FindResource("W0512").ToString();
                                RunButtonAttribute.Background = this.RUNNINGBackgroundColor;
                                RunButtonAttribute.Foreground = this.RUNNINGForegroundColor;
                                RunButtonAttribute.Enable = true;
                                runningState = SystemEnum.RunningState.RUNNING;

                                break;

                            // Pause keeps the button enabled, just as IDLE, Ready, RUNNING and
                            // MANUAL do, so the operator can still click it in this state.
                            case SystemEnum.RunningState.Pause:
                                RunButtonAttribute.TitleName = Application.Current.FindResource("W0513").ToString();
                                RunButtonAttribute.Background = this.PAUSEBackgroundColor;
                                RunButtonAttribute.Foreground = this.PAUSEForegroundColor;
                                RunButtonAttribute.Enable = true;
                                runningState = SystemEnum.RunningState.Pause;
                                break;


                            // MANUAL uses its own resource key and colour pair but otherwise
                            // follows the same pattern as the other states.
                            case SystemEnum.RunningState.MANUAL:
                                RunButtonAttribute.TitleName = Application.Current.FindResource("W0515").ToString();
                                RunButtonAttribute.Background = this.MANUALBackgroundColor;
                                RunButtonAttribute.Foreground = this.MANUALForegroundColor;
                                RunButtonAttribute.Enable = true;
                                runningState = SystemEnum.RunningState.MANUAL;
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Failures are logged with the Error log type. Because of this catch,
                        // setting MState never throws, even if restyling the button fails.
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
                    }
                }
            }
        }

        #region EventList

        /// <summary>
        /// 获取工单明细事件
        /// </summary>
        public event Action<WorkOrderModel> MSGetWorkOrderDetailEvent;
        /// <summary>
        /// 自定义开始称量事件
        /// </summary>
        public event Action MSStartWeighingEvent;

        /// <summary>
        /// 更改物料事件
        /// </summary>
        public event MSWorkOrderBatchChangeEventArgs MSWorkOrderBatchChangeEvent;

        /// <summary>
        /// 更改库存信息自定义事件
        /// </summary>
        public event MaterialStockChangeEventArgs MaterialStockChange;

        /// <summary>
        /// 更改称量状态
        /// </summary>
        public event WorkOrderStateChangeEventArgs WorkOrderStateChange;

        /// <summary>
        /// 改变称重状态
        /// </summary>
        public event WorkOrderBatchChangeEventArgs WorkOrderBatchChange;

        /// <summary>
        /// 测量配方选择事件
        /// </summary>
        public event ButtonActionEventArgs FormualToChoose;

        public event CustomActionEventArgs LicenseEvent;
        #endregion
        /// <summary>
        /// 返回称重配方
        /// </summary>
        List<FormulaDetailModel> listBucketFormulas;

        /// <summary>
        /// 初始化系统（MSResetEvent 的委托）
        /// </summary>
        private MSResetEventArgs msResetHandler;
    }
}
#pragma warning restore 1591
