using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Common;
using DeviceServiceEx;
using OPC.FendaFen.Business.Common.SystemManage;
using OPC.FendaFen.Business.PropertyUI;
using DeviceServiceEx.Device;
using AutoScale.BLL;
using OPC.FendaFen.Business.CustomScale;
using OPC.FendaFen.Business.SystemConfig;
using System.Threading.Tasks;
using System.ComponentModel;
using System.Threading;
using System.Timers;
using AutoScale.Model;
using NetPingIp;
#if OTHER_VARIANT // 另一版本的下载单元队列，只在那个版本里
using OPC.FendaFen.Business.CustomScale.FendaFenController;
#endif

namespace OPC.FendaFen.Business.CustomMachine
{
    using SystemEnum = OPC.FendaFen.Business.Common.SystemManage.SystemEnum;

    public partial class CustomTemplate : System.Windows.Controls.Control
    {
        #region 设备通讯相关事件

        /// <summary>
        /// 加载PC与PLC通讯控制组（实时数据）
        /// </summary>
        private void InitLoadOPCControlPoint()
        {
            try
            {
                using (BackgroundWorker bw = new BackgroundWorker())
                {
                    bw.DoWork += delegate(object send, DoWorkEventArgs args)
                    {
                        try
                        {
                            // The Start/Request bits of the formula, data-upload and empty-bucket
                            // handshakes reach their handshake objects only through this group.
                            IOPCGroupControlPoint = IOPCServer.CreateGroup(IDeviceChannel, "RealTime", new DeviceServiceEx.NetWork.ReceiveEvent.DataChangeEventHandler(RealTimeDataChangeHandler));
                        }
                        catch (Exception e)
                        {
                            Log.GetIns().WriteErrorLog(e, Log.LogType.DeviceException);
                        }
                    };
                    bw.RunWorkerAsync();
                }
            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.DeviceException);
            }
        }

