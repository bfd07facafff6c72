/*
 * Drives a semi-automatic weighing station over OPC. The constructor finds the channel with LineNo
 * "SemiScale01", builds one OPC group or handshake object per function, then starts a reset of the
 * PC control points. Public write methods set item values, scaled by 10 to the item's
 * DecimalDigit, and call AsyncWrite on a new Task. Each AsyncWriteComplete handler treats a write
 * as good only when no item has a false ResultID, and then it logs, raises an event, starts a
 * handshake or retries. Data-change handlers turn PLC readings into dictionaries keyed by client
 * handle, and bool flags keep reset, pause and auto/manual writes from overlapping.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.ComponentModel;

using AutoScale.Model;
using DeviceServiceEx;
using DeviceServiceEx.Device;
using DeviceServiceEx.NetWork;

using Common;
using AutoScale.Model.BarcodePrint;
using DeviceServiceEx.Handshake;
using OPC.FendaFen.Business.Common.SystemManage;
using LogType = Common.Log.LogType;

namespace OPC.FendaFen.Business.CustomScale
{
    /// <summary>
    /// 半自动人工称重工站
    /// </summary>
    public class SemiScaleEx
    {
        /// <summary>
        /// Log buffer used by every method. Each log step assigns a fresh ArrayList to it, adds its
        /// lines and passes it to WriteReadmeLog, so no lines carry over from one log call to the
        /// next.
        /// </summary>
        ArrayList arrLog;

        /// <summary>
        /// Server taken from SystemClass.OPCSystemSetting in the constructor. Every CreateGroup,
        /// CreatePCRequestHandshake and CreatePLCRepuestHandshake call in this class goes through
        /// it.
        /// </summary>
        IOPCServer IOPCServer;
        /// <summary>
        /// Channel for this station, found by LineNo "SemiScale01". Every group and handshake is
        /// created from it, and the system-state lookup and ONS_GetSystemSettingGroups search its
        /// ListItems by group name.
        /// </summary>
        Channel<Group<Item>> IDeviceChannel;

        /// <summary>
        /// 通讯状态业务组
        /// </summary>
        IOPCGroup IOPCGroupPLCConnectionState;

        /// <summary>
        /// 系统状态监控业务组
        /// </summary>
        IOPCGroup IOPCGroupSystemState;

        /// <summary>
        /// PLC 状态倒数计时器
        /// </summary>
        Dountdown DountdownSystemState;

        /// <summary>
        /// 系统状态监控组
        /// </summary>
        Group<Item> OPCSystemGroup;
        public IMonitorDevice IMonitorDeviceSystemState;

        /// <summary>
        /// 系统复归业务组
        /// </summary>
        IPCRequestHandshake IPCRequestHandshakeSystemRestart;

        /// <summary>
        /// PC控制复归(开启)倒数计时
        /// </summary>
        Dountdown DountdownPCControlReset;
        /// <summary>
        /// PC 复归组
        /// </summary>
        IOPCGroup IOPCGroupPCControlReset;

        /// <summary>
        /// 暂停业务组
        /// </summary>
        IOPCGroup IOPCGroupPause;

        /// <summary>
        /// 手自动切换业务组
        /// </summary>
        IOPCGroup IOPCGroupAutoManual;

        /// <summary>
        /// 故障监控业务组
        /// </summary>
        IOPCGroup IOPCGroupAlarm;

        /// <summary>
        /// RT监控业务组
        /// </summary>
        IOPCGroup IOPCGroupControlPoint;

        /// <summary>
        /// 10工位旋转交握业务组
        /// </summary>
        IPLCRepuestHandshake IPLCRepuestHandshakeBStationRotate;

        /// <summary>
        /// 60工位关门
        /// </summary>
        IPCRequestHandshake IPCRequestHandshakeMStationCloseDoor;

        /// <summary>
        /// 工单计量启动
        /// </summary>
        IPCRequestHandshake IPCRequestHandshakeWOMeteringStart;

        /// <summary>
        /// 配方下载
        /// </summary>
        IOPCGroup IOPCGroupFormula;
        /// <summary>
        /// PC-request handshake named "FormulaDownLoad". FormulaDownloadRun starts it, normally
        /// only after IOPCGroupFormula's detail write has fully succeeded.
        /// </summary>
        IPCRequestHandshake IPCRequestHandshakeFormula;

        /// <summary>
        /// 系统状态旗标业务组
        /// </summary>
        IOPCGroup IOPCGroupSystemStatusFlag;

        /// <summary>
        /// 计量状态指示灯业务组
        /// </summary>
        IOPCGroup IOPCGroupWeighingLight;

        /// <summary>
        /// 称重确认业务组
        /// </summary>
        IOPCGroup IOPCGroupWeightConfirm;

        /// <summary>
        /// 60工位参数业务组
        /// </summary>
        IOPCGroup IOPCGroupMStationRealParam;
        /// <summary>
        /// Writable twin of IOPCGroupMStationRealParam, built from the same group name without a
        /// data-change handler; see InitLoadMStationParam.
        /// </summary>
        IOPCGroup IOPCGroupMStation;

        /// <summary>
        /// 60工位定位业务组
        /// </summary>
        IOPCGroup IOPCGroupMStaionPosit;

        /// <summary>
        /// 60工位进料业务组
        /// </summary>
        IOPCGroup IOPCGroupMStationFeedin;

        /// <summary>
        /// 10工位定位业务组
        /// </summary>
        IOPCGroup IOPCGroupBStaionPosit;

        /// <summary>
        /// 监控站点参数业务组
        /// </summary>
        IOPCGroup IOPCGroupStaionParam;

        #region OPC发出讯息
        /// <summary>
        /// 通讯状态业务组，实时状态发出
        /// bool 值
        /// </summary>
        public event RealTimeStateEventArgs EConnectionRealTime;

        /// <summary>
        /// 故障监控业务组，实时状态发出。 
        /// 故障代码实时状态值
        /// </summary>
        public event RealTimeValueEventArgs EAlarmRealTime;

        /// <summary>
        /// RT监控业务组，实时状态发出。
        /// </summary>
        public event RealTimeValueEventArgs EPCControlRealTime;

        /// <summary>
        /// 工单计量启动 完成
        /// </summary>
        public event DeviceActionEventArgs EWOMeteringStartComplete;

        /// <summary>
        /// 配方下载 完成
        /// </summary>
        public event DeviceActionEventArgs EFormulaDownloadComplete;

        /// <summary>
        /// 系统状态旗标出讯
        /// </summary>
        public event SystemStatusFlagEventArgs ESystemStatusFlag;

        /// <summary>
        /// 原料称量状态指示灯出讯
        /// </summary>
        public event WeighingLightEventArgs EWeighingLight;
        /// <summary>
        /// Raised from the WeightConformValue setter when the confirm point at client handle 1
        /// turns true.
        /// </summary>
        public event WeightConfirmEventArgs EWeightConfirm;

        /// <summary>
        /// Raised after the four-step 10-station rotate handshake ends with the PC acknowledge
        /// written OFF.
        /// </summary>
        public event BatchStationRotateEventArgs EBatchStationRotate;
        /// <summary>
        /// Raised when the "MStationCloseDoor" PC-request handshake completes. It reuses the
        /// argument-less BatchStationRotateEventArgs signature.
        /// </summary>
        public event BatchStationRotateEventArgs EMStationCloseDoor;

        /// <summary>
        /// 系统控制出讯
        /// </summary>
        public event SystemResetEventArgs ESystemReset;
        /// <summary>
        /// Raised only after a successful pause write that was sent with the group's TransactionID,
        /// which is the handle MPause uses for a pause-true request.
        /// </summary>
        public event PCPauseEventArgs EPCPause;

        /// <summary>
        /// 60工位信息属性
        /// </summary>
        public event MStationReadEventArgs EMStationParamRead;
        /// <summary>
        /// Raised by the write-complete handlers of IOPCGroupMStation and IOPCGroupMStaionPosit
        /// when every item's ResultID is true.
        /// </summary>
        public event MStationWriteEventArgs EMStationParamWrite;
        public event MStationWriteEventArgs EMStationPositWrite;

        /// <summary>
        /// 手动画面所有参数
        /// </summary>
        public event GetDoubleValueEventArgs EGetDoubleParameterComplete;
        /// <summary>
        /// Raised with SystemSettingTypeEnum.Device after a MachineParam write in which every item
        /// succeeded.
        /// </summary>
        public event SaveParameterActionEventArgs ESaveParameterComplete;

        #endregion

        /// <summary>
        /// PC 控制是否允许复归、暂停、手自动切换
        /// </summary>
        bool isPCControlReset = true;
        /// <summary>
        /// False while a pause write is outstanding. IOPCGroupPause_AsyncWriteComplete sets it back
        /// to true, and so do both catch blocks in MPause.
        /// </summary>
        bool isPause = true;
        /// <summary>
        /// False while an auto/manual write is outstanding. It goes back to true in
        /// IOPCGroupAutoManual_AsyncWriteComplete or in either catch of MAuto_Maunal.
        /// </summary>
        bool isAuto_Manual = true;

        /// <summary>
        /// Runs InitLoad only when a channel with LineNo "SemiScale01" exists. If none exists it
        /// returns early, and every group, handshake and countdown field stays null. The reset is
        /// started on a separate Task, so construction does not wait for any PLC write.
        /// </summary>
        public SemiScaleEx()
        {
            try
            {
                IDeviceChannel = SystemClass.OPCSystemSetting.IDeviceService.ListItems.Where(line => line.LineNo == "SemiScale01").FirstOrDefault(); ;
                if (IDeviceChannel == null) return;

                IOPCServer = SystemClass.OPCSystemSetting.IOPCServer;

                //初始化
                InitLoad();

                // InitLoad must finish before this task runs, because SystemResetOFF uses
                // IOPCGroupPCControlReset and DountdownPCControlReset, which InitLoadSystemReset
                // creates.
                Task task = new Task(() =>
                {
                    SystemResetOFF();
                });
                // SystemResetOFF starts its own Task, so this outer task ends almost at once.
                task.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }

        /// <summary>
        /// Creates every group and handshake in a fixed order. Most steps run synchronously, but
        /// InitLoadystemStatusFlag, InitLoadWeighingLight, InitLoadBStationParam and
        /// InitLoadStationParamGroup create their groups on a BackgroundWorker, so those fields can
        /// still be null right after InitLoad returns. Each step catches its own exceptions, so a
        /// failure leaves that one field null and the remaining steps still run.
        /// </summary>
        private void InitLoad()
        {
            #region 通讯状态，系统状态监控，PLC 状态
            // Besides creating the "PLCState" and "SystemState" groups, this step starts the
            // heartbeat countdown.
            InitLoadPLCConnectionState();
            #endregion

            #region 复归
            // Creates the reset group, its countdown and the "SystemReset" handshake that
            // SystemResetOFF and RestartRun rely on.
            InitLoadSystemReset();
            #endregion

            #region PC 暂停
            // The pause group is write-only. MPause writes to it, gated by isPause.
            InitLoadPause();
            #endregion

            #region PC 手自动切换
            // The auto/manual group is write-only. MAuto_Maunal writes to it, gated by
            // isAuto_Manual.
            InitLoadAutoMaual();
            #endregion

            #region 工单计量启动
            // Creates the handshake that WOMeteringStartRun starts later.
            InitLoadWOMeteringStart();
            #endregion

            #region 配方下载
            // Creates both the formula detail group and the download handshake that its write
            // completion chains into.
            InitLoadFormulaDownload();
            #endregion

            #region 系统状态旗标
            // Group creation runs on a BackgroundWorker, so InitLoad does not wait for it.
            InitLoadystemStatusFlag();
            #endregion

            #region 计量状态指示灯
            // Also created on a BackgroundWorker, which leaves IOPCGroupWeighingLight null until
            // the worker has run.
            InitLoadWeighingLight();
            #endregion

            #region 故障监控
            // Subscribes to alarm points, whose readings are raised through EAlarmRealTime.
            InitLoadAlarm();
            #endregion

            #region 研发 PC控制参数
            // Subscribes to the "RealTime" points, whose readings are raised through
            // EPCControlRealTime.
            InitLoadControlPoint();
            #endregion

            #region 称重确认实时监控
            // Subscribes to the weight-confirm point, which feeds WeightConformValue.
            InitLoadWeightConfirmRealTime();
            #endregion

            #region 10工位旋转交握
            // Wires all steps of the PLC-initiated rotate handshake.
            InitLoadaBatchStationRotate();
            #endregion

            #region 60工位关门
            // Creates the close-door PC-request handshake.
            InitLoadMStationCloseDoor();
            #endregion

            #region 60工位参数
            // Creates one monitored group and three write groups for the 60 station.
            InitLoadMStationParam();
            #endregion

            #region 10工位参数
            // Created on a BackgroundWorker, so IOPCGroupBStaionPosit is null until the worker has
            // run.
            InitLoadBStationParam();
            #endregion

            #region 手动画面监控参数 读写
            // Creates the "MachineParam" read/write group on a BackgroundWorker.
            InitLoadStationParamGroup();

            #endregion

        }

        #region 通讯状态，系统状态监控，PLC 状态
        /// <summary>
        /// 初始化 通讯状态 业务组
        /// </summary>
        private void InitLoadPLCConnectionState()
        {
            // Any exception here leaves the remaining fields of this step unassigned. For example,
            // a failure in the first CreateGroup means the countdown is never created or started.
            try
            {
                #region 创建监控组，系统控制参数
                // Group "PLCState" routes readings to PLCStateDataChangeHandler, which forwards
                // client handle 2 to EConnectionRealTime.
                IOPCGroupPLCConnectionState = IOPCServer.CreateGroup(IDeviceChannel, "PLCState", PLCStateDataChangeHandler);//创建组句柄

                // Heartbeat timer, built with 30. Each good handle-1 reading in
                // SystemDataChangeHandler starts it again, and when it runs out
                // DountdownSystemState_TimeElapsedComplete reports the connection as false. It is
                // started here, so the first timeout fires if no good reading arrives in its first
                // period.
                DountdownSystemState = new Dountdown(30);
                DountdownSystemState.TimeElapsedComplete += new DeviceServiceEx.NetWork.ReceiveEvent.DountdownEventArgs(DountdownSystemState_TimeElapsedComplete);
                DountdownSystemState.Start();
                #endregion

                #region 创建监控组，系统状态监控
                // The "SystemState" group is looked up by name so the same Group object can be
                // passed to CreateGroup. If the name is missing, OPCSystemGroup is null and that
                // null is what CreateGroup receives.
                OPCSystemGroup = IDeviceChannel.ListItems.Where(n => n.Name == "SystemState").FirstOrDefault();
                IOPCGroupSystemState = IOPCServer.CreateGroup(OPCSystemGroup, SystemDataChangeHandler);//创建组句柄
                #endregion
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }

        /// <summary>
        /// Dispatches each SystemState reading by client handle. Handle 1 is the heartbeat: a good
        /// reading sends true to EConnectionRealTime and starts DountdownSystemState again, which
        /// keeps the timeout from firing. Handle 4 forwards its boolean through the same event.
        /// Handles not listed in the switch are ignored. A null batch does nothing.
        /// </summary>
        private void SystemDataChangeHandler(object subscriptionHandle, object requestHandle, Item[] values)
        {
            try
            {
                if (values != null)
                {
                    foreach (Item item in values)
                    {
                        switch (item.ClientHandle)
                        {
                            //系统监控
                            case 1:
                                // A failed ResultID or bad quality skips both the event and the
                                // countdown restart, so a run of bad readings lets the countdown
                                // expire and report false.
                                if (item.ResultID && item.Quality.ToLower() == "good")
                                {
                                    Dictionary<int, bool> dicValue = new Dictionary<int, bool>();
                                    dicValue.Add(1, true);

                                    if (EConnectionRealTime != null)
                                    {
                                        EConnectionRealTime(true);
                                    }

                                    // Calling Start on each good heartbeat pushes the timeout
                                    // back. As long as good heartbeats keep arriving within the
                                    // period, the false report never fires.
                                    DountdownSystemState.Start();
                                }
                                break;
                            //系统暂停
                            case 2:
                                if (item.ResultID && item.Quality.ToLower() == "good")
                                {
                                    try
                                    {
                                        if (item.Value != null)
                                        {
                                        }
                                    }
                                    catch { }
                                }
                                break;
                            //手自动
                            case 3:
                                if (item.ResultID && item.Quality.ToLower() == "good")
                                {
                                    try
                                    {
                                        if (item.Value != null)
                                        {
                                        }
                                    }
                                    catch { }
                                }
                                break;
                            //PLC控制讯号
                            case 4:
                                if (item.ResultID && item.Quality.ToLower() == "good")
                                {
                                    try
                                    {
                                        if (item.Value != null)
                                        {
                                            // The item's boolean value tells an active control
                                            // signal from an inactive one. The result is sent
                                            // through the same connection event as the heartbeat.
                                            Dictionary<int, bool> dicValue = new Dictionary<int, bool>();
                                            if (item.BooleanValue)
                                            {
                                                dicValue.Add(4, true);
                                            }
                                            else
                                            {
                                                dicValue.Add(4, false);
                                            }

                                            if (EConnectionRealTime != null)
                                            {
                                                // The lookup of key 4 always succeeds, because one
                                                // of the two branches above has just added it.
                                                EConnectionRealTime(dicValue[4]);
                                            }
                                        }
                                    }
                                    catch { }
                                }
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }

        /// <summary>
        /// PLC 系统配置 读取状态 DataChange 处理
        /// </summary>
        /// <param name="subscriptionHandle"></param>
        /// <param name="requestHandle"></param>
        /// <param name="values"></param>
        private void PLCStateDataChangeHandler(object subscriptionHandle, object requestHandle, Item[] values)
        {
            try
            {
                if (values != null)
                {
                    foreach (Item item in values)
                    {
                        // Only client handle 2 is acted on: a good reading with a true ResultID
                        // sends its boolean to EConnectionRealTime. Handle 1 is matched without
                        // any action.
                        switch (item.ClientHandle)
                        {
                            case 1:
                                //连结'

                                break;
                            case 2:
                                if (item.ResultID && item.Quality.ToLower() == "good")
                                {
                                    if (EConnectionRealTime != null) EConnectionRealTime(item.BooleanValue);
                                }
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }

        /// <summary>
        /// 系统状态倒数事件
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        void DountdownSystemState_TimeElapsedComplete(Object[] ActionEventArgs)
        {
            try
            {
                // Runs when no good heartbeat has started the countdown again in time. It reports
                // false, starts the countdown again so that false is reported once per period
                // while the PLC stays silent, and calls Refresh on the SystemState group so that a
                // fresh reading can start the cycle over.
                if (EConnectionRealTime != null) EConnectionRealTime(false);
                DountdownSystemState.Start();

                #region 系统状态监控-立即动作，暂时取消监控项目值，重新读取一次
                if (IOPCGroupSystemState != null)
                {
                    IOPCGroupSystemState.Refresh();
                }
                #endregion
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }
        #endregion


        #region SystemReset

        /// <summary>
        /// Sets up the two stages of a reset. First comes the "PCControlReset" group, whose points
        /// are all written to 0 under a countdown built with 90. Then comes the "SystemReset"
        /// PC-request handshake, which runs only after that write succeeds.
        /// </summary>
        private void InitLoadSystemReset()
        {
            try
            {
                #region 复归倒数计时器
                // Created with a null data-change handler because this group is only written.
                // Results arrive through AsyncWriteComplete.
                IOPCGroupPCControlReset = IOPCServer.CreateGroup(IDeviceChannel, "PCControlReset", null);//创建组句柄
                IOPCGroupPCControlReset.AsyncWriteComplete += IOPCGroupPCControlReset_AsyncWriteComplete;

                // Not started here. SystemResetOFF starts it for each attempt, and
                // IOPCGroupPCControlReset_AsyncWriteComplete stops it when the write answers.
                DountdownPCControlReset = new Dountdown(90);
                DountdownPCControlReset.TimeElapsedComplete += new DeviceServiceEx.NetWork.ReceiveEvent.DountdownEventArgs(DountdownPCControlReset_TimeElapsedComplete);
                #endregion

                #region 创建PC 手动故障初始化请求交握组
                IPCRequestHandshakeSystemRestart = IOPCServer.CreatePCRequestHandshake(IDeviceChannel, "SystemReset");
                IPCRequestHandshakeSystemRestart.DeviceActionComplete += new DeviceServiceEx.NetWork.ReceiveEvent.DeviceActionEventArgs(IPCRequestHandshakeSystemRestart_DeviceActionComplete);
                #endregion
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }

        /// <summary>
        /// 系统复归初始设定
        /// </summary>
        public void SystemResetOFF()
        {
            try
            {
                // isPCControlReset false means a reset write is in flight. A call made in that
                // state only logs and returns, and the request is not queued.
                if (!isPCControlReset)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("初始化所有点位过程中........");
                    Log.GetIns().WriteReadmeLog(arrLog, LogType.FunctionLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.Normal));
                    return;
                }

                #region 开启暂停复归监控
                Task task = new Task(() =>
                {
                    try
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("开始复归初始化所有点位");
                        Log.GetIns().WriteReadmeLog(arrLog, LogType.FunctionLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.Normal));

                        // Cleared inside the task, just before the write. The write-complete
                        // handler, the timeout handler and the catch below each set it back to
                        // true.
                        isPCControlReset = false;
                        // Started before the write, so a write that never completes still ends in
                        // DountdownPCControlReset_TimeElapsedComplete and another attempt.
                        DountdownPCControlReset.Start();

                        #region 先复归功能暂停
                        // Values are reset and then every item is set to "0", so a single write
                        // clears all PC control points in this group.
                        IOPCGroupPCControlReset.ResetDeviceGroupValue();
                        IOPCGroupPCControlReset.DeviceGroup.ListItems.ForEach(v => v.Value = "0");

                        IOPCGroupPCControlReset.AsyncWrite(IOPCGroupPCControlReset.DeviceGroup.ListItems.ToArray(), IOPCGroupPCControlReset.DeviceGroup.TransactionID);

                        // This log line marks the end of the request only. The PLC's answer
                        // arrives later in IOPCGroupPCControlReset_AsyncWriteComplete.
                        arrLog = new ArrayList();
                        arrLog.Add("复归初始化所有点位结束");
                        Log.GetIns().WriteReadmeLog(arrLog, LogType.FunctionLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.Normal));
                        #endregion
                    }
                    catch (Exception ex)
                    {
                        // Setting the gate back to true lets a later SystemResetOFF call try again
                        // after an exception inside the task.
                        isPCControlReset = true;
                        Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
                    }
                });
                task.Start();
                #endregion
            }
            catch (Exception ex)
            {
                isPCControlReset = true;
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }

        /// <summary>
        /// Completion of the zeroing write. The countdown is stopped and the gate reopened before
        /// anything else, so the retry below is not turned away by its own gate. If no item reports
        /// a false ResultID, RestartRun starts the reset handshake. Otherwise SystemResetOFF runs
        /// again.
        /// </summary>
        private void IOPCGroupPCControlReset_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                DountdownPCControlReset.Stop();

                isPCControlReset = true;

                // An empty ItemValues array passes this test as a success. A null array takes the
                // failure branch and triggers a new attempt.
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("功能点位复归完成，准备复归交握");
                    Log.GetIns().WriteReadmeLog(arrLog, LogType.FunctionLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.Normal));

                    RestartRun();
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("PC复归初始化所有点位 失败");
                    Log.GetIns().WriteReadmeLog(arrLog, LogType.FunctionLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.Normal));

                    // Each failed completion starts a new attempt at once, with a fresh countdown
                    // started inside SystemResetOFF.
                    SystemResetOFF();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }

        /// <summary>
        /// PC控制复归 倒数动作
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        void DountdownPCControlReset_TimeElapsedComplete(Object[] ActionEventArgs)
        {
            try
            {
                // A timeout reopens the gate and starts the whole reset again. The countdown is
                // not restarted here, because SystemResetOFF starts it for the new attempt.
                isPCControlReset = true;

                arrLog = new ArrayList();
                arrLog.Add("PC复归初始化所有点位 失败,超时");
                Log.GetIns().WriteReadmeLog(arrLog, LogType.FunctionLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.Normal));

                SystemResetOFF();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }

        /// <summary>
        /// 开启复归交握
        /// </summary>
        public void RestartRun()
        {
            try
            {
                // Starts the "SystemReset" PC-request handshake on a Task. Its completion comes
                // back through IPCRequestHandshakeSystemRestart_DeviceActionComplete. A null
                // handshake object makes the call do nothing.
                if (IPCRequestHandshakeSystemRestart != null)
                {
                    #region 启动即开,off 交由 系统状态ready讯号
                    Task task = new Task(() =>
                    {
                        try
                        {
                            arrLog = new ArrayList();
                            arrLog.Add("复归交握讯号启动");
                            Log.GetIns().WriteReadmeLog(arrLog, LogType.FunctionLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.Normal));

                            IPCRequestHandshakeSystemRestart.DeviceAction();
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
                        }
                    });
                    task.Start();
                    #endregion
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }

        /// <summary>
        /// Last step of the reset chain: the zeroing write, then the handshake, then ESystemReset
        /// here.
        /// </summary>
        void IPCRequestHandshakeSystemRestart_DeviceActionComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("复归交握讯号完成");
                Log.GetIns().WriteReadmeLog(arrLog, LogType.FunctionLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.Normal));

                if (ESystemReset != null) ESystemReset();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }
        #endregion

        #region Pause
        /// <summary>
        /// 暂停业务组
        /// </summary>
        private void InitLoadPause()
        {
            try
            {
                // Write-only group for the pause points. Its write results come back in
                // IOPCGroupPause_AsyncWriteComplete.
                IOPCGroupPause = IOPCServer.CreateGroup(IDeviceChannel, "PCControlPause", null);//创建组句柄
                IOPCGroupPause.AsyncWriteComplete += new DeviceServiceEx.NetWork.ReceiveEvent.AsyncWriteCompleteEventHandler(IOPCGroupPause_AsyncWriteComplete);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }


        /// <summary>
        /// PC 写入暂停
        /// </summary>
        /// <param name="value"></param>
        public void MPause(bool value)
        {
            try
            {
                // isPause false means a pause write is outstanding. Calls made in that time are
                // dropped after a log line and are not queued.
                if (!isPause)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("写入暂停值过程中........");
                    Log.GetIns().WriteReadmeLog(arrLog, LogType.FunctionLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.Normal));
                    return;
                }

                Task task = new Task(() =>
                {
                    try
                    {
                        arrLog = new ArrayList();
                        arrLog.Add(String.Format("PC 开始写入暂停值{0}", value));
                        Log.GetIns().WriteReadmeLog(arrLog, LogType.FunctionLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.Normal));

                        // Cleared inside the task. It goes back to true in
                        // IOPCGroupPause_AsyncWriteComplete or in either catch.
                        isPause = false;

                        // Every item in the group gets the same value: "1" for true and "0" for
                        // false.
                        IOPCGroupPause.DeviceGroup.ListItems.ForEach(v => v.Value = value ? "1" : "0");
                        // The request handle encodes the requested value: TransactionID for true
                        // and TransactionID + 1 for false. With TransactionID 5, MPause(true)
                        // sends 5 and MPause(false) sends 6, and the completion handler compares
                        // the returned handle with 5 to tell them apart.
                        IOPCGroupPause.AsyncWrite(IOPCGroupPause.DeviceGroup.ListItems.ToArray(), value ? IOPCGroupPause.DeviceGroup.TransactionID : IOPCGroupPause.DeviceGroup.TransactionID + 1);

                        arrLog = new ArrayList();
                        arrLog.Add(String.Format("PC 写入暂停值{0}结束", value));
                        Log.GetIns().WriteReadmeLog(arrLog, LogType.FunctionLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.Normal));
                    }
                    catch (Exception ex)
                    {
                        isPause = true;
                        Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
                    }
                });
                task.Start();
            }
            catch (Exception ex)
            {
                isPause = true;
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }

        /// <summary>
        /// Completion of a pause write. The gate reopens first so the retries below can pass it. An
        /// unparsable handle gives 0, which counts as the false case unless TransactionID is 0. On
        /// success only the true case raises EPCPause, and because isPause has just been set to
        /// true, the event carries true. On failure MPause is called again with the same value.
        /// </summary>
        void IOPCGroupPause_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                isPause = true;

                int tid = 0;
                int.TryParse(requestHandle.ToString(), out tid);

                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0)
                {
                    // A handle equal to TransactionID marks a pause-true request, following
                    // MPause's encoding.
                    if (tid == IOPCGroupPause.DeviceGroup.TransactionID)
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("PC 暂停 True 成功");
                        Log.GetIns().WriteReadmeLog(arrLog, LogType.FunctionLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.Normal));

                        if (EPCPause != null) EPCPause(isPause);
                    }
                    else
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("PC 暂停 False 成功");
                        Log.GetIns().WriteReadmeLog(arrLog, LogType.FunctionLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.Normal));
                    }
                }
                else
                {
                    if (tid == IOPCGroupPause.DeviceGroup.TransactionID)
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("PC 暂停 True 失败");
                        Log.GetIns().WriteReadmeLog(arrLog, LogType.FunctionLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.Normal));

                        MPause(true);
                    }
                    else
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("PC 暂停 False 失败");
                        Log.GetIns().WriteReadmeLog(arrLog, LogType.FunctionLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.Normal));

                        MPause(false);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }
        #endregion

        #region PC 手自动切换
        /// <summary>
        /// 初始化 Auto Manual 业务组
        /// </summary>
        private void InitLoadAutoMaual()
        {
            try
            {
                // MAuto_Maunal sets the items named "Auto" and "Manual" in this group to opposite
                // states. Any other item in the group is written as "0".
                IOPCGroupAutoManual = IOPCServer.CreateGroup(IDeviceChannel, "PCControlAutoManual", null);//创建组句柄
                IOPCGroupAutoManual.AsyncWriteComplete += new DeviceServiceEx.NetWork.ReceiveEvent.AsyncWriteCompleteEventHandler(IOPCGroupAutoManual_AsyncWriteComplete);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }

        /// <summary>
        /// Writes an auto or manual request on a Task, gated by isAuto_Manual in the same way
        /// MPause is gated by isPause. For true the items become Auto "1" and Manual "0"; for
        /// false, Auto "0" and Manual "1". The request handle is TransactionID for true and
        /// TransactionID + 1 for false, which the completion handler uses to retry with the same
        /// value.
        /// </summary>
        public void MAuto_Maunal(bool value)
        {
            try
            {
                if (!isAuto_Manual)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("写入自动信号过程中........");
                    Log.GetIns().WriteReadmeLog(arrLog, LogType.FunctionLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.Normal));
                    return;
                }

                Task task = new Task(() =>
                {
                    try
                    {
                        // Zeroing first makes every item other than Auto and Manual go out as "0".
                        IOPCGroupAutoManual.DeviceGroup.ListItems.ForEach(v => v.Value = "0");
                        foreach (Item item in IOPCGroupAutoManual.DeviceGroup.ListItems)
                        {
                            switch (item.Name)
                            {
                                case "Auto":
                                    item.Value = value ? "1" : "0";
                                    break;
                                case "Manual":
                                    item.Value = value ? "0" : "1";
                                    break;
                            }
                        }

                        arrLog = new ArrayList();
                        arrLog.Add(String.Format("PC 开始自动信号{0}", value));
                        Log.GetIns().WriteReadmeLog(arrLog, LogType.FunctionLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.Normal));

                        isAuto_Manual = false;

                        IOPCGroupAutoManual.AsyncWrite(IOPCGroupAutoManual.DeviceGroup.ListItems.ToArray(), value ? IOPCGroupAutoManual.DeviceGroup.TransactionID : IOPCGroupAutoManual.DeviceGroup.TransactionID + 1);

                        arrLog = new ArrayList();
                        arrLog.Add(String.Format("PC 自动信号{0}结束", value));
                        Log.GetIns().WriteReadmeLog(arrLog, LogType.FunctionLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.Normal));
                    }
                    catch (Exception ex)
                    {
                        isAuto_Manual = true;
                        Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
                    }
                });
                task.Start();
            }
            catch (Exception ex)
            {
                isAuto_Manual = true;
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }

        /// <summary>
        /// Reopens the gate, then logs success when no item has a false ResultID. No event is
        /// raised on success. On failure the parsed handle picks the value to retry: a handle equal
        /// to TransactionID retries true, and anything else retries false, including an unparsable
        /// handle, which parses to 0.
        /// </summary>
        void IOPCGroupAutoManual_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                isAuto_Manual = true;

                int tid = 0;
                int.TryParse(requestHandle.ToString(), out tid);

                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("PC手自动切换 成功");
                    Log.GetIns().WriteReadmeLog(arrLog, LogType.FunctionLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.Normal));
                }
                else
                {
                    if (tid == IOPCGroupAutoManual.DeviceGroup.TransactionID)
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("PC手自动切换 true 失败");
                        Log.GetIns().WriteReadmeLog(arrLog, LogType.FunctionLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.Normal));
                        MAuto_Maunal(true);
                    }
                    else
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("PC手自动切换 false 失败");
                        Log.GetIns().WriteReadmeLog(arrLog, LogType.FunctionLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.Normal));

                        MAuto_Maunal(false);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }
        #endregion

        #region WOMeteringStart
        /// <summary>
        /// 工单计量启动
        /// </summary>
        private void InitLoadWOMeteringStart()
        {
            try
            {
                // PC-request handshake named "WOMeteringStart". Its completion raises
                // EWOMeteringStartComplete.
                IPCRequestHandshakeWOMeteringStart = IOPCServer.CreatePCRequestHandshake(IDeviceChannel, "WOMeteringStart");
                IPCRequestHandshakeWOMeteringStart.DeviceActionComplete += IPCRequestHandshakeWOMeteringStart_DeviceActionComplete;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }

        /// <summary>
        /// 开启工单计量启动交握
        /// </summary>
        public void WOMeteringStartRun()
        {
            try
            {
                if (IPCRequestHandshakeMStationCloseDoor != null)
                {
                    #region 启动即开,off 交由 系统状态ready讯号
                    // The handshake runs on a Task, so the caller returns at once. The outcome
                    // arrives in IPCRequestHandshakeWOMeteringStart_DeviceActionComplete.
                    Task task = new Task(() =>
                    {
                        try
                        {
                            arrLog = new ArrayList();
                            arrLog.Add("工单计量启动开始交握");
                            Log.GetIns().WriteReadmeLog(arrLog, LogType.FunctionLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.Normal));

                            IPCRequestHandshakeWOMeteringStart.DeviceAction();
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
                        }
                    });
                    task.Start();
                    #endregion
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }

        /// <summary>
        /// Passes the handshake completion on to EWOMeteringStartComplete subscribers after logging
        /// it.
        /// </summary>
        void IPCRequestHandshakeWOMeteringStart_DeviceActionComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("工单计量启动交握完成");
                Log.GetIns().WriteReadmeLog(arrLog, LogType.FunctionLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.Normal));

                if (EWOMeteringStartComplete != null) EWOMeteringStartComplete();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }
        #endregion

        #region FormulaDownload
        /// <summary>
        /// 配方下载
        /// </summary>
        private void InitLoadFormulaDownload()
        {
            try
            {
                // Write-only group for the formula detail points.
                // IOPCGroupFormula_AsyncWriteComplete starts the download handshake after a good
                // write.
                IOPCGroupFormula = IOPCServer.CreateGroup(IDeviceChannel, "Formula", null);//创建组句柄
                IOPCGroupFormula.AsyncWriteComplete += new DeviceServiceEx.NetWork.ReceiveEvent.AsyncWriteCompleteEventHandler(IOPCGroupFormula_AsyncWriteComplete);

                // The handshake is started by FormulaDownloadRun, which the detail write
                // completion calls.
                IPCRequestHandshakeFormula = IOPCServer.CreatePCRequestHandshake(IDeviceChannel, "FormulaDownLoad");
                IPCRequestHandshakeFormula.DeviceActionComplete += IPCRequestHandshakeFormula_DeviceActionComplete;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }

        /// <summary>
        /// 写入配方详细资料
        /// </summary>
        public void WriteFormulaDetail(FormulaDetailModel formulaDetailModel)
        {
            try
            {
                // A formula download takes two steps: this write fills the group, and only a fully
                // successful write starts the "FormulaDownLoad" handshake. A null model or a null
                // group skips the write, so neither step happens.
                Task task = new Task(() =>
                {
                    try
                    {
                        if (IOPCGroupFormula != null && formulaDetailModel != null)
                        {
                            arrLog = new ArrayList();
                            // Reset first, so only SNO and BNO take new values from this model.
                            // The other items keep whatever ResetDeviceGroupValue leaves in them.
                            IOPCGroupFormula.ResetDeviceGroupValue();
                            foreach (Item item in IOPCGroupFormula.DeviceGroup.ListItems)
                            {
                                if (item.Name == "SNO")
                                {
                                    // Scaled by 10 to DecimalDigit and floored. BucketStation 3
                                    // gives 3 with DecimalDigit 0 and 30 with DecimalDigit 1. A
                                    // result beyond the int range makes int.Parse throw, the catch
                                    // logs it, and no write is sent.
                                    item.Value = int.Parse(Math.Floor((decimal)formulaDetailModel.BucketStation * (decimal)Math.Pow(10, item.DecimalDigit)).ToString());
                                }
                                else if (item.Name == "BNO")
                                {
                                    // BucketDoor goes through Convert.ToDecimal before the same
                                    // scaling. A value that cannot be converted throws and stops
                                    // the write.
                                    item.Value = int.Parse(Math.Floor(Convert.ToDecimal(formulaDetailModel.BucketDoor) * (decimal)Math.Pow(10, item.DecimalDigit)).ToString());
                                }
                                // One log line per item, including items that were not changed,
                                // records what is sent for this work order and material.
                                arrLog.Add(String.Format("工单{0}，料{1}，点位:{2}，值:{3} ",
                                    formulaDetailModel.WorkOrderNo,
                                    formulaDetailModel.MaterialNo,
                                    item.Name,
                                    item.Value));
                            }

                            Log.GetIns().WriteReadmeLog(arrLog, LogType.FunctionLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.Normal));

                            IOPCGroupFormula.AsyncWrite(IOPCGroupFormula.DeviceGroup.ListItems.ToArray(), IOPCGroupFormula.DeviceGroup.TransactionID);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
                    }
                });
                task.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }

        /// <summary>
        /// Only a write with no failed item moves on to FormulaDownloadRun. A failed write is not
        /// retried, and EFormulaDownloadComplete is not raised.
        /// </summary>
        void IOPCGroupFormula_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("PC 写入配方详细资料成功");
                    Log.GetIns().WriteReadmeLog(arrLog, LogType.FunctionLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.Normal));
                    //成功，写入 配方下载交握讯号 On
                    FormulaDownloadRun();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }

        /// <summary>
        /// 开启配方下载交握
        /// </summary>
        public void FormulaDownloadRun()
        {
            try
            {
                if (IPCRequestHandshakeFormula != null)
                {
                    #region 启动即开,off 交由 执行1号表单讯号
                    // Runs on a Task. The result comes back in
                    // IPCRequestHandshakeFormula_DeviceActionComplete.
                    Task task = new Task(() =>
                    {
                        try
                        {
                            arrLog = new ArrayList();
                            arrLog.Add("配方下载开始交握");
                            Log.GetIns().WriteReadmeLog(arrLog, LogType.FunctionLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.Normal));

                            IPCRequestHandshakeFormula.DeviceAction();
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
                        }
                    });
                    task.Start();
                    #endregion
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }

        /// <summary>
        /// End of the formula chain. Subscribers learn that the download finished here, not when
        /// the detail write finished.
        /// </summary>
        void IPCRequestHandshakeFormula_DeviceActionComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("配方下载交握完成");
                Log.GetIns().WriteReadmeLog(arrLog, LogType.FunctionLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.Normal));

                if (EFormulaDownloadComplete != null) EFormulaDownloadComplete();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }
        #endregion

        #region 系统状态旗标
        /// <summary>
        /// 系统状态旗标业务组
        /// </summary>
        private void InitLoadystemStatusFlag()
        {
            try
            {
                // The group is created inside DoWork, so IOPCGroupSystemStatusFlag is null until
                // the worker has run. WriteSystemStatusFlag checks for that null and then does
                // nothing.
                using (BackgroundWorker backgroundWorker = new BackgroundWorker())
                {
                    backgroundWorker.DoWork += (send, args) =>
                    {
                        try
                        {
                            IOPCGroupSystemStatusFlag = IOPCServer.CreateGroup(IDeviceChannel, "SystemStatusFlag", null);//创建组句柄
                            IOPCGroupSystemStatusFlag.AsyncWriteComplete += new DeviceServiceEx.NetWork.ReceiveEvent.AsyncWriteCompleteEventHandler(IOPCGroupSystemStatusFlag_AsyncWriteComplete);
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
                        }
                    };
                    backgroundWorker.RunWorkerCompleted += (send, args) =>
                    {
                        backgroundWorker.Dispose();
                    };
                    backgroundWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }

        /// <summary>
        /// 写入系统状态旗标
        /// </summary>
        /// <param name="flag"></param>
        public void WriteSystemStatusFlag(int flag)
        {
            try
            {
                Task task = new Task(() =>
                {
                    try
                    {
                        if (IOPCGroupSystemStatusFlag != null)
                        {
                            IOPCGroupSystemStatusFlag.ResetDeviceGroupValue();
                            foreach (Item item in IOPCGroupSystemStatusFlag.DeviceGroup.ListItems)
                            {
                                // Only the item named STA_FG gets the flag, scaled like other
                                // values: flag 3 with DecimalDigit 0 gives 3. The other items keep
                                // their reset values.
                                if (item.Name == "STA_FG")
                                {
                                    item.Value = int.Parse(Math.Floor(Convert.ToDecimal(flag) * (decimal)Math.Pow(10, item.DecimalDigit)).ToString());
                                }
                            }
                            // The request handle is TransactionID plus flag, for example 100 + 3 =
                            // 103 when TransactionID is 100. The completion handler passes that
                            // number to ESystemStatusFlag.
                            IOPCGroupSystemStatusFlag.AsyncWrite(IOPCGroupSystemStatusFlag.DeviceGroup.ListItems.ToArray(), IOPCGroupSystemStatusFlag.DeviceGroup.TransactionID + flag);
                            arrLog = new ArrayList();
                            arrLog.Add(String.Format("系统状态旗标：{0} send", flag));
                            Log.GetIns().WriteReadmeLog(arrLog, LogType.FunctionLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.Normal));
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
                    }
                });
                task.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }

        /// <summary>
        /// Parses the request handle back to an int, or 0 if it cannot be parsed. On a fully
        /// successful write it raises ESystemStatusFlag with that int. A failed write is neither
        /// retried nor reported.
        /// </summary>
        void IOPCGroupSystemStatusFlag_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                int tid = 0;
                int.TryParse(requestHandle.ToString(), out tid);

                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("系统状态旗标写入成功");
                    Log.GetIns().WriteReadmeLog(arrLog, LogType.FunctionLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.Normal));

                    if (ESystemStatusFlag != null) ESystemStatusFlag(tid);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }
        #endregion

        #region 原料称量状态指示灯
        /// <summary>
        /// 原料称量状态指示灯业务组
        /// </summary>
        private void InitLoadWeighingLight()
        {
            try
            {
                // As with the status-flag group, this group is created on a BackgroundWorker and
                // stays null until DoWork runs. WriteWeighingLightSignal checks for that null.
                using (BackgroundWorker backgroundWorker = new BackgroundWorker())
                {
                    backgroundWorker.DoWork += (send, args) =>
                    {
                        try
                        {
                            IOPCGroupWeighingLight = IOPCServer.CreateGroup(IDeviceChannel, "WeighingLight", null);//创建组句柄
                            IOPCGroupWeighingLight.AsyncWriteComplete += new DeviceServiceEx.NetWork.ReceiveEvent.AsyncWriteCompleteEventHandler(IOPCGroupWeighingLight_AsyncWriteComplete);
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
                        }
                    };
                    backgroundWorker.RunWorkerCompleted += (send, args) =>
                    {
                        backgroundWorker.Dispose();
                    };
                    backgroundWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }

        /// <summary>
        /// 写入原料称量状态指示灯
        /// </summary>
        /// <param name="weighingLightSignal"></param>
        public void WriteWeighingLightSignal(WeighingLightSignalEnum weighingLightSignal)
        {
            try
            {
                Task task = new Task(() =>
                {
                    try
                    {
                        if (IOPCGroupWeighingLight != null)
                        {
                            IOPCGroupWeighingLight.ResetDeviceGroupValue();

                            // Items R, G and Y are looked up by name. If one is missing, the
                            // assignment below throws, the catch logs it, and no write is sent.
                            Item itemR = IOPCGroupWeighingLight.DeviceGroup.ListItems.Where(w => w.Name == "R").FirstOrDefault();
                            Item itemG = IOPCGroupWeighingLight.DeviceGroup.ListItems.Where(w => w.Name == "G").FirstOrDefault();
                            Item itemY = IOPCGroupWeighingLight.DeviceGroup.ListItems.Where(w => w.Name == "Y").FirstOrDefault();

                            // YelloLight, GreenLight and RedLight each set one lamp to "1"; any
                            // other enum value turns all three off. GreenLight, for example, sends
                            // R "0", G "1" and Y "0".
                            if (weighingLightSignal == WeighingLightSignalEnum.YelloLight)
                            {
                                itemR.Value = "0";
                                itemG.Value = "0";
                                itemY.Value = "1";
                            }
                            else if (weighingLightSignal == WeighingLightSignalEnum.GreenLight)
                            {
                                itemR.Value = "0";
                                itemG.Value = "1";
                                itemY.Value = "0";
                            }
                            else if (weighingLightSignal == WeighingLightSignalEnum.RedLight)
                            {
                                itemR.Value = "1";
                                itemG.Value = "0";
                                itemY.Value = "0";
                            }
                            else
                            {
                                itemR.Value = "0";
                                itemG.Value = "0";
                                itemY.Value = "0";
                            }

                            // The handle is TransactionID plus the enum's int value. The
                            // completion handler casts it back to WeighingLightSignalEnum for its
                            // log text and event.
                            IOPCGroupWeighingLight.AsyncWrite(IOPCGroupWeighingLight.DeviceGroup.ListItems.ToArray(), IOPCGroupWeighingLight.DeviceGroup.TransactionID + (int)weighingLightSignal);
                            arrLog = new ArrayList();
                            arrLog.Add(String.Format("原料称量状态指示灯：{0} send", (int)weighingLightSignal));
                            Log.GetIns().WriteReadmeLog(arrLog, LogType.FunctionLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.Normal));
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
                    }
                });
                task.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }

        /// <summary>
        /// On a fully successful write, it casts the parsed request handle to
        /// WeighingLightSignalEnum and raises EWeighingLight with it. A failed write raises nothing
        /// and is not retried.
        /// </summary>
        void IOPCGroupWeighingLight_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                int tid = 0;
                int.TryParse(requestHandle.ToString(), out tid);

                if (ItemValues != null && ItemValues.Where(w => !w.ResultID).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add(String.Format("原料称量状态指示灯：{0}，写入成功", TypeHelper.GetIns().GetDescription((WeighingLightSignalEnum)tid)));
                    Log.GetIns().WriteReadmeLog(arrLog, LogType.FunctionLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.Normal));

                    if (EWeighingLight != null) EWeighingLight((WeighingLightSignalEnum)tid);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }
        #endregion

        #region Alarm
        /// <summary>
        /// 故障监控组
        /// </summary>
        private void InitLoadAlarm()
        {
            try
            {
                // Group "Alarm" sends every data change to AlarmDataChangeHandler. No write
                // handler is attached.
                IOPCGroupAlarm = IOPCServer.CreateGroup(IDeviceChannel, "Alarm", AlarmDataChangeHandler);//创建组句柄
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }

        /// <summary>
        /// Maps client handle to boolean value for each reading with a true ResultID and good
        /// quality, then raises EAlarmRealTime with the map, even when it is empty. Readings that
        /// fail either test are left out rather than sent as false. Two readings with the same
        /// client handle in one batch make Dictionary.Add throw, so that batch raises nothing and
        /// is only logged.
        /// </summary>
        private void AlarmDataChangeHandler(object subscriptionHandle, object requestHandle, Item[] values)
        {
            try
            {
                if (values != null)
                {
                    Dictionary<int, bool> dicValue = new Dictionary<int, bool>();
                    foreach (Item item in values)
                    {
                        if (item.ResultID && item.Quality.ToLower() == "good")
                        {
                            dicValue.Add(item.ClientHandle, item.BooleanValue);
                        }
                    }
                    if (EAlarmRealTime != null) EAlarmRealTime(dicValue);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }
        #endregion

        #region PC 控制参数
        /// <summary>
        /// PC 控制参数业务组
        /// </summary>
        private void InitLoadControlPoint()
        {
            try
            {
                // Group "RealTime" feeds RealTimeDataChangeHandler, which raises
                // EPCControlRealTime.
                IOPCGroupControlPoint = IOPCServer.CreateGroup(IDeviceChannel, "RealTime", RealTimeDataChangeHandler);//创建组句柄
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }

        /// <summary>
        /// Works like AlarmDataChangeHandler. Good readings become client-handle-to-bool pairs, and
        /// EPCControlRealTime gets the whole map, which may be empty. A repeated handle in one
        /// batch makes Add throw, and the event is skipped.
        /// </summary>
        private void RealTimeDataChangeHandler(object subscriptionHandle, object requestHandle, Item[] values)
        {
            try
            {
                if (values != null)
                {
                    Dictionary<int, bool> dicValue = new Dictionary<int, bool>();
                    foreach (Item item in values)
                    {
                        if (item.ResultID && item.Quality.ToLower() == "good")
                        {
                            dicValue.Add(item.ClientHandle, item.BooleanValue);
                        }
                    }
                    if (EPCControlRealTime != null) EPCControlRealTime(dicValue);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }
        #endregion

        #region 称重确认监控

        /// <summary>
        /// 称重确认实时监控业务组
        /// </summary>
        private void InitLoadWeightConfirmRealTime()
        {
            try
            {
                // Group "WeightConfirm" feeds WeightConfirmDataChangeHandler, which updates
                // WeightConformValue.
                this.IOPCGroupWeightConfirm = this.IOPCServer.CreateGroup(this.IDeviceChannel, "WeightConfirm", this.WeightConfirmDataChangeHandler);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }

        /// <summary>
        /// Only client handle 1 matters. A good-quality true value counts as confirmed. Later
        /// items in the batch are ignored once handle 1 is found.
        /// </summary>
        private void WeightConfirmDataChangeHandler(object subscriptionHandle, object requestHandle, Item[] values)
        {
            try
            {
                if (values != null)
                {
                    Dictionary<int, bool> dicValue = new Dictionary<int, bool>();
                    foreach (Item item in values)
                    {
                        // An item at handle 1 with a false ResultID is passed over, and the loop
                        // keeps looking.
                        if (item.ResultID && item.ClientHandle == 1)
                        {
                            // Bad quality is stored as false rather than skipped. So a bad reading
                            // followed by a good true reading raises EWeightConfirm again.
                            WeightConformValue = item.Quality.ToLower() == "good" && item.BooleanValue;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }

        /// <summary>
        /// Backing field for WeightConformValue. It starts false, so the first good true reading
        /// raises EWeightConfirm.
        /// </summary>
        bool _WeightConformValue = false;
        /// <summary>
        /// The setter raises EWeightConfirm only on a change from false to true. Repeated true
        /// updates do not raise it again, and a change to false is stored but never raised.
        /// Confirmation therefore fires once per cycle in which the confirm went false and back.
        /// </summary>
        bool WeightConformValue
        {
            get { return _WeightConformValue; }
            set
            {
                if (_WeightConformValue != value)
                {
                    _WeightConformValue = value;

                    if (value)
                    {
                        if (EWeightConfirm != null) EWeightConfirm();
                    }
                }
            }
        }
        #endregion

        #region 10工位人工称重步骤交握点位

        /// <summary>
        /// 10工位人工称重步骤请求交握讯号
        /// </summary>
        public delegate void BatchStationRotateEventArgs();
        /// <summary>
        /// 初始化交握业务组
        /// </summary>
        private void InitLoadaBatchStationRotate()
        {
            try
            {
                #region 创建PLC 请求交握组
                // PLC-initiated handshake named "BStationRotate". The handlers below run as a
                // chain: PLC request ON, PC acknowledge ON, wait for PLC request OFF, PC
                // acknowledge OFF, then EBatchStationRotate.
                IPLCRepuestHandshakeBStationRotate = IOPCServer.CreatePLCRepuestHandshake(IDeviceChannel, "BStationRotate");
                IPLCRepuestHandshakeBStationRotate.DeviceActionComplete += new DeviceServiceEx.NetWork.ReceiveEvent.DeviceActionEventArgs(IPLCRepuestHandshakeBStationRotate_DeviceActionComplete);
                IPLCRepuestHandshakeBStationRotate.ReceiveONComplete += new DeviceServiceEx.NetWork.ReceiveEvent.DeviceActionEventArgs(IPLCRepuestHandshakeBStationRotate_ReceiveONComplete);
                IPLCRepuestHandshakeBStationRotate.RequestOFFComplete += new DeviceServiceEx.NetWork.ReceiveEvent.DeviceActionEventArgs(IPLCRepuestHandshakeBStationRotate_RequestOFFComplete);
                IPLCRepuestHandshakeBStationRotate.ReceiveOFFComplete += new DeviceServiceEx.NetWork.ReceiveEvent.DeviceActionEventArgs(IPLCRepuestHandshakeBStationRotate_ReceiveOFFComplete);

                IPLCRepuestHandshakeBStationRotate.StartOFFComplete += new DeviceServiceEx.NetWork.ReceiveEvent.DeviceActionEventArgs(IPLCRepuestHandshakeBStationRotate_StartOFFComplete);
                #endregion
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }

        /// <summary>
        /// 监控 PLC 交握讯号 ON
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        void IPLCRepuestHandshakeBStationRotate_DeviceActionComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC接收到 PLC 10工位旋转交握请求讯号 ON");
                Log.GetIns().WriteReadmeLog(arrLog, LogType.FunctionLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.Normal));

                arrLog = new ArrayList();
                arrLog.Add("10工位旋转交握 PC 交握信号 ON");
                Log.GetIns().WriteReadmeLog(arrLog, LogType.FunctionLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.Normal));

                // Step 1 answers the PLC's request ON with ReceiveON. Its completion arrives in
                // IPLCRepuestHandshakeBStationRotate_ReceiveONComplete.
                if (IPLCRepuestHandshakeBStationRotate != null) IPLCRepuestHandshakeBStationRotate.ReceiveON();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }

        /// <summary>
        /// Step 2 runs once the PC's ON is written, and it starts waiting for the PLC to drop its
        /// request.
        /// </summary>
        void IPLCRepuestHandshakeBStationRotate_ReceiveONComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC写 10工位旋转交握 ON 成功");
                Log.GetIns().WriteReadmeLog(arrLog, LogType.FunctionLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.Normal));

                GetPLCBatchStationRotateRequest();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }

        /// <summary>
        /// 获取 PLc 交握结果
        /// </summary>
        public void GetPLCBatchStationRotateRequest()
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("获取PLC 10工位旋转交握请求讯号 OFF");
                Log.GetIns().WriteReadmeLog(arrLog, LogType.FunctionLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.Normal));

                // The method is public, so it can also be called outside the chain.
                // GetRequestOFF's completion comes back in
                // IPLCRepuestHandshakeBStationRotate_RequestOFFComplete.
                if (IPLCRepuestHandshakeBStationRotate != null) IPLCRepuestHandshakeBStationRotate.GetRequestOFF();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }

        /// <summary>
        /// Step 3: the PLC request is OFF, so the PC writes its own acknowledge OFF with
        /// ReceiveOFF.
        /// </summary>
        private void IPLCRepuestHandshakeBStationRotate_RequestOFFComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("获取PLC 10工位旋转交握请求讯号 OFF 成功");
                Log.GetIns().WriteReadmeLog(arrLog, LogType.FunctionLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.Normal));

                arrLog = new ArrayList();
                arrLog.Add("10工位旋转交握 PC 交握信号 OFF");
                Log.GetIns().WriteReadmeLog(arrLog, LogType.FunctionLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.Normal));

                if (IPLCRepuestHandshakeBStationRotate != null) IPLCRepuestHandshakeBStationRotate.ReceiveOFF();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }

        /// <summary>
        /// Step 4: the handshake is back to idle, and only now is EBatchStationRotate raised.
        /// </summary>
        void IPLCRepuestHandshakeBStationRotate_ReceiveOFFComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC写 10工位旋转交握 OFF 成功");
                Log.GetIns().WriteReadmeLog(arrLog, LogType.FunctionLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.Normal));

                if (EBatchStationRotate != null) EBatchStationRotate();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }
        void IPLCRepuestHandshakeBStationRotate_StartOFFComplete(object ActionEventArgs)
        {
        }
        #endregion

        #region 60工位关门请求交握
        /// <summary>
        /// 60工位关门请求交握
        /// </summary>
        private void InitLoadMStationCloseDoor()
        {
            try
            {
                // PC-request handshake named "MStationCloseDoor". MStationCloseDoorRun starts it,
                // and its completion raises EMStationCloseDoor.
                IPCRequestHandshakeMStationCloseDoor = IOPCServer.CreatePCRequestHandshake(IDeviceChannel, "MStationCloseDoor");
                IPCRequestHandshakeMStationCloseDoor.DeviceActionComplete += IPCRequestHandshakeMStationCloseDoor_DeviceActionComplete;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }

        /// <summary>
        /// 60工位关门开始
        /// </summary>
        public void MStationCloseDoorRun()
        {
            try
            {
                // A null handshake, as after a failed InitLoadMStationCloseDoor or a missing
                // channel, makes the call do nothing. Otherwise the handshake runs on a Task.
                if (IPCRequestHandshakeMStationCloseDoor != null)
                {
                    Task task = new Task(() =>
                    {
                        try
                        {
                            arrLog = new ArrayList();
                            arrLog.Add("60工位关门交握开始");
                            Log.GetIns().WriteReadmeLog(arrLog, LogType.FunctionLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.Normal));

                            IPCRequestHandshakeMStationCloseDoor.DeviceAction();
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
                        }
                    });
                    task.Start();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }

        /// <summary>
        /// Passes the completion on to EMStationCloseDoor after logging it.
        /// </summary>
        void IPCRequestHandshakeMStationCloseDoor_DeviceActionComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("60工位关门交握完成");
                Log.GetIns().WriteReadmeLog(arrLog, LogType.FunctionLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.Normal));

                if (EMStationCloseDoor != null) EMStationCloseDoor();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }
        #endregion

        #region 60工位参数业务组
        /// <summary>
        /// 60工位参数业务组
        /// </summary>
        private void InitLoadMStationParam()
        {
            try
            {
                //监控参数
                IOPCGroupMStationRealParam = IOPCServer.CreateGroup(IDeviceChannel, "MStationManualReal", MStationRealParamDataChangedHandler);

                // Created from the same "MStationManualReal" name as the monitored group above,
                // but with no data-change handler. WriteMStationParam writes through it, and
                // ISubGroupMStation_AsyncWriteComplete handles its results.
                IOPCGroupMStation = IOPCServer.CreateGroup(IDeviceChannel, "MStationManualReal", null);//创建组句柄
                IOPCGroupMStation.AsyncWriteComplete += new DeviceServiceEx.NetWork.ReceiveEvent.AsyncWriteCompleteEventHandler(ISubGroupMStation_AsyncWriteComplete);

                // IOPCGroupMStaionPosit and IOPCGroupMStationFeedin are two groups over the same
                // "MStationManual" definition. Each has its own write-complete handler, so
                // positioning writes and feed-in writes report separately.
                IOPCGroupMStaionPosit = IOPCServer.CreateGroup(IDeviceChannel, "MStationManual", null);//创建组句柄
                IOPCGroupMStaionPosit.AsyncWriteComplete += new DeviceServiceEx.NetWork.ReceiveEvent.AsyncWriteCompleteEventHandler(ISubGroupMStaionPosit_AsyncWriteComplete);

                IOPCGroupMStationFeedin = IOPCServer.CreateGroup(IDeviceChannel, "MStationManual", null);//创建组句柄
                IOPCGroupMStationFeedin.AsyncWriteComplete += new DeviceServiceEx.NetWork.ReceiveEvent.AsyncWriteCompleteEventHandler(ISubGroupMStationFeedin_AsyncWriteComplete);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }

        /// <summary>
        /// 60工位实时参数业务组
        /// </summary>
        /// <param name="subscriptionHandle"></param>
        /// <param name="requestHandle"></param>
        /// <param name="values"></param>
        private void MStationRealParamDataChangedHandler(object subscriptionHandle, object requestHandle, Item[] values)
        {
            try
            {
                if (values != null)
                {
                    Dictionary<int, decimal> dicValue = new Dictionary<int, decimal>();
                    foreach (Item item in values)
                    {
                        if (item.ResultID)
                        {
                            // Raw readings are scaled down by 10 to DecimalDigit: 1234 with
                            // DecimalDigit 2 gives 12.34. Only ResultID is checked, not quality. A
                            // repeated client handle in one batch makes Add throw, so the event is
                            // skipped.
                            dicValue.Add(item.ClientHandle, (decimal)item.DecimalValue / (decimal)Math.Pow(10, item.DecimalDigit));
                        }
                    }
                    // Raised with whatever was collected, including an empty map.
                    if (EMStationParamRead != null) EMStationParamRead(dicValue);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }

        /// <summary>
        /// 写入60工位定位位置实时参数
        /// </summary>
        /// <param name="dicParam"></param>
        public void WriteMStationParam(Dictionary<int, int> dicParam)
        {
            try
            {
                Task task = new Task(() =>
                {
                    try
                    {
                        // Each key is a client handle. Only the item whose Type is "MST" and whose
                        // client handle matches is updated, scaled up by 10 to DecimalDigit, so
                        // 250 with DecimalDigit 1 becomes 2500. Keys with no match are skipped
                        // without a log.
                        foreach (int key in dicParam.Keys)
                        {
                            Item item = IOPCGroupMStation.DeviceGroup.ListItems.Where(w => w.Type == "MST" && w.ClientHandle == key).FirstOrDefault();
                            if (item != null)
                            {
                                item.Value = int.Parse(Math.Floor(Convert.ToDecimal(dicParam[key]) * (decimal)Math.Pow(10, item.DecimalDigit)).ToString());
                            }
                        }
                        // Every MST item is written, not only those in dicParam, so MST items that
                        // were not touched go out with whatever value they currently hold.
                        IOPCGroupMStation.AsyncWrite(IOPCGroupMStation.DeviceGroup.ListItems.Where(w => w.Type == "MST").ToArray(), IOPCGroupMStation.DeviceGroup.TransactionID);

                        arrLog = new ArrayList();
                        arrLog.Add("手动画面，60工位定位位置保存");
                        Log.GetIns().WriteReadmeLog(arrLog, LogType.FunctionLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.Normal));
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
                    }
                });
                task.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }

        /// <summary>
        /// Raises EMStationParamWrite only when every item reports a true ResultID. A failure is
        /// neither logged nor retried here.
        /// </summary>
        void ISubGroupMStation_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("手动画面,60工位定位位置,写入成功");
                    Log.GetIns().WriteReadmeLog(arrLog, LogType.FunctionLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.Normal));

                    if (EMStationParamWrite != null) EMStationParamWrite();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }

        /// <summary>
        /// 写入60工位定位点动作
        /// </summary>
        /// <param name="stationOperationEnum"></param>
        /// <param name="obj"></param>
        public void WriteMStationPosit(MStationOperationEnum stationOperationEnum, object obj)
        {
            try
            {
                Task task = new Task(() =>
                {
                    try
                    {
                        // Builds the items to write from the operation. Each operation's own item
                        // is the one whose client handle equals the enum's int value, and some
                        // operations add a second item at a fixed client handle to carry the
                        // numeric argument.
                        arrLog = new ArrayList();
                        Item[] items = new Item[1];
                        switch (stationOperationEnum)
                        {
                            // The two set-volume operations write one item: obj passed through
                            // Convert.ToInt32 and scaled, so 15 with DecimalDigit 1 gives 150. A
                            // value that Convert.ToInt32 cannot convert throws, the catch logs it,
                            // and no write is sent.
                            case MStationOperationEnum.M_60MfeedIN_EAV_SetVolume:
                            case MStationOperationEnum.M_60MfeedIN_WET_SetVol:
                                items = new Item[1];
                                Item itemEnableAndValue = this.IOPCGroupMStaionPosit.DeviceGroup.ListItems.Where(w => (int)w.ClientHandle == (int)stationOperationEnum).FirstOrDefault();
                                if (itemEnableAndValue != null)
                                {
                                    itemEnableAndValue.Value = int.Parse(Math.Floor((decimal)Convert.ToInt32(obj) * (decimal)Math.Pow(10, itemEnableAndValue.DecimalDigit)).ToString());
                                    arrLog.Add(String.Concat(itemEnableAndValue.Name, "-", itemEnableAndValue.Value));
                                }
                                items[0] = itemEnableAndValue;
                                break;
                            // SEQ_MoveON writes two items: its own item as "1", and the item at
                            // client handle 1064 carrying obj scaled by that item's DecimalDigit.
                            case MStationOperationEnum.M_60MfeedIN_SEQ_MoveON:
                                items = new Item[2];
                                Item itemSEQ_MoveON = this.IOPCGroupMStaionPosit.DeviceGroup.ListItems.Where(w => (int)w.ClientHandle == (int)stationOperationEnum).FirstOrDefault();
                                if (itemSEQ_MoveON != null)
                                {
                                    itemSEQ_MoveON.Value = "1";
                                    arrLog.Add(String.Concat(itemSEQ_MoveON.Name, "-", itemSEQ_MoveON.Value));
                                }
                                items[0] = itemSEQ_MoveON;

                                itemSEQ_MoveON = this.IOPCGroupMStaionPosit.DeviceGroup.ListItems.Where(w => (int)w.ClientHandle == 1064).FirstOrDefault();
                                if (itemSEQ_MoveON != null)
                                {
                                    itemSEQ_MoveON.Value = int.Parse(Math.Floor((decimal)Convert.ToInt32(obj) * (decimal)Math.Pow(10, itemSEQ_MoveON.DecimalDigit)).ToString());
                                    arrLog.Add(String.Concat(itemSEQ_MoveON.Name, "-", itemSEQ_MoveON.Value));
                                }
                                items[1] = itemSEQ_MoveON;
                                break;
                            // Both feed-link moves write their own item as "1", plus the item at
                            // client handle 1066 carrying obj, scaled.
                            case MStationOperationEnum.M_60MfeedIN_FeedLink_Move:
                            case MStationOperationEnum.M_60MfeedIN_FeedLink_HGM_Move:
                                items = new Item[2];
                                Item itemFeedLink_Move = this.IOPCGroupMStaionPosit.DeviceGroup.ListItems.Where(w => (int)w.ClientHandle == (int)stationOperationEnum).FirstOrDefault();
                                if (itemFeedLink_Move != null)
                                {
                                    itemFeedLink_Move.Value = "1";
                                    arrLog.Add(String.Concat(itemFeedLink_Move.Name, "-", itemFeedLink_Move.Value));
                                }
                                items[0] = itemFeedLink_Move;

                                itemFeedLink_Move = this.IOPCGroupMStaionPosit.DeviceGroup.ListItems.Where(w => (int)w.ClientHandle == 1066).FirstOrDefault();
                                if (itemFeedLink_Move != null)
                                {
                                    itemFeedLink_Move.Value = int.Parse(Math.Floor((decimal)Convert.ToInt32(obj) * (decimal)Math.Pow(10, itemFeedLink_Move.DecimalDigit)).ToString());
                                    arrLog.Add(String.Concat(itemFeedLink_Move.Name, "-", itemFeedLink_Move.Value));
                                }
                                items[1] = itemFeedLink_Move;
                                break;
                            // Hook up and hook down each write only their own item as "1".
                            case MStationOperationEnum.M_60MfeedIN_Hook_Down:
                            case MStationOperationEnum.M_60MfeedIN_Hook_Up:
                                items = new Item[1];
                                Item itemOperation = this.IOPCGroupMStaionPosit.DeviceGroup.ListItems.Where(w => (int)w.ClientHandle == (int)stationOperationEnum).FirstOrDefault();
                                if (itemOperation != null)
                                {
                                    itemOperation.Value = "1";
                                    arrLog.Add(String.Concat(itemOperation.Name, "-", itemOperation.Value));
                                }
                                items[0] = itemOperation;
                                break;
                            case MStationOperationEnum.M_60HGM_BagClamp_VacuumOn:
                                break;
                            case MStationOperationEnum.M_60HGM_BagClamp_VacuumOff:
                                break;
                            case MStationOperationEnum.M_60HGM_BagClamp_AirOn:
                                break;
                            case MStationOperationEnum.M_60HGM_BagClamp_AirOff:
                                break;
                        }
                        // items.ToArray() passes AsyncWrite a copy of the array built above. Every
                        // operation uses the group's TransactionID as the request handle.
                        this.IOPCGroupMStaionPosit.AsyncWrite(items.ToArray(), this.IOPCGroupMStaionPosit.DeviceGroup.TransactionID);
                        arrLog.Add("手动画面，60工位定位写入");
                        Log.GetIns().WriteReadmeLog(arrLog, LogType.FunctionLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.Normal));
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
                    }
                });
                task.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }

        /// <summary>
        /// Completion of positioning writes. It logs and raises the same event as
        /// ISubGroupMStation_AsyncWriteComplete, and only when no item failed.
        /// </summary>
        void ISubGroupMStaionPosit_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("手动画面,60工位定位位置,写入成功");
                    Log.GetIns().WriteReadmeLog(arrLog, LogType.FunctionLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.Normal));

                    if (EMStationParamWrite != null) EMStationParamWrite();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }

        /// <summary>
        /// Writes a 60-station feed-in request on a Task through IOPCGroupMStationFeedin, filling a
        /// four-slot item array from lookups by fixed client handles and sending it in one
        /// AsyncWrite.
        /// </summary>
        public void WriteMStationFeedin(int StationNo, int BucketDoor)
        {
            try
            {
                Task task = new Task(() =>
                {
                    try
                    {
                        // The item at client handle 1113 goes in the first slot, set to "1".
                        Item[] items = new Item[4];
                        Item itemEnableAndValue = this.IOPCGroupMStationFeedin.DeviceGroup.ListItems.Where(w => (int)w.ClientHandle == 1113).FirstOrDefault();
                        if (itemEnableAndValue != null)
                        {
                            itemEnableAndValue.Value = "1";
                        }
                        items[0] = itemEnableAndValue;

                        itemEnableAndValue = this.IOPCGroupMStationFeedin.DeviceGroup.ListItems.Where(w => (int)w.ClientHandle == 1066).FirstOrDefault();
                        if (itemEnableAndValue != null)
                        {
                            // StationNo is scaled by 10 to DecimalDigit and floored: 2 with
                            // DecimalDigit 1 gives 20.
                            itemEnableAndValue.Value = int.Parse(Math.Floor((decimal)StationNo * (decimal)Math.Pow(10, itemEnableAndValue.DecimalDigit)).ToString());
                        }
                        items[1] = itemEnableAndValue;

                        itemEnableAndValue = this.IOPCGroupMStationFeedin.DeviceGroup.ListItems.Where(w => (int)w.ClientHandle == 1072).FirstOrDefault();
                        if (itemEnableAndValue != null)
                        {
                            itemEnableAndValue.Value = int.Parse(Math.Floor((decimal)BucketDoor * (decimal)Math.Pow(10, itemEnableAndValue.DecimalDigit)).ToString());
                        }
                        items[2] = itemEnableAndValue;

                        itemEnableAndValue = this.IOPCGroupMStationFeedin.DeviceGroup.ListItems.Where(w => (int)w.ClientHandle == 1072).FirstOrDefault();
                        if (itemEnableAndValue != null)
                        {
                            itemEnableAndValue.Value = 0x0001;
                        }
                        items[3] = itemEnableAndValue;

                        this.IOPCGroupMStationFeedin.AsyncWrite(items.ToArray(), this.IOPCGroupMStationFeedin.DeviceGroup.TransactionID);
                        arrLog = new ArrayList();
                        arrLog.Add("手动画面，60工位加料写入");
                        Log.GetIns().WriteReadmeLog(arrLog, LogType.FunctionLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.Normal));
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
                    }
                });
                task.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }

        /// <summary>
        /// Only logs a fully successful feed-in write. No event is raised, and failures are not
        /// reported.
        /// </summary>
        void ISubGroupMStationFeedin_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("手动画面,60工位加料,写入成功");
                    Log.GetIns().WriteReadmeLog(arrLog, LogType.FunctionLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.Normal));
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }
        #endregion

        #region 10工位参数业务组
        /// <summary>
        /// 10工位参数业务组
        /// </summary>
        private void InitLoadBStationParam()
        {
            try
            {
                // Created on a BackgroundWorker like the status-flag group, so
                // IOPCGroupBStaionPosit stays null until DoWork has run.
                using (BackgroundWorker backgroundWorker = new BackgroundWorker())
                {
                    backgroundWorker.DoWork += (send, args) =>
                    {
                        try
                        {
                            IOPCGroupBStaionPosit = IOPCServer.CreateGroup(IDeviceChannel, "BStationManual", null);//创建组句柄
                            IOPCGroupBStaionPosit.AsyncWriteComplete += new DeviceServiceEx.NetWork.ReceiveEvent.AsyncWriteCompleteEventHandler(ISubGroupBStaionPosit_AsyncWriteComplete);

                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
                        }
                    };
                    backgroundWorker.RunWorkerCompleted += (send, args) =>
                    {
                        backgroundWorker.Dispose();
                    };
                    backgroundWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }

        /// <summary>
        /// 写入10工位定位点动作
        /// </summary>
        /// <param name="stationOperationEnum"></param>
        /// <param name="obj"></param>
        public void WriteBStationPosit(BStationOperationEnum stationOperationEnum, object obj)
        {
            try
            {
                Task task = new Task(() =>
                {
                    try
                    {
                        Item[] items = new Item[1];
                        // Only the three Goto operations fill the array. Each sets its own item,
                        // the one whose client handle equals the enum's int value, to "1".
                        switch (stationOperationEnum)
                        {
                            case BStationOperationEnum.B10_Pos1_Goto:
                            case BStationOperationEnum.B10_Pos2_Goto:
                            case BStationOperationEnum.B10_Pos3_Goto:
                                items = new Item[1];
                                Item itemOperation = this.IOPCGroupBStaionPosit.DeviceGroup.ListItems.Where(w => (int)w.ClientHandle == (int)stationOperationEnum).FirstOrDefault();
                                if (itemOperation != null)
                                {
                                    itemOperation.Value = "1";
                                }
                                items[0] = itemOperation;
                                break;
                        }
                        this.IOPCGroupBStaionPosit.AsyncWrite(items.ToArray(), this.IOPCGroupBStaionPosit.DeviceGroup.TransactionID);
                        arrLog = new ArrayList();
                        arrLog.Add("手动画面，10工位定位写入");
                        Log.GetIns().WriteReadmeLog(arrLog, LogType.FunctionLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.Normal));
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
                    }
                });
                task.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }

        /// <summary>
        /// Only logs a write in which every item succeeded. No event follows.
        /// </summary>
        void ISubGroupBStaionPosit_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("手动画面,10工位定位,写入成功");
                    Log.GetIns().WriteReadmeLog(arrLog, LogType.FunctionLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.Normal));
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }
        #endregion

        #region 手动画面 读写
        /// <summary>
        /// 配置模型，系统参数 返回 可写的监控组
        /// </summary>
        /// <returns></returns>
        public List<SystemSettingGroup> ONS_GetSystemSettingGroups()
        {
            List<SystemSettingGroup> listGroups = new List<SystemSettingGroup>();
            try
            {
                // Describes the "MachineParam" group for a settings screen as one
                // SystemSettingGroup with LineNo 1 and one entry per item. If the group is
                // missing, or an exception occurs before the group is added, the returned list is
                // empty.
                Group<Item> ONSystemGroup = IDeviceChannel.ListItems.Where(w => w.Name == "MachineParam").FirstOrDefault();//监控系统设定
                if (ONSystemGroup != null)
                {
                    SystemSettingGroup systemSettingGroup = new SystemSettingGroup();
                    systemSettingGroup.LineNo = 1;
                    systemSettingGroup.Name = ONSystemGroup.Name;
                    systemSettingGroup.ListItems = new List<SystemSettingItem>();
                    foreach (Item item in ONSystemGroup.ListItems)
                    {
                        SystemSettingItem systemSettingItem = new SystemSettingItem();
                        // Both WordCode and Name come from the item's Type. The client handle is
                        // kept so that values read or saved later can be matched to these entries.
                        systemSettingItem.WordCode = item.Type;
                        systemSettingItem.Name = item.Type;
                        systemSettingItem.DecimalDigit = item.DecimalDigit;
                        systemSettingItem.ClientHandle = item.ClientHandle;
                        systemSettingGroup.ListItems.Add(systemSettingItem);
                    }
                    listGroups.Add(systemSettingGroup);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
            return listGroups;
        }

        /// <summary>
        /// 手动画面监控参数 读写
        /// </summary>
        private void InitLoadStationParamGroup()
        {
            try
            {
                using (BackgroundWorker backgroundWorker = new BackgroundWorker())
                {
                    backgroundWorker.DoWork += (send, args) =>
                    {
                        try
                        {
                            // Group "MachineParam" is both read, by MGetParameter, and written, by
                            // MSaveDoubleParameter. It is created on a BackgroundWorker and is
                            // null until DoWork runs.
                            IOPCGroupStaionParam = IOPCServer.CreateGroup(IDeviceChannel, "MachineParam", null);//创建组句柄
                            IOPCGroupStaionParam.AsyncReadComplete += new DeviceServiceEx.NetWork.ReceiveEvent.AsyncReadCompleteEventHandler(ISubGroupStaionParam_AsyncReadComplete);
                            IOPCGroupStaionParam.AsyncWriteComplete += new DeviceServiceEx.NetWork.ReceiveEvent.AsyncWriteCompleteEventHandler(ISubGroupStaionParam_AsyncWriteComplete);
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
                        }
                    };
                    backgroundWorker.RunWorkerCompleted += (send, args) =>
                    {
                        backgroundWorker.Dispose();
                    };
                    backgroundWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }

        /// <summary>
        /// 读取设备参数
        /// </summary>
        public void MGetParameter(SystemSettingTypeEnum systemSettingType)
        {
            try
            {
                Task task = new Task(() =>
                {
                    try
                    {
                        // Passes null as the item list together with the group's TransactionID.
                        // The values come back in ISubGroupStaionParam_AsyncReadComplete, not from
                        // this call.
                        IOPCGroupStaionParam.AsyncRead(null, IOPCGroupStaionParam.DeviceGroup.TransactionID);
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
                    }
                });
                task.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }

        /// <summary>
        /// Raises EGetDoubleParameterComplete only when every item read succeeded, so a single
        /// failed item drops the whole result. Values are divided by 10 to DecimalDigit in double
        /// arithmetic, so 1234 with DecimalDigit 2 gives about 12.34. The first reading for a
        /// client handle wins, and later duplicates are skipped by ContainsKey. The type passed is
        /// always SystemSettingTypeEnum.Device.
        /// </summary>
        private void ISubGroupStaionParam_AsyncReadComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0)
                {
                    Dictionary<int, double> dicValue = new Dictionary<int, double>();
                    foreach (Item item in ItemValues)
                    {
                        if (item.ResultID && !dicValue.ContainsKey(item.ClientHandle))
                        {
                            dicValue.Add(item.ClientHandle, item.DecimalValue / Math.Pow(10, item.DecimalDigit));
                        }
                    }

                    if (EGetDoubleParameterComplete != null) EGetDoubleParameterComplete(SystemSettingTypeEnum.Device, dicValue);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }

        /// <summary>
        /// 保存设备参数
        /// </summary>
        /// <param name="systemSettingType"></param>
        /// <param name="dicValue"></param>
        public void MSaveDoubleParameter(SystemSettingTypeEnum systemSettingType, Dictionary<int, double> dicValue)
        {
            try
            {
                Task task = new Task(() =>
                {
                    try
                    {
                        // For each key, the first item with that client handle gets the value.
                        // Keys that match no item are ignored.
                        foreach (int key in dicValue.Keys)
                        {
                            foreach (Item item in IOPCGroupStaionParam.DeviceGroup.ListItems)
                            {
                                if (key == item.ClientHandle)
                                {
                                    // The value is scaled in decimal and floored. Example: 1.25
                                    // with DecimalDigit 2 gives 125. A result outside the int
                                    // range makes int.Parse throw, so nothing is written.
                                    item.Value = int.Parse(Math.Floor((decimal)dicValue[key] * (decimal)Math.Pow(10, item.DecimalDigit)).ToString());
                                    break;
                                }
                            }
                        }
                        // The whole group is written, so items not in dicValue go out with the
                        // values they currently hold.
                        IOPCGroupStaionParam.AsyncWrite(IOPCGroupStaionParam.DeviceGroup.ListItems.ToArray(), IOPCGroupStaionParam.DeviceGroup.TransactionID);
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
                    }
                });
                task.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }

        /// <summary>
        /// Raises ESaveParameterComplete with SystemSettingTypeEnum.Device only when every item
        /// succeeded. Failures are neither logged nor retried.
        /// </summary>
        void ISubGroupStaionParam_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("保存设备参数 成功");
                    Log.GetIns().WriteReadmeLog(arrLog, LogType.FunctionLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.Normal));

                    if (ESaveParameterComplete != null) ESaveParameterComplete(SystemSettingTypeEnum.Device);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.OPCDevServiceEx);
            }
        }
        #endregion

        #region 委托
        /// <summary>
        /// Signatures for the events above. Most carry nothing or a dictionary keyed by client
        /// handle.
        /// </summary>
        public delegate void DeviceActionEventArgs();
        public delegate void GetDoubleValueEventArgs(SystemSettingTypeEnum systemSettingType, Dictionary<int, double> dicValue);
        public delegate void MStationReadEventArgs(Dictionary<int, decimal> dicValue);
        public delegate void MStationWriteEventArgs();
        public delegate void PCAutoManualEventArgs(bool isAM);
        public delegate void PCPauseEventArgs(bool isPause);
        public delegate void RealTimeStateEventArgs(bool value);
        /// <summary>
        /// The maps come from AlarmDataChangeHandler and RealTimeDataChangeHandler. They are keyed
        /// by client handle and hold only readings with a true ResultID and good quality.
        /// </summary>
        public delegate void RealTimeValueEventArgs(Dictionary<int, bool> dicValue);
        public delegate void SaveParameterActionEventArgs(SystemSettingTypeEnum systemSettingType);
        public delegate void SystemResetEventArgs();
        public delegate void SystemStatusFlagEventArgs(int flag);
        public delegate void WeighingLightEventArgs(WeighingLightSignalEnum weighingLightSignal);
        public delegate void WeightConfirmEventArgs();
        #endregion
    }
}
