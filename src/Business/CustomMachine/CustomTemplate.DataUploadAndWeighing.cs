using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using OPC.FendaFen.Business.CustomModel;
using OPC.FendaFen.Business.Common.SystemManage;
using AutoScale.Model;
using AutoScale.BLL;
using DeviceServiceEx;
using System.Threading.Tasks;
using System.ComponentModel;
using System.Windows;
using System.Collections;
using DeviceServiceEx.NetWork.ReceiveEvent;
using DeviceServiceEx.Device;
namespace OPC.FendaFen.Business.CustomMachine
{
    using SystemEnum = OPC.FendaFen.Business.Common.SystemManage.SystemEnum;

    /// <summary>
    /// CustomTemplate 继承模板Control，添加Code，请拖动该控件进界面并给命名使用
    /// </summary>
    public partial class CustomTemplate : Control
    {
        /// <summary>
        /// OPC初始化
        /// </summary>
        private void InitLoadOPCBucketWeighing()
        {
            try
            {

                // No data change handler is passed, so this group is only read on demand through
                // AsyncRead.
                IOPCGroupBucketWeighing = IOPCServer.CreateGroup(IDeviceChannel, "BucketWeighing", null);
                IOPCGroupBucketWeighing.AsyncReadComplete += IOPCGroupBucketWeighing_AsyncReadComplete;
                // Each bucket read is given this countdown. On expiry the read is issued again.
                DountdownBucketWeighing = new Dountdown(90);
                DountdownBucketWeighing.TimeElapsedComplete += DountdownBucketWeighing_TimeElapsedComplete;

                IPLCRepuestHandshakeDataUpload = IOPCServer.CreatePLCRepuestHandshake(IDeviceChannel, "PCHandShakeDataUpload");
                IPLCRepuestHandshakeDataUpload.DeviceActionComplete += IPLCRepuestHandshakeDataUpload_DeviceActionComplete;
                IPLCRepuestHandshakeDataUpload.ReceiveOFFComplete += IPLCRepuestHandshakeDataUpload_ReceiveOFFComplete;
                IPLCRepuestHandshakeDataUpload.ReceiveONComplete += IPLCRepuestHandshakeDataUpload_ReceiveONComplete;
                IPLCRepuestHandshakeDataUpload.RequestOFFComplete += IPLCRepuestHandshakeDataUpload_RequestOFFComplete;
                IPLCRepuestHandshakeDataUpload.StartOFFComplete += IPLCRepuestHandshakeDataUpload_StartOFFComplete;
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.PLCFendaFenBusiness);
            }
        }
        #region IPLCRepuestHandshakeDataUpload
        /// <summary>
        /// Step one of the upload handshake. It runs when the PLC and PC upload points are both ON,
        /// and the PC then writes its receive signal true.
        /// </summary>
        private void IPLCRepuestHandshakeDataUpload_DeviceActionComplete(object ActionEventArgs)
        {
            try
            {

                arrLog = new ArrayList();
                arrLog.Add("PLC 数据上传点位同时ON");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.ReadmeFendaFenBusiness);

                arrLog = new ArrayList();
                arrLog.Add("开始写入PC 数据上传 TRUE");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.ReadmeFendaFenBusiness);

