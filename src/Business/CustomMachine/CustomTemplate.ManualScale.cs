/*
 * Runs the manual-scale station of a batching control: it starts a queued batch, takes its
 * finished weights, prints completion barcodes and checks whether a new work order may start.
 * MSScaleMetering only reads the head of QueueMSWorkBatchs, marks its items as Begin and hands a
 * WorkOrderModel to subscribers. MSScaleBatchComplete later dequeues that same head batch. If a
 * completion record with the same WorkOrderNo is found, the manual weights are merged into it, it
 * is printed, stored and removed; if none is found, AddMSWorkOrderCompletionBarcodeModels parks
 * the data in listMSWorkOrderCompletionBarcodeModels and listMSWorkOrderNotifys. The next queued
 * batch is then started. Every log write shares the arrLog buffer, which is cleared first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using AutoScale.BLL.Forms;
using AutoScale.Model;
using AutoScale.Model.ManualPC;
using Common;
using OPC.FendaFen.Business.Common.SystemManage;
using OPC.FendaFen.Business.Common.SystemManage.SystemClass;
using OPC.FendaFen.Business.CustomModel;
using OPC.FendaFen.Business.PropertyUI;

namespace OPC.FendaFen.Business.CustomMachine
{
    /// <summary>
    ///     CustomTemplate 小料秤
    /// </summary>
    public partial class CustomTemplate : Control
    {
        /// <summary>
        ///     手工计量
        /// </summary>
        private void MSScaleMetering()
        {
            // Exceptions are logged and not rethrown, so a failure leaves the head batch in the
            // queue with whatever item states were already set.
            try
            {
                // With a null or empty queue nothing is started, and the method returns silently.
                if (QueueMSWorkBatchs != null && QueueMSWorkBatchs.Count > 0)
                {
                    //只执行一次longBatchNo最小的数据
                    var msScaleStart = QueueMSWorkBatchs.ElementAt(0);
                    // A batch with no items is never started; it stays at the head until
                    // MSScaleBatchComplete dequeues it.
                    if (msScaleStart.listOutBucketFormulas != null && msScaleStart.listOutBucketFormulas.Count > 0)
                    {
                        // This guard makes repeated calls harmless: once any item of the head
                        // batch is Begin, the batch counts as started and subscribers are not
                        // notified again. For example, if one item is Begin, the count is 1 and
                        // the whole block is skipped.
                        if (msScaleStart.listOutBucketFormulas.OrderBy(ob => ob.MaterialNo)
                            .Where(
                                w => w.MaterialMeteringState == MaterialMeteringStateEnum.Begin)
                            .Count() == 0)
                        {
                            //当配料项中没有开始计量的项时，修改状态,表示可以计量
                            msScaleStart.listOutBucketFormulas.ForEach(w => w.MaterialMeteringState = MaterialMeteringStateEnum.Begin);//开始计量

                            // arrLog is a shared buffer, so it is cleared before each message;
                            // otherwise earlier lines would be written again.
                            arrLog.Clear();
                            arrLog.Add("通知手工磅开始计量");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.NORMAL, MSStationName);

                            //注入事件都有无订阅者，如果无订阅者则代表不执行 
                            WorkOrderModel wom = new WorkOrderModel();
                            wom.WorkOrderNo = msScaleStart.WorkOrderNo;
                            wom.FormulaNo = msScaleStart.FormulaNo;
                            wom.Batch = msScaleStart.Batch;
                            wom.CurrentBatch = msScaleStart.CurrentBatch;
                            // The clear assumes the WorkOrderModel constructor has already created
                            // listFormulaDetails.
                            wom.listFormulaDetails.Clear();
                            foreach (var wo1 in msScaleStart.listOutBucketFormulas)
                            {
                                FormulaDetail fd = new FormulaDetail();
                                fd.WorkOrderNo = msScaleStart.WorkOrderNo;
                                fd.FormulaNo = msScaleStart.ProductNo;
                                fd.Batch = msScaleStart.Batch;
                                fd.CurrentBatch = msScaleStart.CurrentBatch;
                                fd.MaterialNO = wo1.MaterialNo;
                                fd.MaterialName = wo1.MaterialName;
                                // The item's ConduitNo becomes the detail's BucketNO, and on the
                                // next line the item's own CurrentBatch becomes StartBatch.
                                fd.BucketNO = wo1.ConduitNo;
                                fd.SetValue = wo1.SetValue;
                                fd.OverproofUp = wo1.OverproofUp;
                                fd.OverproofDown = wo1.OverproofDown;
                                fd.StartBatch = wo1.CurrentBatch;
                                fd.Tolerance = wo1.Tolerance;
                                wom.listFormulaDetails.Add(fd);
                            }
                            // The detail event is raised synchronously on the calling thread, so
                            // subscribers have the item list before the start-weighing notice
                            // below.
                            if (MSGetWorkOrderDetailEvent != null) MSGetWorkOrderDetailEvent(wom);

                            // MSStartWeighingEvent runs on a BackgroundWorker thread so the caller
                            // is not blocked. Handlers that touch WPF controls must marshal to the
                            // UI thread themselves. Exceptions thrown inside DoWork are not seen
                            // by the surrounding catch; BackgroundWorker passes them to
                            // RunWorkerCompleted instead.
                            using (var bgw = new BackgroundWorker())
                            {
                                bgw.DoWork += delegate(object send, DoWorkEventArgs args)
                                {
                                    if (MSStartWeighingEvent != null) MSStartWeighingEvent();

                                    arrLog.Clear();
                                    arrLog.Add("通知手工磅计量执行开始");
                                    Log.GetIns()
                                        .WriteReadmeLog(arrLog, Log.LogType.NORMAL, MSStationName);
                                };
                                // The completed handler disposes the worker once more after the
                                // using block has already done so when RunWorkerAsync returned.
                                bgw.RunWorkerCompleted += (send, args) => { bgw.Dispose(); };
                                bgw.RunWorkerAsync();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }


        /// <summary>
        /// 在线投料 手工磅 计量完工
        ///  生成一条空的完工称量数据,然后存储实际下料 到 求和出来的设定值上，不存储SetValue设定值和ComputerVlaue电脑数值
        /// </summary>
        public void MSScaleBatchComplete( WorkOrderModel wom)
        {
            // Any exception, including one from PrintBarcode or the database calls, stops the
            // method at that point, so the next batch is not started and the batch-change event is
            // not raised.
            try
            {
                arrLog.Clear();
                arrLog.Add("******手工磅批次计量结束后，执行开始******");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.NORMAL, MSStationName);
                //只执行一次longBatchNo最小的数据
                var msScaleStart = QueueMSWorkBatchs.Dequeue();
                // The head batch has already been dequeued above, so it is gone even if the later
                // steps fail. Dequeue on an empty queue throws InvalidOperationException, which
                // the catch only logs.
                if (!string.IsNullOrWhiteSpace(msScaleStart.WorkOrderNo))
                {
                    // The merge happens only when the completion list has an entry for the same
                    // work order; otherwise the manual weights go to the fallback helper.
                    if (listWorkOrderCompletionBarcodeModels !=null && listWorkOrderCompletionBarcodeModels.Count>0)
                    {
                        // When several completion records share the work order, the one with the
                        // lowest Batch is used.
                        var workOrderCompletionBarcodeModel = listWorkOrderCompletionBarcodeModels
                            .Where(o => o.WorkOrderNo == msScaleStart.WorkOrderNo)
                            .OrderBy(o => o.Batch)
                            .FirstOrDefault();
                        if (workOrderCompletionBarcodeModel !=null)
                        {
                            // The outside list is replaced rather than appended to, so it holds
                            // only this manual run's weights.
                            workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels =
                                new List<WeighingRecordModel>();
                            var weighingRecordModel = new WeighingRecordModel();
                            foreach (var firstWorkOrderNo1 in wom.listFormulaDetails)
                            {
                                // Only positive weights become records, so materials weighed as
                                // zero or less are left out. These records get an empty ChannelNo
                                // and IsError 0.
                                if (firstWorkOrderNo1.WeighingValue > 0)
                                {
                                    weighingRecordModel = new WeighingRecordModel();
                                    weighingRecordModel.Batch = workOrderCompletionBarcodeModel.Batch;
                                    weighingRecordModel.MaterialNo = firstWorkOrderNo1.MaterialNO;
                                    weighingRecordModel.MaterialName = firstWorkOrderNo1.MaterialName;
                                    weighingRecordModel.ChannelNo = "";
                                    weighingRecordModel.SetValue = firstWorkOrderNo1.SetValue;
                                    weighingRecordModel.WeighingValue = firstWorkOrderNo1.WeighingValue;
                                    weighingRecordModel.IsError = 0;
                                    workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels.Add(weighingRecordModel);
                                }
                            }

                            var dTotalWeight = 0.0;
                            // Both lists are summed and scaled by 1000. For example, fendafen
                            // values 1.2 and manual values 0.3 give (1.2 + 0.3) * 1000 = 1500.
                            dTotalWeight =(double) ((workOrderCompletionBarcodeModel.listWeighingRecordModels == null
                                ? 0
                                : workOrderCompletionBarcodeModel.listWeighingRecordModels
                                    .Sum(w => w.WeighingValue)*1000) +
                                      (workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels.Count > 0
                                          ? workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels
                                              .Sum(st => st.WeighingValue)*1000
                                          : 0));
                            //列印完工条码，显示批次信息
                            PrintBarcode(workOrderCompletionBarcodeModel);

                            //记录完工称重批次信息，并删除计量项和批次的关联数据
                            if (workOrderCompletionBarcodeModel.listWeighingRecordModels != null)
                                workOrderCompletionBarcodeModel.listWeighingRecordModels.Clear();
                            // Printing comes first so the barcode still sees the fendafen
                            // records. The model passed to AddWeighingRecord then carries only the
                            // manual-scale records.
                            workOrderCompletionBarcodeModel.listWeighingRecordModels
                                =new List<WeighingRecordModel>();
                            // The model stored here holds only the manual-scale records in
                            // listOutsideWeighingRecordModels, because listWeighingRecordModels
                            // was just set to an empty list.
                            b_WeighingRecord.AddWeighingRecord(workOrderCompletionBarcodeModel, true);

                            arrLog.Clear();
                            arrLog.Add(string.Format("工单【{0}】,批次【{1}】手工磅计量完成，插入称量记录",
                                workOrderCompletionBarcodeModel.WorkOrderNo, workOrderCompletionBarcodeModel.Batch));
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.NORMAL, MSStationName);
                            // The work order state is written only on the batch where Batch equals
                            // CurrentBatch. It becomes End if isComplete is set and Processing
                            // otherwise. For example, Batch 5 with CurrentBatch 5 updates it,
                            // while CurrentBatch 3 does not. The log line after this block is
                            // written in both cases.
                            if (msScaleStart.Batch == msScaleStart.CurrentBatch)
                            {
                                bool bol = b_WorkOrder.UpdateWorkOrderState(msScaleStart.WorkOrderNo,
                                    msScaleStart.isComplete
                                        ? (int) WorkOrderStateEnum.End
                                        : (int) WorkOrderStateEnum.Processing);
                            }
                            arrLog.Clear();
                            arrLog.Add(string.Format("工单【{0}】,批次【{1}】手工磅计量完成，更新工单状态",
                                workOrderCompletionBarcodeModel.WorkOrderNo, workOrderCompletionBarcodeModel.Batch));
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.NORMAL, MSStationName);
                            //触发关闭EmptyPanel事件
                            MSWorkOrderBatchChangeEvent();

                            // The consumed completion record and the first notify entry for the
                            // work order are dropped. If no notify entry exists, Remove(null) just
                            // returns false.
                            listWorkOrderCompletionBarcodeModels.Remove(workOrderCompletionBarcodeModel);
                            var mwToDel=listWorkOrderNotifys
                                .Where(o => o.WorkOrderNo == msScaleStart.WorkOrderNo)
                                .FirstOrDefault();
                            listWorkOrderNotifys.Remove(mwToDel);
                            arrLog.Clear();
                            arrLog.Add("手工磅批次计量结束后,当前工单对应的微量完工列表不为空，执行条码列印和称量记录插入");
                            Log.GetIns()
                                .WriteReadmeLog(arrLog, Log.LogType.NORMAL, MSStationName);
                        }
                        else
                        {
                            //当微量完工列表为空，执行临时列表操作
                            AddMSWorkOrderCompletionBarcodeModels(wom, msScaleStart);
                        }
                    }
                    else
                    {
                        //当微量完工列表为空，执行临时列表操作
                        AddMSWorkOrderCompletionBarcodeModels(wom, msScaleStart);
                    }
                }
                else
                {
                    //写入本地日志
                    arrLog.Clear();
                    // A batch without a work order number is only logged. It has already been
                    // dequeued, so it is dropped.
                    arrLog.Add("手工磅批次计量结束后,计量项工单号=null");
                    Log.GetIns()
                        .WriteReadmeLog(arrLog, Log.LogType.NORMAL, MSStationName);
                }
                // The next head batch has no Begin items yet, so MSScaleMetering notifies
                // subscribers for it. The runs are chained this way: each completion starts the
                // next batch.
                if (QueueMSWorkBatchs != null && QueueMSWorkBatchs.Count > 0)
                {
                    MSScaleMetering();
                }
                //执行完
                MSWorkOrderBatchChangeEvent();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }


        /// <summary>
        /// 工单列印 手工磅 条码列印(完工条码)
        /// </summary>
        /// <param name="obj">工单信息 WorkOrderModel</param>
        /// <returns>返回列印结果</returns>
        public bool PrintCompleteBarcode(object obj)
        {
            try
            {
                // A null argument is only logged and the method still returns true; false is
                // returned only when an exception is caught.
                if (obj != null)
                {
                    // If the argument is not a WorkOrderModel, the cast throws
                    // InvalidCastException, which is caught, and the method returns false.
                    WorkOrderModel workOrderModel = (WorkOrderModel)obj;
                    //从完工称重中找对应的数据,更改条码
                    WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel =
                        new WorkOrderCompletionBarcodeModel();
                    workOrderCompletionBarcodeModel.WorkOrderNo = workOrderModel.WorkOrderNo;
                    workOrderCompletionBarcodeModel.Batch = workOrderModel.CurrentBatch;
                    workOrderCompletionBarcodeModel.ProductNo = workOrderModel.ProductNo;
                    workOrderCompletionBarcodeModel.Barcode = workOrderModel.Barcode;
                    // PrintBarcode gets a single record that carries the batch weight from
                    // WorkOrderModel.WeighingValue, so the label shows that weight and not a sum
                    // of stored material records.
                    workOrderCompletionBarcodeModel.listWeighingRecordModels = new List<WeighingRecordModel>();
                    var weighingRecordModel = new WeighingRecordModel(); //创建空的
                    weighingRecordModel.WeighingValue = workOrderModel.WeighingValue;
                    workOrderCompletionBarcodeModel.listWeighingRecordModels.Add(weighingRecordModel);

                    //打印条码
                    PrintBarcode(workOrderCompletionBarcodeModel);
                    arrLog.Clear();
                    arrLog.Add("列印正确条码完成");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.NORMAL, MSStationName);
                    // The stored batch weight and barcode are updated only after printing, keyed
                    // by work order number and CurrentBatch.
                    b_WeighingRecord.UpdateCompletionBarcode(workOrderModel.WorkOrderNo, workOrderModel.CurrentBatch,
                        workOrderModel.WeighingValue, workOrderModel.Barcode);
                    arrLog.Clear();
                    arrLog.Add("更新完工批次重量和打印状态完成");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.NORMAL, MSStationName);
                }
                else
                {
                    arrLog.Clear();
                    arrLog.Add("WorkOrderModel 为空");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.NORMAL, MSStationName);
                }
                return true;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
            return false;
        }


        /// <summary>
        /// This is the fallback used when no completion record with the same work order was found
        /// for the manual batch. It stores the manual results so they can be paired later by work
        /// order and batch.
        /// </summary>
        private void AddMSWorkOrderCompletionBarcodeModels(WorkOrderModel wom, WorkBatch msScaleStart)
        {
            try
            {
                //将手工磅的实称重量放到计量配置集合
                foreach (var firstWorkOrderNo1 in wom.listFormulaDetails)
                {
                    // The manual weights are copied onto the batch items by material number. Every
                    // item with a matching MaterialNo gets the weight, and items with no match
                    // keep their earlier ActualValue.
                    foreach (var variable in msScaleStart.listOutBucketFormulas)
                    {
                        if (firstWorkOrderNo1.MaterialNO == variable.MaterialNo)
                        {
                            variable.ActualValue = firstWorkOrderNo1.WeighingValue;
                        }
                    }
                }

                // The parked record starts with an empty listWeighingRecordModels and is keyed by
                // ProductNo, WorkOrderNo and CurrentBatch.
                var workOrderCompletionBarcodeModel = new WorkOrderCompletionBarcodeModel();
                workOrderCompletionBarcodeModel.listWeighingRecordModels = new List<WeighingRecordModel>();
                workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels = new List<WeighingRecordModel>();
                workOrderCompletionBarcodeModel.ProductNo = msScaleStart.ProductNo;
                workOrderCompletionBarcodeModel.WorkOrderNo = msScaleStart.WorkOrderNo;
                workOrderCompletionBarcodeModel.Batch = msScaleStart.CurrentBatch;
                //手工磅计量项 List从msScaleStart.listOutBucketFormulas到workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels
                if (msScaleStart.listOutBucketFormulas != null)
                {
                    // Unlike the merge path, this copies every item, including zero weights. It
                    // also keeps the item's ConduitNo as ChannelNo.
                    var weighingRecordModel = new WeighingRecordModel(); //创建空的
                    //新增一条手工磅工单临时数据
                    foreach (var fd in msScaleStart.listOutBucketFormulas)
                    {
                        weighingRecordModel = new WeighingRecordModel();
                        weighingRecordModel.Batch = msScaleStart.CurrentBatch;
                        weighingRecordModel.MaterialNo = fd.MaterialNo;
                        weighingRecordModel.MaterialName = fd.MaterialName;
                        weighingRecordModel.ChannelNo = fd.ConduitNo;
                        weighingRecordModel.SetValue = fd.SetValue;
                        weighingRecordModel.WeighingValue = fd.ActualValue;
                        weighingRecordModel.IsError = 0;
                        workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels.Add(weighingRecordModel);
                    }
                }
                // The record and its notify entry are added together, so both lists hold the same
                // WorkOrderNo and Batch pair.
                listMSWorkOrderCompletionBarcodeModels.Add(workOrderCompletionBarcodeModel);
                listMSWorkOrderNotifys.Add(new MS_WorkOrderNotify {WorkOrderNo = msScaleStart.WorkOrderNo,
                    Batch = msScaleStart.CurrentBatch});
                arrLog.Clear();
                arrLog.Add("手工磅批次计量结束后,微磅完工列表无数据");
                Log.GetIns()
                    .WriteReadmeLog(arrLog, Log.LogType.NORMAL, MSStationName);
            }
            catch (Exception ex)
            {
                // A failure here is only logged, so the manual results of that batch are not
                // parked.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }

        #region 结束事件

        /// <summary>
        /// 添加清空面板代理
        /// </summary>
        public event MSResetEventArgs MSResetEvent
        {
            // The custom accessors add and remove subscribers directly on the msResetHandler
            // delegate field.
            add { msResetHandler += value; }
            remove { msResetHandler -= value; }
        }

        /// <summary>
        /// 通知清空面板界面
        /// </summary>
        private void MSReset()
        {
            try
            {
                // Subscribers are called with a null argument. An exception from any of them is
                // logged and does not reach the caller.
                if (msResetHandler != null) msResetHandler(null);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }

        #endregion

        #region 工单列印事件

        /// <summary>
        /// 条码列印事件委托
        /// </summary>
        private WorkOrderBarcodePrintArgs workOrderBarcodePrintHandler;

        /// <summary>
        /// 添加条码列印 打印事件代理
        /// </summary>
        public event WorkOrderBarcodePrintArgs WorkOrderBarcodePrintEvent
        {
            // Subscribers are combined into workOrderBarcodePrintHandler, which backs this event.
            add { workOrderBarcodePrintHandler += value; }
            remove { workOrderBarcodePrintHandler -= value; }
        }

        #endregion

        #region 业务方法

        /// <summary>
        /// 检查工单是否符合开始条件
        /// </summary>
        /// <returns></returns>
        private bool WorkOrderStartCheck()
        {
            // The result defaults to true, so a query that returns no rows, or an exception, lets
            // the start go ahead.
            var result = true;
            try
            {
                string msg = string.Empty;
                string sWorkOrderNo = string.Empty;
                // Only the first returned row is examined, even if the query returns several work
                // orders.
                var workOrder = b_WeighingRecord.GetPrintBarcodeWO("");
                if (workOrder != null && workOrder.Rows.Count > 0)
                {
                    sWorkOrderNo = workOrder.Rows[0]["WorkOrderNo"].ToString();
                    // A non-numeric or DBNull value makes Convert.ToInt32 throw FormatException;
                    // the catch then shows the message, and true is returned.
                    int batchNum = Convert.ToInt32(workOrder.Rows[0]["TargetBatchNum"].ToString());
                    int finishBatchNum = Convert.ToInt32(workOrder.Rows[0]["FinishBatchNum"].ToString());
                    var isWorkOrderEnd = finishBatchNum >= batchNum ? true : false;
                    // The decision depends only on a non-blank WorkOrderNo; the batch counts read
                    // above play no part in the result.
                    if (!string.IsNullOrWhiteSpace(sWorkOrderNo))
                    {
                            // The message box is shown through the application dispatcher so it
                            // runs on the UI thread, and Invoke blocks this thread until the box
                            // is closed.
                            Application.Current.Dispatcher.Invoke(new Action(() =>
                            {
                                MessageBox.Show("手动磅工单【" + sWorkOrderNo + "】正在计量中！。");
                            }));
                        result = false;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
                // Unlike the warning above, this message box is shown on whatever thread called
                // the method, without the dispatcher.
                MessageBox.Show(ex.Message);
            }
            return result;
        }

        #endregion


    }
}
