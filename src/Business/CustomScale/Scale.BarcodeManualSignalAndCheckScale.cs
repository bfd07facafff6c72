/*
 * Extends the Scale class with PLC-facing routines over OPC groups. Timers reset the barcode-scan
 * and bucket-number items after a countdown, and other members write the manual measuring signal,
 * run the empty-bucket calibration handshake and read the calibration station number. The rest
 * download a formula and write the next measuring flag. Each write or read clears a busy flag
 * (isManualMeasuringSignal, isCheckScaleNo, isFormulaWrite, isNextMeasuringFlag) before sending;
 * the manual signal and calibration read check theirs and drop a call while one is pending, and
 * their completion callbacks set it true again. Results leave through events, and failed manual
 * writes and failed or timed-out calibration reads are retried by calling the public method again.
 */
namespace OPC.FendaFen.Business.CustomScale
{
    using AutoScale.BLL;
    using AutoScale.Model;
    using global::Common;
    using DeviceServiceEx;
    using DeviceServiceEx.Device;
    using DeviceServiceEx.Handshake;
    using DeviceServiceEx.NetWork.ReceiveEvent;
    using OPC.FendaFen.Business.CustomModel;
    using OPC.FendaFen.Business.Common;
    using OPC.FendaFen.Business.Common.SystemManage;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Timers;

    internal partial class Scale
    {
        #region BarCode

        /// <summary>
        /// Runs when the scan-OK countdown expires: it halts the timer so the reset is written once
        /// per countdown, logs the reset, and writes 0 to the BarcodeScanningOK item through
        /// BarcodeCodeScanningWrite, which takes a map of item name to value. Errors are only
        /// logged.
        /// </summary>
        private void ScanBarcodeOKTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                ScanBarcodeOKTimer.Close();
                ScanBarcodeOKTimer.Stop();