                // The completion of this write starts the weight read. Until it completes, nothing
                // is read.
                IPLCRepuestHandshakeDataUpload.ReceiveON();

            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.PLCFendaFenBusiness);
            }
        }

        private void IPLCRepuestHandshakeDataUpload_StartOFFComplete(object ActionEventArgs)
        {


        }

        private void IPLCRepuestHandshakeDataUpload_RequestOFFComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("获取PLC 数据上传 Requst OFF Complete,开始写入PC 配方交握OFF");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.ReadmeFendaFenBusiness);

                // The PC signal is switched OFF only after the PLC has dropped its request, so the
                // two signals are never both OFF while a request is pending.
                IPLCRepuestHandshakeDataUpload.ReceiveOFF();

            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.PLCFendaFenBusiness);
            }
        }

        /// <summary>
        /// Step two runs once the PC signal is confirmed true, and it decides whether to read
        /// weights or close the handshake.
        /// </summary>
        private void IPLCRepuestHandshakeDataUpload_ReceiveONComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 数据上传信号开始写入 True 成功");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.ReadmeFendaFenBusiness);

                OPCGroupPCHandShakeDataUploadONComplete();

            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.PLCFendaFenBusiness);
            }
        }

        private void IPLCRepuestHandshakeDataUpload_ReceiveOFFComplete(object ActionEventArgs)
        {
            try
            {

                arrLog = new ArrayList();
                arrLog.Add("PC 数据上传信号开始写入 False 成功");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.ReadmeFendaFenBusiness);
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.PLCFendaFenBusiness);
            }
        }
        #endregion
        #region BucketWeighingRead
        /// <summary>
        /// PC 数据上传写入 True 成功后处理
        /// </summary>
        /// 获取计量通重量 给配方重量对应的BucketNo
        private void OPCGroupPCHandShakeDataUploadONComplete()
        {
            try
            {
                // Leaving the using block does not stop the worker. DoWork keeps running on a pool
                // thread and finishes on its own.
                using (BackgroundWorker b = new BackgroundWorker())
                {
                    b.DoWork += (send, args) =>
                    {
                        try
                        {
                            if (CurrentWorkOrder != null)
                            {
                                if (CurrentWorkOrder.WorkOrderMeasuring == SystemEnum.WorkOrderMeasuring.Measuring)
                                {
                                    // Weights are read only when the work order exists, is
                                    // measuring, and at least one queued batch is flagged
                                    // isWeighing. Every other case skips the read and goes
                                    // straight to request OFF.
                                    if(QueueWorkBatchs.Where(w=>w.isWeighing).Count()>0)
                                    {
                                        arrLog = new ArrayList();
                                        arrLog.Add("当前工单正在计量，开始获取各磅秤计量重量");
                                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.ReadmeFendaFenBusiness);
                                        BucketWeighingRead();
                                    }
                                    else
                                    {
                                        arrLog = new ArrayList();
                                        arrLog.Add("当前机台中没有计量的桶,应当是有一个空桶,开始获取数据上传 PLC Request OFF");
                                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.ReadmeFendaFenBusiness);
                                        IPLCRepuestHandshakeDataUpload.GetRequestOFF();
                                        RemoveStartAddEnd();
                                    }

                                }
                                else
                                {
                                    arrLog = new ArrayList();
                                    arrLog.Add("当前工单不是正在计量,开始获取数据上传 PLC Request OFF");
                                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.ReadmeFendaFenBusiness);
                                    IPLCRepuestHandshakeDataUpload.GetRequestOFF();
                                    RemoveStartAddEnd();
                                }
                            }
                            else
                            {
                                arrLog = new ArrayList();
                                arrLog.Add("当前工单不是正在计量,开始获取数据上传 PLC Request OFF");
                                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.ReadmeFendaFenBusiness);
                                IPLCRepuestHandshakeDataUpload.GetRequestOFF();
                                RemoveStartAddEnd();
                            }

                        }
                        catch (System.Exception ex)
                        {
                            global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.PLCFendaFenBusiness);
                        }
                    };
                    b.RunWorkerCompleted += b_PCHandShakeDataUploadComplete;
                    b.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.PLCFendaFenBusiness);
            }
        }

        /// <summary>
        /// 获取计量通重量
        /// </summary>
        private void BucketWeighingRead()
        {
            try
            {
                // isBucketWeighingRead is the busy flag for the bucket read. False means a read is
                // in flight, and further calls are logged and dropped. It returns to true on read
                // completion, on timeout, or when starting the read throws.
                if (isBucketWeighingRead == false)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("读取桶号计量重量过程中........");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.ReadmeFendaFenBusiness);
                    return;
                }
                // The read is issued from a task so the calling handler returns immediately. Any
                // failure inside the task resets the busy flag so later calls are not blocked.
                Task taskArray = new Task(() =>
                    {
                        try
                        {
                            isBucketWeighingRead = false;
                            // The countdown is started before the read is issued. That way a read
                            // that never completes still reaches the timeout handler, which issues
                            // the read again.
                            DountdownBucketWeighing.Start();
                            IOPCGroupBucketWeighing.AsyncRead(null, IOPCGroupBucketWeighing.DeviceGroup.TransactionID);
                        }
                        catch (Exception ex)
                        {
                            isBucketWeighingRead = true;
                            global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.PLCFendaFenBusiness);
                        }
                    });
                taskArray.Start();

            }
            catch (Exception ex)
            {
                isBucketWeighingRead = true;
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.PLCFendaFenBusiness);
            }
        }
        /// <summary>
        /// 异步读完成时触发。
        /// </summary>
        /// <param name="ItemValues"></param>
        /// <param name="requestHandle"></param>
        private void IOPCGroupBucketWeighing_AsyncReadComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                // Stops the countdown before anything else so a completed read does not also
                // trigger the timeout retry.
                DountdownBucketWeighing.Stop();
                isBucketWeighingRead = true;
                // The read counts as good only when every item reports ResultID true and no item
                // has quality "bad" in any letter case. A single failed item rejects the whole
                // read and leads to a new read below. A null array is handled the same way.
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID || v.Quality.ToLower() == "bad").Count() == 0)
                {
                    // The work order is marked complete before the queue is processed. A later
                    // handshake ON then takes the not-measuring path and does not read again.
                    CurrentWorkOrder.WorkOrderMeasuring = SystemEnum.WorkOrderMeasuring.MeasurementComplete;

                    arrLog = new ArrayList();
                    arrLog.Add("获取重量成功，更新队列中相对应的桶的计量重量");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.ReadmeFendaFenBusiness);

                    Dictionary<int, double> dItemValues = new Dictionary<int, double>();
                    foreach (var item in ItemValues)
                    {
                        // If a client handle appears twice, only its first value is kept. The
                        // value is scaled by its decimal digits, for example DecimalValue 12345
                        // with DecimalDigit 3 gives 12.345.
                        if (!dItemValues.ContainsKey(item.ClientHandle))
                            dItemValues.Add(item.ClientHandle, item.DecimalValue / Math.Pow(10, item.DecimalDigit));
                    }
                    // The subclass's OnBucketWeighingValue books the weights and moves the queue;
                    // its ONJudgeNextMeasuringFlag writes the next flag, whose completion asks for
                    // the PLC Request OFF.
                    BucketWeighingValueChanged(dItemValues);
                }
                else
                {

                    arrLog = new ArrayList();
                    arrLog.Add("获取重量失败");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.ReadmeFendaFenBusiness);

                    // A rejected read is issued again at once. Reads repeat until one passes the
                    // check above.
                    BucketWeighingRead();
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.PLCFendaFenBusiness);
            }
        }

