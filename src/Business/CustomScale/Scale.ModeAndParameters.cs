/*
 * Drives a scale's PLC communication groups: it toggles the PC pause and auto/manual nodes, resets
 * the request gates, and reads and writes system parameters. Each parameter is saved the same way:
 * the group's values are reset, items are filled by ClientHandle from a caller's dictionary, and
 * the whole item list is written asynchronously. The group's completion handlers then log the
 * outcome. On success they raise ESaveParameterComplete or EGetDoubleParameterComplete, and a
 * failed pause or auto/manual write is sent again. The InitLoad methods must run first, because
 * they create the group fields and attach the handlers that the M methods rely on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Collections;
using DeviceServiceEx;
using DeviceServiceEx.Device;
using DeviceServiceEx.NetWork;
using DeviceServiceEx.Handshake;
using Common;
using OPC.FendaFen.Business.Common.SystemManage;




namespace OPC.FendaFen.Business.CustomScale
{
    /// <summary>
    /// 秤自己的类
    /// </summary>
    internal partial class Scale
    {
        /// <summary>
        /// PC暂停
        /// </summary>
        private void IOPCGroupPause_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            // Runs when a write on the pause group completes. It reopens the pause gate, decides
            // whether the write succeeded, and works out whether the value written was true or
            // false.
            try
            {
                // The gate is reopened before anything else so that the MPause retries below, or
                // any later request, are not turned away while this write is still marked as in
                // flight.
                isPause = true;
                int trannactionId;
                // If requestHandle does not parse as an integer, trannactionId stays 0 and the
                // write is treated as the false branch. A null requestHandle throws here and is
                // only logged.
                int.TryParse(requestHandle.ToString(), out trannactionId);
                // Success means the array is not null and no item has ResultID false. An empty
                // array therefore counts as success.
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0)
                {
                    // A handle equal to the group's own TransactionID is read as the "pause true"
                    // write. Any other handle is read as "pause false".
                    if (trannactionId == IOPCGroupPause.DeviceGroup.TransactionID)
                    {
                        // Each message gets a new ArrayList assigned to the shared arrLog field,
                        // rather than clearing the list already handed to the logger.
                        arrLog = new ArrayList();
                        arrLog.Add("PC 暂停 True 成功");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.COM, LogTypeName);
                    }
                    else
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("PC 暂停 False 成功");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.COM, LogTypeName);
                    }
                }
                else
                {
                    if (trannactionId == IOPCGroupPause.DeviceGroup.TransactionID)
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("PC 暂停 True 失败");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.COM, LogTypeName);
                        // A failed write is sent again with the same value it was meant to set.
                        MPause(true);
                    }
                    else
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("PC 暂停 False 失败");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.COM, LogTypeName);
                        MPause(false);
                    }
                }
            }
            catch (Exception ex)
            {
                // isPause was already set to true on entry, so the gate stays open even when this
                // handler throws.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERR);
            }
        }

        #region 手自动暂停

        /// <summary>
        /// 创建通信块
        /// </summary>
        private void InitLoadAuto_Maual()
        {
            // Creates the auto/manual group on the device channel and attaches the write-complete
            // handler. If creation throws, the field keeps its previous value and the error is
            // only logged.
            try
            {
                IOPCGroupAuto_Manual = IOPCServer.CreateGroup(IDeviceChannel, "PCControlAuto_Manual", null);
                IOPCGroupAuto_Manual.AsyncWriteComplete += new DeviceServiceEx.NetWork.ReceiveEvent.AsyncWriteCompleteEventHandler(IOPCGroupAuto_Manual_AsyncWriteComplete);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERR);
            }
        }

        /// <summary>
        /// PC手自动切换节点
        /// </summary>
        /// <param name="value"></param>
        public void MAuto_Maunal(bool value)
        {
            try
            {
                // isAuto_Manual is the in-flight gate. While a write is pending, a new request is
                // not queued; it is dropped and only the "writing" log line is written.
                if (isAuto_Manual)
                {
                    // The write runs on a separate task, so the caller returns before the device
                    // has answered.
                    Task task = new Task(() =>
                    {
                        // The gate stays closed from here until the write-complete handler, a
                        // faulted task or MScaleReset sets it back to true.
                        isAuto_Manual = false;

                        // The value is stored in the shared PCValue set. The completion handler
                        // reads it back later to know what to send again if the write fails.
                        OPCGroupValueList.PCValue.PCControlAuto_Manual = value ? "1" : "0";

                        // Writes the whole item list from PCValue, not just the auto/manual item,
                        // tagged with the group's TransactionID.
                        IOPCGroupAuto_Manual.AsyncWrite(OPCGroupValueList.PCValue.GetItemList(), IOPCGroupAuto_Manual.DeviceGroup.TransactionID);
                    });
                    // If the task faults (for example, the write throws), this continuation
                    // reopens the gate and logs the exception. Without it, the gate would stay
                    // closed.
                    task.ContinueWith(t => { isAuto_Manual = true; Log.GetIns().WriteErrorLog(t.Exception, Log.LogType.ERR); }, TaskContinuationOptions.OnlyOnFaulted);
                    task.Start();
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("写入自动信号过程中........");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.COM, LogTypeName);
                }
            }
            catch (Exception ex)
            {
                // Reopens the gate if creating or starting the task throws before the task could
                // run.
                isAuto_Manual = true;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERR);
            }
        }


        /// <summary>
        /// Write-complete handler for the auto/manual group. It reopens the gate and, on failure,
        /// sends the same value again.
        /// </summary>
        private void IOPCGroupAuto_Manual_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                // Reopening the gate must come before the retry calls below. Otherwise
                // MAuto_Maunal would see the gate closed and drop the retry.
                isAuto_Manual = true;
                int trannactionId;
                int.TryParse(requestHandle.ToString(), out trannactionId);
                // Same success rule as the pause handler: the array is not null and every item has
                // ResultID true.
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("PC手自动切换 成功");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.COM, LogTypeName);
                }
                else
                {
                    // The value last set for the auto/manual node tells whether true or false
                    // was written.
                    if (OPCGroupValueList.PCValue.PCControlAuto_Manual == "1")
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("PC手自动切换 true 失败");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.COM, LogTypeName);
                        // Re-issues the write. This passes through the gate again and starts a new
                        // task.
                        MAuto_Maunal(true);
                    }
                    else
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("PC手自动切换 false 失败");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.COM, LogTypeName);
                        MAuto_Maunal(false);
                    }
                }
            }
            catch (Exception ex)
            {

                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERR);
            }
        }

        #endregion

        /// <summary>
        /// 秤复位
        /// </summary>
        public void MScaleReset()
        {
            // Disposes the handshake objects and then reopens every request gate, so a scale that
            // was stuck waiting on a completion can take new requests.
            try
            {
                // The disposals run before the flag resets. If any Dispose throws, the remaining
                // disposals and all of the flag resets are skipped and only the error is logged.
                IPLCRepuestHandshakeDataUpload.Dispose();
                IPLCRepuestHandshakeFormula.Dispose();
                IPCRequestHandshakeSystemRestart.Dispose();
                IPCRequestHandshakeSystemRun.Dispose();
                IPLCRepuestHandshakeCheckScale.Dispose();

                // Each of these flags is set back to true, which lets the matching request method
                // pass its gate check again.
                isAuto_Manual = true;
                isBarcodeCodeScanning = true;
                isBucketWeighingRead = true;
                isFormulaWrite = true;
                isManualMeasuringSignal = true;
                isNextMeasuringFlag = true;
                isPause = true;
                isPCAlarm = true;
                isPCControlReset = true;
                isCheckScaleNo = true;

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERR);
            }
        }


        #region 参数控制


        /// <summary>
        /// 保存布尔参数(系统参数)
        /// </summary>
        /// <param name="systemSettingType"></param>
        /// <param name="dicValue">key值客户端ClientHandle</param>
        public void MSaveBoolenParameter(SystemEnum.SystemSettingTypeEnum systemSettingType, Dictionary<int, bool> dicValue)
        {
            // Writes boolean system parameters. Each key in dicValue is a ClientHandle, and each
            // value becomes "1" or "0" on the matching item. Setting types not listed here do
            // nothing.
            try
            {
                switch (systemSettingType)
                {

                    case SystemEnum.SystemSettingTypeEnum.MachineType:
                        // The reset runs before filling, so any item not named in dicValue keeps
                        // its reset state instead of a value left over from an earlier call.
                        IOPCGroupMachineType.ResetDeviceGroupValue();
                        // Keys with no matching ClientHandle are ignored. The inner break stops at
                        // the first matching item. Example: {3: true, 5: false} sets item 3 to "1"
                        // and item 5 to "0".
                        foreach (int clientHandlerNumber in dicValue.Keys)
                        {
                            foreach (Item deviceItem in IOPCGroupMachineType.DeviceGroup.ListItems)
                            {
                                if (clientHandlerNumber == deviceItem.ClientHandle)
                                {
                                    deviceItem.Value = dicValue[clientHandlerNumber] ? "1" : "0";
                                    break;
                                }
                            }
                        }

                        arrLog = new ArrayList();
                        arrLog.Add("写入机台类型开始");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.COM, LogTypeName);

                        // Every item in the group is written, not just the ones named in dicValue.
                        // The device's answer arrives later through the group's write-complete
                        // event.
                        IOPCGroupMachineType.AsyncWrite(IOPCGroupMachineType.DeviceGroup.ListItems.ToArray(), IOPCGroupMachineType.DeviceGroup.TransactionID);

                        // This "end" line is logged as soon as AsyncWrite returns. It does not
                        // mean the device has confirmed the write.
                        arrLog = new ArrayList();
                        arrLog.Add("写入机台类型结束");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.COM, LogTypeName);
                        break;
                    case SystemEnum.SystemSettingTypeEnum.BucketType:
                        // Same steps as the machine-type case, applied to the bucket blanking-way
                        // group.
                        IOPCGroupBlankingWay.ResetDeviceGroupValue();
                        foreach (int clientHandlerNumber in dicValue.Keys)
                        {
                            foreach (Item deviceItem in IOPCGroupBlankingWay.DeviceGroup.ListItems)
                            {
                                if (clientHandlerNumber == deviceItem.ClientHandle)
                                {
                                    deviceItem.Value = dicValue[clientHandlerNumber] ? "1" : "0";
                                    break;
                                }
                            }
                        }

                        arrLog = new ArrayList();
                        arrLog.Add("写入桶下料方式开始");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.COM, LogTypeName);

                        IOPCGroupBlankingWay.AsyncWrite(IOPCGroupBlankingWay.DeviceGroup.ListItems.ToArray(), IOPCGroupBlankingWay.DeviceGroup.TransactionID);

                        arrLog = new ArrayList();
                        arrLog.Add("写入桶下料方式结束");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.COM, LogTypeName);
                        break;
                    case SystemEnum.SystemSettingTypeEnum.EmptyMachine:
                        // Same steps again, applied to the empty-machine trial group.
                        IOPCGroupEmptyMachine.ResetDeviceGroupValue();
                        foreach (int clientHandlerNumber in dicValue.Keys)
                        {
                            foreach (Item deviceItem in IOPCGroupEmptyMachine.DeviceGroup.ListItems)
                            {
                                if (clientHandlerNumber == deviceItem.ClientHandle)
                                {
                                    deviceItem.Value = dicValue[clientHandlerNumber] ? "1" : "0";
                                    break;
                                }
                            }
                        }

                        arrLog = new ArrayList();
                        arrLog.Add("写入空桶试机开始");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.COM, LogTypeName);

                        IOPCGroupEmptyMachine.AsyncWrite(IOPCGroupEmptyMachine.DeviceGroup.ListItems.ToArray(), IOPCGroupEmptyMachine.DeviceGroup.TransactionID);

                        arrLog = new ArrayList();
                        arrLog.Add("写入空桶试机结束");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.COM, LogTypeName);
                        break;

                }
            }
            catch (Exception ex)
            {
                // An exception in any case stops that case before or during its write, and is only
                // logged.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERR);
            }
        }


        /// <summary>
        /// 保存双精度浮点参数(系统参数)
        /// </summary>
        /// <param name="systemSettingType"></param>
        /// <param name="dicValue">key值客户端ClientHandle</param>
        public void MSaveDoubleParameter(SystemEnum.SystemSettingTypeEnum systemSettingType, Dictionary<int, double> dicValue)
        {
            // Writes numeric system parameters. Each value is converted to a whole number scaled
            // by the item's DecimalDigit and then written as the whole group.
            try
            {
                switch (systemSettingType)
                {
                    // Setting types not matched by a case fall out of the switch without writing
                    // anything.
                    case SystemEnum.SystemSettingTypeEnum.VibrationOpen:
                        // The group is reset first, as in the boolean method, so items not in
                        // dicValue do not carry earlier values.
                        IOPCGroupVibrationOpen.ResetDeviceGroupValue();
                        foreach (int clientHandlerNumber in dicValue.Keys)
                        {
                            foreach (Item deviceItem in IOPCGroupVibrationOpen.DeviceGroup.ListItems)
                            {
                                if (clientHandlerNumber == deviceItem.ClientHandle)
                                {
                                    // Value = floor(input × 10^DecimalDigit), computed in decimal.
                                    // Examples: 2.5 with DecimalDigit 1 gives 25; 1.239 with 2
                                    // gives floor(123.9) = 123, which truncates; -1.25 with 1
                                    // gives floor(-12.5) = -13. NaN, infinity or values too large
                                    // for decimal throw, and the error is caught and logged, so
                                    // nothing is written.
                                    deviceItem.Value = (double)Math.Floor((decimal)dicValue[clientHandlerNumber] * (decimal)Math.Pow(10.0, deviceItem.DecimalDigit));
                                    break;
                                }
                            }
                        }

                        arrLog = new ArrayList();
                        arrLog.Add("写入气锤振动开时间开始");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.COM, LogTypeName);

                        // The whole group is written. The vibration-open write handler reports the
                        // outcome later.
                        IOPCGroupVibrationOpen.AsyncWrite(IOPCGroupVibrationOpen.DeviceGroup.ListItems.ToArray(), IOPCGroupVibrationOpen.DeviceGroup.TransactionID);

                        arrLog = new ArrayList();
                        arrLog.Add("写入气锤振动开时间结束");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.COM, LogTypeName);
                        break;
                    case SystemEnum.SystemSettingTypeEnum.VibrationClose:
                        // Same conversion and write for the vibration-close time.
                        IOPCGroupVibrationClose.ResetDeviceGroupValue();
                        foreach (int clientHandlerNumber in dicValue.Keys)
                        {
                            foreach (Item deviceItem in IOPCGroupVibrationClose.DeviceGroup.ListItems)
                            {
                                if (clientHandlerNumber == deviceItem.ClientHandle)
                                {
                                    // Same scaling rule as vibration-open. For example, 0.3 with
                                    // DecimalDigit 1 is written as 3.
                                    deviceItem.Value = (double)Math.Floor((decimal)dicValue[clientHandlerNumber] * (decimal)Math.Pow(10.0, deviceItem.DecimalDigit));
                                    break;
                                }
                            }
                        }

                        arrLog = new ArrayList();
                        arrLog.Add("写入气锤振动关时间开始");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.COM, LogTypeName);

                        IOPCGroupVibrationClose.AsyncWrite(IOPCGroupVibrationClose.DeviceGroup.ListItems.ToArray(), IOPCGroupVibrationClose.DeviceGroup.TransactionID);

                        arrLog = new ArrayList();
                        arrLog.Add("写入气锤振动关时间结束");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.COM, LogTypeName);
                        break;
                    case SystemEnum.SystemSettingTypeEnum.MeasuringTimeout:
                        // Same conversion and write for the bucket measuring timeout.
                        IOPCGroupMeasuringTimeout.ResetDeviceGroupValue();
                        foreach (int clientHandlerNumber in dicValue.Keys)
                        {
                            foreach (Item deviceItem in IOPCGroupMeasuringTimeout.DeviceGroup.ListItems)
                            {
                                if (clientHandlerNumber == deviceItem.ClientHandle)
                                {
                                    deviceItem.Value = (double)Math.Floor((decimal)dicValue[clientHandlerNumber] * (decimal)Math.Pow(10.0, deviceItem.DecimalDigit));
                                    break;
                                }
                            }
                        }

                        arrLog = new ArrayList();
                        arrLog.Add("写入桶计量超时时间开始");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.COM, LogTypeName);

                        IOPCGroupMeasuringTimeout.AsyncWrite(IOPCGroupMeasuringTimeout.DeviceGroup.ListItems.ToArray(), IOPCGroupMeasuringTimeout.DeviceGroup.TransactionID);

                        arrLog = new ArrayList();
                        arrLog.Add("写入桶计量超时时间结束");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.COM, LogTypeName);

                        break;
                    case SystemEnum.SystemSettingTypeEnum.OtherSystemParameter:
                        // Same conversion and write for the group of other system parameters.
                        IOPCGroupOtherSystemParameter.ResetDeviceGroupValue();
                        foreach (int clientHandlerNumber in dicValue.Keys)
                        {
                            foreach (Item deviceItem in IOPCGroupOtherSystemParameter.DeviceGroup.ListItems)
                            {
                                if (clientHandlerNumber == deviceItem.ClientHandle)
                                {
                                    // Each item uses its own DecimalDigit, so items in one group
                                    // can be scaled differently.
                                    deviceItem.Value = (double)Math.Floor((decimal)dicValue[clientHandlerNumber] * (decimal)Math.Pow(10.0, deviceItem.DecimalDigit));
                                    break;
                                }
                            }
                        }

                        arrLog = new ArrayList();
                        arrLog.Add("写入其他参数开始");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.COM, LogTypeName);

                        IOPCGroupOtherSystemParameter.AsyncWrite(IOPCGroupOtherSystemParameter.DeviceGroup.ListItems.ToArray(), IOPCGroupOtherSystemParameter.DeviceGroup.TransactionID);

                        arrLog = new ArrayList();
                        arrLog.Add("写入其他参数结束");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.COM, LogTypeName);
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERR);
            }
        }

        /// <summary>
        /// 调用设定参数
        /// </summary>
        /// <param name="systemSettingType"></param>
        public void MGetParameter(SystemEnum.SystemSettingTypeEnum systemSettingType)
        {
            // Starts an asynchronous read of the group chosen by systemSettingType and returns at
            // once. The values come back only through that group's read-complete handler.
            try
            {
                switch (systemSettingType)
                {
                    // The default setting type, and any type not listed, reads nothing.
                    case SystemEnum.SystemSettingTypeEnum.defualt:
                        return;
                    case SystemEnum.SystemSettingTypeEnum.VibrationOpen:
                        // The result arrives in the group's read-complete handler, which scales
                        // values back and reports them through EGetDoubleParameterComplete.
                        IOPCGroupVibrationOpen.AsyncRead(null, IOPCGroupVibrationOpen.DeviceGroup.TransactionID);
                        break;
                    case SystemEnum.SystemSettingTypeEnum.VibrationClose:
                        IOPCGroupVibrationClose.AsyncRead(null, IOPCGroupVibrationClose.DeviceGroup.TransactionID);
                        break;
                    case SystemEnum.SystemSettingTypeEnum.MeasuringTimeout:
                        IOPCGroupMeasuringTimeout.AsyncRead(null, IOPCGroupMeasuringTimeout.DeviceGroup.TransactionID);
                        break;
                    case SystemEnum.SystemSettingTypeEnum.OtherSystemParameter:
                        IOPCGroupOtherSystemParameter.AsyncRead(null, IOPCGroupOtherSystemParameter.DeviceGroup.TransactionID);
                        break;
                    case SystemEnum.SystemSettingTypeEnum.MachineType:
                        // The machine-type, bucket-type and empty-machine groups are read the same
                        // way, passing null for the item list and the group's TransactionID.
                        IOPCGroupMachineType.AsyncRead(null, IOPCGroupMachineType.DeviceGroup.TransactionID);
                        break;
                    case SystemEnum.SystemSettingTypeEnum.BucketType:
                        IOPCGroupBlankingWay.AsyncRead(null, IOPCGroupBlankingWay.DeviceGroup.TransactionID);
                        break;
                    case SystemEnum.SystemSettingTypeEnum.EmptyMachine:
                        IOPCGroupEmptyMachine.AsyncRead(null, IOPCGroupEmptyMachine.DeviceGroup.TransactionID);
                        break;

                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERR);
            }
        }


        #region 气锤振动开参数设置

        /// <summary>
        /// 节点初始化（气缸振动开时间）
        /// </summary>
        private void InitLoadVibrationOpen()
        {
            // Creates the vibration-open group and attaches both its write-complete and
            // read-complete handlers. If creation fails, the group stays unset and later reads or
            // writes on it throw inside their own try blocks.
            try
            {
                IOPCGroupVibrationOpen = IOPCServer.CreateGroup(IDeviceChannel, "VibrationOpen", null);
                IOPCGroupVibrationOpen.AsyncWriteComplete += IOPCGroupVibrationOpen_AsyncWriteComplete;
                IOPCGroupVibrationOpen.AsyncReadComplete += IOPCGroupVibrationOpen_AsyncReadComplete;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERR);
            }
        }

        /// <summary>
        /// Read-complete handler. It checks every item, converts the raw values back to doubles,
        /// and reports them to subscribers.
        /// </summary>
        private void IOPCGroupVibrationOpen_AsyncReadComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                // A read counts as good only if the array is not null and every item has ResultID
                // true and a Quality other than "bad" (compared case-insensitively). A null
                // Quality throws inside ToLower and is only logged.
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID || v.Quality.ToLower() == "bad").Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("获取气锤振动开时间成功");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.COM, LogTypeName);

                    // The dictionary is keyed by ClientHandle, matching the keys that
                    // MSaveDoubleParameter accepts. This lets a caller pass the same dictionary
                    // back to save it.
                    var dicQueryResult = new Dictionary<int, double>();

                    //获取通讯块中的值
                    foreach (Item item in ItemValues)
                    {
                        // If two items share a ClientHandle, only the first one read is kept.
                        if (!dicQueryResult.ContainsKey(item.ClientHandle))
                        {
                            // Reverses the scaling used when saving: value = DecimalValue /
                            // 10^DecimalDigit. For example, 25 with DecimalDigit 1 gives 2.5.
                            dicQueryResult.Add(item.ClientHandle, item.DecimalValue / Math.Pow(10.0, item.DecimalDigit));
                        }
                    }

                    //回发查询的值
                    if (EGetDoubleParameterComplete != null)
                    {
                        // Subscribers run synchronously on the same thread as this handler. An
                        // exception they throw is caught and logged here.
                        EGetDoubleParameterComplete(SystemEnum.SystemSettingTypeEnum.VibrationOpen, dicQueryResult);
                    }
                }
                else
                {
                    // A failed read only logs. EGetDoubleParameterComplete is not raised, so a
                    // caller waiting for it gets nothing.
                    arrLog = new ArrayList();
                    arrLog.Add("获取气锤振动开时间失败");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.COM, LogTypeName);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERR);
            }
        }

        /// <summary>
        /// Write-complete handler for vibration-open. It uses the same success rule as the other
        /// write handlers: every item must have ResultID true.
        /// </summary>
        private void IOPCGroupVibrationOpen_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("保存气锤振动开时间 成功");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.COM, LogTypeName);

                    // ESaveParameterComplete is called only when every item was written. A failed save is only logged
                    // and, unlike pause and auto/manual, is not retried.
                    if (ESaveParameterComplete != null)
                    {
                        ESaveParameterComplete(SystemEnum.SystemSettingTypeEnum.VibrationOpen);
                    }
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("保存气锤振动开时间 失败");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.COM, LogTypeName);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERR);
            }
        }

        #endregion


        #region 气锤振动关参数设置

        /// <summary>
        /// 节点初始化（气缸振动关时间）
        /// </summary>
        private void InitLoadVibrationClose()
        {
            try
            {
                // Creates the vibration-close group and attaches both handlers, in the same way as
                // vibration-open.
                IOPCGroupVibrationClose = IOPCServer.CreateGroup(IDeviceChannel, "VibrationClose", null);
                IOPCGroupVibrationClose.AsyncWriteComplete += IOPCGroupVibrationClose_AsyncWriteComplete;
                IOPCGroupVibrationClose.AsyncReadComplete += IOPCGroupVibrationClose_AsyncReadComplete;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERR);
            }
        }

        /// <summary>
        /// Read-complete handler for vibration-close. It uses the same quality check, duplicate
        /// rule and scaling as vibration-open.
        /// </summary>
        private void IOPCGroupVibrationClose_AsyncReadComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID || v.Quality.ToLower() == "bad").Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("获取气锤振动关时间成功");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.COM, LogTypeName);

                    var dicQueryResult = new Dictionary<int, double>();

                    //获取通讯块中的值
                    foreach (Item item in ItemValues)
                    {
                        if (!dicQueryResult.ContainsKey(item.ClientHandle))
                        {
                            // Reverses the save scaling. For example, 150 with DecimalDigit 2
                            // gives 1.5.
                            dicQueryResult.Add(item.ClientHandle, item.DecimalValue / Math.Pow(10.0, item.DecimalDigit));
                        }
                    }

                    //回发查询的值
                    if (EGetDoubleParameterComplete != null)
                    {
                        // Reports the values under VibrationClose, so subscribers can tell which
                        // group the dictionary came from.
                        EGetDoubleParameterComplete(SystemEnum.SystemSettingTypeEnum.VibrationClose, dicQueryResult);
                    }
                }
                else
                {
                    // On failure, only a log line is written and no event is raised.
                    arrLog = new ArrayList();
                    arrLog.Add("获取气锤振动关时间失败");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.COM, LogTypeName);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERR);
            }
        }

        private void IOPCGroupVibrationClose_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                // A successful save notifies through ESaveParameterComplete, and a failed one is only logged, as for
                // vibration-open.
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("保存气锤振动关时间 成功");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.COM, LogTypeName);

                    if (ESaveParameterComplete != null)
                    {
                        ESaveParameterComplete(SystemEnum.SystemSettingTypeEnum.VibrationClose);
                    }
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("保存气锤振动关时间 失败");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.COM, LogTypeName);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERR);
            }
        }

        #endregion
        #region 计量超时时间

        /// <summary>
        /// 节点初始化（计量超时时间）
        /// </summary>
        private void InitLoadMeasuringTimeout()
        {
            try
            {
                // Creates the measuring-timeout group and attaches its write-complete and
                // read-complete handlers. MSaveDoubleParameter and MGetParameter use this group
                // for MeasuringTimeout.
                IOPCGroupMeasuringTimeout = IOPCServer.CreateGroup(IDeviceChannel, "MeasuringTimeout", null);
                IOPCGroupMeasuringTimeout.AsyncWriteComplete += IOPCGroupMeasuringTimeout_AsyncWriteComplete;
                IOPCGroupMeasuringTimeout.AsyncReadComplete += IOPCGroupMeasuringTimeout_AsyncReadComplete;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERR);
            }
        }

        /// <summary>
        /// Read-complete handler for the measuring timeout. It applies the same rules as the other
        /// read handlers and reports the values under MeasuringTimeout.
        /// </summary>
        private void IOPCGroupMeasuringTimeout_AsyncReadComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID || v.Quality.ToLower() == "bad").Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("获取计量超时时间成功");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.COM, LogTypeName);

                    var dicQueryResult = new Dictionary<int, double>();

                    //获取通讯块中的值
                    foreach (Item item in ItemValues)
                    {
                        if (!dicQueryResult.ContainsKey(item.ClientHandle))
                        {
                            // For example, a raw 300 with DecimalDigit 1 is reported as 30.
                            dicQueryResult.Add(item.ClientHandle, item.DecimalValue / Math.Pow(10.0, item.DecimalDigit));
                        }
                    }

                    //回发查询的值
                    if (EGetDoubleParameterComplete != null)
                    {
                        EGetDoubleParameterComplete(SystemEnum.SystemSettingTypeEnum.MeasuringTimeout, dicQueryResult);
                    }
                }
                else
                {
                    // A failed or bad-quality read only logs, and subscribers are not notified.
                    arrLog = new ArrayList();
                    arrLog.Add("获取计量超时时间失败");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.COM, LogTypeName);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERR);
            }
        }


        #endregion

        #endregion
    }
}
