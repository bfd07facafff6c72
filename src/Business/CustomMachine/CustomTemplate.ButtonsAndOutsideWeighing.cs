/*
 * Drives the start button, the manual-mode dialog, the PLC handshake for empty-bucket recheck
 * weighing, and the merging of manual-scale readings into work-order completion records. The start
 * button acts on runningState. In MANUAL state it opens a ManualMode window, and that window's
 * events come back here as manual measuring signals, formula writes or saved recheck data. The
 * empty-bucket handshake is a chain of callbacks: PLC request, a countdown, the PC acknowledge,
 * the data save, then request and acknowledge both turned OFF. For manual-scale weighing,
 * IsOutsideWeighing must run before AutoSacleBatchComplete, because the latter only reads the
 * isOutsideWeighing flag that the former sets.
 */
using AutoScale.BLL.Forms;
using AutoScale.Model;
using DeviceServiceEx;
using DeviceServiceEx.Device;
using DeviceServiceEx.Handshake;
using DeviceServiceEx.NetWork;
using DeviceServiceEx.NetWork.ReceiveEvent;
using OPC.FendaFen.Business.CustomModel;
using OPC.FendaFen.Business.PropertyUI;
using OPC.FendaFen.Business.SystemConfig;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace OPC.FendaFen.Business.CustomMachine
{
    using Common = global::Common;
    using SystemManage = global::OPC.FendaFen.Business.Common.SystemManage;

    /// <summary>
    /// Custom template.
    /// </summary>
    public partial class CustomTemplate : Control
    {
        /// <summary>
        /// 切换语言
        /// </summary>
        /// <param name="Language"></param>
        public void ChangeLanguage(string Language)
        {
            // Picks the run-button caption from runningState alone, so a state with no case leaves
            // the caption as it was. Application.Current.FindResource throws when a key is
            // missing; AlarmChange is then skipped and the exception only reaches the log below.
            try
            {
                switch (runningState)
                {
                    case SystemManage.SystemEnum.RunningState.IDLE:
                        this.RunButtonAttribute.TitleName = Application.Current.FindResource("W0510").ToString();
                        break;

                    case SystemManage.SystemEnum.RunningState.Ready:
                        this.RunButtonAttribute.TitleName = Application.Current.FindResource("W0511").ToString();
                        break;

                    case SystemManage.SystemEnum.RunningState.RUNNING:
                        this.RunButtonAttribute.TitleName = Application.Current.FindResource("W0512").ToString();
                        break;

                    case SystemManage.SystemEnum.RunningState.Pause:
                        this.RunButtonAttribute.TitleName = Application.Current.FindResource("W0513").ToString();
                        break;

                    case SystemManage.SystemEnum.RunningState.MANUAL:
                        this.RunButtonAttribute.TitleName = Application.Current.FindResource("W0515").ToString();
                        break;

                    case SystemManage.SystemEnum.RunningState.Error:
                        this.RunButtonAttribute.TitleName = Application.Current.FindResource("W0514").ToString();
                        break;
                }

                this.Alarm.AlarmChange();
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// 取得 OPC Server 狀態
        /// </summary>
        private void GetOPCServerState()
        {
            try
            {
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// 更改當班工單狀態
        /// </summary>
        /// <param name="strWorkOrderNO">工單號碼.</param>
        /// <param name="Batch">當前配方批次.</param>
        /// <param name="isComplete">是否完結.</param>
        public virtual bool UpdateWorkOrderBatch(string strWorkOrderNO, int Batch, bool isComplete)
        {
            // Returns true only when a current work order exists and its number equals
            // strWorkOrderNO. For example, with current order A, the call (A, 3, false) sets its
            // FinishBatch to 3 and returns true, while a call for order B changes nothing and
            // returns false. Any exception yields false and is not logged.
            try
            {
                if (this.CurrentWorkOrder != null)
                {
                    if (this.CurrentWorkOrder.WorkOrderNo == strWorkOrderNO)
                    {
                        this.CurrentWorkOrder.FinishBatch = Batch;
                        this.CurrentWorkOrder.isComplete = isComplete;

                        // LastOrDefault takes the newest batch at the end of QueueWorkBatchs, not
                        // the first. It is null on an empty queue, and it is updated only when it
                        // belongs to the same work order, so both objects then carry the same
                        // batch progress.
                        WorkBatch firstWorkBatch = this.QueueWorkBatchs.LastOrDefault();
                        if (firstWorkBatch != null)
                        {
                            if (firstWorkBatch.WorkOrderNo == strWorkOrderNO)
                            {
                                firstWorkBatch.FinishBatch = Batch;
                                firstWorkBatch.isComplete = isComplete;
                            }
                        }

                        return true;
                    }

                    return false;
                }

                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 更新工單工藝
        /// </summary>
        /// <param name="WorkOrderNo"></param>
        public void UpdateWorkOrderParameter(string WorkOrderNo)
        {
            // The formula-refresh flag is set from CurrentWorkOrder's own number, whatever number
            // is passed in. A null CurrentWorkOrder throws here and is only logged.
            try
            {
                if (CurrentWorkOrder.WorkOrderNo != string.Empty)
                {
                    CurrentWorkOrder.isUpdateFormula = true;
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// 重置截點狀態
        /// </summary>
        private void ResetSystemBool()
        {
            // Disposes the four handshake objects first, then sets nine flags back to true. If any
            // Dispose throws, every later step is skipped, so the flags can be left in their old
            // state with only a log entry to show it.
            try
            {
                // PLC 數據上報
                this.IPLCRepuestHandshakeDataUpload.Dispose();

                // PLC 配方下載交握
                this.IPLCRepuestHandshakeFormula.Dispose();

                // PC 系統復位請求
                this.IPCRequestHandshakeSystemReset.Dispose();

                // PC 系統啟動請求
                this.IPCRequestHandshakeSystemRun.Dispose();

                // PLC 手動/自動切換狀態
                this.isAuto_Manual = true;

                // 確認掃碼(ACK)
                this.isBarcodeCodeScanning = true;

                // 秤料數據讀取交握
                this.isBucketWeighingRead = true;

                // 配方下載交握
                this.isFormulaWrite = true;

                // 手動單次秤至截點
                this.isManualMeasuringSignal = true;

                // 下一筆配方計量交握
                this.isNextMeasuringFlag = true;

                // PLC 系統暫停請求
                this.isPause = true;

                // PC 報警信息
                this.isPCAlarm = true;

                // PC 系統復位請求
                this.isPCControlReset = true;
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.ERROR);
            }
        }

        #region 按鈕事件

        /// <summary>
        /// 啟動按鈕動作.
        /// </summary>
        /// <param name="sender">觸發事件物件.</param>
        /// <param name="e">事件.</param>
        private void btnStart_Click(object sender, RoutedEventArgs e)
        {
            // The empty-bucket recheck check comes before the state switch. While that mode is on,
            // the button only shows a message, whatever the running state.
            try
            {

                if (Common.ConfigJudge.GetEmptyBucketCheckScaleMode(Common.Mtd.EmptyBucketCheckScaleMode))
                {
                    MessageBox.Show(Application.Current.FindResource("A250").ToString());//如果空桶复秤检测开启，请进行空桶复秤，再操作其他操作！
                    return;
                }


                // The same button acts by state. IDLE loads the work order and starts, RUNNING
                // pauses, Pause resumes, MANUAL opens the manual dialog, and Ready and Error do
                // nothing.
                switch (this.runningState)
                {
                    // OPC 與 Server 尚未連線 直接觸發 啟動 
                    case SystemManage.SystemEnum.RunningState.IDLE:

                        // 工單數據讀取完成
                        if (this.LicenseEvent != null)
                        {
                            // 工单数据读取完成 清空条码续米缓存显示
                            if (this.LicenseEvent.Invoke(null))
                            {
                                // 如果工單數據讀取完成
                                this.BarcodeNotify.Dispose();


                                // Reached only when LicenseEvent is subscribed and returns true
                                // for a null argument. A setting of 2 or more adds
                                // WorkOrderStartCheck as a gate before GetWorkOrder. With 1 the
                                // check is skipped; with 3 both must return true before the system
                                // starts.
                                if (systemSetting.OnLineManualScaleType >= 2)
                                {
                                    if (WorkOrderStartCheck())
                                    {
                                        if (GetWorkOrder())
                                        {
                                            // MState becomes Ready before SystemRun is called, and
                                            // only after GetWorkOrder succeeds; a failed load
                                            // leaves MState untouched and nothing starts.
                                            this.MState = SystemManage.SystemEnum.RunningState.Ready;
                                            SystemRun();
                                        }
                                    }
                                }
                                else
                                {
                                    if (GetWorkOrder())
                                    {
                                        this.MState = SystemManage.SystemEnum.RunningState.Ready;
                                        SystemRun();
                                    }
                                }
                            }
                        }
                        break;

                    case SystemManage.SystemEnum.RunningState.Ready:
                        break;

                    // RUNNING 時 觸發啟動按鈕 系統 暫停
                    case SystemManage.SystemEnum.RunningState.RUNNING:
                        // Pause(true) pauses a running system and the Pause case calls
                        // Pause(false), so pressing the button repeatedly toggles between the two
                        // states.
                        Pause(true);
                        break;

                    // Pause 時 觸發啟動按鈕 系統 啟動
                    case SystemManage.SystemEnum.RunningState.Pause:
                        Pause(false);
                        break;

                    // Manual
                    case SystemManage.SystemEnum.RunningState.MANUAL:
                        //手动模式界面
                        this.winManualMode = new ManualMode(MachineParametersNotify, MeasuringRealValue);
                        winManualMode.FormulaToChoose += new ManualMode.ButtonActionEventArgs(this.winManualMode_FormulaToChoose);
                        winManualMode.ParameterSave += new ManualMode.ParameterSaveActionEventArgs(this.winManualMode_ParameterSave);
                        winManualMode.MeasurementStart += new ManualMode.ButtonActionEventArgs(this.winManualMode_MeasurementStart);
                        winManualMode.StopWeighing += new ManualMode.ButtonActionEventArgs(this.winManualMode_StopWeighing);
                        winManualMode.PlatformUpDown += new ManualMode.ButtonActionEventArgs(this.winManualMode_PlatformUpDown);
                        winManualMode.ConveyorJog += new ManualMode.ButtonActionEventArgs(this.winManualMode_ConveyorJog);
                        winManualMode.ScaleCheckStart += new ManualMode.ButtonActionEventArgs(this.winManualMode_ScaleCheckStart);
                        winManualMode.SaveScaleCheckDataToDB += winManualMode_SaveScaleCheckDataToDB;
                        // ShowDialog is modal, so this click handler does not return until the
                        // manual window closes; the window's events reach the handlers wired above
                        // while it is open.
                        winManualMode.ShowDialog();
                        break;

                    case SystemManage.SystemEnum.RunningState.Error:
                        try
                        {
                        }
                        catch (Exception ex)
                        {
                            Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.ERROR);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.ERROR);
            }
        }
         
        /// <summary>
        /// Each manual-window button maps to one ManualMeasuringSignal value written with true.
        /// This one requests ManualStopWeighing.
        /// </summary>
        void winManualMode_StopWeighing(object obj)
        {
            ManualMeasuringSignalWrite(true, SystemManage.SystemEnum.ManualMeasuringSignal.ManualStopWeighing);
        }

        /// <summary>
        /// Writes StartTheManualMeasurement with true when the window asks to start measuring.
        /// </summary>
        void winManualMode_MeasurementStart(object obj)
        {
            ManualMeasuringSignalWrite(true, SystemManage.SystemEnum.ManualMeasuringSignal.StartTheManualMeasurement);
        }

        /// <summary>
        /// Hands the formula detail edited in the manual window to ONFormulaWrite, which writes the
        /// formula download handshake signal.
        /// </summary>
        void winManualMode_ParameterSave(CustomModel.FormulaDetailModel FormulaDetailModel, object obj)
        {
            // 配方下载交握信号写入
            ONFormulaWrite(FormulaDetailModel);
        }
        /// <summary>
        /// Forwards the request as FormualToChoose(null); with no handler attached, the request is
        /// dropped silently.
        /// </summary>
        void winManualMode_FormulaToChoose(object obj)
        {
            // 工单数据读取完成
            if (this.FormualToChoose != null)
            {
                this.FormualToChoose(null);
            }
        }

        /// <summary>
        /// Writes MachineUpAndDown with true for the platform button.
        /// </summary>
        void winManualMode_PlatformUpDown(object obj)
        {
            ManualMeasuringSignalWrite(true, SystemManage.SystemEnum.ManualMeasuringSignal.MachineUpAndDown);
        }

        /// <summary>
        /// Writes ManualMobileChainConveyor with true for the conveyor jog button.
        /// </summary>
        void winManualMode_ConveyorJog(object obj)
        {
            ManualMeasuringSignalWrite(true, SystemManage.SystemEnum.ManualMeasuringSignal.ManualMobileChainConveyor);
        }
        //发送复位
        private void ManualMeasuringFlagStateOFF(Dictionary<int, double> dItemValues)
        {
            // When no manual window has been opened, nothing happens. Otherwise the window's
            // ManualMeasuringFlag receives the item values on a BackgroundWorker thread instead of
            // the calling thread.
            if (winManualMode != null)
            {
                try
                {
                    // 为了解决身管窗体SelWinScaleCheckStart()中Dispose()，UI 与 界面交互执行绘图时对象被释放
                    // 导致UI 绘图异常(可查看异常信息Trace.log)情况，在此做Dispose()释放

                    using (System.ComponentModel.BackgroundWorker backgroundWorker = new System.ComponentModel.BackgroundWorker())
                    {
                        backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler((o, s) =>
                        {
                            try
                            {
                                winManualMode.ManualMeasuringFlag(dItemValues);
                            }
                            catch (Exception ex)
                            {
                                // Failures are not rethrown. The message is stored as the worker
                                // result and reaches RunWorkerCompleted as e.Result, so a null
                                // result there means ManualMeasuringFlag returned normally.
                                s.Result = ex.Message;
                            }
                        }
                        );

                        backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler((obj, e) =>
                        {
                            try
                            {
                                if (e.Result != null)
                                {
                                    // arrLog is shared with other methods, so it is cleared before
                                    // this single error message is added and written.
                                    arrLog.Clear();
                                    arrLog.Add(e.Result.ToString());
                                    QM.Log.Write.Wlof(arrLog, QM.Log.LogType.ERROR);
                                }
                            }
                            catch (Exception)
                            {
                                //遇到别的线程占有线程报错
                            }
                        });
                        // RunWorkerAsync returns at once with DoWork running on a thread-pool
                        // thread, so the using block ends right after the start call while the
                        // work may still be running.
                        backgroundWorker.RunWorkerAsync();
                    }
                }
                catch (Exception ex)
                {
                    Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.ERROR);
                }
            }
        }
        void winManualMode_ScaleCheckStart(object obj)
        {
            ManualMeasuringSignalWrite(true, SystemManage.SystemEnum.ManualMeasuringSignal.ScaleCheckStart);
        }

        #endregion

        #region 空桶复秤相关
        /// <summary>
        /// Must run before any empty-bucket handshake callback can fire. It creates the handshake
        /// on IDeviceChannel under the name "PCHandShakeEmptyBucketCheckScale", subscribes five of
        /// its events, and creates the countdown whose completion sends the PC acknowledge. The log
        /// messages below describe that countdown as two seconds.
        /// </summary>
        private void InitLoadOPCEmptyBucketCheckScale()
        {
            try
            {
                this.IPLCRepuestHandshakeEmptyBucketCheckScale = this.IOPCServer.CreatePLCRepuestHandshake(this.IDeviceChannel, "PCHandShakeEmptyBucketCheckScale");
                this.IPLCRepuestHandshakeEmptyBucketCheckScale.DeviceActionComplete += IPLCRepuestHandshakeEmptyBucketCheckScale_DeviceActionComplete;
                this.IPLCRepuestHandshakeEmptyBucketCheckScale.ReceiveOFFComplete += IPLCRepuestHandshakeEmptyBucketCheckScale_ReceiveOFFComplete;
                this.IPLCRepuestHandshakeEmptyBucketCheckScale.ReceiveONComplete += IPLCRepuestHandshakeEmptyBucketCheckScale_ReceiveONComplete;
                this.IPLCRepuestHandshakeEmptyBucketCheckScale.RequestOFFComplete += IPLCRepuestHandshakeEmptyBucketCheckScale_RequestOFFComplete;
                this.IPLCRepuestHandshakeEmptyBucketCheckScale.StartOFFComplete += IPLCRepuestHandshakeEmptyBucketCheckScale_StartOFFComplete;
                this.DountdownEmptyBucketCheckScale = new Dountdown(2);
                this.DountdownEmptyBucketCheckScale.TimeElapsedComplete += DountdownEmptyBucketCheckScale_TimeElapsedComplete;
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// First step of the chain, raised when the PLC handshake points are ON together. The PC
        /// acknowledge is not written here; it is deferred until DountdownEmptyBucketCheckScale
        /// reports TimeElapsedComplete.
        /// </summary>
        void IPLCRepuestHandshakeEmptyBucketCheckScale_DeviceActionComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PLC 空桶复秤数据上报交握点位同时ON");
                Common.Log.GetIns().WriteReadmeLog(arrLog, Common.Log.LogType.FendaFen);

                arrLog = new ArrayList();
                arrLog.Add("开始写入PC 空桶复秤数据上报交握 TRUE,倒计时 2S");
                Common.Log.GetIns().WriteReadmeLog(arrLog, Common.Log.LogType.FendaFen);

                DountdownEmptyBucketCheckScale.Start();

            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// Second step: when the countdown ends, ReceiveON writes the PC side of the handshake
        /// true, which in turn raises ReceiveONComplete.
        /// </summary>
        void DountdownEmptyBucketCheckScale_TimeElapsedComplete(object[] ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("倒计时2s完成，开始写入PC 空桶复秤数据上报交握 TRUE");
                Common.Log.GetIns().WriteReadmeLog(arrLog, Common.Log.LogType.FendaFen);

                this.IPLCRepuestHandshakeEmptyBucketCheckScale.ReceiveON();
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.ERROR);
            }

        }

        void IPLCRepuestHandshakeEmptyBucketCheckScale_StartOFFComplete(object ActionEventArgs)
        {
        }

        /// <summary>
        /// Fourth step, raised after the PLC request goes OFF, which GetRequestOFF asks for once
        /// the recheck data is handled. Writing the PC side OFF here closes the handshake and later
        /// raises ReceiveOFFComplete.
        /// </summary>
        void IPLCRepuestHandshakeEmptyBucketCheckScale_RequestOFFComplete(object ActionEventArgs)
        {

            try
            {
                arrLog = new ArrayList();
                arrLog.Add("获取PLC 空桶复秤数据上报 Requst OFF Complete,开始写入PC 空桶复秤数据上报OFF");
                Common.Log.GetIns().WriteReadmeLog(arrLog, Common.Log.LogType.FendaFen);

                this.IPLCRepuestHandshakeEmptyBucketCheckScale.ReceiveOFF();
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// Third step: once the acknowledge is written, the open manual window refreshes and
        /// records its data. Without a manual window this call throws, and the exception only
        /// reaches the log.
        /// </summary>
        void IPLCRepuestHandshakeEmptyBucketCheckScale_ReceiveONComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 空桶复秤数据上报交握信号开始写入 True 成功");
                Common.Log.GetIns().WriteReadmeLog(arrLog, Common.Log.LogType.FendaFen);

                //窗口页面刷新数据
                this.winManualMode.RecordData();
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.ERROR);
            }

        }

        /// <summary>
        /// Final step of the chain; it only logs that the PC side was written OFF.
        /// </summary>
        void IPLCRepuestHandshakeEmptyBucketCheckScale_ReceiveOFFComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 空桶复秤数据上报交握信号开始写入 False 成功");
                Common.Log.GetIns().WriteReadmeLog(arrLog, Common.Log.LogType.FendaFen);
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// 保存空桶复秤数据
        /// </summary>
        /// <param name="scm"></param>
        /// <param name="IsUpdateEndTime"></param>
        void winManualMode_SaveScaleCheckDataToDB(ScaleCheckModel scm, bool IsUpdateEndTime)
        {
            // GetRequestOFF is called on both the success and the failure path. This way the PLC
            // handshake still moves on to its OFF steps when the database save throws, and on
            // failure the operator also sees the exception message.
            try
            {
                this.b_WeighingRecord.SaveScaleCheckDataToDB(scm, IsUpdateEndTime);

                //让PLC 交握信号 Request 置False
                this.IPLCRepuestHandshakeEmptyBucketCheckScale.GetRequestOFF();
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.ERROR);

                this.IPLCRepuestHandshakeEmptyBucketCheckScale.GetRequestOFF();

                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        #region 手工磅相关
        #region 批量手工磅判断
        /// <summary>
        /// 该工单是否有出桶料
        /// </summary>
        /// <param name="scaleStart"></param>
        public void IsOutsideWeighing(WorkBatch scaleStart)
        {
            // Sets isOutsideWeighing, which AutoSacleBatchComplete reads later. A setting of 1 or
            // less gives false whatever the batch holds, and the short-circuit means scaleStart is
            // not touched in that case. A setting of 3 with two outside formulas gives true. With
            // a setting of 2 or more and a null scaleStart, the check throws and the flag keeps
            // its previous value.
            try
            {
                if (systemSetting.OnLineManualScaleType <= 1 || scaleStart.listOutBucketFormulas == null || scaleStart.listOutBucketFormulas.Count <= 0)
                {
                    isOutsideWeighing = false;
                }
                else if (systemSetting.OnLineManualScaleType >= 2 && scaleStart.listOutBucketFormulas != null && scaleStart.listOutBucketFormulas.Count > 0)
                {
                    isOutsideWeighing = true;
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// 批量手工磅工单完工
        /// </summary>
        public void AutoSacleBatchComplete(WorkBatch scaleStart, WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel)
        {
            try
            {
                // Does nothing unless IsOutsideWeighing set the flag for this batch. The in-bucket
                // weighing record is stored first, with false, before any manual-scale data is
                // merged.
                if (isOutsideWeighing)//桶外有料
                {
                    /********记录出桶工单结束时间**********/
                    b_WeighingRecord.AddWeighingRecord(workOrderCompletionBarcodeModel, false);
                    arrLog.Clear();
                    arrLog.Add(string.Format("工单【{0}】出桶，插入桶内料称量记录", workOrderCompletionBarcodeModel.WorkOrderNo));
                    Common.Log.GetIns().WriteReadmeLog(arrLog, Common.Log.LogType.FendaFen, MSStationName);

                    #region 配对计量
                    /******配对生产线出桶后，计算生产线与手工磅记量数据之和并打印条码***********/
                    if (listMSWorkOrderCompletionBarcodeModels != null && listMSWorkOrderCompletionBarcodeModels.Count > 0)
                    {
                        // Among the waiting manual-scale results for the same work order, the one
                        // with the lowest Batch is used. When several results for one order are
                        // waiting, they are therefore consumed in batch order.
                        WorkOrderCompletionBarcodeModel listMSWorkOrderCompletionBarcodeModel = listMSWorkOrderCompletionBarcodeModels.Where(o => o.WorkOrderNo == workOrderCompletionBarcodeModel.WorkOrderNo).OrderBy(o => o.Batch).FirstOrDefault();
                        if (listMSWorkOrderCompletionBarcodeModel != null)
                        {
                            workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels = new List<WeighingRecordModel>();
                            foreach (var woc in listMSWorkOrderCompletionBarcodeModel.listOutsideWeighingRecordModels)
                            {
                                // Only readings above zero are copied, and each copy is stamped
                                // with this completion's batch number and IsError 0. For example,
                                // readings of 0.5 and 0 produce one outside record of 0.5.
                                if (woc.WeighingValue > 0)
                                {
                                    WeighingRecordModel wr = new WeighingRecordModel();
                                    wr.Batch = workOrderCompletionBarcodeModel.Batch;
                                    wr.MaterialNo = woc.MaterialNo;
                                    wr.MaterialName = woc.MaterialName;
                                    wr.ChannelNo = woc.ChannelNo;
                                    wr.SetValue = woc.SetValue;
                                    wr.WeighingValue = woc.WeighingValue;
                                    wr.IsError = 0;
                                    wr.ChannelNo_Sort = woc.ChannelNo_Sort;
                                    workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels.Add(wr);
                                }
                            }
                            double weigh = 0;
                            weigh = Convert.ToDouble((workOrderCompletionBarcodeModel.listWeighingRecordModels == null ? 0 : workOrderCompletionBarcodeModel.listWeighingRecordModels.Sum(w => w.WeighingValue)) * 1000) + Convert.ToDouble(workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels.Count > 0 ? workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels.Sum(st => st.WeighingValue) * 1000 : 0);
                            // The barcode is printed from the merged model, which at this point
                            // holds both the in-bucket and the outside records.
                            PrintBarcode(workOrderCompletionBarcodeModel);
                            arrLog.Clear();
                            arrLog.Add(string.Format("工单【{0}】出桶，有手工料，微磅计量完成后，条码列印完成", workOrderCompletionBarcodeModel.WorkOrderNo));
                            Common.Log.GetIns().WriteReadmeLog(arrLog, Common.Log.LogType.FendaFen, MSStationName);

                            /******记录微磅数据***********/
                            if (workOrderCompletionBarcodeModel.listWeighingRecordModels != null) workOrderCompletionBarcodeModel.listWeighingRecordModels.Clear();
                            // The in-bucket list is emptied and replaced before the second
                            // AddWeighingRecord call with true, so that call receives only the
                            // outside records. Clear also empties the original list object for any
                            // other holder of it.
                            workOrderCompletionBarcodeModel.listWeighingRecordModels = new List<WeighingRecordModel>();
                            b_WeighingRecord.AddWeighingRecord(workOrderCompletionBarcodeModel, true);
                            arrLog.Clear();
                            arrLog.Add(string.Format("工单【{0}】出桶，有手工料，微磅计量完成后，插入桶外料称量记录", workOrderCompletionBarcodeModel.WorkOrderNo));
                            Common.Log.GetIns().WriteReadmeLog(arrLog, Common.Log.LogType.FendaFen, MSStationName);

                            /********更新工单状态*********/
                            if (scaleStart.Batch == scaleStart.CurrentBatch)
                            {
                                // The work order state is written only when Batch equals
                                // CurrentBatch, that is, on the order's last batch. isComplete
                                // chooses between the two state codes passed to
                                // UpdateWorkOrderState.
                                bool isSuccess = b_WorkOrder.UpdateWorkOrderState(scaleStart.WorkOrderNo, scaleStart.isComplete ? 3 : 1);
                            }
                            arrLog.Clear();
                            arrLog.Add(string.Format("工单【{0}】出桶，有手工料，微磅计量完成后，更新工单状态", workOrderCompletionBarcodeModel.WorkOrderNo));
                            Common.Log.GetIns().WriteReadmeLog(arrLog, Common.Log.LogType.FendaFen, MSStationName);

                            /********删除计量数据***********/
                            listMSWorkOrderCompletionBarcodeModels.Remove(listMSWorkOrderCompletionBarcodeModel);
                            //前台界面只有完工列表，参照生产线料斗程序和实际需求，把计量完成的工单从前台界面列表移除
                            var lm = listMSWorkOrderNotifys.Where(o => o.WorkOrderNo == workOrderCompletionBarcodeModel.WorkOrderNo).FirstOrDefault();
                            // The paired manual-scale result and its on-screen entry are both
                            // removed. Each result is therefore merged once, and a later batch of
                            // the same order pairs with the next waiting result.
                            listMSWorkOrderNotifys.Remove(lm);
                            arrLog.Clear();
                            arrLog.Add(string.Format("工单【{0}】出桶，有手工料，微磅计量完成后，移除前台界面列表", workOrderCompletionBarcodeModel.WorkOrderNo));
                            Common.Log.GetIns().WriteReadmeLog(arrLog, Common.Log.LogType.FendaFen, MSStationName);
                        }
                        else//该工单无对应手工磅数据
                        {
                            // No waiting manual-scale result matches this order, so the completion
                            // is handed to AddMSScaleSchedulingModelsOut and goes to the general
                            // completion list instead.
                            AddMSScaleSchedulingModelsOut(workOrderCompletionBarcodeModel, scaleStart);
                        }
                    }
                    else//手工磅无计量数据
                    {
                        AddMSScaleSchedulingModelsOut(workOrderCompletionBarcodeModel, scaleStart);
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// 截取手工磅排队信息：进桶时
        /// </summary>
        public void AddMSScaleSchedulingModelsIn()
        {
            try
            {
                // Only setting 3 queues manual-scale metering when a batch enters the bucket;
                // setting 2 does it on exit in AddMSScaleSchedulingModelsOut. The newest batch at
                // the end of QueueWorkBatchs is taken, and on an empty queue ElementAt throws and
                // the exception is only logged.
                if (systemSetting.OnLineManualScaleType == 3)
                {
                    WorkBatch scaleStart = new WorkBatch();
                    scaleStart = QueueWorkBatchs.ElementAt(QueueWorkBatchs.Count - 1);
                    if (scaleStart.listOutBucketFormulas != null && scaleStart.listOutBucketFormulas.Count > 0)
                    {
                        arrLog.Clear();
                        arrLog.Add(string.Format("工单【{0}】进桶，开始添加手工磅计量队列", scaleStart.WorkOrderNo));
                        Common.Log.GetIns().WriteReadmeLog(arrLog, Common.Log.LogType.FendaFen, MSStationName);
                        // A batch without outside formulas is never queued, so MSScaleMetering is
                        // only triggered for batches that carry manual-scale material.
                        QueueMSWorkBatchs.Enqueue(scaleStart);
                        MSScaleMetering();
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// 截取手工磅排队信息：出桶时（工单有出桶料）
        /// </summary>
        /// <param name="workOrderCompletionBarcodeModel"></param>
        /// <param name="scaleStart"></param>
        public void AddMSScaleSchedulingModelsOut(WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel, WorkBatch scaleStart)
        {
            try
            {
                //桶外有料就会列表显示完工列表信息
                listWorkOrderCompletionBarcodeModels.Add(workOrderCompletionBarcodeModel);
                // Every call adds the completion and a matching notify entry with its order number
                // and batch, whatever the setting. These lists are separate from the listMS lists
                // that AutoSacleBatchComplete searches for pairing.
                listWorkOrderNotifys.Add(new MS_WorkOrderNotify()
                {
                    WorkOrderNo = workOrderCompletionBarcodeModel.WorkOrderNo,
                    Batch = workOrderCompletionBarcodeModel.Batch
                });
                arrLog.Clear();
                arrLog.Add(string.Format("工单【{0}】出桶，有手工料，微磅计量完成后，当前工单无对应手工磅完工列表", workOrderCompletionBarcodeModel.WorkOrderNo));
                Common.Log.GetIns().WriteReadmeLog(arrLog, Common.Log.LogType.FendaFen, MSStationName);

                #region 匹配手工磅计量
                // Setting 2 queues manual-scale metering here at bucket exit, and only for a batch
                // flagged isWeighing that has outside formulas. Setting 3 already queued its
                // batches on entry in AddMSScaleSchedulingModelsIn, so it is not queued twice
                // here.
                if (systemSetting.OnLineManualScaleType == 2)
                {
                    if (scaleStart.isWeighing)
                    {
                        if (scaleStart.listOutBucketFormulas != null && scaleStart.listOutBucketFormulas.Count > 0)
                        {
                            arrLog.Clear();
                            arrLog.Add(string.Format("工单【{0}】出桶，开始添加手工磅计量队列", scaleStart.WorkOrderNo));
                            Common.Log.GetIns().WriteReadmeLog(arrLog, Common.Log.LogType.FendaFen, MSStationName);
                            QueueMSWorkBatchs.Enqueue(scaleStart);
                            MSScaleMetering();
                        }
                    }
                }
                arrLog.Clear();
                arrLog.Add(string.Format("工单【{0}】出桶，有手工料，微磅计量完成后，手工磅计量队列添加数据", workOrderCompletionBarcodeModel.WorkOrderNo));
                Common.Log.GetIns().WriteReadmeLog(arrLog, Common.Log.LogType.FendaFen, MSStationName);
                #endregion
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.ERROR);
            }
        }
        #endregion
        #endregion
    }
}