#if OTHER_VARIANT // 另一版本的数据上传处理：所用的 WorkBatch/WorkOrderModel 成员和 WorkOrderBatchWeighing 只在那个版本里，不编译；本版本走 BucketWeighingValueChanged
        /// <summary>
        /// 获取PLC 数据上传 Requst OFF Complete异步请求 写入 计量重量
        /// </summary>
        /// <param name="dItemValues"></param>
        private void OPCGroupBucketWeighingComplete(Dictionary<int, double> dItemValues)
        {
            try
            {
                using (BackgroundWorker b = new BackgroundWorker())
                {
                    b.DoWork += (send, args) =>
                    {
                        try
                        {
                            foreach (var item in dItemValues)
                            {
                                // Batches are dequeued until one whose nEventSourceID equals the
                                // bucket handle. Batches dequeued before it do not go back into
                                // the queue. If no batch matches, the queue ends up empty. The
                                // break below only leaves this while loop, so the next bucket
                                // keeps searching from whatever is left in the queue.
                                while (QueueWorkBatchs != null && QueueWorkBatchs.Count > 0)
                                {
                                    WorkBatch OBWorkBatch = QueueWorkBatchs.Dequeue();
                                    if (OBWorkBatch.nEventSourceID == item.Key)
                                    {
                                        if (QueueWorkBatchs.Count > 0)
                                        {
                                            WorkBatch OBWorkBatchNext = QueueWorkBatchs.Peek();
                                            // Peek leaves the next batch in the queue. Its
                                            // WorkOrderBatch is added to the after-weight of the
                                            // matched batch. For example, a matched batch of 10.0
                                            // with after-weight 0 and a next batch of 4.0 gives an
                                            // after-weight of 4.0. The weighing below is then 10.0
                                            // - 4.0 = 6.0.
                                            OBWorkBatch.WorkOrderBatchAfterWeight += OBWorkBatchNext.WorkOrderBatch;                 //后续重量
                                        }
                                        //重算重量
                                        OBWorkBatch.WorkOrderBatchWeighing = OBWorkBatch.WorkOrderBatch - OBWorkBatch.WorkOrderBatchAfterWeight;
                                        // Rounds to three decimals by formatting and parsing back,
                                        // for example 6.00049 becomes 6.000. Both steps use the
                                        // current culture, so the text parses back in the same
                                        // format.
                                        OBWorkBatch.WorkOrderBatchWeighing = Double.Parse(OBWorkBatch.WorkOrderBatchWeighing.ToString("0.000"));


                                        WorkOrderBatchWeighing OBWorkOrderBatchWeighing = new WorkOrderBatchWeighing();
                                        OBWorkOrderBatchWeighing.nWorkOrderMainID = OBWorkBatch.nWorkOrderMainID;
                                        OBWorkOrderBatchWeighing.szExecOrder = OBWorkBatch.WorkOrderBatchNumber;
                                        OBWorkOrderBatchWeighing.szMachineNumber = OBWorkBatch.WorkbatchMachine;
                                        OBWorkOrderBatchWeighing.szRegionNumber = OBWorkBatch.WorkBatchRegion;
                                        OBWorkOrderBatchWeighing.szTeamNumber = CurrentWorkOrder.TeamsAndGroup.szTeamNumber;
                                        int.TryParse(OBWorkBatch.WorkOrderBatchShift.Replace("0", ""), out OBWorkOrderBatchWeighing.dWorkSegment);
                                        OBWorkOrderBatchWeighing.dWorkClassIndex = (int)CurrentWorkOrder.ExecutionGroup;
                                        OBWorkOrderBatchWeighing.dTargetWeight = OBWorkBatch.WorkOrderBatchWeighing;
                                        OBWorkOrderBatchWeighing.dRealityWeight = item.Value;

                                        double dProcessCorrectRate = CurrentWorkOrder.DosageInfo.TagEnable ? (CurrentWorkOrder.DosageInfo.ProcessCorrectRate / 100) : 0;
                                        // ProcessCorrectRate is a percentage and applies only when
                                        // TagEnable is set, so a rate of 2 becomes 0.02. For
                                        // example, 6.000 * 1.02 / 1 = 6.12. Units is a double
                                        // divisor, so a value of zero gives Infinity or NaN rather
                                        // than an exception.
                                        OBWorkOrderBatchWeighing.dRealityWeight = OBWorkBatch.WorkOrderBatchWeighing * (1 + dProcessCorrectRate) / CurrentWorkOrder.DosageInfo.Units;

                                        OBWorkOrderBatchWeighing.dtOrigin = DateTime.Now;
                                        OBWorkOrderBatchWeighing.dtOriginEffective = CurrentWorkOrder.dtStart;
                                        // The adjustment is reality minus target, for example 6.12
                                        // - 6.000 = 0.12.
                                        OBWorkOrderBatchWeighing.dAdjustmentWeight = OBWorkOrderBatchWeighing.dRealityWeight - OBWorkOrderBatchWeighing.dTargetWeight;
                                        WorkOrderBatchWeighingOperation OBWorkOrderBatchWeighingOperation = new WorkOrderBatchWeighingOperation();
                                        bool blSort = OBWorkOrderBatchWeighingOperation.WorkOrderBatchWeighingAdd(OBWorkOrderBatchWeighing);

                                        arrLog = new ArrayList();
                                        arrLog.Add("写入计量称重BLL");
                                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.FendaFenBusiness);
                                        arrLog = new ArrayList();
                                        arrLog.Add("开始写入下一次计量旗标");
                                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.ReadmeFendaFenBusiness);

                                        // Writing the next-measurement flag continues the
                                        // handshake. Its successful completion asks the PLC for
                                        // request OFF, and that completes the upload cycle.
                                        NextMeasuringFlagWrite(SystemEnum.NextMeasuringEnum.EndTime, "1");
                                        break;
                                    }

                                }
                            }
                        }
                        catch (System.Exception ex)
                        {
                            global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.PLCFendaFenBusiness);
                        }

                    };
                    b.RunWorkerCompleted += b_PCHandShakeDataWriteComplete;
                    b.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.PLCFendaFenBusiness);
            }

        }
