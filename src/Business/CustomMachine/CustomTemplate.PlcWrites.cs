/*
 * Writes PC-side values to PLC tags through OPC groups and hands weighing data off to storage.
 * Each write method logs a start line, clears its own bool field, fills the group's items and
 * calls AsyncWrite. The transaction ID it passes is the group's base ID plus an offset chosen from
 * the value written. If anything throws, that bool field is set to true and the error is logged.
 * Flag and weighing-value handling and both database saves run on BackgroundWorker threads, while
 * the manual, scan and alarm writes run on the caller's thread. A successful weighing save may
 * then update the work order state and print a barcode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Common;
using AutoScale.BLL;
using AutoScale.Model;
using DeviceServiceEx;
using DeviceServiceEx.Device;
using OPC.FendaFen.Business.Common;
using OPC.FendaFen.Business.Common.SystemManage;
using OPC.FendaFen.Business.CustomModel;
namespace OPC.FendaFen.Business.CustomMachine
{
    using SystemEnum = OPC.FendaFen.Business.Common.SystemManage.SystemEnum;

    /// <summary>
    /// 自定义窗口模板
    /// </summary>
    public partial class CustomTemplate : Control
    {

        #region  2014年6月17日 PC 复位旗标操作
        /// <summary>
        /// PC 复位旗标操作
        /// </summary>
        /// <param name="MeasuringFlag">计量旗标类型</param>
        public void NextMeasuringFlag(
            SystemEnum.NextMeasuringEnum MeasuringFlag)
        {
            // The flag write runs on a worker thread, so the caller returns before the PLC write
            // is issued.
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += (send, args) =>
            {
                try
                {
                    // arrLog is a shared field, replaced with a new list for every log message
                    // rather than cleared.
                    arrLog = new ArrayList();
                    arrLog.Add(String.Format("写入下一次计量旗标{0}",
                        (int)MeasuringFlag));
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Watch);
                    // The field is cleared before the write starts and set back to true only if
                    // something in this block throws.
                    isNextMeasuringFlag = false;

                    // Every item in the group receives the same numeric flag value, so the whole
                    // group is written with one value.
                    IOPCGroupNextMeasuringFlag.DeviceGroup.ListItems.ForEach(v => v.Value = (int)MeasuringFlag);
                    // The countdown is started with the flag value before the asynchronous write
                    // is issued, not after it.
                    DountdownNextMeasuringFlag.Start((int)MeasuringFlag);
                    // The offset is the flag itself: with a base transaction ID of 100 and a flag
                    // value of 2, the write is tagged 102.
                    IOPCGroupNextMeasuringFlag.AsyncWrite(
                        IOPCGroupNextMeasuringFlag.DeviceGroup.ListItems.ToArray(),
                        IOPCGroupNextMeasuringFlag.DeviceGroup.TransactionID +
                        (int)MeasuringFlag);

                    arrLog = new ArrayList();
                    arrLog.Add(String.Format("写入下一次计量旗标{0}结束",
                        (int)MeasuringFlag));
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Watch);
                }
                catch (Exception ex)
                {
                    isNextMeasuringFlag = true;
                    Log.GetIns().WriteErrorLog(ex, Log.LogType.Special);
                }
            };
            // Disposing in the completion handler releases the worker whether or not DoWork caught
            // an exception.
            worker.RunWorkerCompleted += (send, args) => worker.Dispose();
            worker.RunWorkerAsync();
        }
        #endregion

        #region 称量结构查询%%
        /// <summary>
        /// 后台处理称量结构返回值
        /// </summary>
        public void BucketWeighingValueChanged(Dictionary<int, double> dItemValues)
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += (send, args) =>
            {
                try
                {
                    // Exceptions raised by the value handler are caught and logged here on the
                    // worker thread.
                    OnBucketWeighingValue(dItemValues);
                }
                catch (Exception ex)
                {
                    Log.GetIns().WriteErrorLog(ex, Log.LogType.Special);
                }
            };
            worker.RunWorkerCompleted += (send, args) => worker.Dispose();
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// 读取管道的称量结构
        /// </summary>
        /// <param name="BucketNo">管道号</param>
        public void ReadConduitWeighing(int BucketNo)
        {
            try
            {
                // BucketNo is 1-based. With 4 groups, BucketNo 4 reads index 3, while BucketNo 5
                // fails the check and no read is made.
                if (IOPCGroupConduitWeighing.Count() >= BucketNo)
                {
                    // The read is only started here; its values are not returned by this method.
                    IOPCGroupConduitWeighing[BucketNo - 1].AsyncRead(null, BucketNo);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Special);
            }
        }
        #endregion

        #region 手动信号写入
        /// <summary>
        /// PC 写入手动信号
        /// </summary>
        /// <param name="value">信号值</param>
        /// <param name="ManualMeasuringSignal">手动信号类型</param>
        public void ManualMeasuringSignalWrite(bool value, SystemEnum.ManualMeasuringSignal ManualMeasuringSignal)
        {
            try
            {
                // Exactly one item is sent: the first group item whose ClientHandle equals the
                // enum's numeric value supplies the handle.
                Item[] items = new Item[1];
                foreach (Item item in IOPCGroupManualMeasuringSignal.DeviceGroup.ListItems)
                {
                    if (item.ClientHandle == (int)ManualMeasuringSignal)
                    {
                        items[0] = new Item();
                        items[0].ClientHandle = item.ClientHandle;
                        // The signal is written as the string "1" or "0", not as a bool.
                        items[0].Value = value ? "1" : "0";
                        break;
                    }
                }
                arrLog = new ArrayList();
                arrLog.Add(String.Format("PC 开始写入手动{0}信号{1}", ManualMeasuringSignal.ToString(), value));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Watch);
                isManualMeasuringSignal = false;

                // true is tagged with the base transaction ID and false with base + 1, so the two
                // states carry different IDs.
                IOPCGroupManualMeasuringSignal.AsyncWrite(items,
                    value ? IOPCGroupManualMeasuringSignal.DeviceGroup.TransactionID
                          : IOPCGroupManualMeasuringSignal.DeviceGroup.TransactionID + 1);

                arrLog = new ArrayList();
                arrLog.Add(String.Format("PC 写入手动{0}信号{1}结束", ManualMeasuringSignal.ToString(), value));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Watch);
            }
            catch (Exception ex)
            {
                isManualMeasuringSignal = true;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Special);
            }
        }

        #endregion

        #region 扫描旗标写入
        /// <summary>
        /// 写入扫描旗标
        /// </summary>
        /// <param name="dicValue">项目名与值</param>
        public void BarcodeCodeScanningWrite(Dictionary<string, int> dicValue)
        {
            try
            {
                // Item i is built from the i-th key and i-th value, which relies on a Dictionary
                // enumerating Keys and Values in matching order. Keys are matched against item
                // Name.
                Item[] items = new Item[dicValue.Count];
                for (int i = 0; i < dicValue.Keys.Count; i++)
                {
                    foreach (Item item in IOPCGroupBarcodeCodeScanning.DeviceGroup.ListItems)
                    {
                        if (dicValue.Keys.ElementAt(i) == item.Name)
                        {
                            items[i] = new Item();
                            items[i].ClientHandle = item.ClientHandle;
                            items[i].Value = dicValue.Values.ElementAt(i);
                            break;
                        }
                    }
                }

                string strScanType = "";
                int transactionID = IOPCGroupBarcodeCodeScanning.DeviceGroup.TransactionID;
                // For example, {BucketNo:3, BarcodeScanningOK:1} has two entries and contains
                // BucketNo, giving base + 3 + 10 = base + 13. {BucketNo:3} alone gives base + 1,
                // and {BarcodeScanningOK:1} alone gives base + 2. Any other single key keeps the
                // base ID and an empty scan type.
                if (dicValue.Count > 1)
                {
                    strScanType = "Scan Bucket";
                    if (dicValue.ContainsKey("BucketNo"))
                        transactionID = IOPCGroupBarcodeCodeScanning.DeviceGroup.TransactionID + dicValue["BucketNo"] + 10;
                    else
                        transactionID = IOPCGroupBarcodeCodeScanning.DeviceGroup.TransactionID;
                }
                else if (dicValue.ContainsKey("BucketNo"))
                {
                    strScanType = "Bucket";
                    transactionID = IOPCGroupBarcodeCodeScanning.DeviceGroup.TransactionID + 1;
                }
                else if (dicValue.ContainsKey("BarcodeScanningOK"))
                {
                    strScanType = "Scan";
                    transactionID = IOPCGroupBarcodeCodeScanning.DeviceGroup.TransactionID + 2;
                }

                arrLog = new ArrayList();
                arrLog.Add(String.Format("开始写入扫描旗标{0}", strScanType));
                // These log calls pass an extra "Barcode" argument that the other log calls in
                // this file do not.
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Watch, "Barcode");
                isBarcodeCodeScanning = false;

                IOPCGroupBarcodeCodeScanning.AsyncWrite(items, transactionID);

                arrLog = new ArrayList();
                arrLog.Add(String.Format("写入扫描旗标{0}结束", strScanType));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Watch, "Barcode");
            }
            catch (Exception ex)
            {
                isBarcodeCodeScanning = true;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Special);
            }
        }
        #endregion

        #region PC 报警写入
        /// <summary>
        /// PC 写入报警值
        /// </summary>
        /// <param name="value">是否报警</param>
        public void PCAlarmWrite(bool value)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add(String.Format("PC 开始写入报警值{0}", value));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Watch);
                isPCAlarm = false;

                // Every alarm item gets the same "1" or "0" string. true uses the base transaction
                // ID and false uses base + 1.
                IOPCGroupPCAlarm.DeviceGroup.ListItems.ForEach(v => v.Value = value ? "1" : "0");
                IOPCGroupPCAlarm.AsyncWrite(IOPCGroupPCAlarm.DeviceGroup.ListItems.ToArray(),
                    value ? IOPCGroupPCAlarm.DeviceGroup.TransactionID
                          : IOPCGroupPCAlarm.DeviceGroup.TransactionID + 1);

                arrLog = new ArrayList();
                arrLog.Add(String.Format("PC 写入报警值{0}结束", value));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Watch);
            }
            catch (Exception ex)
            {
                isPCAlarm = true;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Special);
            }
        }
        #endregion

        #region 称量数据保存
        /// <summary>
        /// 保存称量数据
        /// </summary>
        public void SaveWeighingRecord(WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel, WorkBatch StartQueueWorkBatch)
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += (send, args) =>
            {
                try
                {
                    // If this throws, the catch below leaves Result null rather than false.
                    bool isSaved = b_WeighingRecord.AddWeighingRecord(workOrderCompletionBarcodeModel);
                    args.Result = isSaved;
                }
                catch (Exception ex)
                {
                    Log.GetIns().WriteErrorLog(ex, Log.LogType.DataBase);
                }
            };
            worker.RunWorkerCompleted += (send, args) =>
            {
                // Anything other than a true bool counts as a failed save, including the null left
                // by a caught exception. The handler then logs, disposes and returns, skipping the
                // work order update and printing.
                if (!(args.Result is bool && (bool)args.Result))
                {
                    arrLog = new ArrayList();
                    arrLog.Add("称量数据保存失败");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Watch);
                    worker.Dispose();
                    return;
                }
                try
                {
                    arrLog = new ArrayList();
                    arrLog.Add("称量数据保存成功");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Watch);
                    if (StartQueueWorkBatch != null)
                    {
                        // The work order state is only updated once FinishBatch has reached
                        // CurrentBatch. The state is 3 when isComplete is set, otherwise 3 when
                        // FinishBatch >= Batch, else 1. For example, FinishBatch 8, CurrentBatch
                        // 8, Batch 10 gives 1, while FinishBatch 10, CurrentBatch 10, Batch 10
                        // gives 3.
                        if (StartQueueWorkBatch.FinishBatch <= StartQueueWorkBatch.CurrentBatch)
                        {
                            UpdateWorkOrderState(StartQueueWorkBatch.WorkOrderNo,
                                StartQueueWorkBatch.isComplete ? 3 : StartQueueWorkBatch.FinishBatch >= StartQueueWorkBatch.Batch ? 3 : 1);
                        }
                    }
                    // Printing needs both a non-MANUAL running state and the PrintBarcode setting
                    // switched on.
                    if (MState != SystemEnum.RunningState.MANUAL)
                    {
                        if (systemSetting.PrintBarcode)
                        {
                            arrLog = new ArrayList();
                            arrLog.Add("开始打印条码");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Watch);
                            PrintBarcode(workOrderCompletionBarcodeModel);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.GetIns().WriteErrorLog(ex, Log.LogType.DataBase);
                }
                // Disposal is reached after success and after a caught exception alike; only the
                // failed-save branch above disposes earlier.
                worker.Dispose();
            };
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// 保存实时称量数据
        /// </summary>
        public void SaveRealTimeWeighingRecord(WeighingRecordModel weighingRecordModel)
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += (send, args) =>
            {
                try
                {
                    // A failed insert is only logged; the caller gets no result.
                    b_WeighingRecord.AddRealTimeWeighingRecord(weighingRecordModel);
                }
                catch (Exception ex)
                {
                    Log.GetIns().WriteErrorLog(ex, Log.LogType.DataBase);
                }
            };
            worker.RunWorkerCompleted += (send, args) =>
            {
                // Material stock is refreshed after every attempt, whether the insert succeeded or
                // threw.
                GetMaterialStock(false);
                worker.Dispose();
            };
            worker.RunWorkerAsync();
        }

        #endregion
    }
}
