/*
 * Declares the delegate signatures the scale uses for PLC callbacks, and performs the PC-side
 * writes and reads on its OPC device groups: pause, auto/manual mode, PC alarm, barcode-scan
 * flags, manual measuring signals and the per-bucket weight read. Each write method sets the Value
 * of the group's items, logs a start step, calls AsyncWrite with a transaction ID derived from the
 * group's base TransactionID, and logs an end step. Each method clears its own bool flag before
 * writing and sets it true if anything throws, so the flag shows whether the latest attempt
 * failed. All methods share the arrLog field and replace it with a fresh list for every log entry.
 */
using AutoScale.BLL;
using AutoScale.Model;
using AutoScale.Model.CommonModel;
using Common;
using DeviceServiceEx;

using OPC.FendaFen.Business.Common.OPCDevice;
using OPC.FendaFen.Business.Common.SystemManage;
using System;
using System.Collections;
using System.Collections.Generic;

using System.Linq;


namespace OPC.FendaFen.Business.CustomScale
{
    partial class Scale
    {
        #region  委派事件
        /// <summary>
        /// 操作 START-PAUSE
        /// </summary>
        public delegate void DeviceActionEventArgs();
        /// <summary>
        /// 操作 写入参数
        /// </summary>
        public delegate void SaveParameterActionEventArgs(SystemEnum.SystemSettingTypeEnum systemSettingType);
        /// <summary>
        /// 輪詢條碼(Bucket 0)與確認秤枱是否能報量
        /// </summary>
        public delegate void CheckScaleEventArgs(int ScaleNo);
        /// <summary>
        /// 從PLC獲取值
        /// </summary>
        public delegate void RealTimeValueEventArgs(SystemEnum.RealTimeFlagEnum RealTimeFlag, Dictionary<int, bool> dicValue);
        /// <summary>
        /// 從PLC獲取系统设定的值
        /// </summary>
        public delegate void GetBoolenValueEventArgs(SystemEnum.SystemSettingTypeEnum systemSettingType, Dictionary<int, bool> dicValue);
        /// <summary>
        /// 從PLC獲取系统设定的值
        /// </summary>
        public delegate void GetDoubleValueEventArgs(SystemEnum.SystemSettingTypeEnum systemSettingType, Dictionary<int, double> dicValue);
        /// <summary>
        /// 從PLC獲取double的值
        /// </summary>
        public delegate void DicDoubleEventArgs(SystemEnum.DicDoubleFlagEnum DicDoubleFlag, Dictionary<int, double> dicValue);
        /// <summary>
        /// Unlike the other delegates, this one carries a bool plus an array of OPC client handles
        /// instead of a keyed dictionary.
        /// </summary>
        public delegate void ManualSignalEventArgs(bool WB, int[] ClientHandle);
        #endregion

        #region Device - Action(Start-Pause-Inload)

        /// <summary>
        /// Execute Auto or Manual
        /// </summary>
        private bool isAuto_Manual = false;

        /// <summary>
        /// Start or Pause
        /// </summary>
        private bool isPause = false;

