/*
 * Runs one PLC line's scale exchange over OPC: PC-start requests, recipe (formula) download,
 * weight upload and the next-measuring flag. The constructor takes the OPC server and channel, and
 * InitLoad must run next to create each handshake, group and countdown. The two PLC-initiated
 * handshakes each go request ON, acknowledge ON, an event to the caller, then a caller-started
 * RequestOFF check, acknowledge OFF and a closing event. Writes and reads run off the caller's
 * thread. A shared busy flag guards each one, a countdown catches timeouts, and a failure or
 * timeout re-issues the operation. Outcomes reach callers only through events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Collections;
using DeviceServiceEx.NetWork.ReceiveEvent;
using Common;
using DeviceServiceEx.Device;
using DeviceServiceEx.Handshake;
using DeviceServiceEx;
using OPC.FendaFen.Business.Common.SystemManage.SystemEnum;
using System.ComponentModel;

namespace OPC.FendaFen.Business.CustomScale
{
    /// <summary>
    /// PC与PLC实现 配方上传 --》 计量 --》 下一次计量
    /// </summary>
    internal partial class Scale
    {
        /// <summary>
        /// 生产线编号
        /// </summary>
        private int LineNo = 0;
        /// <summary>
        /// PLC 日志文件名
        /// </summary>
        protected string LogTypeName = "";

        /// <summary>
        /// Busy guards, true meaning idle. isFormulaWrite, isBucketWeighingRead and
        /// isNextMeasuringFlag are cleared when their operation starts. They are set back on
        /// completion, timeout or exception, so a second request made meanwhile is only logged and
        /// dropped.
        /// </summary>
        private bool isFormulaWrite = true;
        private bool isBucketWeighingRead = true;
        private bool isNextMeasuringFlag = true;
        private bool isPCControlReset = true;
        private bool isPause = true;
        private bool isAuto_Manual = true;
        private bool isPCAlarm = true;
        private bool isBarcodeCodeScanning = true;
        private bool isManualMeasuringSignal = true;
        private bool isCheckScaleNo = true;

        #region ====委托==========
        /// <summary>
        /// 获取整数数据和浮点数据完成后的事件
        /// </summary>
        public event GetDoubleValueEventArgs EGetDoubleParameterComplete;
        /// <summary>
        /// 获取布尔数据完成后的事件
        /// </summary>
        public event GetBoolenValueEventArgs EGetBoolenParameterComplete;
        /// <summary>
        /// 自动弃料手工弃料
        /// </summary>
        public event ManualSignalEventArgs EManualSignalComplete;
        #endregion
        /// <summary>
        /// Only stores dependencies and starts the system-state monitor. Handshakes and groups are
        /// not created until InitLoad runs, so every M* method needs InitLoad first. Any exception
        /// is logged and swallowed, which can leave the instance partly set up.
        /// </summary>
        public Scale(Common.SystemManage.SystemClass.SystemSetting systemSetting, Channel<Group<Item>> IDeviceChannel, int LineNo)
        {
            try
            {
                // The server comes from a static setting, so all Scale instances share the same
                // server object.
                this.IOPCServer = OPC.FendaFen.Business.Common.SystemManage.SystemClass.OPCSystemSetting.IOPCServer;
                this.systemSetting = systemSetting;
                this.IDeviceChannel = IDeviceChannel;
                this.LogTypeName = "_" + IDeviceChannel.Name + "_" + IDeviceChannel.LineNo;
                this.LineNo = LineNo;

                // The monitor's DeviceValue is set to true before its completion handler is
                // attached.
                IMonitorDeviceSystemState = IOPCServer.CreateMonitor("SystemState");
                IMonitorDeviceSystemState.DeviceValue = true;
                IMonitorDeviceSystemState.DeviceActionComplete += new DeviceServiceEx.NetWork.ReceiveEvent.DeviceActionEventArgs(IMonitorDeviceSystemState_DeviceActionComplete);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.数据库交换);
            }
        }

        #region ====初始化加载=====
        /// <summary>
        /// Wires every handshake, group and countdown for this line, in a fixed order, and must be
        /// called once after construction. The shown init steps catch their own exceptions, so one
        /// failing step is logged and the later steps still run.
        /// </summary>
        public void InitLoad()
        {
            try
            {
                // Uses the LineNo passed to the constructor.
                InitLoadPLCConnectionState(LineNo);
                InitLoadSystemRun();
                InitLoadOPCFormula();
                InitLoadOPCBucketWeighing();
                InitLoadOPCNextMeasuringFlag();
                InitLoadOPCMeasuringFlag();
                InitLoadOPCMeasuringBucketWeighing();
                InitLoadPCControlReset();
                InitLoadPause();
                InitLoadAuto_Maual();
                InitLoadOPCCheckScale();
                InitLoadVibrationOpen();
                InitLoadVibrationClose();
                InitLoadOtherSystemParameter();
                InitLoadMeasuringTimeout();
                InitLoadMachineType();
                InitLoadEmptyMachine();
                InitLoadBlankingWay();
                InitLoadPCAlarm();
                InitLoadBarcodeCodeScanning();
                InitLoadManualMeasuringSignal();
                InitLoadOPCAlarm();
                InitLoadOPCScaleRealValue();
                InitLoadOPCControlPoint();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.数据库交换);
            }
        }
        /// <summary>
        /// 系统启动
        /// </summary>
        private void InitLoadSystemRun()
        {
            try
            {
                // Without this handshake, MSystemRun's null check makes it do nothing.
                this.IPCRequestHandshakeSystemRun = IOPCServer.CreatePCRequestHandshake(IDeviceChannel, "SystemRun");
                this.IPCRequestHandshakeSystemRun.DeviceActionComplete += new DeviceServiceEx.NetWork.ReceiveEvent.DeviceActionEventArgs(IPCRequestHandshakeSystemRun_DeviceActionComplete);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.数据库交换);
            }
        }
        /// <summary>
        /// PC启动设备
        /// </summary>
        public void MSystemRun()
        {
            try
            {
                // Guards against MSystemRun being called before InitLoad.
                if (this.IPCRequestHandshakeSystemRun != null)
                {
                    // The caller does not wait. The result arrives later through ESystemRunCompete
                    // from the completion handler.
                    Task op = new Task(() =>
                    {
                        try
                        {
                            arrLog = new ArrayList
                        {
                            "PC 启动设备"
                        };
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.日志, LogTypeName);

                            // Starts the PC-request handshake. Its completion fires
                            // IPCRequestHandshakeSystemRun_DeviceActionComplete.
                            IPCRequestHandshakeSystemRun.DeviceAction();
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.数据库交换);
                        }
                    });
                    op.Start();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.数据库交换);
            }
        }
        /// <summary>
        /// PC启动设备 Complete
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        private void IPCRequestHandshakeSystemRun_DeviceActionComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList
                {
                    "PC 启动设备 Complete"
                };
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.日志, LogTypeName);

                // Raises ESystemRunCompete only when a handler is set.
                if (this.ESystemRunCompete != null) ESystemRunCompete();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.数据库交换);
            }
        }
        #endregion
        #region ====PLC< PC【 PC 配方】====
        private void InitLoadOPCFormula()
        {
            try
            {
                // The PLC raises this request when it wants a recipe. DeviceActionComplete then
                // answers with ReceiveON.
                this.IPLCRepuestHandshakeFormula = IOPCServer.CreatePLCRepuestHandshake(IDeviceChannel, "PCHandShakeFormula");
                this.IPLCRepuestHandshakeFormula.DeviceActionComplete += new DeviceServiceEx.NetWork.ReceiveEvent.DeviceActionEventArgs(IPLCRepuestHandshakeFormula_DeviceActionComplete);
                this.IPLCRepuestHandshakeFormula.ReceiveOFFComplete += new DeviceServiceEx.NetWork.ReceiveEvent.DeviceActionEventArgs(IPLCRepuestHandshakeFormula_ReceiveOFFComplete);
                this.IPLCRepuestHandshakeFormula.ReceiveONComplete += new DeviceServiceEx.NetWork.ReceiveEvent.DeviceActionEventArgs(IPLCRepuestHandshakeFormula_ReceiveONComplete);
                // RequestOFFComplete drives the second half of the handshake: once the PLC drops
                // its request, the acknowledge is written OFF.
                this.IPLCRepuestHandshakeFormula.RequestOFFComplete += new DeviceServiceEx.NetWork.ReceiveEvent.DeviceActionEventArgs(IPLCRepuestHandshakeFormula_RequestOFFComplete);
                this.IPLCRepuestHandshakeFormula.StartOFFComplete += new DeviceServiceEx.NetWork.ReceiveEvent.DeviceActionEventArgs(IPLCRepuestHandshakeFormula_StartOFFComplete);

                // The recipe group is created with no items passed here. MFormulaWrite later
                // writes it with a null value array, so the group's own items carry the data.
                this.IOPCGroupFormula = IOPCServer.CreateGroup(IDeviceChannel, "Formula", null);
                this.IOPCGroupFormula.AsyncWriteComplete += new AsyncWriteCompleteEventHandler(IOPCGroupFormula_AsyncWriteComplete);

                // Start receives the recipe list and manual flag. The timeout handler gets them
                // back as its two arguments and can re-issue the same write.
                DountdownFormula = new Dountdown(90);
                DountdownFormula.TimeElapsedComplete += new DountdownEventArgs(DountdownFormula_TimeElapsedComplete);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.数据库交换);
            }
        }
        /// <summary>
        /// 配方下载
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        void IPLCRepuestHandshakeFormula_DeviceActionComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList
                {
                    "PLC 配方下载点位同时ON=========================================================",
                    "开始写入PC 配方交握 TRUE"
                };
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.日志, LogTypeName);

                // First step of the formula handshake: the PC acknowledge goes ON in answer to the
                // PLC request. ReceiveONComplete follows and raises EPCFormulaHandShakeOnComplete.
                IPLCRepuestHandshakeFormula.ReceiveON();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.数据库交换);
            }
        }
        /// <summary>
        /// ReceiveON
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        void IPLCRepuestHandshakeFormula_ReceiveONComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList
                {
                    "PC 配方下载信号写入 True 成功"
                };
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.日志, LogTypeName);

                // Raises EPCFormulaHandShakeOnComplete only after the acknowledge ON was written.
                if (this.EPCFormulaHandShakeOnComplete != null) EPCFormulaHandShakeOnComplete();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.数据库交换);
            }
        }
        /// <summary>
        /// 返回读取PC 配方 RequestOFF
        /// </summary>
        public void MGetPLCRepuestHandshakeFormulaRequestOFF()
        {
            try
            {
                // Caller-started second half of the recipe handshake, normally after the recipe
                // has been written. Completion continues in
                // IPLCRepuestHandshakeFormula_RequestOFFComplete.
                arrLog = new ArrayList
                {
                    "开始获取PLC 配方下载 Requst OFF"
                };
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.日志, LogTypeName);

                IPLCRepuestHandshakeFormula.GetRequestOFF();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.数据库交换);
            }
        }
        /// <summary>
        /// RequestOFF
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        void IPLCRepuestHandshakeFormula_RequestOFFComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList
                {
                    "获取PLC 配方下载 Requst OFF Complete,开始写入PC 配方交握OFF"
                };
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.日志, LogTypeName);

                // Completing this raises ReceiveOFFComplete and, through it,
                // EPCFormulaHandShakeOffComplete.
                IPLCRepuestHandshakeFormula.ReceiveOFF();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.数据库交换);
            }
        }
        /// <summary>
        /// ReceiveOFF
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        void IPLCRepuestHandshakeFormula_ReceiveOFFComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList
                {
                    "PC 配方下载信号写入 False 成功"
                };
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.日志, LogTypeName);

                // Raises EPCFormulaHandShakeOffComplete once the acknowledge OFF is written, ending one formula handshake
                // cycle.
                if (this.EPCFormulaHandShakeOffComplete != null) EPCFormulaHandShakeOffComplete();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.数据库交换);
            }
        }
        /// <summary>
        /// StartOFF
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        void IPLCRepuestHandshakeFormula_StartOFFComplete(object ActionEventArgs)
        {
        }
        /// <summary>
        /// OPC Group 桶配方写入
        /// </summary>
        /// <param name="listBucketFormulas"></param>
        public void MFormulaWrite(List<OPC.FendaFen.Business.CustomModel.FormulaDetailModel> listBucketFormulas, int ManualMeasuringFlag)
        {
            try
            {
                // A write is already pending, so this call is dropped rather than queued.
                if (!isFormulaWrite)
                {
                    arrLog = new ArrayList
                    {
                        "写入配方信息过程中........"
                    };
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.日志, LogTypeName);

                    return;
                }
                // The list is kept in a field so a failed write can be retried from
                // IOPCGroupFormula_AsyncWriteComplete. A null list overwrites the stored one and
                // ends the call with the guard left idle.
                this.listBucketFormulas = listBucketFormulas;
                if (this.listBucketFormulas == null)
                {
                    isFormulaWrite = true;
                    return;
                }
                // Cleared before the task starts, so a second call made before the task runs is
                // rejected.
                isFormulaWrite = false;

                Task op = new Task(() =>
                {
                    try
                    {
                        // The countdown starts before the write is issued, so the write is timed
                        // from before it is sent.
                        DountdownFormula.Start(listBucketFormulas, ManualMeasuringFlag);
                        // The request handle carries ManualMeasuringFlag offset by the group's
                        // TransactionID. For example, TransactionID 500 and flag 1 give handle
                        // 501. The completion handler subtracts TransactionID again to recover 1.
                        IOPCGroupFormula.AsyncWrite(null, IOPCGroupFormula.DeviceGroup.TransactionID + ManualMeasuringFlag);
                    }
                    catch (Exception ex)
                    {
                        // A failure to start the countdown or the write releases the guard so
                        // later calls are not blocked.
                        isFormulaWrite = true;
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.数据库交换);
                    }
                });
                op.Start();
            }
            catch (Exception ex)
            {
                // Releases the guard if creating or starting the task throws.
                isFormulaWrite = true;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.数据库交换);
            }
        }
        /// <summary>
        /// Completion of the recipe write. Success means the item array is non-null and no item has
        /// ResultID false. Anything else counts as a failure and is retried.
        /// </summary>
        private void IOPCGroupFormula_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                // Stopping the countdown first keeps the timeout handler from also re-issuing a
                // write that has already returned.
                DountdownFormula.Stop();
                // The guard must be idle before the retry below, because MFormulaWrite rejects
                // calls while it is false.
                isFormulaWrite = true;

                int ManualMeasuringFlagValue;
                // If the handle does not parse, the value stays 0.
                int.TryParse(requestHandle.ToString(), out ManualMeasuringFlagValue);

                if (ItemValues != null && ItemValues.Where(v => v.ResultID == false).Count() == 0)
                {
                    arrLog = new ArrayList
                    {
                        "配方写入成功"
                    };
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.日志, LogTypeName);

                    // Raised only when every item was written successfully. The caller uses it to
                    // move on in the recipe sequence.
                    if (this.EPCFormulaWriteComplete != null) EPCFormulaWriteComplete();
                }
                else
                {
                    arrLog = new ArrayList
                    {
                        "配方写入失败"
                    };
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.日志, LogTypeName);
                    // Retries with the stored list, decoding the manual flag from the handle. With
                    // TransactionID 500 and handle 501, the retry gets flag 1. A retry follows
                    // each failed write.
                    MFormulaWrite(listBucketFormulas, ManualMeasuringFlagValue - IOPCGroupFormula.DeviceGroup.TransactionID);
                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.数据库交换);
            }
        }
        /// <summary>
        /// Runs when the recipe countdown expires without a write completion.
        /// </summary>
        private void DountdownFormula_TimeElapsedComplete(params object[] ActionEventArgs)
        {
            try
            {
                // Released unconditionally, even when the arguments are not the expected pair, so
                // the guard cannot stay stuck.
                isFormulaWrite = true;
                // Only a two-argument call, the list and the manual flag given to Start, triggers
                // a retry.
                if (ActionEventArgs != null && ActionEventArgs.Count() == 2)
                {
                    arrLog = new ArrayList
                    {
                        "配方写入失败,超时"
                    };
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.日志, LogTypeName);

                    List<OPC.FendaFen.Business.CustomModel.FormulaDetailModel> listBucketFormulas = (List<OPC.FendaFen.Business.CustomModel.FormulaDetailModel>)ActionEventArgs[0];
                    int ManualMeasuringFlag = (int)ActionEventArgs[1];
                    // Re-issues the timed-out write with the values captured when it started, not
                    // the stored field.
                    MFormulaWrite(listBucketFormulas, ManualMeasuringFlag);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.数据库交换);
            }
        }
        #endregion
        #region ===PLC>PC【 PC 桶号 计量值】====
        private void InitLoadOPCBucketWeighing()
        {
            try
            {
                // Group whose items hold the bucket weights. The read result is turned into a
                // ClientHandle-to-value map.
                this.IOPCGroupBucketWeighing = IOPCServer.CreateGroup(IDeviceChannel, "BucketWeighing", null);
                this.IOPCGroupBucketWeighing.AsyncReadComplete += new AsyncReadCompleteEventHandler(IOPCGroupBucketWeighing_AsyncReadComplete);

                // Countdown guarding the weight read. Its expiry retries the read.
                DountdownBucketWeighing = new Dountdown(90);
                DountdownBucketWeighing.TimeElapsedComplete += new DountdownEventArgs(DountdownBucketWeighing_TimeElapsedComplete);

                #region ===PC交握相关=====
                // Upload handshake with the same steps as the recipe one: PLC request ON,
                // acknowledge ON, caller checks RequestOFF, acknowledge OFF.
                this.IPLCRepuestHandshakeDataUpload = IOPCServer.CreatePLCRepuestHandshake(IDeviceChannel, "PCHandShakeDataUpload");
                this.IPLCRepuestHandshakeDataUpload.DeviceActionComplete += new DeviceServiceEx.NetWork.ReceiveEvent.DeviceActionEventArgs(IPLCRepuestHandshakeDataUpload_DeviceActionComplete);
                this.IPLCRepuestHandshakeDataUpload.ReceiveOFFComplete += new DeviceServiceEx.NetWork.ReceiveEvent.DeviceActionEventArgs(IPLCRepuestHandshakeDataUpload_ReceiveOFFComplete);
                this.IPLCRepuestHandshakeDataUpload.ReceiveONComplete += new DeviceServiceEx.NetWork.ReceiveEvent.DeviceActionEventArgs(IPLCRepuestHandshakeDataUpload_ReceiveONComplete);
                this.IPLCRepuestHandshakeDataUpload.RequestOFFComplete += new DeviceServiceEx.NetWork.ReceiveEvent.DeviceActionEventArgs(IPLCRepuestHandshakeDataUpload_RequestOFFComplete);
                this.IPLCRepuestHandshakeDataUpload.StartOFFComplete += new DeviceServiceEx.NetWork.ReceiveEvent.DeviceActionEventArgs(IPLCRepuestHandshakeDataUpload_StartOFFComplete);
                #endregion
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.数据库交换);
            }
        }
        /// <summary>
        /// The PLC has raised its data-upload request. The acknowledge is written ON at once.
        /// </summary>
        private void IPLCRepuestHandshakeDataUpload_DeviceActionComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList
                {
                    "PLC 数据上传点位同时ON=========================================================",
                    "开始写入PC 数据上传 TRUE"
                };
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.日志, LogTypeName);

                // Completion raises EPCDataUploadHandShakeOnComplete, the cue for the caller to
                // read the weights with MGetWeighing.
                IPLCRepuestHandshakeDataUpload.ReceiveON();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.数据库交换);
            }
        }
        /// <summary>
        /// 数据上传
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        private void IPLCRepuestHandshakeDataUpload_ReceiveONComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList
                {
                    "PC 数据上传信号写入 True 成功"
                };
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.日志, LogTypeName);

                // Raised only after the acknowledge ON is written.
                if (this.EPCDataUploadHandShakeOnComplete != null) EPCDataUploadHandShakeOnComplete();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.数据库交换);
            }
        }
        /// <summary>
        /// 获取重量
        /// </summary>
        public void MGetWeighing()
        {
            Task op;
            try
            {
                // A read is already outstanding, so this request is dropped.
                if (!isBucketWeighingRead)
                {
                    arrLog = new ArrayList
                    {
                        "读取桶号计量重量过程中........"
                    };
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.日志, LogTypeName);

                    return;
                }
                // The guard is cleared inside the task, not before it starts. The caller gets
                // control back before the read is issued.
                op = new Task(() =>
                    {
                        try
                        {
                            arrLog = new ArrayList
                        {
                            "开始获取计量数据"
                        };
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.日志, LogTypeName);

                            // While false, further MGetWeighing calls are logged and rejected
                            // until completion, timeout or exception sets it back.
                            isBucketWeighingRead = false;
                            DountdownBucketWeighing.Start();
                            //*****************************启动计量返回数据
                            IOPCGroupBucketWeighing.AsyncRead(null, IOPCGroupBucketWeighing.DeviceGroup.TransactionID);

                            // Logged as soon as the read has been issued, not when the values
                            // arrive. The values come through
                            // IOPCGroupBucketWeighing_AsyncReadComplete.
                            arrLog = new ArrayList
                        {
                            "获取计量数据结束"
                        };
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.日志, LogTypeName);
                        }
                        catch (Exception ex)
                        {
                            // Releases the guard if the countdown or the read request throws.
                            isBucketWeighingRead = true;
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.数据库交换);
                        }
                    }
                    );
                op.Start();
            }
            catch (Exception ex)
            {
                // Releases the guard if task creation or start throws.
                isBucketWeighingRead = true;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.数据库交换);
            }
        }
        /// <summary>
        /// Completion of the weight read. The read is rejected if any item has ResultID false or
        /// quality "bad", in any letter case. A null array is rejected too.
        /// </summary>
        private void IOPCGroupBucketWeighing_AsyncReadComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                // Stops the timeout before handling the result, so a late timeout does not start
                // another read.
                DountdownBucketWeighing.Stop();
                // Must be idle before the retry in the failure branch, otherwise MGetWeighing
                // would reject it.
                isBucketWeighingRead = true;
                if (ItemValues != null && ItemValues.Where(v => v.ResultID == false || v.Quality.ToLower() == "bad").Count() == 0)
                {
                    arrLog = new ArrayList
                    {
                        "获取重量成功"
                    };
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.日志, LogTypeName);

                    // Keyed by each item's ClientHandle. When two items share a handle, the first
                    // one read is kept.
                    Dictionary<int, double> DicDouble = new Dictionary<int, double>();
                    foreach (var device in ItemValues)
                    {
                        if (!DicDouble.ContainsKey(device.ClientHandle))
                        {
                            // Scales the raw integer by its decimal digits, e.g. DecimalValue
                            // 12345 with DecimalDigit 2 gives 123.45.
                            DicDouble.Add(device.ClientHandle, device.DecimalValue / Math.Pow(10, device.DecimalDigit));
                        }
                    }

                    // Raises EPCDataUploadComplete with the weights keyed by ClientHandle.
                    if (this.EPCDataUploadComplete != null) EPCDataUploadComplete(DicDoubleFlagEnum.DataUpload, DicDouble);
                }
                else
                {
                    arrLog = new ArrayList
                    {
                        "获取重量失败"
                    };
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.日志, LogTypeName);

                    // Failed or bad-quality reads are retried.
                    MGetWeighing();

                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.数据库交换);
            }
        }
        /// <summary>
        /// StartOFF
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        private void IPLCRepuestHandshakeDataUpload_StartOFFComplete(object ActionEventArgs)
        {
        }
        /// <summary>
        /// 返回读取PC 数据上传 RequestOFF
        /// </summary>
        public void MGetPLCRepuestHandshakeDataUploadRequestOFF()
        {
            // Caller-started second half of the upload handshake, normally after the weights have
            // been handled. Completion continues in
            // IPLCRepuestHandshakeDataUpload_RequestOFFComplete.
            try
            {
                arrLog = new ArrayList
                {
                    "开始获取PLC 数据上传 Requst OFF"
                };
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.日志, LogTypeName);

                IPLCRepuestHandshakeDataUpload.GetRequestOFF();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.数据库交换);
            }
        }
        /// <summary>
        /// RequestOFF
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        private void IPLCRepuestHandshakeDataUpload_RequestOFFComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList
                {
                    "获取PLC 数据上传 Requst OFF Complete,开始写入PC 数据上传交握OFF"
                };
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.日志, LogTypeName);

                // Completing this raises ReceiveOFFComplete and then
                // EPCDataUploadHandShakeOffComplete.
                IPLCRepuestHandshakeDataUpload.ReceiveOFF();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.数据库交换);
            }
        }
        /// <summary>
        /// ReceiveOFF
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        private void IPLCRepuestHandshakeDataUpload_ReceiveOFFComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList
                {
                    "PC 数据上传信号写入 False 成功  -----------------------------------------------"
                };
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.日志, LogTypeName);

                // Raises EPCDataUploadHandShakeOffComplete once the upload acknowledge OFF is written, ending one upload cycle.
                if (this.EPCDataUploadHandShakeOffComplete != null) EPCDataUploadHandShakeOffComplete();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.数据库交换);
            }
        }
        /// <summary>
        /// Runs when the weight read outlasts its countdown.
        /// </summary>
        private void DountdownBucketWeighing_TimeElapsedComplete(params object[] ActionEventArgs)
        {
            try
            {
                // Released first so the retry below is not rejected by the guard.
                isBucketWeighingRead = true;
                arrLog = new ArrayList
                {
                    "获取重量失败,超时"
                };
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.日志, LogTypeName);

                // Retries the read after the timeout.
                MGetWeighing();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.数据库交换);
            }
        }
        #endregion
        #region ====PLC>PC【 PC 下一次计量】====
        /// <summary>
        /// OPC Group 系统写入SystemFlag
        /// </summary>
        private void InitLoadOPCNextMeasuringFlag()
        {
            try
            {
                // Group holding the next-measuring flag items. MNextMeasuringFlagWrite picks one
                // item by name before each write.
                this.IOPCGroupNextMeasuringFlag = IOPCServer.CreateGroup(IDeviceChannel, "SystemFlag123", null);
                this.IOPCGroupNextMeasuringFlag.AsyncWriteComplete += new AsyncWriteCompleteEventHandler(IOPCGroupNextMeasuringFlag_AsyncWriteComplete);

                // This countdown is started with no arguments, unlike the recipe one, so its
                // expiry gets no flag value back.
                DountdownNextMeasuringFlag = new Dountdown(90);
                DountdownNextMeasuringFlag.TimeElapsedComplete += new DountdownEventArgs(DountdownNextMeasuringFlag_TimeElapsedComplete);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.数据库交换);
            }
        }
        /// <summary>
        /// OPC Group 系统写入SystemFlag
        /// </summary>
        public void MNextMeasuringFlagWrite(NextMeasuringEnum MeasuringFlag)
        {
            try
            {
                // A flag write is in progress, so this call is dropped. These messages go to the
                // log named by the NextMeasurementFlag description, not LogTypeName.
                if (!isNextMeasuringFlag)
                {
                    arrLog = new ArrayList
                    {
                        "写入下一次计量旗标过程中........"
                    };
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.日志, global::Common.TypeHelper.GetIns().GetDescription<LogTypeEnum>(LogTypeEnum.NextMeasurementFlag));

                    return;
                }
                // The worker is disposed when the using block ends, right after RunWorkerAsync has
                // queued DoWork.
                using (BackgroundWorker oBackgroundWorker = new BackgroundWorker())
                {
                    oBackgroundWorker.DoWork += delegate
                    {
                        try
                        {
                            // Cleared inside DoWork, so the guard only takes effect once the
                            // worker runs.
                            isNextMeasuringFlag = false;
                            DountdownNextMeasuringFlag.Start();
                            // EmptyMachine equal to 1 selects the OPCScaleNextFlag item, and any
                            // other value selects OPCScaleFlag.
                            string strNextMeasureFlag = systemSetting.EmptyMachine == 1 ? OPCScaleNextFlag : OPCScaleFlag;
                            // Only the selected item's value is changed before the group write.
                            // The name is resolved to an index through _SelectDeviceItemIndex.
                            IOPCGroupNextMeasuringFlag.DeviceGroup.Items[IOPCGroupNextMeasuringFlag.DeviceGroup._SelectDeviceItemIndex(strNextMeasureFlag)].DecimalValue = (int)MeasuringFlag;
                            // The handle encodes the flag as TransactionID plus its enum value.
                            // For example, 200 plus 3 gives 203, and the completion handler
                            // subtracts 200 to get 3 back.
                            IOPCGroupNextMeasuringFlag.AsyncWrite(null, IOPCGroupNextMeasuringFlag.DeviceGroup.TransactionID + (int)MeasuringFlag);
                        }
                        catch (Exception ex)
                        {
                            // Releases the guard if the item lookup, the value set or the write
                            // request throws.
                            isNextMeasuringFlag = true;
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.数据库交换);
                        }
                    };
                    // RunWorkerCompleted runs when DoWork returns, which is right after AsyncWrite
                    // is issued, not when the PLC confirms. So success is logged and EWriteNextFlagCompete is raised
                    // only in IOPCGroupNextMeasuringFlag_AsyncWriteComplete.
                    oBackgroundWorker.RunWorkerCompleted += delegate
                    {
                    };
                    // DoWork runs off the caller's thread, so the method returns before the write
                    // is issued.
                    oBackgroundWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                // Releases the guard if setting up or starting the worker throws.
                isNextMeasuringFlag = true;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.数据库交换);
            }
        }
        /// <summary>
        /// AsyncWriteComplete
        /// </summary>
        /// <param name="ItemValues"></param>
        /// <param name="requestHandle"></param>
        private void IOPCGroupNextMeasuringFlag_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            // Completion of the flag write. It raises EWriteNextFlagCompete only when every item
            // has ResultID true, and otherwise rewrites the same flag.
            try
            {
                // Stops the timeout before acting on the result.
                DountdownNextMeasuringFlag.Stop();
                // Must be idle before the retry below, otherwise MNextMeasuringFlagWrite would
                // reject it.
                isNextMeasuringFlag = true;
                int MeasuringFlagValue = 0;
                // Recovers TransactionID plus the flag. An unparsable handle leaves 0.
                int.TryParse(requestHandle.ToString(), out MeasuringFlagValue);
                if (ItemValues != null && ItemValues.Where(v => v.ResultID == false).Count() == 0)
                {
                    arrLog = new ArrayList
                    {
                        "下一次计量旗标写入成功"
                    };
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.日志, global::Common.TypeHelper.GetIns().GetDescription<LogTypeEnum>(LogTypeEnum.NextMeasurementFlag));

                    // Raised only when the PLC accepted the write.
                    if (this.EWriteNextFlagCompete != null) EWriteNextFlagCompete();
                }
                else
                {
                    arrLog = new ArrayList
                    {
                        "下一次计量旗标写入失败"
                    };
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.日志, global::Common.TypeHelper.GetIns().GetDescription<LogTypeEnum>(LogTypeEnum.NextMeasurementFlag));

                    // Retries with the decoded flag, e.g. handle 203 minus TransactionID 200 gives
                    // enum value 3. A retry follows each failed write.
                    MNextMeasuringFlagWrite((NextMeasuringEnum)(MeasuringFlagValue - IOPCGroupNextMeasuringFlag.DeviceGroup.TransactionID));
                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.数据库交换);
            }
        }
        #endregion
    }
}
