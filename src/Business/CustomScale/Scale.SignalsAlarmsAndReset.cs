/*
 * Connects one scale line to its OPC device channel and turns the device's item updates into
 * events keyed by each item's ClientHandle. Subscribed groups (measuring signals, alarms, scale
 * values, control points, PC/PLC state) each have a data-change handler that filters the batch and
 * raises one dictionary event. Bucket weights are read only on request, and a failed read is tried
 * again. A countdown acts as a watchdog for the PC link. Reset and pause values are written
 * asynchronously, with a gate flag so only one write runs at a time. The InitLoad methods create
 * the groups and countdowns that the other methods use, so they must run first.
 */
using Common;
using DeviceServiceEx;
using DeviceServiceEx.Device;
using DeviceServiceEx.Handshake;
using DeviceServiceEx.NetWork.ReceiveEvent;
using OPC.FendaFen.Business.Common.SystemManage;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace OPC.FendaFen.Business.CustomScale {
    internal partial class Scale {

        /// <summary>
        /// Runs when the next-measuring-flag countdown expires. It logs the timeout and calls
        /// MNextMeasuringFlagWrite again with the value carried in the countdown's single argument.
        /// </summary>
        private void DountdownNextMeasuringFlag_TimeElapsedComplete(object[] ActionEventArgs) {
            try {
                // The argument is used only when exactly one is passed; any other count does
                // nothing. A value that is not an integer makes int.Parse throw, and the outer
                // catch logs it.
                if (ActionEventArgs != null && ActionEventArgs.Count() == 1) {
                    int number = int.Parse(ActionEventArgs[0].ToString());

                    // The flag is set back to true before the retry call. An exception from here
                    // on is still caught and logged.
                    isNextMeasuringFlag = true;

                    arrLog = new ArrayList();
                    arrLog.Add("下一次计量旗标写入失败,超时");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.E5_自定义, TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.NextMeasurementFlag));

                    // The number is cast straight to NextMeasuringEnum. For example, an argument
                    // of "2" retries with the enum member whose value is 2.
                    MNextMeasuringFlagWrite((SystemEnum.NextMeasuringEnum)number);
                }
            } catch (Exception ex) {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.E1_异常);
            }
        }

        #region (一、运行过程)

        #region (一)、读取计量信号(拆包或装卸料拆包)

        /// <summary>
        /// 初始化加载OPC PC的计量信号
        /// </summary>
        private void InitLoadOPCMeasuringFlag() {
            try {
                // The group is built from the channel's "MeasuringSignals" entry. Each change
                // notification is routed to MeasuringSignalsDataChangeHandler.
                IOPCGroupMeasuringFlag = IOPCServer.CreateGroup(IDeviceChannel, "MeasuringSignals", MeasuringSignalsDataChangeHandler);
            } catch (Exception ex) {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.E1_异常);
            }
        }
        /// <summary>
        /// PC的计量信号 数据变化事件
        /// </summary>
        /// <param name="values"></param>
        public void MeasuringSignalsDataChangeHandler(object subscriptionHandle, object requestHandle, Item[] values) {
            try {
                if (values != null) {
                    // Only items with a successful ResultID and quality "good" (any letter case)
                    // go into the result. The event still fires with an empty dictionary if every
                    // item is filtered out.
                    Dictionary<int, bool> dicReturn = new Dictionary<int, bool>();

                    foreach (Item item in values) {
                        if (item.ResultID && item.Quality.ToLower() == "good") {
                            // If two good items share a ClientHandle, Add throws. The whole batch
                            // is then only logged, and no event is raised for it.
                            dicReturn.Add(item.ClientHandle, item.BooleanValue);
                        }
                    }
                    if (EMeasuringSignalsRealTime != null) {
                        EMeasuringSignalsRealTime(SystemEnum.RealTimeFlagEnum.MeasuringSignals, dicReturn);
                    }
                }
            } catch (Exception ex) {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.E1_异常);
            }
        }

        #endregion

        #region (二)、计量开始时,发送计量桶的重量(单计量桶)

        /// <summary>
        /// 初始化加载OPC PC的计量过程 计量桶1的重量
        /// </summary>
        private void InitLoadOPCMeasuringBucketWeighing() {
            try {
                // Looks up the channel's "MeasuringBucketWeighing" entry. If it is missing, Group
                // is null, the next line throws, and the exception is logged with neither array
                // created.
                Group<Item> Group = IDeviceChannel.ListItems.Where(n => n.Name == "MeasuringBucketWeighing").FirstOrDefault();
                // Each item of the configured group becomes its own one-item group, so every
                // bucket can be read on its own. The array index is the bucket number used by
                // MMeasuringBucketWeighingRead.
                OPCGroupConduitWeighing = new Group<Item>[Group.ListItems.Count];

                for (int i = 0; i < Group.ListItems.Count; i++) {
                    if (OPCGroupConduitWeighing.Count() > i) {
                        OPCGroupConduitWeighing[i] = new Group<Item>();
                        OPCGroupConduitWeighing[i].ListItems = new List<Item>();
                        // The group name joins the channel name, the source group name and the
                        // item's ClientHandle. For example, channel "L1" and handle 3 give
                        // "L1MeasuringBucketWeighing3".
                        OPCGroupConduitWeighing[i].Name = IDeviceChannel.Name + Group.Name + Group.ListItems[i].ClientHandle;
                        OPCGroupConduitWeighing[i].DataChange = Group.DataChange;
                        OPCGroupConduitWeighing[i].Read = Group.Read;
                        OPCGroupConduitWeighing[i].Sort = Group.Sort;
                        // TransactionID is set to the array index. It travels as requestHandle
                        // through AsyncRead and is parsed back into BucketNo in
                        // CustomTemplate_AsyncReadComplete, which needs it to know which bucket to
                        // retry.
                        OPCGroupConduitWeighing[i].TransactionID = i;
                        OPCGroupConduitWeighing[i].UpdateRate = Group.UpdateRate;
                        OPCGroupConduitWeighing[i].Write = Group.Write;
                        Item item = new Item();
                        // The item ID is prefixed with the channel name and a dot. All other item
                        // settings are copied from the configured item.
                        item.ItemID = IDeviceChannel.Name + "." + Group.ListItems[i].ItemID;
                        item.ClientHandle = Group.ListItems[i].ClientHandle;
                        item.Name = Group.ListItems[i].Name;
                        item.Byte = Group.ListItems[i].Byte;
                        item.DecimalDigit = Group.ListItems[i].DecimalDigit;
                        OPCGroupConduitWeighing[i].ListItems.Add(item);
                    }
                }

                //每个秤 计量桶1重量的组对象
                IOPCGroupConduitWeighing = new IOPCGroup[Group.ListItems.Count];
                for (int i = 0; i < OPCGroupConduitWeighing.Count(); i++) {
                    if (OPCGroupConduitWeighing.Count() > i) {
                        // These groups are created with no data-change handler, so they deliver
                        // values only through AsyncReadComplete after an explicit read.
                        IOPCGroupConduitWeighing[i] = IOPCServer.CreateGroup(OPCGroupConduitWeighing[i], null);
                        IOPCGroupConduitWeighing[i].AsyncReadComplete += new AsyncReadCompleteEventHandler(CustomTemplate_AsyncReadComplete);
                    }
                }
            } catch (Exception ex) {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.E1_异常);
            }
        }

        /// <summary>
        /// 读取计量桶的重量{注:只有从队列创建时才开始重量}
        /// </summary>
        /// <param name="BucketNo">编号</param>
        public void MMeasuringBucketWeighingRead(int BucketNo) {
            Task task = null;

            try {
                // The read runs on a new task, so the caller returns at once. The weight arrives
                // later through the ETankMeasuringComplete event.
                task = new Task(() => {
                    try {
                        // BucketNo is a zero-based index checked only against the upper bound. A
                        // negative number or an uninitialised array throws inside the task, where
                        // the inner catch logs it.
                        if (OPCGroupConduitWeighing.Count() > 0) {
                            if (OPCGroupConduitWeighing.Count() > BucketNo) {
                                // The group's own TransactionID (its index) is passed as the
                                // request handle.
                                IOPCGroupConduitWeighing[BucketNo].AsyncRead(IOPCGroupConduitWeighing[BucketNo].DeviceGroup.ListItems.ToArray(), IOPCGroupConduitWeighing[BucketNo].DeviceGroup.TransactionID);
                            }
                        }
                    }
                    catch (Exception ex) {
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.E1_异常);
                    }
                }
                );
                task.Start();
            }catch(Exception ex){
                Log.GetIns().WriteErrorLog(ex, Log.LogType.E1_异常);
            }
        }
        /// <summary>
        /// 完成读取计量桶的重量
        /// </summary>
        /// <param name="ItemValues"></param>
        /// <param name="requestHandle"></param>
        private void CustomTemplate_AsyncReadComplete(Item[] ItemValues, object requestHandle) {
            try {
                int BucketNo = 0;
                // If requestHandle is not an integer, TryParse leaves BucketNo at 0. A failed read
                // is then retried on bucket 0.
                int.TryParse(requestHandle.ToString(), out BucketNo);

                // The read counts as good only if the array is non-empty, every item has a
                // successful ResultID, and no item has quality "bad". Other quality strings, such
                // as "uncertain", pass here.
                if (ItemValues != null && ItemValues.Count() > 0 && ItemValues.Where(v => !v.ResultID || v.Quality.ToLower() == "bad").Count() == 0) {
                    arrLog = new ArrayList();
                    // The raw integer is scaled by its decimal digits and then multiplied by 1000
                    // for the log. For example, DecimalValue 1234 with DecimalDigit 3 gives 1.234,
                    // logged as 1234 g. Only the first item is used.
                    arrLog.Add(string.Format("计量桶{0}重量获取成功,更新队列中相对应的桶的计量重量{1}g", ItemValues.FirstOrDefault().ClientHandle, ((double.Parse((ItemValues.FirstOrDefault().DecimalValue / (Math.Pow(10, ItemValues.FirstOrDefault().DecimalDigit))).ToString()) * 1000))));
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.E5_自定义, LogTypeName);

                    Dictionary<int, double> dicReturn = new Dictionary<int, double>();
                    // The event carries the unscaled value (1.234 in the example above), keyed by
                    // the first item's ClientHandle.
                    dicReturn.Add(ItemValues.FirstOrDefault().ClientHandle, double.Parse((ItemValues.FirstOrDefault().DecimalValue / (Math.Pow(10, ItemValues.FirstOrDefault().DecimalDigit))).ToString()));

                    if (ETankMeasuringComplete != null) {
                        ETankMeasuringComplete(SystemEnum.DicDoubleFlagEnum.TankMeasuring, dicReturn);
                    }
                } else {
                    arrLog = new ArrayList();
                    arrLog.Add("获取计量通重量失败");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.E5_自定义, LogTypeName);

                    // A failed read starts a new read of the same bucket right away, with no delay
                    // and no limit. It stops only when a read succeeds.
                    MMeasuringBucketWeighingRead(BucketNo);
                }
            } catch (Exception ex) {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.E1_异常);
            }
        }
        #endregion

        #region (三)、报警
        /// <summary>
        /// 初始化加载OPC 报警 
        /// </summary>
        private void InitLoadOPCAlarm() {
            try {
                // Alarm items are delivered to AlarmDataChangeHandler, which uses the same
                // good-quality filter as the measuring signals.
                IOPCGroupAlarm = IOPCServer.CreateGroup(IDeviceChannel, "Alarm", AlarmDataChangeHandler);
            } catch (Exception ex) {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.E1_异常);
            }
        }
        /// <summary>
        /// 报警 数据变化事件
        /// </summary>
        /// <param name="values"></param>
        private void AlarmDataChangeHandler(object subscriptionHandle, object requestHandle, Item[] values) {
            try {
                if (values != null) {
                    // Built the same way as the measuring-signal dictionary. A duplicate good
                    // ClientHandle throws, and the batch is only logged.
                    Dictionary<int, bool> dicReturn = new Dictionary<int, bool>();

                    foreach (Item item in values) {
                        if (item.ResultID && item.Quality.ToLower() == "good") {
                            dicReturn.Add(item.ClientHandle, item.BooleanValue);
                        }
                    }

                    if (EAlarmRealTime != null) {
                        EAlarmRealTime(SystemEnum.RealTimeFlagEnum.Alarm, dicReturn);
                    }
                }
            } catch (Exception ex) {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.E1_异常);
            }
        }
        #endregion

        #region (四)、读取实时值
        /// <summary>
        /// 初始化加载OPC 过程运行过程的实值 
        /// </summary>
        private void InitLoadOPCScaleRealValue() {
            try {
                // Scale values come from the channel's "ScaleRealValue" entry and are handled by
                // ScaleRealValueDataChangeHandler.
                IOPCGroupScaleRealValue = IOPCServer.CreateGroup(IDeviceChannel, "ScaleRealValue", ScaleRealValueDataChangeHandler);
            } catch (Exception ex) {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.E1_异常);
            }
        }
        /// <summary>
        /// 过程运行过程的实值 数据变化事件
        /// </summary>
        private void ScaleRealValueDataChangeHandler(object subscriptionHandle, object requestHandle, Item[] values) {
            try {
                if (values != null) {
                    Dictionary<int, double> dicReturn = new Dictionary<int, double>();

                    foreach (Item item in values) {
                        // Unlike the boolean handlers, this one does not filter on ResultID or
                        // quality. If a ClientHandle repeats, the first value is kept and the rest
                        // are skipped rather than throwing.
                        if (!dicReturn.ContainsKey(item.ClientHandle)) {
                            // Converts the fixed-point integer to a double. For example,
                            // DecimalValue 2500 with DecimalDigit 3 gives 2.5.
                            dicReturn.Add(item.ClientHandle, ((double)item.DecimalValue / (Math.Pow(10, item.DecimalDigit))));
                        }
                    }

                    if (EScaleRealValue != null) {
                        EScaleRealValue(SystemEnum.DicDoubleFlagEnum.ScaleRealValue, dicReturn);
                    }
                }
            } catch (Exception ex) {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.E1_异常);
            }
        }
        #endregion

        #region (五)、实时标志
        /// <summary>
        /// 初始化加载OPC 控制点位
        /// </summary>
        private void InitLoadOPCControlPoint() {
            try {
                IOPCGroupControlPoint = IOPCServer.CreateGroup(IDeviceChannel, "RealTime", RealTimeDataChangeHandler);
            } catch (Exception ex) {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.E1_异常);
            }
        }
        /// <summary>
        /// 控制点位 数据变化事件
        /// </summary>
        private void RealTimeDataChangeHandler(object subscriptionHandle, object requestHandle, Item[] values) {
            try {
                if (values != null) {
                    Dictionary<int, bool> dicReturn = new Dictionary<int, bool>();

                    foreach (Item item in values) {
                        if (item.ResultID && item.Quality.ToLower() == "good") {
                            dicReturn.Add(item.ClientHandle, item.BooleanValue);
                        }
                    }
                    if (EControlRealValue != null) {
                        EControlRealValue(SystemEnum.RealTimeFlagEnum.Control, dicReturn);
                    }
                }
            } catch (Exception ex) {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.E1_异常);
            }
        }
        #endregion

        #region (六)、获取PLC的系统连接状态(定时器)

        /// <summary>
        /// 初始化加载OPC PLC的系统连接状态
        /// </summary>
        private void InitLoadPLCConnectionState(int LineNo) {
            try {
                // The PLC-state group is created for every line.
                IOPCGroupPLCConnectionState = IOPCServer.CreateGroup(IDeviceChannel, "PLCState", PLCStateDataChangeHandler);

                // The watchdog countdown and the SystemState subscription exist only when LineNo
                // is 1. DountdownSystemState is used in SystemDataChangeHandler, which is
                // registered only here.
                if (LineNo == 1) {//双秤 第一条时才执行
                    // The countdown is created with 30 and started at once. Unless a good
                    // PC-network update restarts it first, it expires into
                    // DountdownSystemState_TimeElapsedComplete.
                    DountdownSystemState = new Dountdown(30);
                    DountdownSystemState.TimeElapsedComplete += new DountdownEventArgs(DountdownSystemState_TimeElapsedComplete);
                    DountdownSystemState.Start();

                    //获取PLC的系统状态
                    OPCSystemGroup = IDeviceChannel.ListItems.Where(n => n.Name == "SystemState").FirstOrDefault();
                    // The group comes from the channel's "SystemState" entry. If that entry is
                    // missing, OPCSystemGroup is null when it is passed to CreateGroup.
                    IOPCGroupSystemState = IOPCServer.CreateGroup(OPCSystemGroup, SystemDataChangeHandler);
                }
            } catch (Exception ex) {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.E1_异常);
            }
        }
        /// <summary>
        /// 监控OPC的DA是否还连接
        /// </summary>
        /// <param name="ActionEventArgs">传入的参数</param>
        private void IMonitorDeviceSystemState_DeviceActionComplete(object ActionEventArgs) {
            try {
                // When DeviceValue is true, each handshake and group below is refreshed if it
                // exists; null ones are skipped. When it is false, only a log line is written.
                if (IMonitorDeviceSystemState.DeviceValue) {
                    arrLog = new ArrayList();
                    arrLog.Add(string.Format("OPC 连接状态改变:True"));
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.E5_自定义, LogTypeName);

                    if (IPCRequestHandshakeSystemRestart != null) {
                        IPCRequestHandshakeSystemRestart.Refresh();
                    }
                    if (IPCRequestHandshakeSystemRun != null) {
                        IPCRequestHandshakeSystemRun.Refresh();
                    }
                    if (IPLCRepuestHandshakeDataUpload != null) {
                        IPLCRepuestHandshakeDataUpload.Refresh();
                    }
                    if (IPLCRepuestHandshakeCheckScale != null) {
                        IPLCRepuestHandshakeCheckScale.Refresh();
                    }
                    if (IPLCRepuestHandshakeFormula != null) {
                        IPLCRepuestHandshakeFormula.Refresh();
                    }
                    // Of the subscribed groups, only alarm, control point and measuring flag are
                    // refreshed here. Scale value, PLC state and system state are not.
                    if (IOPCGroupAlarm != null) {//实时刷新警报
                        IOPCGroupAlarm.Refresh();
                    }
                    if (IOPCGroupControlPoint != null) {//实时刷新实时状态
                        IOPCGroupControlPoint.Refresh();
                    }
                    if (IOPCGroupMeasuringFlag != null) {//实时刷新计量旗标
                        IOPCGroupMeasuringFlag.Refresh();
                    }
                } else {
                    arrLog = new ArrayList();
                    arrLog.Add(string.Format("OPC 连接状态改变:False"));
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.E5_自定义, LogTypeName);
                }
            } catch (Exception ex) {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.E1_异常);
            }
        }
        /// <summary>
        /// 获取PLC的系统状态 数据改变
        /// </summary>
        /// <param name="values"></param>
        private void SystemDataChangeHandler(object subscriptionHandle, object requestHandle, Item[] values) {
            try {
                if (values != null) {
                    foreach (Item item in values) {
                        // Each item is handled by its ClientHandle. Handles with no matching case
                        // are ignored.
                        switch (item.ClientHandle) {
                            case 1://Pc网路
                                // Any good update on handle 1 reports the PC link as up ({1:
                                // true}), whatever the item's value. It also restarts the
                                // watchdog, so the timeout fires only after updates stop for a
                                // full countdown.
                                if (item.ResultID && item.Quality.ToLower() == "good") {//{监控OPC的DA连接}
                                    Dictionary<int, bool> dicReturn = new Dictionary<int, bool>();
                                    dicReturn.Add(1, true);
                                    if (EConnectionRealTime != null) {
                                        EConnectionRealTime(SystemEnum.RealTimeFlagEnum.PCConnection, dicReturn);
                                    }

                                    //触发看门狗
                                    DountdownSystemState.Start();
                                }
                                break;
                            case 2://单/双阀
                                if (item.ResultID && item.Quality.ToLower() == "good") {
                                    try {
                                        if (item.Value != null) {
                                        }
                                    } catch {
                                    }
                                }
                                break;
                            case 3://进罐的通口通满信号
                                if (item.ResultID && item.Quality.ToLower() == "good") {
                                    try {
                                        if (item.Value != null) {
                                        }
                                    } catch {
                                    }
                                }
                                break;
                            case 4://装置的计量信号
                                // Exceptions in this case are swallowed without logging, unlike
                                // the outer catch.
                                if (item.ResultID && item.Quality.ToLower() == "good") {
                                    try {
                                        if(item.Value != null) {
                                            // The item's boolean value decides the flag for key 4.
                                            // This is sent under PCConnection, the same as the
                                            // network flag.
                                            Dictionary<int, bool> dicReturn = new Dictionary<int, bool>();
                                            
                                            // The value goes under key 4. A consumer of
                                            // EConnectionRealTime can therefore tell this signal
                                            // apart from the network flag, which uses key 1.
                                            if(item.BooleanValue) {
                                                dicReturn.Add(4, true);
                                            } else {
                                                dicReturn.Add(4, false);
                                            }

                                            if (EConnectionRealTime != null) {
                                                EConnectionRealTime(SystemEnum.RealTimeFlagEnum.PCConnection, dicReturn);
                                            }
                                        }
                                    } catch {
                                    }
                                }
                                break;
                        }
                    }
                }
            } catch (Exception ex) {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.E1_异常);
            }
        }
        /// <summary>
        /// PLC的系统状态 数据改变
        /// </summary>
        /// <param name="values"></param>
        private void PLCStateDataChangeHandler(object subscriptionHandle, object requestHandle, Item[] values) {
            try {
                if (values != null) {
                    foreach (Item item in values) {
                        switch (item.ClientHandle) {
                            case 1:// PC和PLC网路
                                break;
                            case 2:
                                if (item.ResultID && item.Quality.ToLower() == "good") {// PC和PLC系统连接
                                    Dictionary<int, bool> dicReturn = new Dictionary<int, bool>();

                                    // Handle 2 is reported under key 1 of PLCConnection, with the
                                    // item's boolean value.
                                    dicReturn.Add(1, item.BooleanValue);
                                    if (EConnectionRealTime != null) {
                                        EConnectionRealTime(SystemEnum.RealTimeFlagEnum.PLCConnection, dicReturn);
                                    }
                                }
                                break;
                        }
                    }
                }
            } catch (Exception ex) {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.E1_异常);
            }
        }
        /// <summary>
        /// 系统状态超时 事件
        /// </summary>
        /// <param name="ActionEventArgs">传入的参数</param>
        private void DountdownSystemState_TimeElapsedComplete(object[] ActionEventArgs) {
            try {
                // When the watchdog expires, the PC link is reported down with {1: false}. This is
                // the same key and flag type that case 1 of SystemDataChangeHandler sets to true.
                Dictionary<int, bool> dicReturn = new Dictionary<int, bool>();
                dicReturn.Add(1, false);
                if (EConnectionRealTime != null) {
                    EConnectionRealTime(SystemEnum.RealTimeFlagEnum.PCConnection, dicReturn);
                }

                //立即看门狗触发
                DountdownSystemState.Start();

                // The countdown is restarted and the system-state group refreshed. This keeps
                // reporting down every cycle until a good network update arrives.
                if (IOPCGroupSystemState != null) {//实时刷新系统状态
                    IOPCGroupSystemState.Refresh();
                }
            } catch (Exception ex) {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.E1_异常);
            }
        }
        #endregion

        #region (七)、PC 复归
        /// <summary>
        /// 初始化加载OPC PC复归
        /// </summary>
        private void InitLoadPCControlReset() {
            try {
                // The reset group has no data-change handler. Its only callback is the
                // write-complete handler added next.
                IOPCGroupPCControlReset = IOPCServer.CreateGroup(IDeviceChannel, "PCControlReset", null);
                IOPCGroupPCControlReset.AsyncWriteComplete += new AsyncWriteCompleteEventHandler(IOPCGroupPCControlReset_AsyncWriteComplete);

                // A countdown created with 90 limits how long a reset write may take. It is
                // started by MControlReset and stopped by the write-complete handler.
                DountdownPCControlReset = new Dountdown(90);
                DountdownPCControlReset.TimeElapsedComplete += new DountdownEventArgs(DountdownPCControlReset_TimeElapsedComplete);

                // The "SystemReset" handshake is used by MSystemRestart, and its completion raises
                // ESystemRestartCompete.
                IPCRequestHandshakeSystemRestart = IOPCServer.CreatePCRequestHandshake(IDeviceChannel, "SystemReset");
                IPCRequestHandshakeSystemRestart.DeviceActionComplete += new DeviceServiceEx.NetWork.ReceiveEvent.DeviceActionEventArgs(IPCRequestHandshakeSystemRestart_DeviceActionComplete);

                // EResetInLoadComplete is raised only after every step above succeeded. An exception skips it.
                if (EResetInLoadComplete != null) {
                    EResetInLoadComplete();
                }
            } catch (Exception ex) {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.E1_异常);
            }
        }
        /// <summary>
        /// 复归初始化所有点位
        /// </summary>
        public void MControlReset() {
            Task task = null;

            try {
                // isPCControlReset is a gate, and true means no reset is running. While a reset is
                // in flight it is false, so a second call only logs and returns.
                if (!isPCControlReset) {
                    arrLog = new ArrayList();
                    arrLog.Add("初始化所有点位过程中........");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.E5_自定义, LogTypeName);

                    return;
                }
                task = new Task(() => {
                    try {
                        arrLog = new ArrayList();
                        arrLog.Add("开始复归初始化所有点位");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.E5_自定义, LogTypeName);

                        // The gate is closed and the timeout started before the write. Either the
                        // write-complete handler or the timeout will then reopen it.
                        isPCControlReset = false;
                        DountdownPCControlReset.Start();
                        // The group's values are reset, then every item is set to "0" and written
                        // in one asynchronous write.
                        IOPCGroupPCControlReset.ResetDeviceGroupValue();

                        IOPCGroupPCControlReset.DeviceGroup.ListItems.ForEach(v => v.Value = "0");
                        IOPCGroupPCControlReset.AsyncWrite(IOPCGroupPCControlReset.DeviceGroup.ListItems.ToArray(), IOPCGroupPCControlReset.DeviceGroup.TransactionID);

                        // This is logged as soon as the write is issued. Whether the write worked
                        // is reported later by IOPCGroupPCControlReset_AsyncWriteComplete.
                        arrLog = new ArrayList();
                        arrLog.Add("复归初始化所有点位结束");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.E5_自定义, LogTypeName);
                    } catch (Exception ex1) {
                        // If anything in the task throws, the gate is reopened so a later call can
                        // try again. The countdown may already be running at that point.
                        isPCControlReset = true;
                        Log.GetIns().WriteErrorLog(ex1, Log.LogType.E1_异常);
                    }
                }
                );
                task.Start();
            } catch (Exception ex) {
                // Reopens the gate if creating or starting the task throws, before the write is
                // ever issued.
                isPCControlReset = true;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.E1_异常);
            }
        }
        /// <summary>
        /// 复归初始化所有点位完成事件
        /// </summary>
        /// <param name="ItemValues">返回的参数</param>
        /// <param name="requestHandle">事件句柄</param>
        private void IOPCGroupPCControlReset_AsyncWriteComplete(Item[] ItemValues, object requestHandle) {
            try {
                // Stops the timeout and reopens the gate first, so the retry below (or a later
                // call) is not turned away by the gate check.
                DountdownPCControlReset.Stop();
                isPCControlReset = true;

                // Success means no item has a failed ResultID, so an empty array also counts as
                // success. A null array counts as failure.
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0) {
                    arrLog = new ArrayList();
                    arrLog.Add("PC复归初始化所有点位 成功");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.E5_自定义, LogTypeName);

                    if (EControlResetCompete != null) {
                        EControlResetCompete();
                    }
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("PC复归初始化所有点位 失败");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.E5_自定义, LogTypeName);

                    // A failed write starts a full new reset at once. Retries continue until a
                    // write succeeds.
                    MControlReset();
                }
            } catch (Exception ex) {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.E1_异常);
            }
        }
        /// <summary>
        /// 复归初始化所有点位超时
        /// </summary>
        /// <param name="ActionEventArgs">传入的参数</param>
        private void DountdownPCControlReset_TimeElapsedComplete(object[] ActionEventArgs) {
            try {
                // The gate is reopened before calling MControlReset, which would otherwise only
                // log and return.
                isPCControlReset = true;
                arrLog = new ArrayList();
                arrLog.Add("PC复归初始化所有点位 失败,超时");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.E5_自定义, LogTypeName);
                // A timeout triggers another reset with a fresh 90 countdown.
                MControlReset();
            } catch (Exception ex) {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.E1_异常);
            }
        }
        #endregion

        #region (八)、PC系统复归

        /// <summary>
        /// PC启动复归
        /// </summary>
        public void MSystemRestart() {
            Task task = null;

            try {
                // Does nothing if InitLoadPCControlReset has not created the handshake.
                if (IPCRequestHandshakeSystemRestart != null) {
                    task = new Task(() => {
                        try {
                            arrLog = new ArrayList();
                            arrLog.Add("PC 启动复归");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.E5_自定义, LogTypeName);

                            // The handshake runs on a background task. Completion is reported
                            // through IPCRequestHandshakeSystemRestart_DeviceActionComplete.
                            IPCRequestHandshakeSystemRestart.DeviceAction();
                        } catch (Exception ex1) {
                            Log.GetIns().WriteErrorLog(ex1, Log.LogType.E1_异常);
                        }
                    }
                    );
                    task.Start();
                }
            } catch (Exception ex) {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.E1_异常);
            }
        }
        /// <summary>
        /// PC启动复归完成
        /// </summary>
        /// <param name="ActionEventArgs">传入的参数</param>
        private void IPCRequestHandshakeSystemRestart_DeviceActionComplete(object ActionEventArgs) {
            try {
                arrLog = new ArrayList();
                arrLog.Add("PC 复归完成 Complete");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.E5_自定义, LogTypeName);

                //通知系统复归成功{控制屏幕的按钮状态}
                if (ESystemRestartCompete != null) {
                    // Raised every time the handshake completes, with no check of its result.
                    ESystemRestartCompete();
                }
            } catch (Exception ex) {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.E1_异常);
            }
        }
        #endregion

        #region (九)、PC暂停点位
        /// <summary>
        /// 初始化加载OPC PC暂停
        /// </summary>
        private void InitLoadPause() {
            try {
                // Like the reset group, this one has no data-change handler. Its write completion
                // goes to IOPCGroupPause_AsyncWriteComplete.
                IOPCGroupPause = IOPCServer.CreateGroup(IDeviceChannel, "PCControlPause", null);
                IOPCGroupPause.AsyncWriteComplete += new AsyncWriteCompleteEventHandler(IOPCGroupPause_AsyncWriteComplete);
            } catch (Exception ex) {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.E1_异常);
            }
        }

        /// <summary>
        /// 设置暂停状态
        /// </summary>
        /// <param name="value">true为暂停</param>
        public void MPause(bool value) {
            Task task = null;

            try {
                // isPause is a gate like isPCControlReset, and true means a new pause value may be
                // written. Within this method, only the catch blocks set it back to true.
                if (!isPause) {
                    arrLog = new ArrayList();
                    arrLog.Add("写入暂停值过程中........");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.E5_自定义, LogTypeName);

                    return;
                }
                task = new Task(() => {
                    try {
                        // The group's values are reset before the gate is closed and the new value
                        // is set on every item.
                        IOPCGroupPause.ResetDeviceGroupValue();
                        isPause = false;

                        // The same value goes to every item in the group: "1" when pausing, "0"
                        // otherwise.
                        IOPCGroupPause.DeviceGroup.ListItems.ForEach(v => v.Value = (value ? "1" : "0"));
                        IOPCGroupPause.AsyncWrite(IOPCGroupPause.DeviceGroup.ListItems.ToArray(), IOPCGroupPause.DeviceGroup.TransactionID);

                    } catch (Exception ex1) {
                        // On failure the gate is reopened and the group's values are reset again,
                        // so the values set just before are not left in the group.
                        isPause = true;
                        IOPCGroupPause.ResetDeviceGroupValue();
                        Log.GetIns().WriteErrorLog(ex1, Log.LogType.E1_异常);
                    }
                }
                );
                task.Start();
            } catch (Exception ex) {
                isPause = true;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.E1_异常);
            }
        }
        #endregion
        #endregion

    }
}