                // arrLog is a shared field; each log step in this class replaces it with a new
                // list holding one line before writing it.
                arrLog = new ArrayList();
                arrLog.Add("扫描旗标倒计时结束 Scan 复位==================================");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Double, TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.Barcode) + LogTypeName);

                Dictionary<string, int> scanningValues = new Dictionary<string, int>();
                scanningValues.Add("BarcodeScanningOK", 0);
                BarcodeCodeScanningWrite(scanningValues);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Ball);
            }
        }

        /// <summary>
        /// Restarts the bucket-number countdown: stopping before Start means a second call restarts
        /// the full interval instead of leaving the earlier countdown running, so
        /// BucketNOTimer_Elapsed resets the item one interval after the latest call.
        /// </summary>
        private void BucketNOTimerCountdown()
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("扫描桶号倒计时开始 Bucket");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Double, TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.Barcode) + LogTypeName);

                BucketNOTimer.Close();
                BucketNOTimer.Stop();
                BucketNOTimer.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Ball);
            }
        }

        /// <summary>
        /// Counterpart of the scan-OK reset for the bucket number: once the countdown begun by
        /// BucketNOTimerCountdown runs out, the BucketNo item is written back to 0.
        /// </summary>
        private void BucketNOTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                BucketNOTimer.Close();
                BucketNOTimer.Stop();

                arrLog = new ArrayList();
                arrLog.Add("扫描桶号倒计时结束 Bucket 复位==================================");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Double, TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.Barcode) + LogTypeName);

                Dictionary<string, int> scanningValues = new Dictionary<string, int>();
                scanningValues.Add("BucketNo", 0);
                BarcodeCodeScanningWrite(scanningValues);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Ball);
            }
        }
        #endregion

        #region ManualMeasuringSignal
        /// <summary>
        /// Creates the ManualMeasuringSignal OPC group on the device channel and hooks its
        /// write-completion callback. It must run before MManualMeasuringSignalWrite, which
        /// dereferences IOPCGroupManualMeasuringSignal without a null check; if creation throws,
        /// the error is only logged.
        /// </summary>
        private void InitLoadManualMeasuringSignal()
        {
            try
            {
                IOPCGroupManualMeasuringSignal = IOPCServer.CreateGroup(IDeviceChannel, "ManualMeasuringSignal", null);
                IOPCGroupManualMeasuringSignal.AsyncWriteComplete += IOPCGroupManualMeasuringSignal_AsyncWriteComplete;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Ball);
            }
        }

        /// <summary>
        /// Writes the manual measuring signal on a background task. isManualMeasuringSignal acts as
        /// a ready flag: when it is false a write is in flight, so the call only logs and returns,
        /// dropping the request. The task clears the flag before writing, and the completion
        /// handler or either catch sets it back. The value picks the request handle, TransactionID
        /// for true and TransactionID + 1 for false, which is how the completion handler tells the
        /// two cases apart.
        /// </summary>
        public void MManualMeasuringSignalWrite(bool value,  SystemEnum.ManualMeasuringSignal ManualMeasuringSignal)
        {
            try
            {
                if (!isManualMeasuringSignal)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("获写入手动信号过程中........");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Double, TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.ManualMeasuring));
                    return;
                }

                Task task = new Task(() =>
                {
                    try
                    {
                        isManualMeasuringSignal = false;

                        // Every item gets the signal enum value as its client handle; the
                        // completion handler reads it back to report which signal was written and
                        // to retry with the same one. An enum value of 3 makes every item's
                        // ClientHandle 3.
                        this.IOPCGroupManualMeasuringSignal.DeviceGroup.ListItems.ForEach((ch) => ch.ClientHandle = (int)ManualMeasuringSignal);

                        // In both branches the group's items are reset with the requested state,
                        // then every item is sent in one asynchronous write.
                        if (value)
                        {
                            arrLog = new ArrayList();
                            arrLog.Add("PC 开始写入手动信号 True ");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Double, TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.ManualMeasuring));

                            this.IOPCGroupManualMeasuringSignal.DeviceGroup.ResetDeviceGroupValue(true);
                            this.IOPCGroupManualMeasuringSignal.AsyncWrite(this.IOPCGroupManualMeasuringSignal.DeviceGroup.ListItems.ToArray(), IOPCGroupManualMeasuringSignal.DeviceGroup.TransactionID);
                        }
                        else
                        {
                            arrLog = new ArrayList();
                            arrLog.Add("PC 开始写入手动信号 False ");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Double, TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.ManualMeasuring));

                            this.IOPCGroupManualMeasuringSignal.DeviceGroup.ResetDeviceGroupValue(false);
                            // TransactionID + 1 marks this as the false write; the completion
                            // handler treats any handle other than TransactionID as false.
                            this.IOPCGroupManualMeasuringSignal.AsyncWrite(this.IOPCGroupManualMeasuringSignal.DeviceGroup.ListItems.ToArray(), IOPCGroupManualMeasuringSignal.DeviceGroup.TransactionID + 1);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Restores readiness so a send that throws does not block later calls,
                        // since otherwise only the completion callback sets the flag back.
                        isManualMeasuringSignal = true;
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.Ball);
                    }
                });
                task.Start();
            }
            catch (Exception ex)
            {
                isManualMeasuringSignal = true;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Ball);
            }
        }

        /// <summary>
        /// Handles completion of the manual signal write. It first sets the ready flag back to
        /// true, then parses the request handle. A write counts as successful only when ItemValues
        /// is not null and no item has ResultID false. The handle then decides the reported state:
        /// equal to TransactionID means true, anything else means false. EManualSignalComplete
        /// receives that state with the client handles of all items; with TransactionID 100, a
        /// handle of 101 reports false. An empty array counts as success but raises no event.
        /// </summary>
        private void IOPCGroupManualMeasuringSignal_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                isManualMeasuringSignal = true;
                int ReqHandle;
                // TryParse leaves ReqHandle at 0 for an unparsable handle, which is then compared
                // like any other; a null handle throws here and is only logged, after the ready
                // flag was already restored.
                Int32.TryParse(requestHandle.ToString(), out ReqHandle);
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0)
                {
                    if (ReqHandle == IOPCGroupManualMeasuringSignal.DeviceGroup.TransactionID)
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("PC 写入手动信号 True 成功");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Double, TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.ManualMeasuring));

                        if (ItemValues != null && ItemValues.Count() > 0)
                        {
                            int[] ManualMeasuringFlags = ItemValues.Select(ch => ch.ClientHandle).ToArray();
                            if (EManualSignalComplete != null)
                            {
                                EManualSignalComplete(true, ManualMeasuringFlags);
                            }
                        }
                    }
                    else
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("PC 写入手动信号 False 成功");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Double, TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.ManualMeasuring));

                        if (ItemValues != null && ItemValues.Count() > 0)
                        {
                            int[] ManualMeasuringFlags = ItemValues.Select(ch => ch.ClientHandle).ToArray();
                            if (EManualSignalComplete != null)
                            {
                                EManualSignalComplete(false, ManualMeasuringFlags);
                            }
                        }
                    }
                }
                else
                {
                    // On failure the write is retried with the same state, using the first item's
                    // client handle as the signal; a null or empty ItemValues ends the attempt
                    // with neither retry nor event. Because the ready flag was set at the top, the
                    // retry is not refused, and retries repeat for as long as the device reports
                    // failure.
                    if (ItemValues != null && ItemValues.Count() > 0)
                    {
                        if (ReqHandle == IOPCGroupManualMeasuringSignal.DeviceGroup.TransactionID)
                        {
                            arrLog = new ArrayList();
                            arrLog.Add("PC 写入手动 True 失败，再次写入");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Double, TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.ManualMeasuring));
                            MManualMeasuringSignalWrite(true, (SystemEnum.ManualMeasuringSignal)ItemValues[0].ClientHandle);
                        }
                        else
                        {
                            arrLog = new ArrayList();
                            arrLog.Add("PC 写入手动 false 失败，再次写入");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Double, TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.ManualMeasuring));
                            MManualMeasuringSignalWrite(false, (SystemEnum.ManualMeasuringSignal)ItemValues[0].ClientHandle);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Ball);
            }
        }
        #endregion

        #region 校准数据
        /// <summary>
        /// Sets up the calibration side: the CheckScaleNo read group with its read callback, the
        /// PLC request handshake on the PCHandShakeEmptyBucketCheckScale point with one handler per
        /// stage, and two countdowns. It must run before the calibration methods, which use these
        /// fields without null checks except for DountdownCheckScale in ReceiveONComplete.
        /// </summary>
        private void InitLoadOPCCheckScale()
        {
            try
            {
                IOPCGroupCheckScaleNo = IOPCServer.CreateGroup(IDeviceChannel, "CheckScaleNo", null);
                IOPCGroupCheckScaleNo.AsyncReadComplete += IOPCGroupCheckScaleNo_AsyncReadComplete;

                IPLCRepuestHandshakeCheckScale = IOPCServer.CreatePLCRepuestHandshake(IDeviceChannel, "PCHandShakeEmptyBucketCheckScale");
                IPLCRepuestHandshakeCheckScale.DeviceActionComplete += IPLCRepuestHandshakeCheckScale_DeviceActionComplete;
                IPLCRepuestHandshakeCheckScale.ReceiveOFFComplete += IPLCRepuestHandshakeCheckScale_ReceiveOFFComplete;
                IPLCRepuestHandshakeCheckScale.ReceiveONComplete += IPLCRepuestHandshakeCheckScale_ReceiveONComplete;
                IPLCRepuestHandshakeCheckScale.RequestOFFComplete += IPLCRepuestHandshakeCheckScale_RequestOFFComplete;
                IPLCRepuestHandshakeCheckScale.StartOFFComplete += IPLCRepuestHandshakeCheckScale_StartOFFComplete;

                // The log labels this countdown as 2s. It is the wait between the PC acknowledging
                // ON and raising EPCCheckScaleHandShakeOnComplete.
                DountdownCheckScale = new Dountdown(2);
                DountdownCheckScale.TimeElapsedComplete += DountdownCheckScale_TimeElapsedComplete;

                // DountdownCheckScaleNo bounds a calibration-station read: MGetCheckScaleNo starts
                // it, a completed read stops it, and when it elapses its handler restores the
                // ready flag and reads again.
                DountdownCheckScaleNo = new Dountdown(90);
                DountdownCheckScaleNo.TimeElapsedComplete += DountdownCheckScaleNo_TimeElapsedComplete;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Ball);
            }
        }

        /// <summary>
        /// The empty-bucket calibration handshake runs in this order: the PLC request triggers
        /// ReceiveON; ReceiveONComplete starts the short countdown, which raises EPCCheckScaleHandShakeOnComplete;
        /// MGetPLCRepuestHandshakeCheckScaleRequestOFF calls GetRequestOFF; RequestOFFComplete
        /// calls ReceiveOFF; and ReceiveOFFComplete raises EPCCheckScaleHandShakeOffComplete.
        /// </summary>
        private void IPLCRepuestHandshakeCheckScale_DeviceActionComplete(object ActionEventArgs)
        {
            // The PLC has raised its request; the PC answers by turning its own handshake point
            // ON, and ReceiveONComplete continues the sequence.
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PLC 空桶校准点位同时ON");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Double, LogTypeName);

                arrLog = new ArrayList();
                arrLog.Add("开始写入PC 空桶校准点交握 TRUE");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Double, LogTypeName);

                IPLCRepuestHandshakeCheckScale.ReceiveON();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Ball);
            }
        }

        /// <summary>
        /// Runs once the PC's ON acknowledgment is written. Normally the short countdown starts and
        /// its elapsed handler raises the ON event; if the countdown was never created, the wait
        /// and the ON event are skipped and the sequence goes straight to the OFF stage.
        /// </summary>
        private void IPLCRepuestHandshakeCheckScale_ReceiveONComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 空桶校准点信号开始写入 True 成功");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Double, LogTypeName);

                if (DountdownCheckScale != null)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("空桶校准点 倒计时 2s");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Double, LogTypeName);
                    DountdownCheckScale.Start();
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("空桶校准点 异常");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Double, LogTypeName);
                    MGetPLCRepuestHandshakeCheckScaleRequestOFF();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Ball);
            }
        }

        /// <summary>
        /// Ends the wait after the ON acknowledgment and hands control to subscribers of
        /// EPCCheckScaleHandShakeOnComplete; nothing in this class moves the handshake on until
        /// MGetPLCRepuestHandshakeCheckScaleRequestOFF is called.
        /// </summary>
        private void DountdownCheckScale_TimeElapsedComplete(object[] ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("空桶校准点 时间到");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Double, LogTypeName);

                if (EPCCheckScaleHandShakeOnComplete != null)
                {
                    EPCCheckScaleHandShakeOnComplete();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Ball);
            }
        }

        /// <summary>
        /// Public entry to the second half of the handshake, called by subscribers once their work
        /// is done or by ReceiveONComplete when the countdown is missing; GetRequestOFF leads to
        /// RequestOFFComplete. Its log line has the same text as the one in RequestOFFComplete, so
        /// the two show up as a pair.
        /// </summary>
        public void MGetPLCRepuestHandshakeCheckScaleRequestOFF()
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("获取PLC 空桶校准点 Requst OFF Complete,开始写入PC 交握OFF");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Double, LogTypeName);
                IPLCRepuestHandshakeCheckScale.GetRequestOFF();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Ball);
            }
        }

        /// <summary>
        /// Once the PLC request is seen OFF, the PC turns its own point OFF; ReceiveOFFComplete
        /// then raises the OFF event and closes the cycle.
        /// </summary>
        private void IPLCRepuestHandshakeCheckScale_RequestOFFComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("获取PLC 空桶校准点 Requst OFF Complete,开始写入PC 交握OFF");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Double, LogTypeName);

                IPLCRepuestHandshakeCheckScale.ReceiveOFF();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Ball);
            }
        }

        /// <summary>
        /// Reads the calibration station number. isCheckScaleNo is the ready flag: when false a
        /// read is pending and the call only logs and returns. The task clears the flag, starts the
        /// timeout countdown and issues an asynchronous read, passing null for the items and
        /// TransactionID as the handle. The result arrives in
        /// IOPCGroupCheckScaleNo_AsyncReadComplete; if none comes, the countdown handler restores
        /// the flag and calls this method again.
        /// </summary>
        public void MGetCheckScaleNo()
        {
            try
            {
                if (!isCheckScaleNo)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("读取称位校准工位号中........");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Double, LogTypeName);
                    return;
                }

                Task task = new Task(() =>
                {
                    try
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("开始获取校准工位号");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Double, LogTypeName);

                        isCheckScaleNo = false;
                        // The countdown is started before the read is sent, so a reply that
                        // arrives at once still finds a running countdown to stop.
                        DountdownCheckScaleNo.Start();
                        IOPCGroupCheckScaleNo.AsyncRead(null, IOPCGroupCheckScaleNo.DeviceGroup.TransactionID);
                        // This only marks that the read request was sent; the value arrives later
                        // in the read callback.
                        arrLog = new ArrayList();
                        arrLog.Add("校准工位号结束");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Double, LogTypeName);
                    }
                    catch (Exception ex)
                    {
                        isCheckScaleNo = true;
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.Ball);
                    }
                });
                task.Start();
            }
            catch (Exception ex)
            {
                isCheckScaleNo = true;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Ball);
            }
        }

        /// <summary>
        /// Stops the timeout and restores the ready flag before judging the result. The read
        /// succeeds when ItemValues is not null and no item has ResultID false or a Quality of bad
        /// in any letter case. The station number is then the first item's DecimalValue, or 0 for
        /// an empty array, and goes to EPCCheckScaleComplete. Any failure, null ItemValues
        /// included, logs and reads again at once, so a device that keeps failing is polled without
        /// pause. A null Quality throws and is only logged, with no retry.
        /// </summary>
        private void IOPCGroupCheckScaleNo_AsyncReadComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                DountdownCheckScaleNo.Stop();
                isCheckScaleNo = true;
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID || v.Quality.ToLower() == "bad").Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("获取校准工位号成功");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Double, LogTypeName);

                    int No = 0;
                    if (ItemValues.Count() > 0)
                    {
                        No = ItemValues[0].DecimalValue;
                    }

                    if (EPCCheckScaleComplete != null)
                    {
                        EPCCheckScaleComplete(No);
                    }
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("获取校准工位号失败");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Double, LogTypeName);

                    MGetCheckScaleNo();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Ball);
            }
        }

        /// <summary>
        /// Timeout path: the flag must be set true first, because MGetCheckScaleNo refuses to run
        /// while it is false; the new read then starts a fresh countdown.
        /// </summary>
        private void DountdownCheckScaleNo_TimeElapsedComplete(object[] ActionEventArgs)
        {
            try
            {
                this.isCheckScaleNo = true;

                arrLog = new ArrayList();
                arrLog.Add("获取校准工位号,超时");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Double, LogTypeName);

                MGetCheckScaleNo();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Ball);
            }
        }

        /// <summary>
        /// Final stage of the handshake: the PC's OFF has been written, and
        /// EPCCheckScaleHandShakeOffComplete tells subscribers the cycle is over.
        /// </summary>
        private void IPLCRepuestHandshakeCheckScale_ReceiveOFFComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 空桶校准点信号开始写入 False 成功");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Double, LogTypeName);

                if (EPCCheckScaleHandShakeOffComplete != null)
                {
                    EPCCheckScaleHandShakeOffComplete();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Ball);
            }
        }

        /// <summary>
        /// Subscribed in InitLoadOPCCheckScale but takes no action for this stage.
        /// </summary>
        private void IPLCRepuestHandshakeCheckScale_StartOFFComplete(object ActionEventArgs)
        {
        }
        #endregion

        #region 配方
        /// <summary>
        /// Downloads a formula to the PLC on a background task. The group's items are reset, then
        /// for each formula line every item whose Name equals the line's ScaleConduitNo is filled
        /// by Type. SetValue, Speed2, Speed3, Inch and Drop come from the same-named fields, and
        /// Excess from UpperLimit. Each value is multiplied by 10 to the item's DecimalDigit and
        /// floored, so 1.2345 with DecimalDigit 3 becomes 1234. Lines whose ScaleConduitNo matches
        /// no item are only logged. There is no ready check here: isFormulaWrite is cleared before
        /// the send and set true only on an exception.
        /// </summary>
        public void MFormulaWrite(List<FormulaDetailModel> listBucketFormulas, int ManualMeasuringFlag)
        {
            Task task = new Task(() =>
            {
                try
                {
                    this.IOPCGroupFormula.ResetDeviceGroupValue();

                    foreach (var Formula in listBucketFormulas)
                    {
                        // break stops at the first matching item of this Type, so if two items
                        // share a name only the first receives the value.
                        foreach (var item in this.IOPCGroupFormula.DeviceGroup.ListItems.Where(t => t.Type == "SetValue"))
                        {
                            if (Formula.ScaleConduitNo == item.Name)
                            {
                                item.Value = Math.Floor(Formula.SetValue * (decimal)Math.Pow(10, item.DecimalDigit));
                                break;
                            }
                        }
                        foreach (var item in this.IOPCGroupFormula.DeviceGroup.ListItems.Where(t => t.Type == "Speed2"))
                        {
                            if (Formula.ScaleConduitNo == item.Name)
                            {
                                item.Value = Math.Floor(Formula.Speed2 * (decimal)Math.Pow(10, item.DecimalDigit));
                                break;
                            }
                        }
                        foreach (var item in this.IOPCGroupFormula.DeviceGroup.ListItems.Where(t => t.Type == "Speed3"))
                        {
                            if (Formula.ScaleConduitNo == item.Name)
                            {
                                item.Value = Math.Floor(Formula.Speed3 * (decimal)Math.Pow(10, item.DecimalDigit));
                                break;
                            }
                        }
                        foreach (var item in this.IOPCGroupFormula.DeviceGroup.ListItems.Where(t => t.Type == "Inch"))
                        {
                            if (Formula.ScaleConduitNo == item.Name)
                            {
                                item.Value = Math.Floor(Formula.Inch * (decimal)Math.Pow(10, item.DecimalDigit));
                                break;
                            }
                        }
                        foreach (var item in this.IOPCGroupFormula.DeviceGroup.ListItems.Where(t => t.Type == "Drop"))
                        {
                            if (Formula.ScaleConduitNo == item.Name)
                            {
                                item.Value = Math.Floor(Formula.Drop * (decimal)Math.Pow(10, item.DecimalDigit));
                                break;
                            }
                        }
                        foreach (var item in this.IOPCGroupFormula.DeviceGroup.ListItems.Where(t => t.Type == "Excess"))
                        {
                            if (Formula.ScaleConduitNo == item.Name)
                            {
                                item.Value = Math.Floor(Formula.UpperLimit * (decimal)Math.Pow(10, item.DecimalDigit));
                                break;
                            }
                        }
                        // The log multiplies each value by 1000 and labels it g, so 0.5 appears as
                        // 500g; this scaling is for the log only and is separate from the
                        // DecimalDigit scaling sent to the PLC.
                        arrLog = new ArrayList();
                        arrLog.Add(string.Format("设定值:{0}g,二段速:{1}g,三段速:{2}g,寸动:{3}g,落差:{4}g,上限:{5}g,桶号:{6},管道号:{7} send",
                            Formula.SetValue * 1000, Formula.Speed2 * 1000, Formula.Speed3 * 1000, Formula.Inch * 1000,
                            Formula.Drop * 1000, Formula.UpperLimit * 1000, Formula.ConduitNo, Formula.ScaleConduitNo));
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Double, LogTypeName);

                    }
                    arrLog = new ArrayList();
                    arrLog.Add(string.Format("手动计量旗标：{0}", ManualMeasuringFlag));
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Double, LogTypeName);
                    // A flag of 0 or less leaves the ManualMeasuringFlag items as the reset left
                    // them; a positive flag is written into every such item.
                    if (ManualMeasuringFlag > 0)
                    {
                        foreach (var item in this.IOPCGroupFormula.DeviceGroup.ListItems.Where(t => t.Type == "ManualMeasuringFlag"))
                        {
                            item.Value = ManualMeasuringFlag;
                        }
                    }
                    isFormulaWrite = false;

                    arrLog = new ArrayList();
                    arrLog.Add("开始写入配方数据");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Double, LogTypeName);
                    // The countdown is started with the formula list and flag before the send. The
                    // handle is TransactionID plus the flag, so with TransactionID 100 and flag 2
                    // it is 102, and different flags give different handles.
                    this.DountdownFormula.Start(listBucketFormulas, ManualMeasuringFlag);
                    this.IOPCGroupFormula.AsyncWrite(this.IOPCGroupFormula.DeviceGroup.ListItems.ToArray(), this.IOPCGroupFormula.DeviceGroup.TransactionID + ManualMeasuringFlag);

                    arrLog = new ArrayList();
                    arrLog.Add("写入配方数据结束");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Double, LogTypeName);
                }
                catch (Exception ex)
                {
                    isFormulaWrite = true;
                    Log.GetIns().WriteErrorLog(ex, Log.LogType.Ball);
                }
            });
            task.Start();
        }
        #endregion

        #region 写入桶单双数
        /// <summary>
        /// Writes the next measuring flag on a BackgroundWorker. Every item in
        /// IOPCGroupNextMeasuringFlag gets the enum's integer value, and a countdown is started
        /// with that value. The asynchronous write then uses TransactionID plus that value as its
        /// handle, so 100 and flag 1 give 101. isNextMeasuringFlag is cleared before the send and
        /// set back here only on an exception; there is no ready check, so every call sends.
        /// </summary>
        public void MNextMeasuringWrite(SystemEnum.NextMeasuringEnum MeasuringFlag)
        {
            BackgroundWorker computerNumber = new BackgroundWorker();
            computerNumber.DoWork += (send, args) =>
            {
                try
                {
                    arrLog = new ArrayList();
                    arrLog.Add(string.Format("写入下一次计量旗标{0}", (int)MeasuringFlag));
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Double, TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.NextMeasurementFlag));

                    this.isNextMeasuringFlag = false;
                    this.IOPCGroupNextMeasuringFlag.DeviceGroup.ListItems.ForEach((v) => v.Value = (int)MeasuringFlag);
                    this.DountdownNextMeasuringFlag.Start((int)MeasuringFlag);
                    this.IOPCGroupNextMeasuringFlag.AsyncWrite(this.IOPCGroupNextMeasuringFlag.DeviceGroup.ListItems.ToArray(), this.IOPCGroupNextMeasuringFlag.DeviceGroup.TransactionID + (int)MeasuringFlag);

                    arrLog = new ArrayList();
                    arrLog.Add(string.Format("写入下一次计量旗标{0}结束", (int)MeasuringFlag));
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Double, TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.NextMeasurementFlag));
                }
                catch (Exception ex)
                {
                    this.isNextMeasuringFlag = true;
                    Log.GetIns().WriteErrorLog(ex, Log.LogType.Ball);
                }
            };
            // Disposing in RunWorkerCompleted releases the worker created for this call once its
            // work has ended, whether the send succeeded or was caught.
            computerNumber.RunWorkerCompleted += (send, args) =>
            {
                computerNumber.Dispose();
            };
            computerNumber.RunWorkerAsync();
        }
        #endregion
    }
}