        /// <summary>
        /// OPC Group(实时数据)数据改变事件。
        /// </summary>
        /// <param name="subscriptionHandle">组句柄</param>
        /// <param name="requestHandle">请求句柄</param>
        /// <param name="values">数据更改的对象集</param>
        public void RealTimeDataChangeHandler(object subscriptionHandle, object requestHandle, Item[] values)
        {
            try
            {
                // A null batch is ignored.
                if (values != null)
                {
                    // An exception on any item ends the whole batch in the catch below, so the
                    // items after it are not applied.
                    foreach (var v in values)
                    {
                       
                        // Each item is applied only when its read succeeded and its quality is
                        // "good" in any letter case. Otherwise the previous value stays. Handles
                        // not listed here are ignored.
                        switch (v.ClientHandle)
                        {
                            //配方请求PLC 开始握手
                            case (int)eFormulaStart.ControlPLC开始握手:
                                if (v.ResultID && v.Quality.ToLower() == "good")
                                    IPLCRepuestHandshakeFormula.Start = v.BooleanValue;
                                break;
                            //配方请求PLC 请求握手
                            case (int)eFormulaStart.ControlPLC请求:
                                if (v.ResultID && v.Quality.ToLower() == "good")
                                    IPLCRepuestHandshakeFormula.Request = v.BooleanValue;
                                break;

                            //数据上传请求PLC 开始握手
                            case (int)eDataUpload.ControlPLC开始:
                                if (v.ResultID && v.Quality.ToLower() == "good")
                                    IPLCRepuestHandshakeDataUpload.Start = v.BooleanValue;
                                break;
                            //数据上传请求PLC 请求握手
                            case (int)eDataUpload.ControlPLC请求:
                                if (v.ResultID && v.Quality.ToLower() == "good")
                                    IPLCRepuestHandshakeDataUpload.Request = v.BooleanValue;
                                break;


                            //空桶检查请求PLC 开始握手
                            case (int)eEmptyBucketCheckScale.ControlPLC开始:
                                if (v.ResultID && v.Quality.ToLower() == "good")
                                    IPLCRepuestHandshakeEmptyBucketCheckScale.Start = v.BooleanValue;
                                break; 
                            //空桶检查请求PLC 请求握手
                            case (int)eEmptyBucketCheckScale.ControlPLC请求:
                                if (v.ResultID && v.Quality.ToLower() == "good")
                                    IPLCRepuestHandshakeEmptyBucketCheckScale.Request = v.BooleanValue;
                                break;

                            //模拟自动
                            case (int)eController.WorkFlowParameter模拟自动:
                                if (v.ResultID && v.Quality.ToLower() == "good")
                                {
                                    // The auto flag only moves the state between MANUAL and IDLE.
                                    // Any other running state is left unchanged when the flag
                                    // changes.
                                    MachineParametersNotify.Auto = v.BooleanValue;

                                    if (MachineParametersNotify.Auto)
                                    {
                                        if (MState == SystemEnum.RunningState.MANUAL)
                                        {
                                            MState = SystemEnum.RunningState.IDLE;
                                        }
                                    }
                                    else
                                    {
                                        if ( MState == SystemEnum.RunningState.IDLE)
                                        {
                                            MState = SystemEnum.RunningState.MANUAL;
                                        }
                                    }
                                }

                                break;
                            case (int)eController.WorkFlowParameter模拟手动:
                                if (v.ResultID && v.Quality.ToLower() == "good")
                                    MachineParametersNotify.Manual = v.BooleanValue;
                                break;





                            case (int)eController.模拟机台上升:
                                if (v.ResultID && v.Quality.ToLower() == "good")
                                    MachineParametersNotify.PlatformUp = v.BooleanValue;
                                break;

                            case (int)eController.模拟机台下降:
                                if (v.ResultID && v.Quality.ToLower() == "good")
                                    MachineParametersNotify.PlatformDn = v.BooleanValue;
                                break;

                            case (int)eController.手动进输送带:
                                if (v.ResultID && v.Quality.ToLower() == "good")
                                    MachineParametersNotify.ConveyorJogLight = v.BooleanValue;
                                break;


                            case (int)eController.手动测量:
                                if (v.ResultID && v.Quality.ToLower() == "good")
                                    MachineParametersNotify.ManualMeasurement = v.BooleanValue;
                                break;

                            #region 桶锁信号

                            // Each bucket lock signal sets the matching numbered flag, 01 to 24,
                            // under the same quality rule.
                            case (int)eBucketLock.桶锁信号_01: //桶锁信号_01
                                if (v.ResultID && v.Quality.ToLower() == "good")
                                    bucketRealValueNotify.BucketNoLockNotify.BucketNoLock_NO_01 = v.BooleanValue;
                                break;
                            case (int)eBucketLock.桶锁信号_02:
                                if (v.ResultID && v.Quality.ToLower() == "good")
                                    bucketRealValueNotify.BucketNoLockNotify.BucketNoLock_NO_02 = v.BooleanValue;
                                break;
                            case (int)eBucketLock.桶锁信号_03:
                                if (v.ResultID && v.Quality.ToLower() == "good")
                                    bucketRealValueNotify.BucketNoLockNotify.BucketNoLock_NO_03 = v.BooleanValue;
                                break;
                            case (int)eBucketLock.桶锁信号_04:
                                if (v.ResultID && v.Quality.ToLower() == "good")
                                    bucketRealValueNotify.BucketNoLockNotify.BucketNoLock_NO_04 = v.BooleanValue;
                                break;
                            case (int)eBucketLock.桶锁信号_05:
                                if (v.ResultID && v.Quality.ToLower() == "good")
                                    bucketRealValueNotify.BucketNoLockNotify.BucketNoLock_NO_05 = v.BooleanValue;
                                break;
                            case (int)eBucketLock.桶锁信号_06:
                                if (v.ResultID && v.Quality.ToLower() == "good")
                                    bucketRealValueNotify.BucketNoLockNotify.BucketNoLock_NO_06 = v.BooleanValue;
                                break;
                            case (int)eBucketLock.桶锁信号_07:
                                if (v.ResultID && v.Quality.ToLower() == "good")
                                    bucketRealValueNotify.BucketNoLockNotify.BucketNoLock_NO_07 = v.BooleanValue;
                                break;
                            case (int)eBucketLock.桶锁信号_08:
                                if (v.ResultID && v.Quality.ToLower() == "good")
                                    bucketRealValueNotify.BucketNoLockNotify.BucketNoLock_NO_08 = v.BooleanValue;
                                break;
                            case (int)eBucketLock.桶锁信号_09:
                                if (v.ResultID && v.Quality.ToLower() == "good")
                                    bucketRealValueNotify.BucketNoLockNotify.BucketNoLock_NO_09 = v.BooleanValue;
                                break;
                            case (int)eBucketLock.桶锁信号_10:
                                if (v.ResultID && v.Quality.ToLower() == "good")
                                    bucketRealValueNotify.BucketNoLockNotify.BucketNoLock_NO_10 = v.BooleanValue;
                                break;
                            case (int)eBucketLock.桶锁信号_11:
                                if (v.ResultID && v.Quality.ToLower() == "good")
                                    bucketRealValueNotify.BucketNoLockNotify.BucketNoLock_NO_11 = v.BooleanValue;
                                break;
                            case (int)eBucketLock.桶锁信号_12:
                                if (v.ResultID && v.Quality.ToLower() == "good")
                                    bucketRealValueNotify.BucketNoLockNotify.BucketNoLock_NO_12 = v.BooleanValue;
                                break;
                            case (int)eBucketLock.桶锁信号_13:
                                if (v.ResultID && v.Quality.ToLower() == "good")
                                    bucketRealValueNotify.BucketNoLockNotify.BucketNoLock_NO_13 = v.BooleanValue;
                                break;
                            case (int)eBucketLock.桶锁信号_14:
                                if (v.ResultID && v.Quality.ToLower() == "good")
                                    bucketRealValueNotify.BucketNoLockNotify.BucketNoLock_NO_14 = v.BooleanValue;
                                break;
                            case (int)eBucketLock.桶锁信号_15:
                                if (v.ResultID && v.Quality.ToLower() == "good")
                                    bucketRealValueNotify.BucketNoLockNotify.BucketNoLock_NO_15 = v.BooleanValue;
                                break;
                            case (int)eBucketLock.桶锁信号_16:
                                if (v.ResultID && v.Quality.ToLower() == "good")
                                    bucketRealValueNotify.BucketNoLockNotify.BucketNoLock_NO_16 = v.BooleanValue;
                                break;
                            case (int)eBucketLock.桶锁信号_17:
                                if (v.ResultID && v.Quality.ToLower() == "good")
                                    bucketRealValueNotify.BucketNoLockNotify.BucketNoLock_NO_17 = v.BooleanValue;
                                break;
                            case (int)eBucketLock.桶锁信号_18:
                                if (v.ResultID && v.Quality.ToLower() == "good")
                                    bucketRealValueNotify.BucketNoLockNotify.BucketNoLock_NO_18 = v.BooleanValue;
                                break;
                            case (int)eBucketLock.桶锁信号_19:
                                if (v.ResultID && v.Quality.ToLower() == "good")
                                    bucketRealValueNotify.BucketNoLockNotify.BucketNoLock_NO_19 = v.BooleanValue;
                                break;
                            case (int)eBucketLock.桶锁信号_20:
                                if (v.ResultID && v.Quality.ToLower() == "good")
                                    bucketRealValueNotify.BucketNoLockNotify.BucketNoLock_NO_20 = v.BooleanValue;
                                break;
                            case (int)eBucketLock.桶锁信号_21:
                                if (v.ResultID && v.Quality.ToLower() == "good")
                                    bucketRealValueNotify.BucketNoLockNotify.BucketNoLock_NO_21 = v.BooleanValue;
                                break;
                            case (int)eBucketLock.桶锁信号_22:
                                if (v.ResultID && v.Quality.ToLower() == "good")
                                    bucketRealValueNotify.BucketNoLockNotify.BucketNoLock_NO_22 = v.BooleanValue;
                                break;
                            case (int)eBucketLock.桶锁信号_23:
                                if (v.ResultID && v.Quality.ToLower() == "good")
                                    bucketRealValueNotify.BucketNoLockNotify.BucketNoLock_NO_23 = v.BooleanValue;
                                break;
                            case (int)eBucketLock.桶锁信号_24:
                                if (v.ResultID && v.Quality.ToLower() == "good")
                                    bucketRealValueNotify.BucketNoLockNotify.BucketNoLock_NO_24 = v.BooleanValue;
                                break;
                            #endregion



                        }
                    }
                }

            }

            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.DeviceException);
            }

        }

        #endregion

        #region 手动测量信号


        /// <summary>
        /// 手动测量信号组
        /// </summary>
        private void InitLoadManualMeasuringSignal()
        {
            try
            {
                //启动后台线程加载
                using (BackgroundWorker bw = new BackgroundWorker())
                {
                    // The group and its completion handler are set up on a worker thread.
                    // IOPCGroupManualMeasuringSignal stays unset until the worker finishes, and
                    // this method returns before that.
                    bw.DoWork += delegate(object send, DoWorkEventArgs args)
                    {
                        try
                        {
                            //创建手动测量信号组
                            IOPCGroupManualMeasuringSignal = IOPCServer.CreateGroup(IDeviceChannel, "ManualMeasuringSignal");
                            IOPCGroupManualMeasuringSignal.AsyncWriteComplete += new DeviceServiceEx.NetWork.ReceiveEvent.AsyncWriteCompleteEventHandler(IOPCGroupManualMeasuringSignal_AsyncWriteComplete);

                        }
                        catch (Exception e)
                        {
                            Log.GetIns().WriteErrorLog(e, Log.LogType.DeviceException);
                        }
                    };
                    bw.RunWorkerCompleted += delegate(object send, RunWorkerCompletedEventArgs args)
                    {
                    };
                    bw.RunWorkerAsync();
                }
            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.DeviceException);
            }
        }



        private void IOPCGroupManualMeasuringSignal_AsyncWriteComplete(Item[] ItemValues, Object requestHandle)
        {
            try
            {
                // Reopen the write flag first; the countdown and rewrite calls below go back
                // through ManualMeasuringSignalWrite.
                isManualMeasuringSignal = true;
                // A non-numeric handle leaves TransactionID at 0, and a null handle throws into
                // the catch below. A write counts as successful when the item array is present and
                // no item has ResultID false. An empty array also counts as success but triggers
                // nothing.
                int TransactionID;
                //区分是写入值返回的还是置零返回的,配合写入传参
                int.TryParse(requestHandle.ToString(), out TransactionID);

                //如果遍历完，没有异常，说明写入返回一致
                if (ItemValues != null && ItemValues.Where(v => v.ResultID == false).Count() == 0)
                {
                    //判断是否是写入值成功返回
                    if (TransactionID == IOPCGroupManualMeasuringSignal.DeviceGroup.TransactionID)
                    {
                        // A handle equal to the group's TransactionID is taken as a write of the
                        // value. Any other handle is taken as a reset to false.
                        arrLog = new ArrayList();
                        arrLog.Add(string.Format("PC 写入手动配方写入成功信号 True 成功，开始3倒计时"));
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.DeviceOperation);

                        if (ItemValues != null && ItemValues.Count() > 0)
                        {


                            // Only the first item's ClientHandle picks the follow-up. The formula
                            // download flag is held 3000 ms. Platform up/down, conveyor jog, stop
                            // weighing and scale check start are held 2000 ms each. After that
                            // hold the flag is written back to false.
                            switch (ItemValues[0].ClientHandle)
                            {
                                case (int)eManualMeasuringSignal.DownloadManualFormula:
                                    ManualMeasuringSignalCountdown(3000, SystemEnum.ManualMeasuringSignal.DownloadManualFormulaSignal);
                                    break;

                                case (int)eManualMeasuringSignal.MachineUpAndDown:

                                    ManualMeasuringSignalCountdown(2000, SystemEnum.ManualMeasuringSignal.MachineUpAndDown);
                                    break;

                                case (int)eManualMeasuringSignal.JoggingConveyor:
                                    ManualMeasuringSignalCountdown(2000, SystemEnum.ManualMeasuringSignal.ManualMobileChainConveyor);
                                    break;
                                case (int)eManualMeasuringSignal.WeighingFlag:

                                    // The weighing flag gets no countdown. It stays set on the
                                    // controller, and only the weighing button state changes here.
                                    winManualMode.WeighingButtonState(true);

                                    break;
                                case (int)eManualMeasuringSignal.StopWeighingFlag:
                                    ManualMeasuringSignalCountdown(2000, SystemEnum.ManualMeasuringSignal.ManualStopWeighing);
                                    break;
                                case (int)eManualMeasuringSignal.ScaleCheckStartButton:
                                    ManualMeasuringSignalCountdown(2000, SystemEnum.ManualMeasuringSignal.ScaleCheckStart);
                                    break;


                            }
                        }

                    }
                    else
                    {
                        arrLog = new ArrayList();
                        arrLog.Add(string.Format("PC 写入手动配方写入成功信号 False 成功"));
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.DeviceOperation);


                        if (ItemValues != null && ItemValues.Count() > 0)
                        {


                            switch (ItemValues[0].ClientHandle)
                            {
                                case (int)eManualMeasuringSignal.DownloadManualFormula:
                                    if (winManualMode != null)
                                    {
                                        winManualMode.FormulaWriteButtonState(false);
                                    }


                                    break;

                                case (int)eManualMeasuringSignal.MachineUpAndDown:
                                    break;
                                case (int)eManualMeasuringSignal.JoggingConveyor:
                                    break;
                                case (int)eManualMeasuringSignal.WeighingFlag:
                                    break;
                                case (int)eManualMeasuringSignal.StopWeighingFlag:
                                    // Once the stop weighing flag is back to false, the weighing
                                    // button is turned off and a false write for the manual
                                    // measurement start follows.
                                    winManualMode.WeighingButtonState(false);
                                    ManualMeasuringSignalWrite(false, SystemEnum.ManualMeasuringSignal.StartTheManualMeasurement);
                                    break;
                            }
                        }

                    }



                }
                else
                {


                    // With a null or empty item array nothing is rewritten, so the controller
                    // keeps whatever value it holds.
                    if (ItemValues != null && ItemValues.Count() > 0)
                    {

                        // A rejected write is sent again straight away with the same value, chosen
                        // by the returned handle. Another rejection repeats the rewrite.
                        if (TransactionID == IOPCGroupManualMeasuringSignal.DeviceGroup.TransactionID)
                        {
                            arrLog = new ArrayList();
                            arrLog.Add(string.Format("PC 写入手动配方写入成功信号 True 成功，开始3倒计时"));
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.DeviceOperation);
                            ManualMeasuringSignalWrite(true, (SystemEnum.ManualMeasuringSignal)ItemValues[0].ClientHandle);
                        }
                        else
                        {
                            arrLog = new ArrayList();
                            arrLog.Add(string.Format("PC 写入手动配方写入成功信号 False 成功"));
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.DeviceOperation);
                            ManualMeasuringSignalWrite(false, (SystemEnum.ManualMeasuringSignal)ItemValues[0].ClientHandle);
                        }
                    }
                }
            }

            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.DeviceException);
            }
        }

      
        /// <summary>
        /// 倒计时启动手动称重配方加载同意信号释放
        /// </summary>
        /// <param name="params"></param>
        private void ManualMeasuringSignalCountdown(int times, SystemEnum.ManualMeasuringSignal ManualMeasuringSignal)
        {
            try
            {
                using (System.ComponentModel.BackgroundWorker bw = new System.ComponentModel.BackgroundWorker())
                {
                    bw.DoWork += delegate(object send, System.ComponentModel.DoWorkEventArgs args)
                    {
                        // The hold time is slept on a worker thread, so the caller is not blocked.
                        Thread.Sleep(times);
                    };
                    // RunWorkerCompleted is raised through the synchronization context that was
                    // current when RunWorkerAsync was called. Without one it runs on a pool
                    // thread.
                    bw.RunWorkerCompleted += delegate(object send, System.ComponentModel.RunWorkerCompletedEventArgs args)
                    {
                        // The reset is written with the off handle (base + 1).
                        ManualMeasuringSignalWrite(false, ManualMeasuringSignal);

                        winManualMode.ActionCountdown(ManualMeasuringSignal);
#if OTHER_VARIANT // 另一版本的配方下载单元：UnitInfo、Global.MainProductInfo 和 FendaFenController 只在那个版本里，不编译
                        //配方换行需要等待必要数据写入完成后执行
                        if (ManualMeasuringSignal == SystemEnum.ManualMeasuringSignal.DownloadManualFormulaSignal)
                        {
                          
                            // The download unit is queued only after the hold time has passed and
                            // the reset has been issued, not after the reset is confirmed. BatchID
                            // and ID are read from Global.MainProductInfo at this moment, not when
                            // the flag was first written.
                            UnitInfo unitInfo1 = new UnitInfo()
                            {
                                Unit = AutoScale.BLL.SystemManager.DeviceEnum.Unit.DownloadAgingGlue,
                                BatchID = Global.MainProductInfo.BatchID,
                                MaterialManageID = Global.MainProductInfo.ID,
                                WorkflowType = AutoScale.BLL.SystemManager.DeviceEnum.WorkflowType.Template,
                                OperType = AutoScale.BLL.SystemManager.DeviceEnum.OperationBehavior.Download
                            };

                            FendaFenController.WeightController.Ins.AddUnitInfoList(unitInfo1);
                        }
#endif
                    };
                    bw.RunWorkerAsync();
                }
            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.DeviceException);
            }
        }


        #endregion

        #region 条码扫描完成

        /// <summary>
        /// 条码扫描完成信号组
        /// </summary>
        private void InitLoadBarcodeCodeScanning()
        {
            try
            {
                //启动后台线程加载
                using (BackgroundWorker bw = new BackgroundWorker())
                {
                    // The group and its completion handler are set up on a worker thread.
                    // IOPCGroupBarcodeCodeScanning stays unset until the worker finishes, while
                    // the timers below are created at once.
                    bw.DoWork += delegate(object send, DoWorkEventArgs args)
                    {
                        try
                        {
                            //创建条码扫描完成信号组
                            IOPCGroupBarcodeCodeScanning = IOPCServer.CreateGroup(IDeviceChannel, "BarcodeCodeScanning");
                            IOPCGroupBarcodeCodeScanning.AsyncWriteComplete += new DeviceServiceEx.NetWork.ReceiveEvent.AsyncWriteCompleteEventHandler(IOPCGroupBarcodeCodeScanning_AsyncWriteComplete);

                        }
                        catch (Exception e)
                        {
                            Log.GetIns().WriteErrorLog(e, Log.LogType.DeviceException);
                        }
                    };
                    bw.RunWorkerCompleted += delegate(object send, RunWorkerCompletedEventArgs args)
                    {
                    };
                    bw.RunWorkerAsync();
                }


                //桶号需要先发送出去，超时强制发0
                BucketNOTimer = new System.Timers.Timer();
                // Both timers start disabled. Only the countdown methods start them, after a
                // successful combined write.
                BucketNOTimer.Enabled = false;
                // The bucket number is held for 8000 ms, four times the 2000 ms of the scan flag,
                // so it stays on the controller after the flag has been cleared.
                BucketNOTimer.Interval = 8000;
                BucketNOTimer.Elapsed += new ElapsedEventHandler(BucketNOTimer_Elapsed);

                ScanBarcodeOKTimer = new System.Timers.Timer();
                ScanBarcodeOKTimer.Enabled = false;
                ScanBarcodeOKTimer.Interval = 2000;
                ScanBarcodeOKTimer.Elapsed += new ElapsedEventHandler(ScanBarcodeOKTimer_Elapsed);
            
            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.DeviceException);
            }
        }

        /// <summary>
        /// 扫描完成并写入桶号
        /// </summary>
        /// <param name="value"></param>
        private void BarcodeScanning_ScanBarcodeComplete(int BucketNO, object obj)
        {
            try
            {
                // The scan flag 1 and the scanned bucket number are passed together in one
                // request.
                Dictionary<string, int> dicValue = new Dictionary<string, int>();
                dicValue.Add("BarcodeScanningOK", 1);
                dicValue.Add("BucketNo", BucketNO);

                arrLog = new ArrayList();
                arrLog.Add(string.Format("扫描完成写入旗标和桶号{0}", BucketNO));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.DeviceOperation, "Barcode");

                BarcodeCodeScanningWrite(dicValue);
            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.DeviceException);
            }
        }

        /// <summary>
        /// 条码扫描完成-开始低料位判断
        /// </summary>
        /// <param name="values"></param>
        private void BarcodeScanning_AddBarcodeComplete(int BucketNO, object obj)
        {
            arrLog = new ArrayList();
            arrLog.Add("条码扫描完成 准备进行低料位判断");
            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.DeviceOperation);
            //测量完成---开始低料位检查
            GetMaterialStock(false);
        }




        private void IOPCGroupBarcodeCodeScanning_AsyncWriteComplete(Item[] ItemValues, Object requestHandle)
        {
            try
            {
                // The write flag is reopened before anything else. The countdowns and rewrites
                // started below go back through BarcodeCodeScanningWrite.
                isBarcodeCodeScanning = true;
                int TransactionID;
                //区分是写入值返回的还是置零返回的,配合写入传参
                int.TryParse(requestHandle.ToString(), out TransactionID);

                //如果遍历完，没有异常，说明写入返回一致
                if (ItemValues != null && ItemValues.Where(v => v.ResultID == false).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add(string.Format("写入扫描旗标成功"));
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.DeviceOperation, "Barcode");
                    //判断是否是写入值成功返回
                    if (TransactionID == IOPCGroupBarcodeCodeScanning.DeviceGroup.TransactionID + 1)
                    {
                        arrLog = new ArrayList();
                        arrLog.Add(string.Format("桶号复位成功  Bucket"));
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.DeviceOperation, "Barcode");
                    }

                    else if (TransactionID == IOPCGroupBarcodeCodeScanning.DeviceGroup.TransactionID + 2)
                    {

                        arrLog = new ArrayList();
                        arrLog.Add(string.Format("扫描完成旗标复位成功 Scan"));
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.DeviceOperation, "Barcode");

                    }
                    else
                    {
                        arrLog = new ArrayList();
                        arrLog.Add(string.Format("扫描成功，写入桶号和扫描完成旗标成功 Scan Bucket"));
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.DeviceOperation, "Barcode");


                        //倒计时2秒后把扫描完成复位为0
                        ScanBarcodeOKCountdown();
                        // The bucket number countdown starts together with the flag countdown, so
                        // the bucket number is cleared 6000 ms after the flag.
                        BucketNOTimerCountdown();
                    }

                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add(string.Format("写入扫描旗标失败"));
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.DeviceOperation, "Barcode");


                    // A rejected write is sent again at once. The handle decides which value is
                    // repeated.
                    if (TransactionID == IOPCGroupBarcodeCodeScanning.DeviceGroup.TransactionID + 1)
                    {
                        Dictionary<string, int> dicValue = new Dictionary<string, int>();
                        dicValue.Add("BucketNo",0);
                        BarcodeCodeScanningWrite(dicValue);
                    }

                    else if (TransactionID == IOPCGroupBarcodeCodeScanning.DeviceGroup.TransactionID + 2)
                    {
                        Dictionary<string, int> dicValue = new Dictionary<string, int>();
                        dicValue.Add("BarcodeScanningOK", 0);
                        BarcodeCodeScanningWrite(dicValue);

                    }
                    else
                    {
                        Dictionary<string, int> dicValue = new Dictionary<string, int>();
                        dicValue.Add("BarcodeScanningOK", 1);
                        // On a failed combined write the bucket number is recovered from the
                        // returned handle as handle minus (group TransactionID + 10). With a
                        // TransactionID of 100 and a handle of 115, bucket number 5 is written
                        // again together with scan flag 1.
                        dicValue.Add("BucketNo", TransactionID-(10+IOPCGroupBarcodeCodeScanning.DeviceGroup.TransactionID));
                        BarcodeCodeScanningWrite(dicValue);
                    }
                }
            }

            catch (Exception e)
            {
                isBarcodeCodeScanning = true;
                Log.GetIns().WriteErrorLog(e, Log.LogType.DeviceException);
            }
        }


        /// <summary>
        /// 开始扫描完成倒计时
        /// </summary>
        private void ScanBarcodeOKCountdown()
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("扫描旗标倒计时开始 Scan");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.DeviceOperation, "Barcode"); 
                ScanBarcodeOKTimer.Close();
                ScanBarcodeOKTimer.Stop();
                ScanBarcodeOKTimer.Start();

            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.DeviceException);
            }
        }

        /// <summary>
        /// 扫描完成计时停止，扫描完成旗标复零
        /// </summary>
        private void ScanBarcodeOKTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                // Stopping the timer makes the reset happen once per countdown rather than on
                // every interval.
                ScanBarcodeOKTimer.Close();
                ScanBarcodeOKTimer.Stop();

                arrLog = new ArrayList();
                arrLog.Add("扫描旗标倒计时结束 Scan ");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.DeviceOperation, "Barcode");
                // The flag reset is written with the handle base + 2.
                Dictionary<string, int> dicValue = new Dictionary<string, int>();
                dicValue.Add("BarcodeScanningOK", 0);
                BarcodeCodeScanningWrite(dicValue);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DeviceException);
            }
        }



        /// <summary>
        /// 开始桶号倒计时
        /// </summary>
        private void BucketNOTimerCountdown()
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("扫描桶号倒计时开始 Bucket");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.DeviceOperation, "Barcode");
                BucketNOTimer.Close();
                BucketNOTimer.Stop();
                BucketNOTimer.Start();
        
            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.DeviceException);
            }
        }

        /// <summary>
        /// 桶号计时停止，桶号复零
        /// </summary>
        private void BucketNOTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                BucketNOTimer.Close();
                BucketNOTimer.Stop();
                arrLog = new ArrayList();
                arrLog.Add("扫描桶号倒计时结束 Bucket");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.DeviceOperation, "Barcode");
                // The bucket number is reset to 0 after the 8000 ms hold (handle base + 1).
                Dictionary<string, int> dicValue = new Dictionary<string, int>();
                dicValue.Add("BucketNo", 0);
                BarcodeCodeScanningWrite(dicValue);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DeviceException);
            }
        }
        #endregion

        #region 条码校验

        /// <summary>
        /// 手动扫描发送条码数据
        /// </summary>
        /// <param name="Data"></param>
        public void ManualQueryBarcode(string Data)
        {
            try
            {
                // Without a barcode scanning device the manually entered barcode is dropped
                // without notice.
                if (BarcodeScanning != null)
                {
                    // The null sender passes a manually entered barcode through the same handler
                    // as barcodes received from the reader, so it gets the same checks.
                    BarcodeScanning.netBarcode_DataReceived(null, Data);
                }
            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.DeviceException);
            }
        }


       
        #endregion

        #region PC故障报警

        /// <summary>
        /// PC报警Group
        /// </summary>
        private void InitLoadPCAlarm()
        {
            try
            {
                //启动后台线程加载
                using (BackgroundWorker bw = new BackgroundWorker())
                {
                    // The group and its completion handler are set up on a worker thread.
                    // IOPCGroupPCAlarm stays unset until the worker finishes.
                    bw.DoWork += delegate(object send, DoWorkEventArgs args)
                    {
                        try
                        {
                            IOPCGroupPCAlarm = IOPCServer.CreateGroup(IDeviceChannel, "PCAlarm");
                            IOPCGroupPCAlarm.AsyncWriteComplete += new DeviceServiceEx.NetWork.ReceiveEvent.AsyncWriteCompleteEventHandler(IOPCGroupPCAlarm_AsyncWriteComplete);

                        }
                        catch (Exception e)
                        {
                            Log.GetIns().WriteErrorLog(e, Log.LogType.DeviceException);
                        }
                    };
                    bw.RunWorkerCompleted += delegate(object send, RunWorkerCompletedEventArgs args)
                    {
                    };
                    bw.RunWorkerAsync();
                }
            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.DeviceException);
            }
        }
        #endregion
    }
}
