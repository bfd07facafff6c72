/*
 * Sets up and handles OPC groups for a scale machine's settings, alarm and barcode signals. Each
 * InitLoad method creates a named group on IDeviceChannel and attaches its completion handlers.
 * Read completions turn the returned items into dictionaries keyed by ClientHandle and raise
 * EGetDoubleParameterComplete or EGetBoolenParameterComplete, and write completions raise
 * ESaveParameterComplete with a setting type. Alarm and barcode writes run on tasks behind the
 * isPCAlarm and isBarcodeCodeScanning flags, which the completion handlers set back to true. These
 * writes encode what they wrote as an offset from the group's TransactionID, and their completion
 * handlers use the request handle to log, retry or start countdown timers. Every handler replaces
 * the shared arrLog field just before it logs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.Timers;
using System.Threading.Tasks;
using OPC.FendaFen.Business.Common.SystemManage;

using Common;
using DeviceServiceEx;
using DeviceServiceEx.Device;
using DeviceServiceEx.NetWork.ReceiveEvent;
using System.Threading;
using AutoScale.Common;
using AutoScale.Model.DetailModel;

namespace OPC.FendaFen.Business.CustomScale
{
    internal partial class Scale
    {
        /// <summary>
        /// 保存计量超时时间参数
        /// </summary>
        /// <param name="itemValues"></param>
        /// <param name="requestHandle"></param>
        private void IOPCGroupMeasuringTimeout_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                // A write counts as successful only when ItemValues is non-null and no item has
                // ResultID false; an empty array passes the check, while a null one goes to the
                // failure branch.
                if (ItemValues != null && ItemValues.Where(v => v.ResultID == false).Count() == 0)
                {
                    //写入成功 
                    //写入完成后回报写入的值，用于UI判断自己写
                    arrLog = new ArrayList();
                    arrLog.Add("保存计量超时时间 成功");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OpcRead, LogTypeName);
                    if (ESaveParameterComplete != null)
                    {
                        // ESaveParameterComplete gets only the setting type, never the values written. A partly
                        // failed write gives no callback and is only logged.
                        ESaveParameterComplete(SystemEnum.SystemSettingTypeEnum.MeasuringTimeout);
                    }
                }
                else
                {
                    //写入失败
                    arrLog = new ArrayList();
                    arrLog.Add("保存计量超时时间 失败");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OpcRead, LogTypeName);
                }
            }
            catch (Exception ex)
            {
                // Any exception in the check, logging or callback is logged as an error and
                // swallowed, so no event is raised and nothing propagates to whoever raised the
                // completion.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 实例化其他参数
        /// </summary>
        private void InitLoadOtherSystemParameter()
        {
            // Creates the group by name on IDeviceChannel and then subscribes both completion
            // handlers; if CreateGroup throws, the field keeps its previous value, no handlers are
            // attached and the exception is only logged.
            try
            {
                //加载其它参数初始化
                IOPCGroupOtherSystemParameter = IOPCServer.CreateGroup(IDeviceChannel, "OtherSystemParameter");
                // Results of reads and writes issued on this group arrive in the two handlers
                // below.
                IOPCGroupOtherSystemParameter.AsyncWriteComplete += new AsyncWriteCompleteEventHandler(IOPCGroupOtherSystemParameter_AsyncWriteComplete);
                IOPCGroupOtherSystemParameter.AsyncReadComplete += new AsyncReadCompleteEventHandler(IOPCGroupOtherSystemParameter_AsyncReadComplete);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 读取其它参数
        /// </summary>
        /// <param name="itemValues"></param>
        /// <param name="requestHandle"></param>
        private void IOPCGroupOtherSystemParameter_AsyncReadComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                // A read succeeds only when every item has ResultID true and none has a Quality of
                // bad in any letter case; one bad item discards the whole batch, so no partial
                // dictionary is ever raised.
                if (ItemValues != null && ItemValues.Where(v => v.ResultID == false || v.Quality.ToLower() == "bad").Count() == 0)
                {
                    //读取成功 
                    arrLog = new ArrayList();
                    arrLog.Add("获取其他参数成功");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OpcRead, LogTypeName);

                    Dictionary<int, double> dic = new Dictionary<int, double>();
                    foreach (Item item in ItemValues)
                    {
                        // If two items share a ClientHandle, the first one's value is kept and
                        // later ones are ignored.
                        if (!dic.ContainsKey(item.ClientHandle))
                        {
                            // The raw DecimalValue is shifted by DecimalDigit decimal places: 1234
                            // with DecimalDigit 2 becomes 1234 / 10^2 = 12.34, and DecimalDigit 0
                            // leaves the value unchanged.
                            dic.Add(item.ClientHandle, item.DecimalValue / Math.Pow(10, item.DecimalDigit));
                        }
                    }
                    if (EGetDoubleParameterComplete != null)
                    {
                        // Numeric settings go out through EGetDoubleParameterComplete as doubles keyed by ClientHandle.
                        // The boolean groups use EGetBoolenParameterComplete instead.
                        EGetDoubleParameterComplete(SystemEnum.SystemSettingTypeEnum.OtherSystemParameter, dic);
                    }
                }
                else
                {
                    //读取失败
                    arrLog = new ArrayList();
                    arrLog.Add("获取其他参数失败");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OpcRead, LogTypeName);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 保存其它参数
        /// </summary>
        /// <param name="itemValues"></param>
        /// <param name="requestHandle"></param>
        private void IOPCGroupOtherSystemParameter_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                // Same success rule as the measuring-timeout save: a single item with ResultID
                // false fails the whole save and raises no event.
                if (ItemValues != null && ItemValues.Where(v => v.ResultID == false).Count() == 0)
                {
                    //写入成功 
                    //写入完成后回报写入的值，用于UI判断自己写
                    arrLog = new ArrayList();
                    arrLog.Add("保存其他参数 成功");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OpcRead, LogTypeName);
                    if (ESaveParameterComplete != null)
                    {
                        ESaveParameterComplete(SystemEnum.SystemSettingTypeEnum.OtherSystemParameter);
                    }
                }
                else
                {
                    //写入失败
                    arrLog = new ArrayList();
                    arrLog.Add("保存其他参数 失败");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OpcRead, LogTypeName);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 实例化机台类型
        /// </summary>
        private void InitLoadMachineType()
        {
            try
            {
                //加载机台类型初始化
                IOPCGroupMachineType = IOPCServer.CreateGroup(IDeviceChannel, "MachineType");
                IOPCGroupMachineType.AsyncWriteComplete += new AsyncWriteCompleteEventHandler(IOPCGroupMachineType_AsyncWriteComplete);
                IOPCGroupMachineType.AsyncReadComplete += new AsyncReadCompleteEventHandler(IOPCGroupMachineType_AsyncReadComplete);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 读取机台类型
        /// </summary>
        /// <param name="itemValues"></param>
        /// <param name="requestHandle"></param>
        private void IOPCGroupMachineType_AsyncReadComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                if (ItemValues != null && ItemValues.Where(v => v.ResultID == false || v.Quality.ToLower() == "bad").Count() == 0)
                {
                    //读取成功 
                    arrLog = new ArrayList();
                    arrLog.Add("获取机台类型成功");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OpcRead, LogTypeName);

                    // Machine-type values are booleans, one per ClientHandle, taken without any
                    // scaling.
                    Dictionary<int, bool> dic = new Dictionary<int, bool>();
                    foreach (Item item in ItemValues)
                    {
                        if (!dic.ContainsKey(item.ClientHandle))
                        {
                            // As with the numeric read, a repeated ClientHandle keeps the first
                            // item's value.
                            dic.Add(item.ClientHandle, item.BooleanValue);
                        }
                    }
                    if (EGetBoolenParameterComplete != null)
                    {
                        EGetBoolenParameterComplete(SystemEnum.SystemSettingTypeEnum.MachineType, dic);
                    }
                }
                else
                {
                    //读取失败
                    arrLog = new ArrayList();
                    arrLog.Add("获取其他参数失败");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OpcRead, LogTypeName);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 保存机台类型
        /// </summary>
        /// <param name="itemValues"></param>
        /// <param name="requestHandle"></param>
        private void IOPCGroupMachineType_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                if (ItemValues != null && ItemValues.Where(v => v.ResultID == false).Count() == 0)
                {
                    //写入成功 
                    //写入完成后回报写入的值，用于UI判断自己写
                    arrLog = new ArrayList();
                    arrLog.Add("保存机台类型 成功");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OpcRead, LogTypeName);
                    if (ESaveParameterComplete != null)
                    {
                        ESaveParameterComplete(SystemEnum.SystemSettingTypeEnum.MachineType);
                    }
                }
                else
                {
                    //写入失败
                    arrLog = new ArrayList();
                    arrLog.Add("保存机台类型 失败");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OpcRead, LogTypeName);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 实例化下料方式
        /// </summary>
        private void InitLoadBlankingWay()
        {
            try
            {
                //加载下料方式初始化
                IOPCGroupBlankingWay = IOPCServer.CreateGroup(IDeviceChannel, "BlankingWay", new DataChangeEventHandler(BlankingWayDataChangeHandler));
                // Unlike the other groups here, this one is also created with a data-change
                // handler, so data-change notifications go to BlankingWayDataChangeHandler besides
                // the explicit read and write completions.
                IOPCGroupBlankingWay.AsyncWriteComplete += new AsyncWriteCompleteEventHandler(IOPCGroupBlankingWay_AsyncWriteComplete);
                IOPCGroupBlankingWay.AsyncReadComplete += new AsyncReadCompleteEventHandler(IOPCGroupBlankingWay_AsyncReadComplete);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 读取下料方式
        /// </summary>
        /// <param name="itemValues"></param>
        /// <param name="requestHandle"></param>
        private void IOPCGroupBlankingWay_AsyncReadComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                // Same all-items rule as the other reads; the booleans are collected by
                // ClientHandle the same way as for machine type.
                if (ItemValues != null && ItemValues.Where(v => v.ResultID == false || v.Quality.ToLower() == "bad").Count() == 0)
                {
                    //读取成功 
                    arrLog = new ArrayList();
                    arrLog.Add("获取下料方式成功");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OpcRead, LogTypeName);

                    Dictionary<int, bool> dic = new Dictionary<int, bool>();
                    foreach (Item item in ItemValues)
                    {
                        if (!dic.ContainsKey(item.ClientHandle))
                        {
                            dic.Add(item.ClientHandle, item.BooleanValue);
                        }
                    }
                    if (EGetBoolenParameterComplete != null)
                    {
                        // The discharge-mode group reports under BucketType, not under a
                        // BlankingWay value. The consumer of EGetBoolenParameterComplete and ESaveParameterComplete must listen for
                        // BucketType.
                        EGetBoolenParameterComplete(SystemEnum.SystemSettingTypeEnum.BucketType, dic);
                    }
                }
                else
                {
                    //读取失败
                    arrLog = new ArrayList();
                    arrLog.Add("获取下料方式失败");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OpcRead, LogTypeName);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 保存下料方式
        /// </summary>
        /// <param name="itemValues"></param>
        /// <param name="requestHandle"></param>
        private void IOPCGroupBlankingWay_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                if (ItemValues != null && ItemValues.Where(v => v.ResultID == false).Count() == 0)
                {
                    //写入成功 
                    //写入完成后回报写入的值，用于UI判断自己写
                    arrLog = new ArrayList();
                    arrLog.Add("保存下料方式 成功");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OpcRead, LogTypeName);
                    if (ESaveParameterComplete != null)
                    {
                        // The save completion also reports BucketType, matching the read handler.
                        ESaveParameterComplete(SystemEnum.SystemSettingTypeEnum.BucketType);
                    }
                }
                else
                {
                    //写入失败
                    arrLog = new ArrayList();
                    arrLog.Add("保存下料方式 失败");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OpcRead, LogTypeName);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 下料方式变化事件,分成两次下工艺和一次下工艺两种方式
        /// </summary>
        /// <param name="subscriptionHandle"></param>
        /// <param name="requestHandle"></param>
        /// <param name="values"></param>
        private void BlankingWayDataChangeHandler(object subscriptionHandle, object requestHandle, Item[] values)
        {
            try
            {
                if (values != null)
                {
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 实例化空桶试机
        /// </summary>
        private void InitLoadEmptyMachine()
        {
            try
            {
                //加载空桶试机初始化
                IOPCGroupEmptyMachine = IOPCServer.CreateGroup(IDeviceChannel, "EmptyMachine");
                IOPCGroupEmptyMachine.AsyncWriteComplete += new AsyncWriteCompleteEventHandler(IOPCGroupEmptyMachine_AsyncWriteComplete);
                IOPCGroupEmptyMachine.AsyncReadComplete += new AsyncReadCompleteEventHandler(IOPCGroupEmptyMachine_AsyncReadComplete);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 读取空桶
        /// </summary>
        /// <param name="itemValues"></param>
        /// <param name="requestHandle"></param>
        private void IOPCGroupEmptyMachine_AsyncReadComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                if (ItemValues != null && ItemValues.Where(v => v.ResultID == false || v.Quality.ToLower() == "bad").Count() == 0)
                {
                    //读取成功 
                    arrLog = new ArrayList();
                    arrLog.Add("获取空桶试机成功");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OpcRead, LogTypeName);

                    Dictionary<int, bool> dic = new Dictionary<int, bool>();
                    foreach (Item item in ItemValues)
                    {
                        if (!dic.ContainsKey(item.ClientHandle))
                        {
                            // Empty-bucket test values are taken as BooleanValue per ClientHandle,
                            // first occurrence winning.
                            dic.Add(item.ClientHandle, item.BooleanValue);
                        }
                    }
                    if (EGetBoolenParameterComplete != null)
                    {
                        EGetBoolenParameterComplete(SystemEnum.SystemSettingTypeEnum.EmptyMachine, dic);
                    }
                }
                else
                {
                    //读取失败
                    arrLog = new ArrayList();
                    arrLog.Add("获取空桶试机失败");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OpcRead, LogTypeName);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 保存空桶试机
        /// </summary>
        /// <param name="itemValues"></param>
        /// <param name="requestHandle"></param>
        private void IOPCGroupEmptyMachine_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                if (ItemValues != null && ItemValues.Where(v => v.ResultID == false).Count() == 0)
                {
                    //写入成功 
                    //写入完成后回报写入的值，用于UI判断自己写
                    arrLog = new ArrayList();
                    arrLog.Add("保存空桶试机 成功");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OpcRead, LogTypeName);
                    if (ESaveParameterComplete != null)
                    {
                        ESaveParameterComplete(SystemEnum.SystemSettingTypeEnum.EmptyMachine);
                    }
                }
                else
                {
                    //写入失败
                    arrLog = new ArrayList();
                    arrLog.Add("保存空桶试机 失败");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OpcRead, LogTypeName);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 加载报警服务
        /// </summary>
        private void InitLoadPCAlarm()
        {
            try
            {
                //加载报警初始化
                IOPCGroupPCAlarm = IOPCServer.CreateGroup(IDeviceChannel, "PCAlarm");
                // Only a write-complete handler is attached; the alarm group has no read-complete
                // handler.
                IOPCGroupPCAlarm.AsyncWriteComplete += new AsyncWriteCompleteEventHandler(IOPCGroupPCAlarm_AsyncWriteComplete);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 报警写入服务
        /// </summary>
        /// <param name="value"></param>
        public void MPCAlarmWrite(bool value)
        {
            try
            {
                // When isPCAlarm is false the call is dropped with an in-progress log entry, not
                // queued; the completion handler and the catch below are what set the flag back to
                // true.
                if (!isPCAlarm)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("写入报警值过程中........");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OpcRead, LogTypeName);
                    return;
                }
                // The write is built and issued on a separate task, so this method returns before
                // anything is sent; the catch below covers creating and starting the task, not the
                // work inside it.
                Task task = new Task(() =>
                {
                    // If InitLoadPCAlarm has not created the group, the task does nothing, no
                    // completion arrives, and isPCAlarm is left as it was.
                    if (IOPCGroupPCAlarm != null)
                    {
                        Dictionary<int, object> dic = new Dictionary<int, object>();
                        // The written value is encoded in the key: true goes under TransactionID
                        // with value 1, false under TransactionID + 1 with value 0. With
                        // TransactionID 50, alarm on uses key 50 and alarm off uses key 51.
                        if (value)
                        {
                            dic.Add(IOPCGroupPCAlarm.DeviceGroup.TransactionID, 1);
                        }
                        else
                        {
                            dic.Add(IOPCGroupPCAlarm.DeviceGroup.TransactionID + 1, 0);
                        }
                        // The dictionary goes through DeviceGroup.GetHandle and the result is
                        // handed to AsyncWrite; the outcome comes back in
                        // IOPCGroupPCAlarm_AsyncWriteComplete.
                        IOPCGroupPCAlarm.AsyncWrite(IOPCGroupPCAlarm.DeviceGroup.GetHandle(dic));
                    }
                });
                task.Start();
            }
            catch (Exception ex)
            {
                // If starting the task throws, the flag is set back to true so later alarm writes
                // are not turned away.
                isPCAlarm = true;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 报警保存
        /// </summary>
        /// <param name="itemValues"></param>
        /// <param name="requestHandle"></param>
        private void IOPCGroupPCAlarm_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                // The flag is set back first, before any check, so both outcomes let the next
                // MPCAlarmWrite through, including the retry calls further down.
                isPCAlarm = true;
                int transactionId;
                // A handle that does not parse as an int leaves transactionId at 0, which is then
                // taken as the false write unless TransactionID itself is 0.
                int.TryParse(requestHandle.ToString(), out transactionId);
                // Handles equal to TransactionID are reported as the true write; any other handle
                // is reported as the false write.
                if (ItemValues != null && ItemValues.Where(v => v.ResultID == false).Count() == 0)
                {
                    //写入成功 
                    //写入完成后回报写入的值，用于UI判断自己写
                    if (transactionId == IOPCGroupPCAlarm.DeviceGroup.TransactionID)
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("PC Alarm True 成功");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OpcRead, LogTypeName);
                    }
                    else
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("PC Alarm False 成功");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OpcRead, LogTypeName);
                    }
                }
                else
                {
                    //写入失败
                    if (transactionId == IOPCGroupPCAlarm.DeviceGroup.TransactionID)
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("PC Alarm True 失败");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OpcRead, LogTypeName);
                        // A failed write is re-issued with the same value; each failure triggers
                        // another call, so a write that keeps failing keeps being retried.
                        MPCAlarmWrite(true);
                    }
                    else
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("PC Alarm False 失败");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OpcRead, LogTypeName);
                        MPCAlarmWrite(false);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 加载条码扫描服务
        /// </summary>
        private void InitLoadBarcodeCodeScanning()
        {
            try
            {
                //加载条码扫描初始化
                IOPCGroupBarcodeCodeScanning = IOPCServer.CreateGroup(IDeviceChannel, "BarcodeCodeScanning");
                IOPCGroupBarcodeCodeScanning.AsyncWriteComplete += new AsyncWriteCompleteEventHandler(IOPCGroupBarcodeCodeScanning_AsyncWriteComplete);
                // Both timers are created disabled; ScanBarcodeOKCountdown starts the scan-flag
                // timer and the write completion calls BucketNOTimerCountdown for the bucket
                // timer.
                BucketNOTimer = new System.Timers.Timer();
                BucketNOTimer.Enabled = false;
                // Intervals are in milliseconds: 8000 ms for the bucket-number timer, 2000 ms for
                // the scan-complete timer.
                BucketNOTimer.Interval = 8000;
                BucketNOTimer.Elapsed += new ElapsedEventHandler(BucketNOTimer_Elapsed);

                ScanBarcodeOKTimer = new System.Timers.Timer();
                ScanBarcodeOKTimer.Enabled = false;
                ScanBarcodeOKTimer.Interval = 2000;
                ScanBarcodeOKTimer.Elapsed += new ElapsedEventHandler(ScanBarcodeOKTimer_Elapsed);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 扫描完成写入服务
        /// </summary>
        /// <param name="ScanOK"></param>
        public void MScanBarcodeComplete(int BucketNO, bool ScanOK)
        {
            try
            {
                // Entries are named here and turned into TransactionID offsets by
                // BarcodeCodeScanningWrite.
                Dictionary<string, int> dic = new Dictionary<string, int>();
                if (ScanOK)
                {
                    // The scan-complete flag is added only when ScanOK is true; a failed scan
                    // sends the bucket number alone.
                    dic.Add("BarcodeScanningOK", 1);
                }
                // BucketNo is always added; a BucketNO of 0 or less is later written under the
                // reset offset TransactionID + 1 instead of + 3.
                dic.Add("BucketNo", BucketNO);
                 arrLog = new ArrayList();
                        arrLog.Add(string.Format( "机台{0},扫描完成写入旗标和桶号{1},扫描完成旗标{2}============================================================",LineNo,BucketNO,ScanOK));
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OpcRead, TypeHelper.GetIns().GetDescription<SystemEnum.LogTypeEnum>(SystemEnum.LogTypeEnum.Barcode) +LogTypeName);
                BarcodeCodeScanningWrite(dic);
            }
            catch(Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 扫描服务过程控制
        /// </summary>
        /// <param name="dicValue"></param>
        private void BarcodeCodeScanningWrite(Dictionary<string, int> dicValue)
        {
            try
            {
                // Same gate as MPCAlarmWrite, using isBarcodeCodeScanning; a call made while the
                // flag is false is logged and dropped, not queued.
                if (!isBarcodeCodeScanning)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("写入扫描旗标过程中........");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OpcRead, TypeHelper.GetIns().GetDescription<SystemEnum.LogTypeEnum>(SystemEnum.LogTypeEnum.Barcode) + LogTypeName);
                    return;
                }
                // Runs the write on a separate task; the outer catch covers starting it, not its
                // body.
                Task task = new Task(() =>
                {
                    if (IOPCGroupBarcodeCodeScanning != null)
                    {
                        //先订阅写入通道
                        Dictionary<int, object> dic = new Dictionary<int, object>();
                        // A null or empty dictionary sends nothing, and then no completion arrives
                        // to change isBarcodeCodeScanning.
                        if (dicValue != null && dicValue.Count > 0)
                        {
                            // Keys other than BucketNo and BarcodeScanningOK are skipped. With
                            // TransactionID 200, BucketNo 7 plus BarcodeScanningOK 1 gives 203 → 7
                            // and 202 → 1, while BucketNo 0 alone gives 201 → 0.
                            foreach (KeyValuePair<string, int> item in dicValue)
                            {
                                // Each entry is keyed at the offset the completion handler reads:
                                // a bucket number at TransactionID+3 (its reset to 0 at +1), and
                                // the scan-complete flag at +2.
                                if (item.Key == "BucketNo")
                                {
                                    //条形码
                                    dic.Add(IOPCGroupBarcodeCodeScanning.DeviceGroup.TransactionID + (item.Value > 0 ? 3 : 1), item.Value);
                                }
                                else if (item.Key == "BarcodeScanningOK")
                                {
                                    dic.Add(IOPCGroupBarcodeCodeScanning.DeviceGroup.TransactionID + 2, item.Value);
                                }
                            }

                            // All entries go out in a single AsyncWrite, whose result comes back
                            // in IOPCGroupBarcodeCodeScanning_AsyncWriteComplete.
                            IOPCGroupBarcodeCodeScanning.AsyncWrite(IOPCGroupBarcodeCodeScanning.DeviceGroup.GetHandle(dic));
                        }
                    }
                });
                task.Start();
            }
            catch (Exception ex)
            {
                // Sets the flag back to true if creating or starting the task fails.
                isBarcodeCodeScanning = true;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 扫描服务返回
        /// </summary>
        /// <param name="itemValues"></param>
        /// <param name="requestHandle"></param>
        private void IOPCGroupBarcodeCodeScanning_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                // The flag is set back before the result is examined, so the retries below can
                // pass the gate in BarcodeCodeScanningWrite.
                isBarcodeCodeScanning = true;
                int transactionId;
                // An unparsable handle leaves transactionId at 0, which normally falls into the
                // final else branch of either outcome.
                int.TryParse(requestHandle.ToString(), out transactionId);
                if (ItemValues != null && ItemValues.Where(v => v.ResultID == false).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("写入扫描旗标成功");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OpcRead, TypeHelper.GetIns().GetDescription<SystemEnum.LogTypeEnum>(SystemEnum.LogTypeEnum.Barcode) + LogTypeName);
                    // The handle picks the branch: TransactionID + 1, + 2 and + 3 are treated as
                    // the bucket reset, the scan flag and the bucket number written alone, and any
                    // other handle as a combined scan-flag and bucket write.
                    if (transactionId == (IOPCGroupBarcodeCodeScanning.DeviceGroup.TransactionID + 1))
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("桶号复位成功  Bucket");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OpcRead, TypeHelper.GetIns().GetDescription<SystemEnum.LogTypeEnum>(SystemEnum.LogTypeEnum.Barcode) + LogTypeName);
                    }
                    else if (transactionId == (IOPCGroupBarcodeCodeScanning.DeviceGroup.TransactionID + 2))
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("扫描完成旗标复位成功 Scan");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OpcRead, TypeHelper.GetIns().GetDescription<SystemEnum.LogTypeEnum>(SystemEnum.LogTypeEnum.Barcode) + LogTypeName);
                    }
                    else if (transactionId == (IOPCGroupBarcodeCodeScanning.DeviceGroup.TransactionID + 3))
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("桶号写入成功");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OpcRead, TypeHelper.GetIns().GetDescription<SystemEnum.LogTypeEnum>(SystemEnum.LogTypeEnum.Barcode) + LogTypeName);
                        // Only a successful bucket-number write starts the bucket countdown; the
                        // two reset cases start no timer.
                        BucketNOTimerCountdown();
                    }
                    else
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("扫描成功，写入桶号和扫描完成旗标成功 Scan Bucket");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OpcRead, TypeHelper.GetIns().GetDescription<SystemEnum.LogTypeEnum>(SystemEnum.LogTypeEnum.Barcode) + LogTypeName);
                        // A combined write restarts both countdowns, the 2000 ms scan-flag one and
                        // the bucket one.
                        ScanBarcodeOKCountdown();
                        BucketNOTimerCountdown();
                    }
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("写入扫描旗标失败");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OpcRead, TypeHelper.GetIns().GetDescription<SystemEnum.LogTypeEnum>(SystemEnum.LogTypeEnum.Barcode) + LogTypeName);
                    // Failed reset writes are re-sent with the same value 0, each retry going back
                    // through BarcodeCodeScanningWrite and its gate.
                    if (transactionId == (IOPCGroupBarcodeCodeScanning.DeviceGroup.TransactionID + 1))
                    {
                        Dictionary<string, int> dic = new Dictionary<string, int>();
                        dic.Add("BucketNo", 0);
                        BarcodeCodeScanningWrite(dic);
                    }
                    else if (transactionId == (IOPCGroupBarcodeCodeScanning.DeviceGroup.TransactionID + 2))
                    {
                        Dictionary<string, int> dic = new Dictionary<string, int>();
                        dic.Add("BarcodeScanningOK", 0);
                        BarcodeCodeScanningWrite(dic);
                    }
                    else if (transactionId == (IOPCGroupBarcodeCodeScanning.DeviceGroup.TransactionID + 3))
                    {
                        // A failed bucket-number-only write is logged and not retried, and no
                        // countdown starts for it.
                        arrLog = new ArrayList();
                        arrLog.Add("桶号写入失败");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OpcRead, TypeHelper.GetIns().GetDescription<SystemEnum.LogTypeEnum>(SystemEnum.LogTypeEnum.Barcode) + LogTypeName);
                    }
                    else
                    {
                        // A failed combined write is re-sent with the flag at 1 and a bucket
                        // number recovered as transactionId − 10 − TransactionID; with
                        // TransactionID 200 and handle 217 this rewrites bucket 7, and a result of
                        // 0 or less would go under the reset offset.
                        Dictionary<string, int> dic = new Dictionary<string, int>();
                        dic.Add("BarcodeScanningOK", 1);
                        dic.Add("BucketNo", transactionId - 10 - IOPCGroupBarcodeCodeScanning.DeviceGroup.TransactionID);
                        BarcodeCodeScanningWrite(dic);
                    }
                }
            }
            catch (Exception ex)
            {
                // Also sets the flag back when handling the result throws, so a failing completion
                // does not block later barcode writes.
                isBarcodeCodeScanning = true;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 扫描复位定时器
        /// </summary>
        private void ScanBarcodeOKCountdown()
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("扫描旗标倒计时开始 Scan");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OpcRead, TypeHelper.GetIns().GetDescription<SystemEnum.LogTypeEnum>(SystemEnum.LogTypeEnum.Barcode) + LogTypeName);

                // Stopping and then starting makes the 2000 ms countdown begin again from a full
                // interval, so each new successful combined write pushes
                // ScanBarcodeOKTimer_Elapsed back instead of keeping the earlier schedule.
                this.ScanBarcodeOKTimer.Close();
                this.ScanBarcodeOKTimer.Stop();
                this.ScanBarcodeOKTimer.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
    }
}