#endif
        /// <summary>
        /// 获取计量桶重，超时处理
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        private void DountdownBucketWeighing_TimeElapsedComplete(object[] ActionEventArgs)
        {
            try
            {
                // Clears the busy flag before retrying, because the retry call drops the request
                // while the flag is false.
                isBucketWeighingRead = true;
                arrLog = new ArrayList();
                arrLog.Add("获取重量失败,超时");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.ReadmeFendaFenBusiness);

                BucketWeighingRead();
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.PLCFendaFenBusiness);
            }
        }
        #endregion

        #region NextMeasuringFlag
        private void InitLoadOPCNextMeasuringFlag()
        {
            try
            {

                using (BackgroundWorker b = new BackgroundWorker())
                {
                    b.DoWork += (send, args) =>
                    {
                        try
                        {
                            IOPCGroupNextMeasuringFlag = IOPCServer.CreateGroup(IDeviceChannel, "SystemFlag123", null);
                            IOPCGroupNextMeasuringFlag.AsyncWriteComplete += IOPCGroupNextMeasuringFlag_AsyncWriteComplete;
                            DountdownNextMeasuringFlag = new Dountdown(90);
                            DountdownNextMeasuringFlag.TimeElapsedComplete += DountdownNextMeasuringFlag_TimeElapsedComplete;
                        }
                        catch (Exception ex)
                        {
                            global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.PLCFendaFenBusiness);
                        }

                    };
                    b.RunWorkerCompleted += b_NextMeasuringFlag;
                    b.RunWorkerAsync();
                }

            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.PLCFendaFenBusiness);
            }
        }

        /// <summary>
        /// 写入下一次计量旗标
        /// </summary>
        /// <param name="MeasuringFlag"></param>
        private void NextMeasuringFlagWrite(SystemEnum.NextMeasuringEnum MeasuringFlag)
        {
            try
            {
                // isNextMeasuringFlag is the busy flag for flag writes. While it is false, a new
                // write is logged and dropped. It returns to true on write completion, on timeout,
                // or when starting the write throws.
                if (isNextMeasuringFlag == false)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("写入下一次计量旗标过程中........");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.ReadmeFendaFenBusiness);
                    return;
                }
                using (BackgroundWorker b = new BackgroundWorker())
                {
                    b.DoWork += (send, args) =>
                    {
                        try
                        {
                            isNextMeasuringFlag = false;
                            // The countdown is given the flag index. The timeout handler reads it
                            // back from its single argument and retries that same flag.
                            DountdownNextMeasuringFlag.Start((int)MeasuringFlag);

                            // The request handle is TransactionID plus the flag index, for example
                            // 100 + 2 gives "102". The write-complete handler subtracts
                            // TransactionID from the handle to recover which flag to write again.
                            IOPCGroupNextMeasuringFlag.AsyncWrite(new Item[] { IOPCGroupNextMeasuringFlag.DeviceGroup.ListItems[(int)MeasuringFlag] }, (IOPCGroupNextMeasuringFlag.DeviceGroup.TransactionID + (int)MeasuringFlag).ToString());

                        }
                        catch (Exception ex)
                        {
                            isNextMeasuringFlag = true;
                            global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.PLCFendaFenBusiness);
                        }

                    };
                    b.RunWorkerCompleted += b_NextMeasuringFlag;
                    b.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                isNextMeasuringFlag = true;
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.PLCFendaFenBusiness);
            }
        }

        private void IOPCGroupNextMeasuringFlag_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                DountdownNextMeasuringFlag.Stop();
                isNextMeasuringFlag = true;
                int nResult = 0;
                int.TryParse(requestHandle.ToString(),out nResult);
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("下一次计量旗标写入成功");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.ReadmeFendaFenBusiness);
                    //获取PLC 数据上传
                    arrLog = new ArrayList();
                    arrLog.Add("开始获取数据上传 PLC Request OFF");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.ReadmeFendaFenBusiness);

                    // Closes the cycle. Once the PLC drops its request, RequestOFFComplete writes
                    // the PC signal OFF.
                    IPLCRepuestHandshakeDataUpload.GetRequestOFF();
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("下一次计量旗标写入失败");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.ReadmeFendaFenBusiness);

                    // Recovers the flag index from the handle built at write time and writes that
                    // flag again. A failed write is repeated until it succeeds, with no retry
                    // limit.
                    NextMeasuringFlagWrite((SystemEnum.NextMeasuringEnum)(nResult - IOPCGroupNextMeasuringFlag.DeviceGroup.TransactionID));
                 
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.PLCFendaFenBusiness);
            }
        }
        /// <summary>
        /// 超时处理
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        private void DountdownNextMeasuringFlag_TimeElapsedComplete(object[] ActionEventArgs)
        {
            try
            {
                // Only a call that carries exactly one argument, the flag index, issues the write
                // again.
                if (ActionEventArgs != null && ActionEventArgs.Count() == 1)
                {
                    int TransactionID = int.Parse(ActionEventArgs[0].ToString());
                    isNextMeasuringFlag = true;
                    arrLog = new ArrayList();
                    arrLog.Add("下一次计量旗标写入失败,超时");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.ReadmeFendaFenBusiness);

                    NextMeasuringFlagWrite((SystemEnum.NextMeasuringEnum)TransactionID);
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.PLCFendaFenBusiness);
            }
        }

        #endregion


        #region NextMeasuringBatchBucketWeighing
        /// <summary>
        /// 监听响应计量通自动计量通重量
        /// </summary>
        /// 获取计量通重量 给配方重量对应的BucketNo
        private void InitLoadOPCMeasuringBucketWeighing()
        {
            try
            {
                using (BackgroundWorker b = new BackgroundWorker())
                {
                    b.DoWork += (send, args) =>
                    {
                        try
                        {
                            #region 
                            Group<Item> GroupMeasuringBucketWeighing = IDeviceChannel.ListItems.Where(n => n.Name == "MeasuringBucketWeighing").FirstOrDefault();
                            // Builds one single-item group per bucket item so that each bucket can
                            // be read on its own. Array index i belongs to bucket i + 1.
                            OPCGroupConduitWeighing = new Group<Item>[GroupMeasuringBucketWeighing.ListItems.Count];
                            for (int i = 0; i < GroupMeasuringBucketWeighing.ListItems.Count; i++)
                            {
                                if (OPCGroupConduitWeighing.Count() > i)
                                {
                                    OPCGroupConduitWeighing[i] = new Group<Item>();
                                    OPCGroupConduitWeighing[i].ListItems = new List<Item>();
                                    // Each group name is the parent group name followed by the
                                    // item's client handle, which gives every bucket group a
                                    // distinct name.
                                    OPCGroupConduitWeighing[i].Name = GroupMeasuringBucketWeighing.Name + GroupMeasuringBucketWeighing.ListItems[i].ClientHandle;
                                    OPCGroupConduitWeighing[i].DataChange = GroupMeasuringBucketWeighing.DataChange;
                                    OPCGroupConduitWeighing[i].Read = GroupMeasuringBucketWeighing.Read;
                                    OPCGroupConduitWeighing[i].Sort = GroupMeasuringBucketWeighing.Sort;
                                    OPCGroupConduitWeighing[i].TransactionID = GroupMeasuringBucketWeighing.TransactionID;
                                    OPCGroupConduitWeighing[i].UpdateRate = GroupMeasuringBucketWeighing.UpdateRate;
                                    OPCGroupConduitWeighing[i].Write = GroupMeasuringBucketWeighing.Write;

                                    Item MItem = new Item();
                                    // The item ID is prefixed with the channel name and a dot to
                                    // form the full item path on the server.
                                    MItem.ItemID = IDeviceChannel.Name + "." + GroupMeasuringBucketWeighing.ListItems[i].ItemID;
                                    MItem.ClientHandle = GroupMeasuringBucketWeighing.ListItems[i].ClientHandle;
                                    MItem.Name = GroupMeasuringBucketWeighing.ListItems[i].Name;
                                    MItem.Byte = GroupMeasuringBucketWeighing.ListItems[i].Byte;
                                    // DecimalDigit is copied so the completion handler can scale
                                    // the raw value by ten to that power.
                                    MItem.DecimalDigit = GroupMeasuringBucketWeighing.ListItems[i].DecimalDigit;
                                    OPCGroupConduitWeighing[i].ListItems.Add(MItem);
                                }
                            }
                            IOPCGroupConduitWeighing = new IOPCGroup[GroupMeasuringBucketWeighing.ListItems.Count];

                            for (int i = 0; i < IOPCGroupConduitWeighing.Count(); i++)
                            {

                                if (OPCGroupConduitWeighing.Count() > i)
                                {
                                    IOPCGroupConduitWeighing[i] = IOPCServer.CreateGroup(OPCGroupConduitWeighing[i], null);
                                    IOPCGroupConduitWeighing[i].AsyncReadComplete += CustomTemplate_AsyncReadComplete;
                                }
                            }
                            #endregion

                            
                        }
                        catch (Exception ex)
                        {
                            global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.PLCFendaFenBusiness);


                        }

                    };
                    b.RunWorkerCompleted += b_PCHandShakeDataWriteComplete;
                    b.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.PLCFendaFenBusiness);
            }

        }

        /// <summary>
        /// 获取计量通重量
        /// </summary>
        /// <param name="BucketNo"></param>
        private void MeasuringBucketWeighingRead(int BucketNo)
        {
            try
            {
                Task taskArray = new Task(() =>
                {
                    try
                    {
                        // BucketNo starts at 1, so bucket 1 maps to index 0. A number outside the
                        // array throws here, and the exception is logged. The handle is BucketNo,
                        // which the completion reads back for a repeated read.
                        IOPCGroupConduitWeighing[BucketNo - 1].AsyncRead(null, BucketNo);

                    }
                    catch (Exception ex)
                    {
                        global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.PLCFendaFenBusiness);
                    }
                });
                taskArray.Start();
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.PLCFendaFenBusiness);
            }
        }
        #endregion

        private void CustomTemplate_AsyncReadComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                int nHandle = 0;
                int.TryParse(requestHandle.ToString(), out nHandle);
                if (ItemValues != null && ItemValues.Where(v =>  !v.ResultID ||v.Quality.ToLower()=="bad").Count() == 0)
                {
                    #region 计量通异步请求 写入 计量重量，计量重量 = 绝对值REAL 数据 / 10^小数位发

                    arrLog = new ArrayList();
                    arrLog.Add("获取计量通重量成功，更新队列中相对应的桶的计量重量");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.ReadmeFendaFenBusiness, "Measuring");

                    //根据计量通的重量 写入公斤重量
                    Dictionary<int, double> dItemValues = new Dictionary<int, double>();

                    // Only the first returned item is used, scaled the same way as above, for
                    // example 2500 with 2 digits gives 25.
                    dItemValues.Add(ItemValues.FirstOrDefault().ClientHandle, double.Parse((ItemValues.FirstOrDefault().DecimalValue / Math.Pow(10, ItemValues.FirstOrDefault().DecimalDigit)).ToString()));
                    // In manual mode the manual start signal is written false before the weight is
                    // handed on. Automatic mode passes the weight on directly.
                    if (MState == SystemEnum.RunningState.MANUAL)
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("手动计量，获取计量通重量成功");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.ReadmeFendaFenBusiness);

                        //把手动计量开始标志写为 false
                        ManualMeasuringSignalWrite(false, SystemEnum.ManualMeasuringSignal.StartTheManualMeasurement);

                        ManualMeasuringFlagStateOFF(dItemValues);
                    }

                    else
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("自动计量，获取计量通重量成功");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.ReadmeFendaFenBusiness);
                        MeasuringFlagStateOFF(dItemValues);
                    }
                  

                    #endregion
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("获取计量通重量失败");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.ReadmeFendaFenBusiness, "Measuring");

                    //重新读
                    MeasuringBucketWeighingRead(nHandle);
                }

            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.PLCFendaFenBusiness);
            }
        }

        private void InitLoadOPCMeasuringFlag()
        {
            try
            {
                using (BackgroundWorker b = new BackgroundWorker())
                {
                    b.DoWork += (send, args) =>
                    {
                        try
                        {
                            // This is the only group here created with a data change handler, so
                            // the measuring signals are handled as the PLC changes them rather
                            // than read on demand.
                            IOPCGroupMeasuringFlag = IOPCServer.CreateGroup(IDeviceChannel, "MeasuringSignals", MeasuringSignalsDataChangeHandler);

                        }
                        catch (Exception ex)
                        {
                            global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.PLCFendaFenBusiness);
                        }

                    };
                    b.RunWorkerCompleted += b_NextMeasuringFlag;
                    b.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.PLCFendaFenBusiness);
            }
        }

        private void b_NextMeasuringFlag(object send, RunWorkerCompletedEventArgs args)
        {
            ((BackgroundWorker)send).Dispose();
        }

        private void b_PCHandShakeDataUploadComplete(object send, RunWorkerCompletedEventArgs args)
        {
            ((BackgroundWorker)send).Dispose();
        }

        private void b_PCHandShakeDataWriteComplete(object send, RunWorkerCompletedEventArgs args)
        {
            ((BackgroundWorker)send).Dispose();
        }
    }
}