        /// <summary>
        /// PC Write Value - Pause 
        /// </summary>
        /// <param name="value"></param>
        private void AsyncWritePauseValue(bool value)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add($"PC 开始写入暂停值{value}");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Step, LogTypeName);
                // Cleared before the write, so it stays false only if AsyncWrite returns without
                // throwing; the catch sets it back to true.
                isPause = false;
                // Every item in the pause group gets the same value: "1" for true and "0" for
                // false.
                IOPCGroupPause.DeviceGroup.ListItems.ForEach(v => v.Value = value ? "1" : "0");
                // A true value uses the group's base TransactionID and a false value uses base +
                // 1, so the two writes carry different IDs; for example, base 100 gives 100 and
                // 101.
                IOPCGroupPause.AsyncWrite(IOPCGroupPause.DeviceGroup.ListItems.ToArray(), value ? IOPCGroupPause.DeviceGroup.TransactionID : IOPCGroupPause.DeviceGroup.TransactionID + 1);
                arrLog = new ArrayList();
                arrLog.Add($"PC 写入暂停值{value}结束");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Step, LogTypeName);
            }
            catch (Exception e)
            {
                // Marks the attempt as failed; the exception is logged and not rethrown.
                isPause = true;
                Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
            }
        }

        /// <summary>
        /// Auto/Manual Mode
        /// </summary>
        /// <param name="value"></param>
        private void AsyncWriteAuto_ManualMode(bool value)
        {
            try
            {
                // All items are reset to "0" first, so any item named neither Auto nor Manual is
                // still written as 0.
                IOPCGroupAuto_Manual.DeviceGroup.ListItems.ForEach(v => v.Value = "0");
                foreach (Device.Item v in IOPCGroupAuto_Manual.DeviceGroup.ListItems)
                {
                    // Auto and Manual are always written as opposites: true gives Auto=1 and
                    // Manual=0, and false gives Auto=0 and Manual=1.
                    switch (v.Name)
                    {
                        case "Auto":
                            v.Value = (value == true) ? "1" : "0";
                            break;
                        case "Manual":
                            v.Value = (value == false) ? "1" : "0";
                            break;
                        default:
                            break;
                    }
                }
                arrLog = new ArrayList();
                arrLog.Add($"PC 开始自动信号{value}");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Step, LogTypeName);
                isAuto_Manual = false;
                // Same transaction scheme as the pause write: base ID for true and base + 1 for
                // false.
                IOPCGroupAuto_Manual.AsyncWrite(IOPCGroupAuto_Manual.DeviceGroup.ListItems.ToArray(), value ? IOPCGroupAuto_Manual.DeviceGroup.TransactionID : IOPCGroupAuto_Manual.DeviceGroup.TransactionID + 1);
                arrLog = new ArrayList();
                arrLog.Add($"PC 自动信号{value}结束");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Step, LogTypeName);
            }
            catch (Exception e)
            {
                // Marks the failed attempt; the error is only logged.
                isAuto_Manual = true;
                Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
            }
        }
        /// <summary>
        /// Set true when the last PC alarm write threw, and cleared when a new attempt starts.
        /// </summary>
        private bool isPCAlarm = false;
        private void AsyncWritePCAlarmValue(bool value)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add($"PC 开始写入报警值{value}");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Step, LogTypeName);
                isPCAlarm = false;
                // Every alarm item is written with the same "1" or "0".
                IOPCGroupPCAlarm.DeviceGroup.ListItems.ForEach(v => v.Value = value ? "1" : "0");
                IOPCGroupPCAlarm.AsyncWrite(IOPCGroupPCAlarm.DeviceGroup.ListItems.ToArray(), value ? IOPCGroupPCAlarm.DeviceGroup.TransactionID : IOPCGroupPCAlarm.DeviceGroup.TransactionID + 1);
                arrLog = new ArrayList();
                arrLog.Add($"PC 写入报警值{value}结束");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Step, LogTypeName);
            }
            catch (Exception e)
            {
                isPCAlarm = true;
                Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
            }
        }

        #endregion

        #region Device - 寫入條碼
        /// <summary>
        /// Is OPCServices Write Value to PLC
        /// </summary>
        private bool isBarcodeCodeScanning = false;
        /// <summary>
        /// PC Write Value - Barcode旗標
        /// </summary>
        private void AsyncWriteBarcodeValue(Dictionary<string, int> dicValue)
        {
            try
            {
                // One slot per requested key; a key that matches no item name in the barcode group
                // leaves its slot null in the array that is written.
                Device.Item[] _DeviceItems = new Device.Item[dicValue.Count];

                // Keys and Values of an unmodified Dictionary enumerate in the same order, so
                // ElementAt(iValue) on both pairs each name with its own value.
                for (int iValue = 0; iValue < dicValue.Keys.Count; iValue++)
                {
                    foreach (Device.Item _Item in IOPCGroupBarcodeCodeScanning.DeviceGroup.ListItems)
                    {
                        // Items are matched by Name, and only the ClientHandle and Value are
                        // copied into a new item.
                        if (dicValue.Keys.ElementAt(iValue) == _Item.Name)
                        {
                            _DeviceItems[iValue] = new Device.Item();
                            _DeviceItems[iValue].ClientHandle = _Item.ClientHandle;
                            _DeviceItems[iValue].Value = dicValue.Values.ElementAt(iValue);
                            break;
                        }
                    }
                }
                string Text = "";

                // The offset added to the base ID tells which kind of barcode write this is; if no
                // case below matches, it stays at the base and Text stays empty.
                int offsetTransactionID = IOPCGroupBarcodeCodeScanning.DeviceGroup.TransactionID;
                if (dicValue.Count > 1)
                {
                    Text = "Scan Bucket";

                    // A multi-key write that includes BucketNo uses base + BucketNo + 10, so base
                    // 100 with BucketNo 2 gives 112; without BucketNo the ID stays at the base.
                    if (dicValue.ContainsKey("BucketNo"))
                    {
                        offsetTransactionID = IOPCGroupBarcodeCodeScanning.DeviceGroup.TransactionID + dicValue["BucketNo"] + 10;
                    }
                    else
                    {
                        offsetTransactionID = IOPCGroupBarcodeCodeScanning.DeviceGroup.TransactionID;
                    }
                }
                else if (dicValue.ContainsKey("BucketNo"))
                {
                    // A single BucketNo key uses base + 3 for a positive bucket; 0 or a negative
                    // value is logged as Bucket 0 and uses base + 1.
                    if (dicValue["BucketNo"] > 0)
                    {
                        Text = "Bucket：" + dicValue["BucketNo"];
                        offsetTransactionID = IOPCGroupBarcodeCodeScanning.DeviceGroup.TransactionID + 3;
                    }
                    else
                    {
                        Text = "Bucket 0";

                        offsetTransactionID = IOPCGroupBarcodeCodeScanning.DeviceGroup.TransactionID + 1;

                    }

                }
                else if (dicValue.ContainsKey("BarcodeScanningOK"))
                {

                    // A single BarcodeScanningOK key uses base + 2.
                    Text = "Scan";
                    offsetTransactionID = IOPCGroupBarcodeCodeScanning.DeviceGroup.TransactionID + 2;

                 }

                arrLog = new ArrayList();
                arrLog.Add($"开始写入扫描旗标{Text}");

                // The log category is the Barcode enum description followed by LogTypeName.
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Step, TypeHelper.GetIns().GetDescription<SystemEnum.LogTypeEnum>(SystemEnum.LogTypeEnum.Barcode) + LogTypeName);
                isBarcodeCodeScanning = false;
                // The array is written as built, in key order, with the chosen transaction ID.
                IOPCGroupBarcodeCodeScanning.AsyncWrite(_DeviceItems, offsetTransactionID);
                arrLog = new ArrayList();
                arrLog.Add($"写入扫描旗标{Text}结束");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Step, TypeHelper.GetIns().GetDescription<SystemEnum.LogTypeEnum>(SystemEnum.LogTypeEnum.Barcode) + LogTypeName);

            }
            catch (Exception e)
            {

                isBarcodeCodeScanning = true;
                Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
            }
        }
        #endregion

        #region Device - 手動量手動備料(Weighing - Inload - ArtiInload)

        /// <summary>
        /// Set true when the last manual signal write threw, and cleared when a new attempt starts.
        /// </summary>
        private bool isManualMeasuringSignal = false;

        /// <summary>
        /// Artificial Write Value
        /// </summary>
        /// <param name="value"></param>
        private void AsyncWriteManualValue(bool value, SystemEnum.ManualMeasuringSignal ManualMeasuringSignal)
        {
            try
            {
                // Exactly one item is written: the group item whose ClientHandle equals the
                // integer value of the requested signal; if none matches, the single slot stays
                // null.
                Device.Item[] _DeviceItems = new Device.Item[1];
                foreach (Device.Item _Item in IOPCGroupManualMeasuringSignal.DeviceGroup.ListItems)
                {
                    if (_Item.ClientHandle == (int)ManualMeasuringSignal)
                    {
                        _DeviceItems[0] = new Device.Item();
                        _DeviceItems[0].ClientHandle = _Item.ClientHandle;
                        _DeviceItems[0].Value = value ? "1" : "0";
                        break;
                    }
                }

                arrLog = new ArrayList();
                arrLog.Add($"PC 开始写入手动{ManualMeasuringSignal.ToString()}信号{value}");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Step, TypeHelper.GetIns().GetDescription<SystemEnum.LogTypeEnum>(SystemEnum.LogTypeEnum.ManualMeasuring));
                isManualMeasuringSignal = false;
                // A true value uses the base transaction ID and a false value uses base + 1, as in
                // the other on/off writes.
                IOPCGroupManualMeasuringSignal.AsyncWrite(_DeviceItems, value ? IOPCGroupManualMeasuringSignal.DeviceGroup.TransactionID : IOPCGroupManualMeasuringSignal.DeviceGroup.TransactionID + 1);
                arrLog = new ArrayList();
                arrLog.Add($"PC 写入手动{ManualMeasuringSignal.ToString()}信号{value}结束");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Step, TypeHelper.GetIns().GetDescription<SystemEnum.LogTypeEnum>(SystemEnum.LogTypeEnum.ManualMeasuring));
            }
            catch (Exception e)
            {
                isManualMeasuringSignal = true;
                Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
            }
        }
        #endregion


        #region Device - 進入重量檢查 
 
        public void AsyncInLoadWeighedData(int BucketNo)
        {
            try
            {
                // BucketNo is one-based: the check allows values up to the number of weighing
                // groups, and bucket 3 reads element 2.
                if (IOPCGroupConduitWeighing.Count() >= BucketNo)
                {
                    arrLog = new ArrayList();
                    arrLog.Add($"开始获取计量桶{BucketNo}重量");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Step, LogTypeName);
                    // Reads with a null item list and passes BucketNo as the second argument; the
                    // read result is not handled in this method.
                    IOPCGroupConduitWeighing[BucketNo - 1].AsyncRead(null, BucketNo);
                }
            }
            catch (Exception e)
            {
                // A BucketNo of 0 or less passes the count check and indexes -1; the resulting
                // exception lands here and is only logged.
                Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
            }
        }
        #endregion
    }
}
