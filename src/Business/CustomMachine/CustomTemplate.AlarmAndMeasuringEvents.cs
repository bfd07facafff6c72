/*
 * Handles the events that the scale and OPC layers raise for this custom machine: the PC alarm
 * write completing, per-bucket measuring flag changes, scale alarms, batch scrapping and server
 * state. RemoveStartAddEnd rotates QueueWorkBatchs and passes the new tail batch to
 * ONJudgeNextMeasuringFlag. That method reads CurrentWorkOrder, the queue and the previous
 * CurrentMeasuringFlag, picks the next flag and writes it through NextMeasuringFlagWrite. A scrap
 * event changes the tail batch and the work order's batch counter, which steers the next
 * judgement. The event handlers catch and log their own exceptions and share the arrLog field for
 * log lines, and several virtual methods are empty hooks for derived templates.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using DeviceServiceEx;
using Common;
using OPC.FendaFen.Business.PropertyUI;
using OPC.FendaFen.Business.CustomModel;
using OPC.FendaFen.Business.Common.SystemManage.SystemClass;
using OPC.FendaFen.Business.Common.SystemManage.SystemEnum;
using NetRsDevice;
using OPC.FendaFen.Business.Common;
using LogType = Common.Log.LogType;

namespace OPC.FendaFen.Business.CustomMachine
{
    public partial class CustomTemplate : Control
    {
        /// <summary>
        /// Completion callback for the PC alarm write. A write counts as successful only when
        /// ItemValues is non-null and no item has ResultID false, so a null array is handled as a
        /// failure. The parsed handle decides whether the log line and any retry use the true or
        /// the false value.
        /// </summary>
        private void IOPCGroupPCAlarm_AsyncWriteComplete(DeviceServiceEx.Device.Item[] ItemValues, object requestHandle)
        {
            try
            {
                // Reopen the write flag first; the retry calls below go back through PCAlarmWrite.
                isPCAlarm = true;
                int tId = 0;
                // PCAlarmWrite sends the base TransactionID for true and base + 1 for false. A
                // handle that does not parse leaves tId at 0 and is treated as the false branch.
                int.TryParse(requestHandle.ToString(), out tId);
                if (ItemValues != null && ItemValues.Where(v => v.ResultID == false).Count() == 0)
                {
                    if (tId == IOPCGroupPCAlarm.DeviceGroup.TransactionID)
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("PC Alarm True 成功");
                        Log.GetIns().WriteReadmeLog(arrLog, LogType.OPCServer);
                    }
                    else
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("PC Alarm False 成功");
                        Log.GetIns().WriteReadmeLog(arrLog, LogType.OPCServer);
                    }
                }
                else
                {
                    if (tId == IOPCGroupPCAlarm.DeviceGroup.TransactionID)
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("PC Alarm True 失败");
                        Log.GetIns().WriteReadmeLog(arrLog, LogType.OPCServer);
                        // A failed write is retried at once. This repeats until a completion
                        // reports success.
                        PCAlarmWrite(true);
                    }
                    else
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("PC Alarm False 失败");
                        Log.GetIns().WriteReadmeLog(arrLog, LogType.OPCServer);
                        // A failed false write is resent with false in the same way, so each value
                        // is retried independently of the other.
                        PCAlarmWrite(false);
                    }
                }
            }
            catch (Exception exp)
            {
                Log.GetIns().WriteErrorLog(exp, LogType.ERROR);
            }

        }

        /// <summary>
        /// 计量标识事件
        /// </summary>
        /// <param name="MeasuringFlag"></param>
        /// <param name="BucketNo"></param>
        /// <param name="obj"></param>
        private void MeasuringFlagState_MeasuringFlagChangeEvent(bool MeasuringFlag, int BucketNo, object obj)
        {
            try
            {
                // A raised flag starts bucket work through the MeasuringFlagStateON hook. A
                // dropped flag first clears that bucket's work order number to an empty string and
                // then reads the bucket's weight.
                if (MeasuringFlag)
                {
                    MeasuringFlagStateON(BucketNo);
                }
                else
                {
                    UpdateMeasuringBucketWorkOrderNo("", BucketNo);
                    MeasuringBucketWeighingRead(BucketNo);
                }
            }
            catch (Exception exp)
            {
                Log.GetIns().WriteErrorLog(exp, LogType.ERROR);
            }
        }
        /// <summary>
        /// 计量桶报警
        /// </summary>
        /// <param name="AlarmFlag"></param>
        /// <param name="BucketNo"></param>
        /// <param name="obj"></param>
        private void Alarm_ScaleAlarmEvent(AlarmEnum AlarmType, int BucketNo, int ScaleNo, bool AlarmFlag, string AlarmNo, object obj)
        {
            try
            {
                // Only surplus, weight-check and abnormal alarms reach OnMeasuringAlarm, and only
                // while raised (AlarmFlag true). The other cases do nothing in this switch.
                switch (AlarmType)
                {
                    case AlarmEnum.None:
                        break;
                    case AlarmEnum.TimeOut:
                        break;
                    case AlarmEnum.MeasuringSurplus:
                    case AlarmEnum.ScaleWeightChecking:
                    case AlarmEnum.Abnormal:
                        if (AlarmFlag)
                        {
                            OnMeasuringAlarm(AlarmType, BucketNo, ScaleNo);
                        }
                        break;
                    case AlarmEnum.MotorOverload:
                        break;
                    case AlarmEnum.StableTimeOut:
                        break;
                    case AlarmEnum.OtherAlarm:
                        break;
                    default:
                        break;
                }
                // Every alarm type, raised or cleared, is passed on to OnAlarm, whose base version
                // records only raised ones.
                OnAlarm(AlarmType, BucketNo, ScaleNo, AlarmFlag, AlarmNo, obj);
            }
            catch (Exception exp)
            {
                Log.GetIns().WriteErrorLog(exp, LogType.ERROR);
            }
        }
        /// <summary>
        /// 报废
        /// </summary>
        private void Alarm_FirstScaleBatchCannelEvent()
        {
            try
            {
                // The scrap applies to the tail of QueueWorkBatchs, which is the most recently
                // enqueued batch. The Count check keeps each LastOrDefault call from returning
                // null.
                if (QueueWorkBatchs.Count > 0)
                {
                    //将当前计量桶批次设置为0
                    QueueWorkBatchs.LastOrDefault().CurrentBatch = 0;
                    //清空批次标识
                    QueueWorkBatchs.LastOrDefault().isWeighing = false;
                    //将计量桶称量结束状态改为报废
                    QueueWorkBatchs.LastOrDefault().BatchAlarm = true;
                    // The order's counter is stepped back only when the batch is not already an
                    // empty barrel. Because the batch is marked empty right after, a repeated
                    // scrap event for the same batch skips this step. Example: CurrentBatch 3
                    // drops to 2, the next ONJudgeNextMeasuringFlag raises it back to 3, and that
                    // batch number is weighed again.
                    if (CurrentWorkOrder.WorkOrderNo != "" && !QueueWorkBatchs.LastOrDefault().isEmptyBarrel)//是否开始继续计量
                    {
                        //将工单当前批次减
                        CurrentWorkOrder.CurrentBatch -= 1;
                        //报废
                        CurrentWorkOrder.ISFailureBarrel = true;
                    }

                    //kill点
                    QueueWorkBatchs.LastOrDefault().isEmptyBarrel = true;
                }
            }
            catch (Exception exp)
            {
                Log.GetIns().WriteErrorLog(exp, LogType.ERROR);
            }
        }
        /// <summary>
        /// Server状态
        /// </summary>
        /// <param name="AlarmFlag"></param>
        /// <param name="BucketNo"></param>
        /// <param name="obj"></param>
        private void Alarm_ScaleStateEvent(AlarmEnum AlarmType, int BucketNo, int ScaleNo, int AlarmFlag, string AlarmNo, object obj)
        {
            try
            {
                // Only AlarmFlag, the connection state value, is logged, and it goes to the
                // separate ServerState log.
                arrLog = new ArrayList();
                arrLog.Add(string.Format("ServerState连接状态:{0}", AlarmFlag));
                Log.GetIns().WriteReadmeLog(arrLog, LogType.ServerState, "ServerState");
            }
            catch (Exception exp)
            {
                Log.GetIns().WriteErrorLog(exp, LogType.ERROR);
            }
        }
        /// <summary>
        /// 计量桶重量
        /// </summary>
        /// <param name="dItemValues"></param>
        protected virtual void OnBucketWeighingValue(Dictionary<int, double> dItemValues)
        {
            try
            {
                // The base version only writes a log line. Overrides receive the weights in
                // dItemValues.
                arrLog = new ArrayList();
                arrLog.Add("获取计量桶的重量");
                Log.GetIns().WriteReadmeLog(arrLog, LogType.OPCServer);
            }
            catch (Exception exp)
            {
                Log.GetIns().WriteErrorLog(exp, LogType.ERROR);
            }
        }
        /// <summary>
        /// 下一次计量旗标
        /// </summary>
        protected virtual void ONJudgeNextMeasuringFlag(WorkBatch queueWorkBatch)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("写入下一次计量旗标");
                Log.GetIns().WriteReadmeLog(arrLog, LogType.OPCServer);

                // With no active work order, the next flag depends on the current one. After an
                // empty barrel or a no-barrel pass, a new order is fetched if continuous
                // production is on. Any other current flag moves to IntoTheEmptyBarrels first, so
                // fetching happens on a later call.
                if (CurrentWorkOrder == null || CurrentWorkOrder.WorkOrderNo == "")
                {
                    if (CurrentMeasuringFlag == NextMeasuringEnum.IntoTheEmptyBarrels || CurrentMeasuringFlag == NextMeasuringEnum.SameFormulaNotIntoBarrel)
                    {
                        bool isUploadWorkOrder = false;
                        //空桶原因启动时启动，开始工单
                        if (systemSetting.ContinuousProduction)
                        {
                            isUploadWorkOrder = GetWorkOrder();
                        }
                        if (isUploadWorkOrder)
                        {
                            //如果快速切换是否已经存在从表中
                            if (CurrentWorkOrder.IsJump)
                            {
                                // For a jump order whose batches are already queued, the fetched
                                // order is disposed and the flag becomes SameFormulaNotIntoBarrel
                                // instead of starting the order a second time.
                                if (QueueWorkBatchs.Where(won => won.WorkOrderNo == CurrentWorkOrder.WorkOrderNo).Count() > 0)
                                {
                                    CurrentWorkOrder.Dispose();
                                    CurrentMeasuringFlag = NextMeasuringEnum.SameFormulaNotIntoBarrel;
                                    QueueChange("", 0);
                                }
                                else
                                {
                                    // A newly loaded order starts here. UpdateEndQueue gets true,
                                    // unlike the in-order calls below, and
                                    // DifferentFormulaIntoBarrel asks for a formula download.
                                    UpdateEndQueue(queueWorkBatch, true);
                                    CurrentMeasuringFlag = NextMeasuringEnum.DifferentFormulaIntoBarrel;
                                    AddMSScaleSchedulingModelsIn();
                                }
                            }
                            else
                            {
                                UpdateEndQueue(queueWorkBatch, true);
                                CurrentMeasuringFlag = NextMeasuringEnum.DifferentFormulaIntoBarrel;
                                AddMSScaleSchedulingModelsIn();
                            }

                        }
                        else
                        {
                            // When no order could be loaded, the machine goes IDLE with
                            // MeasurementEnd only once no queued batch is weighing or marked as an
                            // empty barrel. Otherwise it keeps passing without a barrel.
                            if (QueueWorkBatchs.Where(w => w.isWeighing || w.isEmptyBarrel).Count() == 0)
                            {
                                MState = RunningState.IDLE;
                                CurrentMeasuringFlag = NextMeasuringEnum.MeasurementEnd;
                                QueueChange("", 0);
                            }
                            else
                            {
                                CurrentMeasuringFlag = NextMeasuringEnum.SameFormulaNotIntoBarrel;
                                QueueChange("", 0);
                            }
                        }
                    }
                    else
                    {
                        CurrentMeasuringFlag = NextMeasuringEnum.IntoTheEmptyBarrels;
                        QueueChange("", 0);
                    }
                }
                else
                {
                    #region 工单处理
                    // Example: with FinishBatch 5 and CurrentBatch 4, the counter becomes 5 and
                    // another barrel is filled. On the next call 5 < 5 fails and the order ends.
                    if (CurrentWorkOrder.CurrentBatch < CurrentWorkOrder.FinishBatch)
                    {
                        //队列中存在当前工单数，当前批次加1
                        CurrentWorkOrder.CurrentBatch += 1;
                        //判断是否切换过配方
                        if (CurrentWorkOrder.isUpdateFormula)
                        {
                            // The formula flag is cleared before the request. A failed request
                            // falls back to IntoTheEmptyBarrels, and the next call takes the
                            // same-formula branch unless the flag is set again.
                            CurrentWorkOrder.isUpdateFormula = false;
                            //请求配方数据
                            bool isSuccess = UpdateFormulaDetail(CurrentWorkOrder.WorkOrderNo);
                            if (isSuccess)
                            {
                                UpdateEndQueue(queueWorkBatch, false);
                                CurrentMeasuringFlag = NextMeasuringEnum.DifferentFormulaIntoBarrel;
                                AddMSScaleSchedulingModelsIn();

                            }
                            else
                            {
                                CurrentMeasuringFlag = NextMeasuringEnum.IntoTheEmptyBarrels;
                                QueueChange("", 0);
                            }

                        }
                        else
                        {
                            // After a scrap, a current DifferentFormulaIntoBarrel flag is kept so
                            // the formula is sent again for the repeated batch. In every other
                            // case the same formula is reused.
                            if (CurrentWorkOrder.ISFailureBarrel && CurrentMeasuringFlag == NextMeasuringEnum.DifferentFormulaIntoBarrel)
                            {
                                //传入过来WorkBatch数据重新初始化，以免配方改变
                                UpdateEndQueue(queueWorkBatch, false);

                                CurrentMeasuringFlag = NextMeasuringEnum.DifferentFormulaIntoBarrel;
                                AddMSScaleSchedulingModelsIn();
                            }
                            else
                            {

                                UpdateEndQueue(queueWorkBatch, false);
                                CurrentMeasuringFlag = NextMeasuringEnum.SameFormulaIntoBarrel;
                                AddMSScaleSchedulingModelsIn();
                            }
                        }
                        // Cleared after each in-range batch, so a scrap influences only one
                        // judgement.
                        CurrentWorkOrder.ISFailureBarrel = false;
                    }
                    else
                    {
                        //工单结束
                        CurrentMeasuringFlag = NextMeasuringEnum.IntoTheEmptyBarrels;
                        // FinishBatch has been reached, so the passed batch is marked as an empty
                        // barrel and the order is disposed.
                        queueWorkBatch.isEmptyBarrel = true;
                        CurrentWorkOrder.Dispose();
                        QueueChange("", 0);
                    }
                    #endregion
                }
                ONRefreshWorkOrderBatchSchedule();

                // The chosen flag sets the order's WorkOrderMeasuring state. MeasuringDefault and
                // MeasurementEnd map to IDEL, DifferentFormulaIntoBarrel to waiting for the
                // formula download, and the three remaining flags to Measuring.
                switch (CurrentMeasuringFlag)
                {
                    case NextMeasuringEnum.SameFormulaIntoBarrel:
                    case NextMeasuringEnum.IntoTheEmptyBarrels:
                    case NextMeasuringEnum.SameFormulaNotIntoBarrel:
                        CurrentWorkOrder.WorkOrderMeasuring = WorkOrderMeasuring.Measuring;
                        break;
                    case NextMeasuringEnum.DifferentFormulaIntoBarrel:
                        CurrentWorkOrder.WorkOrderMeasuring = WorkOrderMeasuring.WaitDownLoadFormula;
                        break;
                    case NextMeasuringEnum.MeasuringDefault:
                    case NextMeasuringEnum.MeasurementEnd:
                        CurrentWorkOrder.WorkOrderMeasuring = WorkOrderMeasuring.IDEL;
                        break;
                    default:
                        break;
                }
                //写入OPC
                NextMeasuringFlagWrite(CurrentMeasuringFlag);
            }
            catch (Exception exp)
            {
                Log.GetIns().WriteErrorLog(exp, LogType.ERROR);
            }
        }
        /// <summary>
        /// 移除队列第一个
        /// </summary>
        private void RemoveStartAddEnd()
        {
            try
            {
                // The head batch is removed and a fresh WorkBatch is added at the tail, so the
                // queue length stays the same and the removed batch is not used further. On an
                // empty queue Dequeue throws InvalidOperationException, which is logged, and no
                // flag is written.
                WorkBatch workBatch = new WorkBatch();
                //从队列首取出
                workBatch = QueueWorkBatchs.Dequeue();
                WorkBatch newWorkBatch = new WorkBatch();
                newWorkBatch.isWeighing = false;
                //添加到队列尾
                QueueWorkBatchs.Enqueue(newWorkBatch);
                arrLog = new ArrayList();
                arrLog.Add("移除队列第一个，添加最后一个");
                Log.GetIns().WriteReadmeLog(arrLog, LogType.OPCServer);
                // The fresh tail batch is the one that the judgement rebuilds through
                // UpdateEndQueue or marks as an empty barrel.
                ONJudgeNextMeasuringFlag(newWorkBatch);
            }
            catch (Exception exp)
            {
                Log.GetIns().WriteErrorLog(exp, LogType.ERROR);
            }
        }
        /// <summary>
        /// 当前工单批次
        /// </summary>
        protected virtual void ONRefreshWorkOrderBatchSchedule()
        {

        }

        /// <summary>
        /// Empty in this class, like the other virtual hooks here; derived templates override them
        /// to react to these events.
        /// </summary>
        protected virtual void MeasuringFlagStateOFF(Dictionary<int, double> dItemValues)
        {

        }

        protected virtual void MeasuringFlagStateON(int BucketNo)
        {

        }

        /// <summary>
        /// Sets a bucket's work order number on MeasuringFlagStateNotify by reflection, through a
        /// property named WorkOrderNo_ plus the bucket number padded to two digits. Bucket 3 gives
        /// WorkOrderNo_03 and bucket 12 gives WorkOrderNo_12. A bucket with no matching property
        /// changes nothing.
        /// </summary>
        protected void UpdateMeasuringBucketWorkOrderNo(string workOrderNo, int BucketNO)
        {
            try
            {
                Type t = null;
                PropertyInfo tPropertyInfo = null;
                t = bucketRealValueNotify.MeasuringFlagStateNotify.GetType();
                PropertyInfo[] properties = t.GetProperties();

                if (properties != null && properties.Count() > 0)
                {
                    tPropertyInfo = properties.FirstOrDefault(p => p.Name == string.Format("WorkOrderNo_{0:00}", BucketNO));
                    if (tPropertyInfo != null)
                    {
                        // The null index argument sets a plain, non-indexed property. The property
                        // must accept a string, or SetValue throws and the catch logs it.
                        tPropertyInfo.SetValue(bucketRealValueNotify.MeasuringFlagStateNotify, workOrderNo, null);
                    }
                }
            }
            catch (Exception exp)
            {
                Log.GetIns().WriteErrorLog(exp, LogType.ERROR);
            }
        }

        protected virtual void OnMeasuringAlarm(AlarmEnum AlarmType, int BucketNo, int ScaleNo)
        {

        }
        /// <summary>
        /// Raised alarms are added through AddAlarm. Cleared ones (AlarmFlag false) are ignored by
        /// this base version.
        /// </summary>
        protected virtual void OnAlarm(AlarmEnum AlarmType, int BucketNo, int ScaleNo, bool AlarmFlag, string AlarmNo, object obj)
        {
            if (AlarmFlag)
            {
                AddAlarm(AlarmType, BucketNo, ScaleNo, AlarmFlag, AlarmNo, obj);
            }
        }
        protected virtual void ONRefreshMeasuringScaleRealValue(int ScaleNo, MeasuringScaleRealValueNotify measuringScaleRealValue)
        {

        }
    }
}
