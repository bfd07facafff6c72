/*
 * Runs the second weighing line of a two-line machine on top of ASFAB. Line-1 work goes to the
 * base class, and line-2 work goes to a Scale bound to the device channel whose LineNo is "2".
 * ONS_InitLoadScale builds that Scale and subscribes to its events. The handlers translate
 * line-local bucket and scale numbers into the shared numbering used by TanksRealTime, Alarm,
 * WoBatchsRealTime and QueueWorkBatchs. Data upload and control reset each wait until every
 * registered line has reported before the shared queue shifts or the final reset runs. Line-2
 * buckets are offset by ScaleNum * EachScaleBucketNum, and line-2 scale slots start at ScaleNum +
 * 3, because ONS_CheckScaleNo treats slots ScaleNum + 1 and ScaleNum + 2 as empty positions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using AutoScale.Business.CustomDeviceService;
using AutoScale.Model;
using AutoScale.Model.XML;
using DeviceServiceEx.Device;
using OPC.FendaFen.Business.Common.ManualScaleDevice;
using OPC.FendaFen.Business.Common.SystemManage.SystemClass;
using OPC.FendaFen.Business.Common.SystemManage.SystemEnum;
using OPC.FendaFen.Business.CustomModel;
using OPC.FendaFen.Business.CustomScale;
using OPC.FendaFen.Business.PropertyUI.DProperty;
using OPC.FendaFen.Business.SystemConfig;

namespace OPC.FendaFen.Business.CustomMachine
{
    using Common = global::Common;

    public class DSFAB : ASFAB
    {
        #region 全局变量

        /// <summary>
        /// Line-2 scale created in ONS_InitLoadScale; until then it is null, and most callers check
        /// it before use.
        /// </summary>
        private Scale OScale;
        /// <summary>
        /// Channel picked from OPCSystemSetting.IDeviceService.ListItems by LineNo "2".
        /// FirstOrDefault leaves it null when none matches, and both setting-group builders iterate
        /// its ListItems.
        /// </summary>
        private Channel<Group<Item>> IDeviceChannel;

        #endregion

        #region

        /// <summary>
        /// Only forwards systemSetting to ASFAB; every line-2 object is built later in
        /// ONS_InitLoadScale.
        /// </summary>
        public DSFAB(SystemSetting systemSetting) : base(systemSetting)
        {
            try
            {


            }
            catch (Exception err)
            {
                Common.Log.GetIns().WriteErrorLog(err, Common.Log.LogType.FormMain);
            }
        }

        #endregion

        #region 系统尝试连接PLC

        protected override void ONS_InitLoadScale()
        {
            try
            {
                // The list is created only when null, so entries the base class already added are
                // kept.
                if (listResets == null) listResets = new List<ResetInitLoadCompleteModel>();
                listResets.Add(new ResetInitLoadCompleteModel { LineNo = 2, IsComplete = false });

                // The channel is matched by the string "2"; with no match the Scale below is built
                // with a null channel.
                IDeviceChannel =
                    OPCSystemSetting.IDeviceService.ListItems.Where(line => line.LineNo == "2")
                        .FirstOrDefault();
                // The third argument is the line number handed to the Scale.
                OScale = new Scale(systemSetting, IDeviceChannel, 2);

                // MachineRealTime_02 receives line-2 control flags and PC/PLC error flags from the
                // handlers, so it must exist before OScale starts raising events.
                MachineRealTime_02 = new MachineNotify();



                // Handlers are attached before InitLoad, so any event raised while InitLoad runs
                // already reaches them.
                OScale.EPCFormulaHandShakeOnComplete += OScale_EPCFormulaHandShakeOnComplete;
                OScale.EPCFormulaWriteComplete += OScale_EPCFormulaWriteComplete;
                OScale.EPCFormulaHandShakeOffComplete += OScale_EPCFormulaHandShakeOffComplete;
                OScale.EPCDataUploadComplete += OScale_EPCDataUploadComplete;
                OScale.EMeasuringSignalsRealTime += OScale_EMeasuringSignalsRealTime;
                OScale.ETankMeasuringComplete += OScale_ETankMeasuringComplete;
                OScale.EAlarmRealTime += OScale_EAlarmRealTime;
                OScale.EScaleRealValue += OScale_EScaleRealValue;
                OScale.EControlRealValue += OScale_EControlRealValue;
                OScale.EConnectionRealTime += OScale_EConnectionRealTime;
                OScale.EControlResetCompete += OScale_EControlResetCompete;
                OScale.EResetInLoadComplete += OScale_EResetInLoadComplete;
                OScale.ESaveParameterComplete += OScale_ESaveParameterComplete;
                OScale.EGetBoolenParameterComplete += OScale_EGetBoolenParameterComplete;
                OScale.EGetDoubleParameterComplete += OScale_EGetDoubleParameterComplete;
                OScale.EManualSignalComplete += OScale_EManualSignalComplete;

                OScale.InitLoad();
                base.ONS_InitLoadScale();
            }
            catch (Exception err)
            {
                Common.Log.GetIns().WriteErrorLog(err, Common.Log.LogType.FormMain);
            }

        }

        #endregion

        #region 自定义控件事件

        /// <summary>
        /// Makes WPF look up a default style keyed by DSFAB instead of reusing the base type's
        /// style key, so the control is styled by its own theme entry.
        /// </summary>
        static DSFAB()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof (DSFAB),
                new FrameworkPropertyMetadata(typeof (DSFAB)));
        }

        #endregion

        #region ScaleAlarm  称重机报警事件
        /// <summary>
        /// Turns a raw alarm into a slot number and flags the work batch in that slot. Measuring
        /// alarms are also forwarded to OnL_MeasuringAlarm, and every alarm is then recorded by
        /// AddAlarm. Bucket alarms are mapped by bucket number and scale alarms by scale number.
        /// </summary>
        protected override void OnS_Alarm_ScaleAlarmEvent(AlarmEnum AlarmType, int BucketNo, int ScaleNo, bool AlarmFlag, string AlarmNo, Object obj)
        {
            try
            {
                WorkBatch BucketFormulaDownload = null;
                // Slot 0 is the fallback when a number is outside both lines; the lookups below
                // then run with 0.
                int tempScaleNO = 0;
                switch (AlarmType)
                {

                    case AlarmEnum.None:
                        break;
                    case AlarmEnum.TimeOut:
                    case AlarmEnum.MeasuringSurplus:
                        if (BucketNo <= systemSetting.ScaleNum * systemSetting.EachScaleBucketNum)
                        {
                            tempScaleNO = (int)Math.Ceiling((double)BucketNo / (double)systemSetting.EachScaleBucketNum);
                        }
                        else if (BucketNo <= (systemSetting.ScaleNum + systemSetting.Scale2Num) * systemSetting.EachScaleBucketNum)
                        {

                            tempScaleNO = (int)Math.Ceiling((double)BucketNo / (double)systemSetting.EachScaleBucketNum);
                            tempScaleNO += 2;
                        }
                        BucketFormulaDownload = OnL_GetScaleWoBatch(tempScaleNO);
                        var wobatchRealTime = OnL_GetWoBatchRealTime(tempScaleNO);
                        // ScaleAlarm is set only on a slot holding a real work order; placeholder
                        // batches without one are left untouched.
                        if (wobatchRealTime != null && !String.IsNullOrWhiteSpace(wobatchRealTime.WorkOrderNo))
                            wobatchRealTime.ScaleAlarm = AlarmFlag;
                        OnL_MeasuringAlarm(AlarmType, BucketNo, ScaleNo, BucketFormulaDownload, wobatchRealTime);
                        break;
                    case AlarmEnum.ScaleWeightChecking:
                    case AlarmEnum.MotorOverload:
                    case AlarmEnum.Abnormal:
                    case AlarmEnum.StableTimeOut:
                        // Scale alarms carry a global scale number. With ScaleNum 4, scale 3 stays
                        // slot 3 and scale 5 becomes slot 7.
                        if (ScaleNo <= systemSetting.ScaleNum)
                        {
                            tempScaleNO = ScaleNo;
                        }
                        else if (ScaleNo <= systemSetting.ScaleNum + systemSetting.Scale2Num)
                        {
                            tempScaleNO = (ScaleNo + 2);
                        }
                        BucketFormulaDownload = OnL_GetScaleWoBatch(tempScaleNO);
                        var wobatchRealTimes = OnL_GetWoBatchRealTime(tempScaleNO);
                        if (wobatchRealTimes != null && !String.IsNullOrWhiteSpace(wobatchRealTimes.WorkOrderNo))
                            wobatchRealTimes.ScaleAlarm = AlarmFlag;
                        OnL_MeasuringAlarm(AlarmType, BucketNo, ScaleNo, BucketFormulaDownload, wobatchRealTimes);
                        break;
                    // None and OtherAlarm skip the slot lookup, so AddAlarm receives a null work
                    // batch for them.
                    case AlarmEnum.OtherAlarm:
                        break;
                }
                //系统报警方法
                AddAlarm(AlarmType, BucketNo, ScaleNo, AlarmFlag, AlarmNo, BucketFormulaDownload);

            }
            catch (Exception err)
            {
                Common.Log.GetIns().WriteErrorLog(err, Common.Log.LogType.FormMain);
            }

        }
        #endregion

        #region OnS_RefreshWoBatchs 刷新显示工单

        /// <summary>
        /// Copies each queued work batch into the WoBatchNotify property of its slot, found by
        /// reflection as WoBatchNotify_NO_xx. Queue position i maps to slot Count - i, so the head
        /// of the queue shows in the highest slot and the tail in slot 1. Totals are formula rows
        /// summed and scaled by 1000. Machine slots choose rows by line, and the two slots between
        /// the lines choose rows by global serial.
        /// </summary>
        protected override void OnS_RefreshWoBatchs()
        {
            try
            {
                Type type = WoBatchsRealTime.GetType();
                // The queue is not changed inside the loop, so tankCount stays equal to
                // QueueWorkBatchs.Count throughout.
                int tankCount = QueueWorkBatchs.Count;
                for (int i = 0; i < QueueWorkBatchs.Count; i++)
                {
                    PropertyInfo productPro = null;
                    var wo = QueueWorkBatchs.ElementAt(i);
                    // Example with 9 queued batches: i = 0 gives slot 9 and i = 8 gives slot 1.
                    int scaleNo = tankCount - i;
                    productPro =
                        type.GetProperties()
                            .FirstOrDefault(x => x.Name == string.Format("WoBatchNotify_NO_{0:00}", scaleNo));
                    // Slots without a matching property are skipped, so queue entries beyond the
                    // displayed slots are simply not shown.
                    if (productPro != null)
                    {
                        Object tempobj = productPro.GetValue(WoBatchsRealTime, null);
                        WoBatchNotify WoBatchRealTime = (WoBatchNotify)tempobj;
                        WoBatchRealTime.WorkOrderNo = wo.WorkOrderNo;
                        WoBatchRealTime.Batch = wo.CurrentBatch;
                        WoBatchRealTime.BatchAlarm = wo.BatchAlarm;
                        // SetValue is reset on every refresh; OnS_UpdateWoBatchSetValue fills it
                        // again when a line-2 bucket starts measuring.
                        WoBatchRealTime.SetValue = 0;
                        if (wo.listBucketFormulas != null && wo.listBucketFormulas.Count > 0)
                        {

                            if (scaleNo <= systemSetting.ScaleNum)
                            {
                                //下载配方互锁提示
                                if (wo.NextFlag == NextMeasuringEnum.DifferentFormulaIntoBarrel && scaleNo == 1)
                                {
                                    //系统消息提示，方便查问题
                                    ArrayList list = new ArrayList();
                                    list.Add(string.Format("机台1===需要===配方下载,工单号:{0},批次号:{1}", WoBatchRealTime.WorkOrderNo,
                                        WoBatchRealTime.Batch));
                                    Common.Log.GetIns()
                                        .WriteReadmeLog(list, Common.Log.LogType.Scale2, Common.TypeHelper.GetIns().GetDescription(LogTypeEnum.FormulaDownload));

                                }
                                // The sum is a decimal times 1000, passed through double before
                                // being stored back as decimal.
                                WoBatchRealTime.ActualTotalValue =
                                 (decimal)(double)wo.listBucketFormulas.Where(s => s.LineNo == 1)
                                     .Sum(s => s.ActualValue * 1000);
                                WoBatchRealTime.SetTotalValue =
                                    (decimal)(double)wo.listBucketFormulas.Where(s => s.LineNo == 1)
                                        .Sum(s => s.SetValue * 1000);
                            }
                            else if (scaleNo <= systemSetting.ScaleNum + 2)
                            {
                                WoBatchRealTime.ActualTotalValue = (decimal)(double)wo.listBucketFormulas.Where(cs => cs.ConduitSerialNo <= systemSetting.ScaleNum * systemSetting.EachScaleBucketNum).Sum(s => s.ActualValue * 1000);
                                WoBatchRealTime.SetTotalValue =
                                    (decimal)(double)wo.listBucketFormulas.Where(cs => cs.ConduitSerialNo <= systemSetting.ScaleNum * systemSetting.EachScaleBucketNum)
                                        .Sum(s => s.SetValue * 1000);
                            }
                            else
                            {
                                //下载配方互锁提示
                                if (wo.NextFlag == NextMeasuringEnum.DifferentFormulaIntoBarrel
                                    && i + 1 == systemSetting.Scale2Num)
                                {
                                    //系统消息提示，方便查问题
                                    ArrayList list = new ArrayList();
                                    // The line-2 notice fires for queue index Scale2Num - 1, the
                                    // same element OScale_EPCFormulaHandShakeOnComplete writes.
                                    // With 9 slots and Scale2Num 3 that is i = 2, shown in slot 7.
                                    list.Add(string.Format("机台2===需要===配方下载,工单号:{0},批次号:{1}", WoBatchRealTime.WorkOrderNo,
                                        WoBatchRealTime.Batch));
                                    Common.Log.GetIns()
                                        .WriteReadmeLog(list, Common.Log.LogType.Scale2, Common.TypeHelper.GetIns().GetDescription(LogTypeEnum.FormulaDownload));
                                }

                                WoBatchRealTime.ActualTotalValue =
                                (decimal)(double)wo.listBucketFormulas.Where(s => s.LineNo == 2)
                                    .Sum(s => s.ActualValue * 1000);
                                WoBatchRealTime.SetTotalValue =
                                    (decimal)(double)wo.listBucketFormulas.Where(s => s.LineNo == 2)
                                        .Sum(s => s.SetValue * 1000);
                            }
                        }
                        else
                        {
                            // A batch with no formula rows, such as a fresh placeholder, shows
                            // zero totals.
                            WoBatchRealTime.ActualTotalValue = 0;
                            WoBatchRealTime.SetTotalValue = 0;
                        }

                    }

                }
            }
            catch (Exception err)
            {
                Common.Log.GetIns().WriteErrorLog(err, Common.Log.LogType.FormMain);
            }

        }
        #endregion

        #region OScale_EPCFormulaHandShakeOnComplete PC下载配方交握成功
        /// <summary>
        /// PC下载配方交握成功
        /// </summary>
        private void OScale_EPCFormulaHandShakeOnComplete()
        {
            try
            {
                // Runs once the formula handshake point is ON. The batch written is queue element
                // Scale2Num - 1, and only its LineNo 2 rows are sent. When the queue is too short,
                // the element is null, or it is not a weighing batch, the handshake is switched
                // off instead of writing.
                ArrayList list = new ArrayList();
                list.Add("机台2配方交握点ON 成功,开始写配方====================================================================");

                Common.Log.GetIns().WriteReadmeLog(list, Common.Log.LogType.Scale2, Common.TypeHelper.GetIns().GetDescription(LogTypeEnum.FormulaDownload));
                if (OScale != null)
                {
                    // Count must reach Scale2Num for ElementAt(Scale2Num - 1) to exist; a shorter
                    // queue would make ElementAt throw.
                    if (QueueWorkBatchs.Count >= systemSetting.Scale2Num)
                    {
                        var bucketF = QueueWorkBatchs.ElementAt(systemSetting.Scale2Num - 1);
                        if (bucketF != null)
                        {
                            // Placeholders enqueued by OnS_InitLoadTanksWoBatch and OnS_DataUpLoad
                            // have isWeighing false, so they never reach the formula write.
                            if (bucketF.isWeighing && bucketF.listBucketFormulas != null)
                            {
                                // The second argument is 0 here, whereas ONS_ManualFormulaWrite
                                // passes the manual bucket's ScaleConduitSerialNo.
                                OScale.MFormulaWrite(
                                    bucketF.listBucketFormulas.Where(s => s.LineNo == 2).ToList(), 0);
                            }
                            else
                            {
                                list = new ArrayList();
                                list.Add("机台2 当前桶不是计量桶,不需要下载配方");
                                Common.Log.GetIns()
                                    .WriteReadmeLog(list, Common.Log.LogType.Scale2, Common.TypeHelper.GetIns().GetDescription(LogTypeEnum.FormulaDownload));
                                if (OScale != null)
                                {
                                    OScale.MGetPLCRepuestHandshakeFormulaRequestOFF();
                                }
                            }
                        }
                        else
                        {
                            // A null queue element is logged as a logic error and ends the
                            // handshake.
                            list = new ArrayList();
                            list.Add("PC 机台2配方下载逻辑错误");
                            Common.Log.GetIns()
                                .WriteReadmeLog(list, Common.Log.LogType.Scale2, Common.TypeHelper.GetIns().GetDescription(LogTypeEnum.FormulaDownload));
                            if (OScale != null)
                            {
                                OScale.MGetPLCRepuestHandshakeFormulaRequestOFF();
                            }
                        }
                    }
                    else
                    {
                        list = new ArrayList();
                        list.Add("PC 机台2配方下载逻辑错误");
                        Common.Log.GetIns()
                            .WriteReadmeLog(list, Common.Log.LogType.Scale2, Common.TypeHelper.GetIns().GetDescription(LogTypeEnum.FormulaDownload));
                        if (OScale != null)
                        {
                            OScale.MGetPLCRepuestHandshakeFormulaRequestOFF();
                        }
                    }


                }





            }
            catch (Exception err)
            {
                Common.Log.GetIns().WriteErrorLog(err, Common.Log.LogType.FormMain);
            }
        }
        #endregion

        #region OScale_EPCFormulaWriteComplete  PC下载配方完成
        /// <summary>
        /// PC下载配方完成
        /// </summary>
        private void OScale_EPCFormulaWriteComplete()
        {
            try
            {
                ArrayList list;
                // The mode comes from MachineRealTime.Auto; MachineRealTime_02.Auto is updated
                // separately by OScale_EControlRealValue.
                if (MachineRealTime.Auto)
                {
                    list = new ArrayList();
                    list.Add("机台2配方写入成功--自动");

                    Common.Log.GetIns().WriteReadmeLog(list, Common.Log.LogType.Scale2, Common.TypeHelper.GetIns().GetDescription(LogTypeEnum.FormulaDownload));
                    if (OScale != null)
                    {
                        OScale.MGetPLCRepuestHandshakeFormulaRequestOFF();
                    }
                }
                else
                {
                    list = new ArrayList();
                    list.Add("机台2配方写入成功--手动");
                    Common.Log.GetIns()
                        .WriteReadmeLog(list, Common.Log.LogType.Scale2, Common.TypeHelper.GetIns().GetDescription(LogTypeEnum.ManualMeasuring));

                    // Line number 2 makes ONS_ManualSignalWrite use OScale rather than the base
                    // class.
                    ONS_ManualSignalWrite(2, true, ManualMeasuringSignal.DownloadManualFormulaSignal);

                }

            }
            catch (Exception err)
            {
                Common.Log.GetIns().WriteErrorLog(err, Common.Log.LogType.FormMain);
            }
        }
        #endregion

        #region OScale_EPCFormulaHandShakeOffComplete PC写配方交握点OFF成功
        /// <summary>
        /// PC写配方交握点OFF成功
        /// </summary>
        private void OScale_EPCFormulaHandShakeOffComplete()
        {
            try
            {
                // Only logs; no state changes when the handshake point goes OFF.
                ArrayList list = new ArrayList();
                list.Add("机台2配方交握点OFF 成功");
                Common.Log.GetIns().WriteReadmeLog(list, Common.Log.LogType.Scale2, Common.TypeHelper.GetIns().GetDescription(LogTypeEnum.FormulaDownload));
            }
            catch (Exception err)
            {
                Common.Log.GetIns().WriteErrorLog(err, Common.Log.LogType.FormMain);
            }
        }
        #endregion

        #region OScale_EPCDataUploadComplete //PC 获取上传数据成功
       

        private void OScale_EPCDataUploadComplete(DicDoubleFlagEnum DicDoubleFlag, Dictionary<int, double> dicValue)
        {
            try
            {
                ArrayList list = new ArrayList();
                list.Add("机台2获取数据成功");
                Common.Log.GetIns().WriteReadmeLog(list, Common.Log.LogType.Scale2, Common.TypeHelper.GetIns().GetDescription(LogTypeEnum.DataUpload));
               
                OnS_DataUpLoad(2, dicValue);
            }
            catch (Exception err)
            {
                Common.Log.GetIns().WriteErrorLog(err, Common.Log.LogType.FormMain);
            }
        }
        #endregion



        #region  PC下载配方数据上传

        #region 数据上传需要完成条件集合

        /// <summary>
        /// 称重机初始化结束--加载工艺流程数据集合 --需要工艺流程工单,明细读取磅称红国值,和小量级磅称重量
        /// </summary>
        protected override void ONS_GetWeighting()
        {
            try
            {
                //需要设置--机台2

                listDataUpLoads.Add(new GetDataCompleteModel { Title = "2", isSetComplete = false });

                base.ONS_GetWeighting();

                if (OScale != null)
                {
                    ArrayList list = new ArrayList();
                    list.Add("开始获取磅秤2计量数据数据");
                    Common.Log.GetIns().WriteReadmeLog(list, Common.Log.LogType.Scale2, Common.TypeHelper.GetIns().GetDescription(LogTypeEnum.DataUpload));
                   
                    // The line-2 request is sent only when OScale exists, but the Title "2" entry
                    // above is added either way.
                    OScale.MGetWeighing();
                }
            }
            catch (Exception err)
            {
                Common.Log.GetIns()
                    .WriteErrorLog(err, Common.Log.LogType.FormMain);
            }
        }
        #endregion

        #region 上传数据保存到数据库
        /// <summary>
        /// Marks the reporting line as done and stores each weighed value into the queued batches.
        /// Once no entry in listDataUpLoads is incomplete, it retires the queue head: the head is
        /// dequeued and recorded with OnBatchRecord, and an empty placeholder is enqueued. Under
        /// OnS_RefreshWoBatchs' Count - i numbering that moves every remaining batch up one slot
        /// and puts the placeholder in slot 1. The lock keeps the marking, the check and the shift
        /// together across both lines' callbacks.
        /// </summary>
        protected override void OnS_DataUpLoad(int LineNo, Dictionary<int, double> dicValue)
        {
            try
            {
                lock (lockDataUpLoad)
                {

                    // Entries are matched by Title, the line number as text, and only the first
                    // match is marked.
                    var w = listDataUpLoads.Where(t => t.Title == LineNo.ToString()).FirstOrDefault();
                    if (w != null)
                    {
                        w.isSetComplete = true;

                    }
                    foreach (var itemKey in dicValue.Keys)
                    {
                        if (LineNo == 1)
                        {
                            // Line-1 keys are scale numbers, used only up to ScaleNum and passed
                            // unchanged as both arguments.
                            if (systemSetting.ScaleNum >= itemKey)
                            {
                                OnL_UpdateQueueBucketWeighing(itemKey, itemKey, dicValue[itemKey]);
                            }
                        }
                        else if (LineNo == 2)
                        {
                            // Line-2 keys are line-local. With ScaleNum 4, key 1 becomes 7 for the
                            // first argument (4 + 2 + 1) and 5 for the second (4 + 1).
                            OnL_UpdateQueueBucketWeighing(itemKey + 2 + systemSetting.ScaleNum, itemKey + systemSetting.ScaleNum, dicValue[itemKey]);
                        }

                    }




                    //最后一路要上传时候删除
                    if (
                        listDataUpLoads.Where(iw => !iw.isSetComplete)
                            .Count() == 0)
                    {
                        // Reached only when no entry is incomplete, which also holds for an empty
                        // listDataUpLoads.
                        WorkBatch WBatch = new WorkBatch();
                        // Dequeue throws on an empty queue; the catch below logs it and nothing is
                        // recorded.
                        WBatch = QueueWorkBatchs.Dequeue();

                        OnBatchRecord(WBatch);
                        var WBNew = new WorkBatch();
                        WBNew.isWeighing = false;
                        // Enqueueing a placeholder for the batch just removed keeps the queue
                        // length unchanged.
                        QueueWorkBatchs.Enqueue(WBNew);

                        // The new tail batch is passed to ONL_JudgeNextMeasuringFlag only after it
                        // is queued.
                        ONL_JudgeNextMeasuringFlag(WBNew);
                    }
                }


            }
            catch (Exception err)
            {
                Common.Log.GetIns().WriteErrorLog(err, Common.Log.LogType.FormMain);
            }

        }
        #endregion

        #endregion




        #region 计量桶实时状态
        protected override void ONS_TanksRealTime_MeasuringFlagChangeEvent(bool MeasuringFlag, int BucketNo, object obj)
        {
            try
            {
                OnS_UpdateWoBatchSetValue(MeasuringFlag, BucketNo);
            }
            catch (Exception err)
            {
                Common.Log.GetIns().WriteErrorLog(err, Common.Log.LogType.FormMain);
            }
        }
        #endregion

        #region 订阅计量桶信号实时更新 -- 当前计量组对应的计量桶已经到位，PC写方法

        /// <summary>
        /// Maps line-local bucket keys 1-24 onto global TankNotify properties and sets their
        /// MeasuringFlag. Keys past the line-2 bucket count, or outside 1-24, change nothing.
        /// RealTimeFlag is not consulted.
        /// </summary>
        private void OScale_EMeasuringSignalsRealTime(RealTimeFlagEnum RealTimeFlag,
            Dictionary<int, bool> dicValue)
        {
            try
            {
                // Reflection is used because tank properties are separate members named
                // TankNotify_NO_xx rather than an indexed collection.
                Type type = TanksRealTime.GetType();
                PropertyInfo tankPro = null;

                foreach (var itemKey in dicValue.Keys)
                {
                    switch (itemKey)
                    {
                        #region 计量桶1-24
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                        case 6:
                        case 7:
                        case 8:
                        case 9:
                        case 10:
                        case 11:
                        case 12:
                        case 13:
                        case 14:
                        case 15:
                        case 16:
                        case 17:
                        case 18:
                        case 19:
                        case 20:
                        case 21:
                        case 22:
                        case 23:
                        case 24:
                            // Example with ScaleNum 4 and EachScaleBucketNum 6: key 3 targets
                            // TankNotify_NO_27, and with Scale2Num 3, keys above 18 are skipped.
                            if (itemKey <= systemSetting.Scale2Num * systemSetting.EachScaleBucketNum)
                            {
                                tankPro =
                                 type.GetProperties()
                                     .FirstOrDefault(
                                         x =>
                                             x.Name ==
                                             string.Format("TankNotify_NO_{0:00}",
                                                 systemSetting.ScaleNum * systemSetting.EachScaleBucketNum + itemKey));
                            }
                            if (tankPro != null)
                            {
                                Object tempobj = tankPro.GetValue(TanksRealTime, null);
                                if (tempobj != null)
                                {
                                    var tankReal = (TankNotify)(tempobj);
                                    tankReal.MeasuringFlag = dicValue[itemKey];
                                }
                            }

                            // Clearing tankPro matters: otherwise a later key that fails the range
                            // test would reuse the previous key's property.
                            tankPro = null;
                            break;
                        #endregion

                    }


                }
            }
            catch (Exception err)
            {
                Common.Log.GetIns().WriteErrorLog(err, Common.Log.LogType.FormMain);
            }
        }

 

        #endregion

        #region 各个计量桶更新设置值
        /// <summary>
        /// 更新计量桶工单状态
        /// </summary>
        /// <param name="TankNo"></param>
        protected override void OnS_UpdateTankState(string WorkOrderNo, int TankNo, bool Flag)
        {
            try
            {
                // Tank numbers up to ScaleNum go to the base class. Higher numbers get WorkOrderNO
                // set on their tank notify while Flag is true, and cleared to an empty string when
                // it is false.
                if (TankNo <= systemSetting.ScaleNum)
                {
                    base.OnS_UpdateTankState(WorkOrderNo, TankNo, Flag);
                }
                else
                {
                    // A null tank notify is skipped.
                    var objTank = OnS_GetTankRealTime(TankNo);
                    if (objTank != null)
                    {
                        objTank.WorkOrderNO = Flag ? WorkOrderNo : "";
                    }

                }

            }
            catch (Exception err)
            {
                Common.Log.GetIns().WriteErrorLog(err, Common.Log.LogType.FormMain);
            }

        }
        /// <summary>
        /// 更新工单计划量
        /// </summary>
        /// <param name="TankNo"></param>
        protected override void OnS_UpdateWoBatchSetValue(bool MeasuringFlag, int TankNo)
        {
            try
            {
                // Line-1 tanks, numbers up to ScaleNum * EachScaleBucketNum, go to the base class
                // and stop here; the rest are line-2 tanks numbered globally.
                if (TankNo <= systemSetting.ScaleNum * systemSetting.EachScaleBucketNum)
                {
                    base.OnS_UpdateWoBatchSetValue(MeasuringFlag, TankNo);
                    return;
                }
                // Automatic mode takes the tank's work order and set value from the batch in its
                // slot; manual mode only updates the tank state and the manual scale.
                if (MachineRealTime.Auto)
                {
                    //1.根据称重机信号获取工单和设置值
                    int ScaleNO = (int)Math.Ceiling((double)TankNo / (double)systemSetting.EachScaleBucketNum);
                    // Example with ScaleNum 4, EachScaleBucketNum 6: tank 27 gives scale
                    // ceil(27/6) = 5 and slot 7, the slot OScale_EScaleRealValue uses for line-2
                    // scale 1.
                    var tempWoBatch = OnL_GetScaleWoBatch(ScaleNO + 2);
                    var ObjWoBatch = OnL_GetWoBatchRealTime(ScaleNO + 2);

                    if (ObjWoBatch != null)
                    {
                        if (tempWoBatch != null && tempWoBatch.listBucketFormulas != null)
                        {
                            // Tank state is updated before the set value, so the tank shows its
                            // work order even when no formula row matches.
                            OnS_UpdateTankState(tempWoBatch.WorkOrderNo, TankNo, MeasuringFlag);
                            if (MeasuringFlag)
                            {
                                // Formula rows are keyed by line-local serial, so tank 27 in the
                                // example is matched as ScaleConduitSerialNo 3.
                                var BucketF = tempWoBatch.listBucketFormulas.Where(
                                    c => c.LineNo == 2 && c.ScaleConduitSerialNo == (TankNo - systemSetting.ScaleNum * systemSetting.EachScaleBucketNum)).FirstOrDefault();
                                if (BucketF != null)
                                {
                                    // The set value is scaled by 1000, like the totals in
                                    // OnS_RefreshWoBatchs.
                                    ObjWoBatch.SetValue = (double)(BucketF.SetValue * 1000);
                                }
                            }
                            else
                            {
                                ObjWoBatch.SetValue = 0;
                                OnS_GetTankActualValue(2, TankNo - systemSetting.ScaleNum * systemSetting.EachScaleBucketNum);
                            }

                        }
                    }
                }
                else
                {
                    // Manual mode passes an empty work order, so the tank's WorkOrderNO ends up
                    // empty whatever the flag.
                    OnS_UpdateTankState("", TankNo, MeasuringFlag);
                    if (!MeasuringFlag)
                    {
                        if (ManualScale != null)
                        {
                            // Only the bucket selected on the manual scale reacts: its start
                            // signal is switched off and its weight is requested.
                            if (TankNo - systemSetting.ScaleNum * systemSetting.EachScaleBucketNum == ManualScale.ScaleConduitSerialNo)
                            {
                                ONS_ManualSignalWrite(2, false, ManualMeasuringSignal.StartTheManualMeasurement);
                                OnS_GetTankActualValue(2, TankNo - systemSetting.ScaleNum * systemSetting.EachScaleBucketNum);
                            }
                        }

                    }
                }


            }
            catch (Exception err)
            {
                Common.Log.GetIns().WriteErrorLog(err, Common.Log.LogType.FormMain);
            }

        }
        #endregion

        #region 初始化获取计量桶数据
        /// <summary>
        /// 读取计量桶重量
        /// </summary>
        /// <param name="TankNo"></param>
        protected override void OnS_GetTankActualValue(int LineNo, int TankNo)
        {
            try
            {
                if (LineNo == 1)
                {
                    base.OnS_GetTankActualValue(LineNo, TankNo);
                }
                else
                {
                    if (OScale != null)
                    {
                        OScale.MMeasuringBucketWeighingRead(TankNo);
                    }
                }

            }
            catch (Exception err)
            {
                Common.Log.GetIns().WriteErrorLog(err, Common.Log.LogType.FormMain);
            }

        }

        #endregion

        #region 称重机称重完成时,将计量桶的重量返回

        private void OScale_ETankMeasuringComplete(DicDoubleFlagEnum DicDoubleFlag,
            Dictionary<int, double> dicValue)
        {
            try
            {
                foreach (var itemKey in dicValue.Keys)
                {
                    // The mode is re-read for every key from MachineRealTime.Auto.
                    if (MachineRealTime.Auto)
                    {
                        // Example with ScaleNum 4, EachScaleBucketNum 6: key 3 gives scale 1 and
                        // slot 4 + 2 + 1 = 7.
                        int ScaleNO = (int)Math.Ceiling((double)itemKey / (double)systemSetting.EachScaleBucketNum);
                        var tempWoBatch = OnL_GetScaleWoBatch(systemSetting.ScaleNum + 2 + ScaleNO);
                        var ObjWoBatch = OnL_GetWoBatchRealTime(systemSetting.ScaleNum + 2 + ScaleNO);
                        if (ObjWoBatch != null && tempWoBatch != null && tempWoBatch.listBucketFormulas != null)
                        {
                            var BucketF =
                              tempWoBatch.listBucketFormulas.Where(c => c.LineNo == 2 && c.ScaleConduitSerialNo == itemKey)
                                  .FirstOrDefault();
                            if (BucketF != null)
                            {
                                // The reported value is stored unscaled; the factor 1000 is
                                // applied only when totals are computed.
                                BucketF.ActualValue = (decimal)dicValue[itemKey];
                            }
                            // The total covers rows with global serial up to this bucket, 24 + 3 =
                            // 27 in the example, so it includes every line-1 row and the line-2
                            // rows up to the current bucket.
                            ObjWoBatch.ActualTotalValue = (decimal)(double)tempWoBatch.listBucketFormulas.Where(c => c.ConduitSerialNo <= systemSetting.ScaleNum * systemSetting.EachScaleBucketNum + itemKey).Sum(s => s.ActualValue * 1000);
                            // A real-time weighing record is added for each reported bucket that
                            // has a matching batch and formula row on its slot.
                            if (BucketF != null)
                            {
                                WeighingRecordModel WeighingRecordModel = new WeighingRecordModel();
                                WeighingRecordModel.WorkOrderNo = tempWoBatch.WorkOrderNo;
                                WeighingRecordModel.Batch = tempWoBatch.CurrentBatch;
                                WeighingRecordModel.ChannelNo = BucketF.ConduitNo;
                                WeighingRecordModel.MaterialNo = BucketF.MaterialNo;
                                WeighingRecordModel.WeighingValue = (decimal)dicValue[itemKey];
                                AddRealTimeWeighingRecord(WeighingRecordModel);
                            }
                        }
                    }
                    else
                    {
                        //手动称重
                        if (ManualScale != null)
                        {
                            // Manual weighing compares the line-local key with
                            // ManualScale.ScaleConduitSerialNo.
                            if (itemKey == ManualScale.ScaleConduitSerialNo)
                            {
                                // ManualScale receives the value times 1000, while the weighing
                                // record below keeps the raw value.
                                ManualScale.WeighingComplete(dicValue[itemKey] * 1000);
                                WorkOrderCompletionBarcodeModel WorkOrderCompletionBarcodeModel = new WorkOrderCompletionBarcodeModel();
                                WorkOrderCompletionBarcodeModel.listWeighingRecordModels = new List<WeighingRecordModel>();
                                WorkOrderCompletionBarcodeModel.ProductNo = ManualScale.FormulaNo;
                                WorkOrderCompletionBarcodeModel.WorkOrderNo = "ManualWeighed";
                                WorkOrderCompletionBarcodeModel.Barcode = "";
                                // Manual results carry a fixed work order, batch 1 and an empty
                                // barcode, because no queued batch is involved.
                                WorkOrderCompletionBarcodeModel.Batch = 1;
                                WorkOrderCompletionBarcodeModel.OperatorID = systemSetting.OperatorID;
                                WeighingRecordModel WeighingRecordModel = new WeighingRecordModel();
                                WeighingRecordModel.WorkOrderNo = "ManualWeighed";
                                WeighingRecordModel.Batch = 1;
                                WeighingRecordModel.ChannelNo = ManualScale.ConduitNo;
                                WeighingRecordModel.MaterialNo = ManualScale.MaterialNo;
                                WeighingRecordModel.WeighingValue = (decimal)dicValue[itemKey];
                                WorkOrderCompletionBarcodeModel.listWeighingRecordModels.Add(WeighingRecordModel);
                                AddRealTimeWeighingRecord(WeighingRecordModel);
                                // The same record goes to the real-time list and, wrapped in the
                                // completion model, to AddWeighingRecord with a null second
                                // argument.
                                AddWeighingRecord(WorkOrderCompletionBarcodeModel, null);

                            }
                        }
                    }
                }


            }
            catch (Exception err)
            {
                Common.Log.GetIns().WriteErrorLog(err, Common.Log.LogType.FormMain);
            }

        }

        #endregion

        #region 系统报警信号更新  //需要报警提示

        /// <summary>
        /// Sets alarm flags on Alarm from line-2 handles grouped by hundreds. Handles 1-24 and
        /// 101-124 are line-local buckets, setting MeteringTimeout and MeteringOverproof. Handles
        /// 201-512 are line-local scales in blocks of 100. Handles 1001-1014 are machine alarms on
        /// MachineAlarm_NO_02.
        /// </summary>
        private void OScale_EAlarmRealTime(RealTimeFlagEnum RealTimeFlag, Dictionary<int, bool> dicValue)
        {
            try
            {
                Type type = Alarm.GetType();
                PropertyInfo alarmPro = null;
                foreach (var ClientHandle in dicValue.Keys)
                {
                    switch (ClientHandle)
                    {
                        #region --计量超时
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                        case 6:
                        case 7:
                        case 8:
                        case 9:
                        case 10:
                        case 11:
                        case 12:
                        case 13:
                        case 14:
                        case 15:
                        case 16:
                        case 17:

                        case 18:
                        case 19:
                        case 20:
                        case 21:
                        case 22:
                        case 23:
                        case 24:
                            // Example with ScaleNum 4, EachScaleBucketNum 6: handle 5 sets
                            // BucketAlarm_NO_29. Handles past Scale2Num * EachScaleBucketNum leave
                            // alarmPro null and are skipped.
                            if (ClientHandle <= systemSetting.Scale2Num * systemSetting.EachScaleBucketNum)
                            {
                                alarmPro =
                                 type.GetProperties()
                                     .FirstOrDefault(
                                         x =>
                                             x.Name ==
                                             string.Format("BucketAlarm_NO_{0:00}",
                                                 systemSetting.ScaleNum * systemSetting.EachScaleBucketNum + ClientHandle));
                            }
                            if (alarmPro != null)
                            {
                                Object tempobj = alarmPro.GetValue(Alarm, null);
                                if (tempobj != null)
                                {
                                    var alarm = (OPC.FendaFen.Business.PropertyUI.DProperty.BucketAlarm)(tempobj);
                                    alarm.MeteringTimeout = dicValue[ClientHandle];
                                }
                            }
                            // Resetting alarmPro after each key stops an out-of-range key from
                            // writing to the previous key's alarm.
                            alarmPro = null;
                            break;
                        #endregion

                        #region --计量超时

                        case 101:
                        case 102:
                        case 103:
                        case 104:
                        case 105:
                        case 106:
                        case 107:
                        case 108:
                        case 109:
                        case 110:
                        case 111:
                        case 112:
                        case 113:
                        case 114:
                        case 115:
                        case 116:
                        case 117:

                        case 118:
                        case 119:
                        case 120:
                        case 121:
                        case 122:
                        case 123:
                        case 124:
                            // The 100 offset is removed before mapping: handle 103 addresses
                            // line-local bucket 3, which is BucketAlarm_NO_27 in the example.
                            if (ClientHandle - 100 <= systemSetting.Scale2Num * systemSetting.EachScaleBucketNum)
                            {
                                alarmPro =
                                 type.GetProperties()
                                     .FirstOrDefault(
                                         x =>
                                             x.Name ==
                                             string.Format("BucketAlarm_NO_{0:00}",
                                                 (systemSetting.ScaleNum * systemSetting.EachScaleBucketNum + ClientHandle - 100)));
                            }
                            if (alarmPro != null)
                            {
                                Object tempobj = alarmPro.GetValue(Alarm, null);
                                if (tempobj != null)
                                {
                                    var alarm = (OPC.FendaFen.Business.PropertyUI.DProperty.BucketAlarm)(tempobj);
                                    alarm.MeteringOverproof = dicValue[ClientHandle];
                                }
                            }
                            alarmPro = null;
                            break;
                        #endregion

                        #region --称重超过
                        case 201:
                        case 202:
                        case 203:
                        case 204:
                        case 205:
                        case 206:
                        case 207:
                        case 208:
                        case 209:
                        case 210:
                        case 211:
                        case 212:
                            // Scale handles keep the scale index in the last two digits. With
                            // ScaleNum 4, handle 202 sets ScaleAlarm_NO_06.
                            if (ClientHandle - 200 <= systemSetting.Scale2Num)
                            {
                                alarmPro =
                                 type.GetProperties()
                                     .FirstOrDefault(
                                         x =>
                                             x.Name ==
                                             string.Format("ScaleAlarm_NO_{0:00}",
                                                 systemSetting.ScaleNum + ClientHandle - 200));
                            }
                            if (alarmPro != null)
                            {
                                Object tempobj = alarmPro.GetValue(Alarm, null);
                                if (tempobj != null)
                                {
                                    var alarm = (OPC.FendaFen.Business.PropertyUI.DProperty.ScaleAlarm)(tempobj);
                                    alarm.WeightCheckingOverproof = dicValue[ClientHandle];
                                }
                            }
                            alarmPro = null;
                            break;
                        #endregion

                        #region --电机过电流
                        case 301:
                        case 302:
                        case 303:
                        case 304:
                        case 305:
                        case 306:
                        case 307:
                        case 308:
                        case 309:
                        case 310:
                        case 311:
                        case 312:
                            // The 300, 400 and 500 blocks repeat the 200 block's mapping and
                            // differ only in the ScaleAlarm flag they set.
                            if (ClientHandle - 300 <= systemSetting.Scale2Num)
                            {
                                alarmPro =
                                 type.GetProperties()
                                     .FirstOrDefault(
                                         x =>
                                             x.Name ==
                                             string.Format("ScaleAlarm_NO_{0:00}",
                                                systemSetting.ScaleNum + ClientHandle - 300));
                            }
                            if (alarmPro != null)
                            {
                                Object tempobj = alarmPro.GetValue(Alarm, null);
                                if (tempobj != null)
                                {
                                    var alarm = (OPC.FendaFen.Business.PropertyUI.DProperty.ScaleAlarm)(tempobj);
                                    alarm.MotorOverload = dicValue[ClientHandle];
                                }
                            }
                            alarmPro = null;
                            break;
                        #endregion

                        #region --称重异常
                        case 401:
                        case 402:
                        case 403:
                        case 404:
                        case 405:
                        case 406:
                        case 407:
                        case 408:
                        case 409:
                        case 410:
                        case 411:
                        case 412:
                            if (ClientHandle - 400 <= systemSetting.Scale2Num)
                            {
                                alarmPro =
                                 type.GetProperties()
                                     .FirstOrDefault(
                                         x =>
                                             x.Name ==
                                             string.Format("ScaleAlarm_NO_{0:00}", systemSetting.ScaleNum + ClientHandle - 400));
                            }
                            if (alarmPro != null)
                            {
                                Object tempobj = alarmPro.GetValue(Alarm, null);
                                if (tempobj != null)
                                {
                                    var alarm = (OPC.FendaFen.Business.PropertyUI.DProperty.ScaleAlarm)(tempobj);
                                    alarm.Abnormal = dicValue[ClientHandle];
                                }
                            }
                            alarmPro = null;
                            break;
                        #endregion
                        #region --称重稳定超时

                        case 501:
                        case 502:
                        case 503:
                        case 504:
                        case 505:
                        case 506:
                        case 507:
                        case 508:
                        case 509:
                        case 510:
                        case 511:
                        case 512:
                            if (ClientHandle - 500 <= systemSetting.Scale2Num)
                            {
                                alarmPro =
                                 type.GetProperties()
                                     .FirstOrDefault(
                                         x =>
                                             x.Name ==
                                             string.Format("ScaleAlarm_NO_{0:00}", systemSetting.ScaleNum + ClientHandle - 500));
                            }
                            if (alarmPro != null)
                            {
                                Object tempobj = alarmPro.GetValue(Alarm, null);
                                if (tempobj != null)
                                {
                                    var alarm = (OPC.FendaFen.Business.PropertyUI.DProperty.ScaleAlarm)(tempobj);
                                    alarm.StableTimeOut = dicValue[ClientHandle];
                                }
                            }
                            alarmPro = null;
                            break;
                        #endregion

                        #region  --机台急停报警
                        case 1001:
                            // Machine alarms go straight to MachineAlarm_NO_02 without a range
                            // check. Handles 1004, 1006, 1008 and 1010 are accepted but change
                            // nothing.
                            Alarm.MachineAlarm_NO_02.EmergencyStop = dicValue[ClientHandle];
                            break;
                        #endregion

                        #region --机台电气异常
                        case 1002:
                            Alarm.MachineAlarm_NO_02.AbnormalLifting = dicValue[ClientHandle];
                            break;
                        #endregion

                        #region --机台备料平台载重超负荷
                        case 1003:
                            Alarm.MachineAlarm_NO_02.TotalWeightOverproof = dicValue[ClientHandle];
                            break;
                        #endregion

                        #region --机台备料平台电机超负荷
                        case 1004:
                           
                            break;
                        #endregion

                        #region --机台自动翻斗电机超负荷
                        case 1005:
                            Alarm.MachineAlarm_NO_02.MotorOverload = dicValue[ClientHandle];
                            break;
                        #endregion

                        #region --机台源翻斗电机超负荷
                        case 1006:
                             break;
                        #endregion

                        #region --源材料已位于卸料位置
                        case 1007:
                            Alarm.MachineAlarm_NO_02.BarrelDischarge = dicValue[ClientHandle];
                            break;
                        #endregion

                        #region --异常翻斗气缸故障

                        case 1008:
                            
                            break;
                        #endregion

                        #region --手动模式不合法
                        case 1009:
                            Alarm.MachineAlarm_NO_02.ManualIllegal = dicValue[ClientHandle];
                            break;
                        #endregion

                        #region --手动模式连锁投料入料口
                        case 1010:
                            
                            break;
                        #endregion

                        #region --备料机链条式转运超载
                        case 1011:
                            Alarm.MachineAlarm_NO_02.ConveyorOverload = dicValue[ClientHandle];
                            break;
                        #endregion

                        #region --物料滚筒输送机电机过载
                        case 1012:
                            Alarm.MachineAlarm_NO_02.RollerConveyorOverload = dicValue[ClientHandle];
                            break;
                        #endregion

                        #region --异常物料滚筒输送机电机过载
                        case 1013:
                            Alarm.MachineAlarm_NO_02.AbnormalRollerConveyorOverload = dicValue[ClientHandle];
                            break;
                        #endregion

                        #region --上料机推杆气缸故障
                        case 1014:
                            Alarm.MachineAlarm_NO_02.TroubleshootingPushRodCylinder = dicValue[ClientHandle];
                            break;
                        #endregion
                        // Unlisted handles, such as 25-100 or 213-300, are ignored.
                        default:


                            break;
                    }
                }

            }
            catch (Exception err)
            {
                Common.Log.GetIns().WriteErrorLog(err, Common.Log.LogType.FormMain);
            }
        }
        #endregion

        #region 订阅称重机实时数据

        /// <summary>
        /// Copies live line-2 scale readings into work-batch slots. Key k up to Scale2Num goes to
        /// slot ScaleNum + k + 2, for example slot 7 for k = 1 with ScaleNum 4. Other keys and
        /// missing slots are ignored.
        /// </summary>
        private void OScale_EScaleRealValue(DicDoubleFlagEnum DicDoubleFlag, Dictionary<int, double> dicValue)
        {
            try
            {

                WoBatchNotify WoBatchRealTime = null;
                foreach (var itemKey in dicValue.Keys)
                {
                    if (itemKey <= systemSetting.Scale2Num)
                    {
                        WoBatchRealTime = OnL_GetWoBatchRealTime(systemSetting.ScaleNum + itemKey + 2);
                        if (WoBatchRealTime != null)
                        {
                            // ONS_CheckScaleNo later reads this ScaleRealValue for line-2 scale
                            // checking.
                            WoBatchRealTime.ScaleRealValue = (decimal)(Double)dicValue[itemKey];
                        }
                    }
                }


            }
            catch (Exception err)
            {
                Common.Log.GetIns().WriteErrorLog(err, Common.Log.LogType.FormMain);
            }
        }
        #endregion

        #region 订阅配料机实时状态更新
        /// <summary>
        /// 订阅配料机实时状态更新
        /// </summary>
        private void OScale_EControlRealValue(RealTimeFlagEnum RealTimeFlag,
            Dictionary<int, bool> dicValue)
        {
            //不需要加锁
            try
            {
                // Each key updates one line-2 value by fixed handle, so the order of keys in
                // dicValue does not matter; RealTimeFlag is not used.
                foreach (var itemKey in dicValue.Keys)
                {
                    switch (itemKey)
                    {

                        #region 系统暂停信号
                        case 31: //系统暂停
                            MachineRealTime_02.Pause = dicValue[itemKey];
                            break;
                        #endregion

                        #region 自动生产
                        case 35:
                            MachineRealTime_02.Auto = dicValue[itemKey];
                            break;
                        #endregion

                        #region 手动搅拌
                        case 36:
                            MachineRealTime_02.Manual = dicValue[itemKey];
                            break;
                        #endregion

                        #region 手动称重
                        case 37:
                            MachineRealTime_02.ManualMeasurement = dicValue[itemKey];
                            break;
                        #endregion

                        #region 自动称重
                        case 34:
                            MachineRealTime_02.Measurement = dicValue[itemKey];
                            break;
                        #endregion

                        #region 平台上升
                        case 81:
                            MachineRealTime_02.PlatformUp = dicValue[itemKey];
                            break;
                        #endregion

                        #region 平台下降
                        case 82:
                            MachineRealTime_02.PlatformDn = dicValue[itemKey];
                            break;
                        #endregion

                        #region 滚筒正转点动
                        case 83:
                            MachineRealTime_02.ConveyorJogLight = dicValue[itemKey];
                            break;
                        #endregion

                        #region 计量桶锁定
                        case 1001:
                        case 1002:
                        case 1003:
                        case 1004:
                        case 1005:
                        case 1006:
                        case 1007:
                        case 1008:
                        case 1009:
                        case 1010:
                        case 1011:
                        case 1012:
                        case 1013:
                        case 1014:
                        case 1015:
                        case 1016:
                        case 1017:
                        case 1018:
                        case 1019:
                        case 1020:
                        case 1021:
                        case 1022:
                        case 1023:
                        case 1024:
                            // Lock handles map to global tanks. With ScaleNum 4 and
                            // EachScaleBucketNum 6, handle 1003 locks tank 27; handles past
                            // Scale2Num * EachScaleBucketNum are skipped.
                            if (itemKey - 1000 <= systemSetting.Scale2Num * systemSetting.EachScaleBucketNum)
                            {

                                var objTank = OnS_GetTankRealTime((itemKey - 1000 + systemSetting.ScaleNum * systemSetting.EachScaleBucketNum));
                                if (objTank != null)
                                {
                                    objTank.BucketNoLock = dicValue[itemKey];
                                }
                            }
                            break;
                        #endregion

                        #region  点击写配方 交握拍ON  OK 点击读配方 交握ON OK

                        #region 配方握手

                        // Handles 32, 33, 11 and 12 are recognised but need no action here.
                        case 32:
                            break;
                        #endregion

                        #region 下载配方请求

                        case 33:
                            break;
                        #endregion


                        #region 配方读取

                        case 1:
                            //下载配方交握信
                            if (OScale != null)
                            {
                                // Handles 1 and 2 copy the PLC's formula handshake start and
                                // request bits into OScale.IPLCRepuestHandshakeFormula.
                                OScale.IPLCRepuestHandshakeFormula.Start = dicValue[itemKey];
                            }
                            break;
                        #endregion

                        #region 读取配方请求
                        case 2:

                            //读取配方请求
                            if (OScale != null)
                            {
                                OScale.IPLCRepuestHandshakeFormula.Request = dicValue[itemKey];
                            }
                            break;
                        #endregion

                        #endregion

                        #region 称重完成握手
                        case 11:
                            break;
                        #endregion

                        #region 机台复位完成
                        case 12:
                            break;
                        #endregion

                        default:
                            break;
                    }
                }

            }
            catch (Exception err)
            {
                Common.Log.GetIns().WriteErrorLog(err, Common.Log.LogType.FormMain);
            }
        }
        #endregion

        #region 订阅连接状态实时更新

        /// <summary>
        /// The PC-connection branch matches handles 1 and 4 but does nothing with them; for the PLC
        /// connection only the first dictionary entry counts.
        /// </summary>
        private void OScale_EConnectionRealTime(RealTimeFlagEnum RealTimeFlag,
            Dictionary<int, bool> dicValue)
        {
            try
            {
                switch (RealTimeFlag)
                {
                    case RealTimeFlagEnum.PCConnection:
                        foreach (var itemKey in dicValue.Keys)
                        {
                            switch (itemKey)
                            {
                                case 1:  //机台1-21--连接的状态
                                    break;
                                case 4:
                                    break;
                            }
                        }
                        break;
                    case RealTimeFlagEnum.PLCConnection:
                        // FirstOrDefault on an empty dictionary gives a default pair, so PLCError
                        // becomes false when no value is reported.
                        MachineRealTime_02.PLCError = dicValue.FirstOrDefault().Value;
                        break;
                    default:
                        break;
                }
            }
            catch (Exception err)
            {
                Common.Log.GetIns().WriteErrorLog(err, Common.Log.LogType.FormMain);
            }
        }
        #endregion

        #region PC监控实时状态
        /// <summary>
        /// PC监控实时状态
        /// </summary>
        protected override void ONS_DeviceSystemState(bool isState)
        {
            try
            {
                base.ONS_DeviceSystemState(isState);

                #region 报警
                MachineRealTime_02.PCError = !isState;
                #endregion

                #region IO工作
                // If this runs before OScale exists, the line throws and the catch logs it, with
                // PCError already set.
                OScale.IMonitorDeviceSystemState.DeviceValue = isState;
                #endregion
            }
            catch (Exception err)
            {
                Common.Log.GetIns().WriteErrorLog(err, Common.Log.LogType.FormMain);
            }
        }
        #endregion

        #region 机台复位完成状态
        private void OScale_EResetInLoadComplete()
        {
            try
            {
                ONS_ResetInLoadComplete(2);
            }
            catch (Exception err)
            {
                Common.Log.GetIns().WriteErrorLog(err, Common.Log.LogType.FormMain);
            }
        }
        #endregion

        #region 系统重启

        #region OnS_SystemRestartComplete

        protected override void OnS_SystemRestartComplete()
        {
            try
            {
                listResets.Add(new ResetInitLoadCompleteModel { LineNo = 2, IsComplete = false });
                if (OScale != null)
                {
                    OScale.MControlReset();
                }

            }
            catch (Exception err)
            {
                Common.Log.GetIns().WriteErrorLog(err, Common.Log.LogType.FormMain);
            }
        }
        #endregion

        #region OScale_EControlResetCompete
        private void OScale_EControlResetCompete()
        {
            try
            {
                ONS_LineControlResetComplete(2);
            }
            catch (Exception err)
            {
                Common.Log.GetIns().WriteErrorLog(err, Common.Log.LogType.FormMain);
            }
        }
        #endregion

        #region ONS_LineControlResetComplete
        protected override void ONS_LineControlResetComplete(int LineNO)
        {
            try
            {
                // The lock keeps each line's mark and check together, so when two lines finish at
                // once, the last one to take the lock is the one that sees every entry complete.
                lock (LockLineControlReset)
                {
                    // Only the first entry for the line is marked.
                    var l = listResets.Where(t => t.LineNo == LineNO).FirstOrDefault();
                    if (l != null)
                    {
                        l.IsComplete = true;
                    }
                    // The final reset runs once no entry is incomplete, which is also true for an
                    // empty list.
                    if (
                        listResets.Where(iw => !iw.IsComplete).Count() == 0)
                    {
                        //当机台所有完成时

                        ONS_ControlResetComplete();
                    }

                }
            }
            catch (Exception err)
            {
                Common.Log.GetIns().WriteErrorLog(err, Common.Log.LogType.FormMain);
            }
        }

        #endregion

        #region ONS_ControlResetComplete

        protected override void ONS_ControlResetComplete()
        {
            try
            {
                // After the base class's reset step, the line-2 scale is reset; a null OScale ends
                // in the catch.
                base.ONS_ControlResetComplete();
                OScale.MScaleReset();
            }
            catch (Exception err)
            {
                Common.Log.GetIns().WriteErrorLog(err, Common.Log.LogType.FormMain);
            }
        }
        #endregion

        #endregion

        #region 系统设置

        #region ONS_ShowFactoryConfig 系统工厂配置

        public override void ONS_ShowFactoryConfig(string Lanaguage, List<WordCodeGroupModel> listWordCodeGroupModels)
        {
            try
            {
                // Opens the factory settings dialog with the base groups plus the line-2 groups
                // from ONS_GetFactorySettingGroups. Its save and tab events are routed to the
                // ONS_SF_* overrides, which split by line.
                factoryConfigBase = new TwoFactoryConfig(ONS_GetFactorySettingGroups(), Lanaguage, systemSetting, listWordCodeGroupModels);
                //设置PLC方法
                factoryConfigBase.SaveBoolenValue += factoryConfigBase_SaveBoolenValue;
                factoryConfigBase.SaveDoubleValue += factoryConfigBase_SaveDoubleValue;
                factoryConfigBase.TagSelected += factoryConfigBase_TagSelected;
                // Handlers are attached before ShowDialog. factoryConfigBase stays referenced so
                // OScale_EGetBoolenParameterComplete can refresh it.
                factoryConfigBase.ShowDialog();
            }
            catch (Exception err)
            {
                Common.Log.GetIns().WriteErrorLog(err, Common.Log.LogType.FormMain);
            }

        }

        private void factoryConfigBase_SaveDoubleValue(int LineNo, SystemSettingTypeEnum SystemSettingType, Dictionary<int, Double> dicValue)
        {
            try
            {

                // Dialog callbacks only forward to the line-aware ONS_SF_* methods and log any
                // failure.
                ONS_SF_SaveDoubleValue(LineNo, SystemSettingType, dicValue);

            }
            catch (Exception err)
            {
                Common.Log.GetIns().WriteErrorLog(err, Common.Log.LogType.FormMain);
            }
        }

        private void factoryConfigBase_SaveBoolenValue(int LineNo, SystemSettingTypeEnum SystemSettingType, Dictionary<int, Boolean> dicValue)
        {
            try
            {
                ONS_SF_SaveBoolenValue(LineNo, SystemSettingType, dicValue);
            }
            catch (Exception err)
            {
                Common.Log.GetIns().WriteErrorLog(err, Common.Log.LogType.FormMain);
            }
        }

        private void factoryConfigBase_TagSelected(int LineNo, SystemSettingTypeEnum SystemSettingType)
        {
            try
            {
                ONS_SF_TagSelected(LineNo, SystemSettingType);

            }
            catch (Exception err)
            {
                Common.Log.GetIns().WriteErrorLog(err, Common.Log.LogType.FormMain);
            }
        }

        #endregion

        #region ONS_ShowSystemConfig

        public override void ONS_ShowSystemConfig(string Lanaguage, List<WordCodeGroupModel> listWordCodeGroupModels)
        {
            try
            {
                // Same pattern as the factory dialog, for the system settings groups;
                // systemConfigBase is what OScale_EGetDoubleParameterComplete refreshes.
                systemConfigBase = new TwoSystemConfig(ONS_GetSystemSettingGroups(), Lanaguage, systemSetting, listWordCodeGroupModels);
                //设置PLC方法
                systemConfigBase.SaveBoolenValue += systemConfigBase_SaveBoolenValue;
                systemConfigBase.SaveDoubleValue += systemConfigBase_SaveDoubleValue;
                systemConfigBase.TagSelected += systemConfigBase_TagSelected;
                systemConfigBase.ShowDialog();
            }
            catch (Exception err)
            {
                Common.Log.GetIns().WriteErrorLog(err, Common.Log.LogType.FormMain);
            }
        }

        private void systemConfigBase_SaveDoubleValue(int LineNo, SystemSettingTypeEnum SystemSettingType, Dictionary<int, Double> dicValue)
        {
            try
            {
                ONS_SF_SaveDoubleValue(LineNo, SystemSettingType, dicValue);
            }
            catch (Exception err)
            {
                Common.Log.GetIns().WriteErrorLog(err, Common.Log.LogType.FormMain);
            }
        }

        private void systemConfigBase_SaveBoolenValue(int LineNo, SystemSettingTypeEnum SystemSettingType, Dictionary<int, Boolean> dicValue)
        {
            try
            {
                ONS_SF_SaveBoolenValue(LineNo, SystemSettingType, dicValue);
            }
            catch (Exception err)
            {
                Common.Log.GetIns().WriteErrorLog(err, Common.Log.LogType.FormMain);
            }
        }

        private void systemConfigBase_TagSelected(int LineNo, SystemSettingTypeEnum SystemSettingType)
        {
            try
            {
                ONS_SF_TagSelected(LineNo, SystemSettingType);
            }
            catch (Exception err)
            {
                Common.Log.GetIns().WriteErrorLog(err, Common.Log.LogType.FormMain);
            }
        }
        #endregion

        #region ONS_GetFactorySettingGroups
        protected override List<SystemSettingGroup> ONS_GetFactorySettingGroups()
        {
            // Starts from the base groups and appends one LineNo 2 group for each line-2 channel
            // group named BlankingWay, MachineType or EmptyMachine, copying every item's name,
            // decimal digits and client handle.
            var listSystemSettingGroup = base.ONS_GetFactorySettingGroups();
            // If IDeviceChannel is null, the loop throws, the catch logs it, and the base groups
            // alone are returned.
            try
            {


                #region 处理PLC
                SystemSettingGroup SystemSettingGroup;
                SystemSettingItem SystemSettingItem;
                foreach (var groupItem in IDeviceChannel.ListItems)
                {
                    switch (groupItem.Name)
                    {
                        case "BlankingWay"://空桶模式
                        case "MachineType":
                        case "EmptyMachine":
                            SystemSettingGroup = new SystemSettingGroup();
                            SystemSettingGroup.LineNo = 2;
                            SystemSettingGroup.Name = groupItem.Name;
                            SystemSettingGroup.ListItems = new List<SystemSettingItem>();
                            foreach (var item in groupItem.ListItems)
                            {
                                SystemSettingItem = new SystemSettingItem();
                                // WordCode and Name are both taken from the channel item's name.
                                SystemSettingItem.WordCode = item.Name;
                                SystemSettingItem.Name = item.Name;
                                SystemSettingItem.DecimalDigit = item.DecimalDigit;
                                SystemSettingItem.ClientHandle = item.ClientHandle;
                                SystemSettingGroup.ListItems.Add(SystemSettingItem);
                            }
                            listSystemSettingGroup.Add(SystemSettingGroup);
                            break;
                        default:
                            break;
                    }

                }
                #endregion

            }
            catch (Exception err)
            {
                Common.Log.GetIns().WriteErrorLog(err, Common.Log.LogType.FormMain);
            }
            return listSystemSettingGroup;
        }
        #endregion

        #region ONS_GetSystemSettingGroups
        protected override List<SystemSettingGroup> ONS_GetSystemSettingGroups()
        {
            // Builds groups the same way as the factory list, for VibrationOpen, VibrationClose,
            // MeasuringTimeout and OtherSystemParameter, the four types
            // OScale_EGetDoubleParameterComplete pushes into systemConfigBase.
            var listSystemSettingGroup = base.ONS_GetSystemSettingGroups();
            try
            {

                #region 处理PLC
                SystemSettingGroup SystemSettingGroup;
                SystemSettingItem SystemSettingItem;
                foreach (var groupItem in IDeviceChannel.ListItems)
                {

                    switch (groupItem.Name)
                    {
                        case "VibrationOpen": // 振动器开关量
                        case "VibrationClose":
                        case "MeasuringTimeout":
                        case "OtherSystemParameter":
                            SystemSettingGroup = new SystemSettingGroup();
                            SystemSettingGroup.LineNo = 2;
                            SystemSettingGroup.Name = groupItem.Name;
                            SystemSettingGroup.ListItems = new List<SystemSettingItem>();
                            foreach (var item in groupItem.ListItems)
                            {
                                SystemSettingItem = new SystemSettingItem();
                                SystemSettingItem.WordCode = item.Name;
                                SystemSettingItem.Name = item.Name;
                                SystemSettingItem.DecimalDigit = item.DecimalDigit;
                                SystemSettingItem.ClientHandle = item.ClientHandle;
                                SystemSettingGroup.ListItems.Add(SystemSettingItem);
                            }
                            listSystemSettingGroup.Add(SystemSettingGroup);
                            break;
                        default:
                            break;
                    }

                }
                #endregion

            }
            catch (Exception err)
            {
                Common.Log.GetIns().WriteErrorLog(err, Common.Log.LogType.FormMain);
            }
            return listSystemSettingGroup;
        }
        #endregion

        #region ONS_SF_SaveDoubleValue 读写系统设置

        protected override void ONS_SF_SaveDoubleValue(int LineNo, SystemSettingTypeEnum SystemSettingType, Dictionary<int, double> dicValue)
        {
            try
            {
                if (LineNo == 1)

                    base.ONS_SF_SaveDoubleValue(LineNo, SystemSettingType, dicValue);

                else
                {
                    // The lambda reads OScale when the task runs and logs its own exceptions,
                    // because nothing awaits or observes the task.
                    Task task = new Task(() =>
                 {
                     try
                     {
                         if (OScale != null)
                         {
                             OScale.MSaveDoubleParameter(SystemSettingType, dicValue);
                         }
                     }
                     catch (Exception err)
                     {
                         Common.Log.GetIns().WriteErrorLog(err, Common.Log.LogType.FormMain);
                     }
                 });
                    task.Start();
                }
            }
            catch (Exception err)
            {
                Common.Log.GetIns().WriteErrorLog(err, Common.Log.LogType.FormMain);
            }

        }

        protected override void ONS_SF_SaveBoolenValue(int LineNo, SystemSettingTypeEnum SystemSettingType, Dictionary<int, bool> dicValue)
        {
            try
            {
                if (LineNo == 1)
                {
                    base.ONS_SF_SaveBoolenValue(LineNo, SystemSettingType, dicValue);
                }

                else
                {
                    // Boolean parameters follow the same background-write pattern as the double
                    // ones.
                    Task task = new Task(() =>
                 {
                     try
                     {
                         if (OScale != null)
                         {
                             OScale.MSaveBoolenParameter(SystemSettingType, dicValue);
                         }
                     }
                     catch (Exception err)
                     {
                         Common.Log.GetIns().WriteErrorLog(err, Common.Log.LogType.FormMain);
                     }
                 });
                    task.Start();
                }
            }
            catch (Exception err)
            {
                Common.Log.GetIns().WriteErrorLog(err, Common.Log.LogType.FormMain);
            }
        }

        protected override void ONS_SF_TagSelected(int LineNo, SystemSettingTypeEnum SystemSettingType)
        {
            try
            {
                if (LineNo == 1)
                {
                    base.ONS_SF_TagSelected(LineNo, SystemSettingType);
                }
                else
                {
                    Task task = new Task(() =>
                 {
                     try
                     {
                         if (OScale != null)
                         {
                             OScale.MGetParameter(SystemSettingType);
                         }
                     }
                     catch (Exception err)
                     {
                         Common.Log.GetIns().WriteErrorLog(err, Common.Log.LogType.FormMain);
                     }
                 });
                    task.Start();
                }

            }
            catch (Exception err)
            {
                Common.Log.GetIns().WriteErrorLog(err, Common.Log.LogType.FormMain);
            }

        }

        #endregion
        
        private void OScale_EGetDoubleParameterComplete(SystemSettingTypeEnum systemSettingType, Dictionary<int, double> dicValue)
        {
            try
            {
                switch (systemSettingType)
                {
                    case SystemSettingTypeEnum.defualt:
                        break;
                    case SystemSettingTypeEnum.VibrationOpen:
                    case SystemSettingTypeEnum.VibrationClose:
                    case SystemSettingTypeEnum.MeasuringTimeout:
                    case SystemSettingTypeEnum.OtherSystemParameter:
                        if (systemConfigBase != null)
                        {
                            systemConfigBase.RefreshDoubleValue(2, systemSettingType, dicValue);
                        }
                        break;
                    case SystemSettingTypeEnum.MachineType:
                    case SystemSettingTypeEnum.BucketType:
                    case SystemSettingTypeEnum.EmptyMachine:
                        break;
                }

            }
            catch (Exception err)
            {
                Common.Log.GetIns().WriteErrorLog(err, Common.Log.LogType.FormMain);
            }
        }

        /// <summary>
        /// Boolean results are shown only for MachineType, BucketType and EmptyMachine, and only in
        /// the factory dialog.
        /// </summary>
        private void OScale_EGetBoolenParameterComplete(SystemSettingTypeEnum systemSettingType, Dictionary<int, bool> dicValue)
        {
            try
            {
                switch (systemSettingType)
                {
                    case SystemSettingTypeEnum.defualt:
                        break;
                    case SystemSettingTypeEnum.VibrationOpen:
                    case SystemSettingTypeEnum.VibrationClose:
                    case SystemSettingTypeEnum.MeasuringTimeout:
                    case SystemSettingTypeEnum.OtherSystemParameter:
                        break;
                    case SystemSettingTypeEnum.MachineType:
                    case SystemSettingTypeEnum.BucketType:
                    case SystemSettingTypeEnum.EmptyMachine:
                        if (factoryConfigBase != null)
                        {
                            factoryConfigBase.RefreshBoolenValue(2, systemSettingType, dicValue);
                        }
                        break;
                }
            }
            catch (Exception err)
            {
                Common.Log.GetIns().WriteErrorLog(err, Common.Log.LogType.FormMain);
            }
        }

        private void OScale_ESaveParameterComplete(SystemSettingTypeEnum systemSettingType)
        {
            try
            {
                Task task = new Task(() =>
             {
                 try
                 {
                     if (OScale != null)
                     {
                         OScale.MGetParameter(systemSettingType);
                     }
                 }
                 catch (Exception err)
                 {
                     Common.Log.GetIns().WriteErrorLog(err, Common.Log.LogType.FormMain);
                 }
             });
                task.Start();
            }
            catch (Exception err)
            {
                Common.Log.GetIns().WriteErrorLog(err, Common.Log.LogType.FormMain);
            }
        }
        #endregion

        #region PLC写手动称重指令点击完成返回
        /// <summary>
        /// Handles the line-2 reply to a manual signal write, with ClientHandle[0] selecting the
        /// signal. With WB true, signals 1 and 5 start ManualMeasuringSignalCountdown with 1500,
        /// and 4 enables the weighing button. With WB false, 1 disables the formula-write button,
        /// and 5 disables weighing and also clears the start signal.
        /// </summary>
        private void OScale_EManualSignalComplete(bool WB, int[] ClientHandle)
        {
            try
            {
                if (WB)
                {
                    // An empty ClientHandle array throws here and is caught and logged.
                    switch (ClientHandle[0])
                    {
                        case 1://下载配方信号TRUE
                            ManualMeasuringSignalCountdown(2, 1500, ManualMeasuringSignal.DownloadManualFormulaSignal);
                            break;
                        case 2://机台升降TRUE

                            break;
                        case 3://启动手动称重

                            break;
                        case 4://扫码枪扫描完成

                            if (ManualScale != null)
                            {
                                ManualScale.WeighingButtonState(true);
                            }
                            break;
                        case 5://手动称重称量完成
                            ManualMeasuringSignalCountdown(2, 1500, ManualMeasuringSignal.ManualStopWeighing);
                            break;
                        case 6://运送物料到卸料位置

                            break;
                        default:

                            break;
                    }
                }
                else
                {
                    switch (ClientHandle[0])
                    {
                        case 1://下载配方信号TRUE
                            if (ManualScale != null)
                            {
                                ManualScale.FormulaWriteButtonState(false);
                            }
                            break;
                        case 2://机台升降TRUE

                            break;
                        case 3://启动手动称重

                            break;
                        case 4://扫码枪扫描完成

                            break;
                        case 5://手动称重称量完成
                            if (ManualScale != null)
                            {
                                ManualScale.WeighingButtonState(false);
                            }
                            if (OScale != null)
                            {
                                OScale.MManualMeasuringSignalWrite(false, ManualMeasuringSignal.StartTheManualMeasurement);
                            }
                            break;
                        case 6://运送物料到卸料位置

                            break;
                        default:

                            break;
                    }
                }



            }
            catch (Exception err)
            {
                Common.Log.GetIns().WriteErrorLog(err, Common.Log.LogType.FormMain);
            }
        }
        #endregion

        #region 扫码枪需要上传PLC程序
        #region 只有PLC类才会重写方法

        protected override void ONS_ManualSignalWrite(int LineNo, bool State, ManualMeasuringSignal ManualMeasuringSignal)
        {
            try
            {
                if (LineNo == 1)
                {
                    base.ONS_ManualSignalWrite(LineNo, State, ManualMeasuringSignal);
                }
                else
                {
                    if (OScale != null)
                    {
                        OScale.MManualMeasuringSignalWrite(State, ManualMeasuringSignal);
                    }

                }

            }
            catch (Exception err)
            {
                Common.Log.GetIns().WriteErrorLog(err, Common.Log.LogType.FormMain);
            }

        }

        #endregion
        #region 只有PLC类才会重写方法

        protected override void ONS_ManualSignalTimeOutWrite(int LineNo, ManualMeasuringSignal ManualMeasuringSignal)
        {
            try
            {
                if (LineNo == 1)
                {
                    base.ONS_ManualSignalTimeOutWrite(LineNo, ManualMeasuringSignal);
                }
                else
                {
                    if (OScale != null)
                    {
                        switch (ManualMeasuringSignal)
                        {

                            case ManualMeasuringSignal.DownloadManualFormulaSignal:
                                OScale.MManualMeasuringSignalWrite(false, ManualMeasuringSignal.DownloadManualFormulaSignal);
                                break;
                            case ManualMeasuringSignal.MachineUpAndDown:
                                break;
                            case ManualMeasuringSignal.ManualMobileChainConveyor:
                                break;
                            case ManualMeasuringSignal.StartTheManualMeasurement:
                                OScale.MManualMeasuringSignalWrite(false, ManualMeasuringSignal.StartTheManualMeasurement);
                                break;
                            case ManualMeasuringSignal.ManualStopWeighing:
                                OScale.MManualMeasuringSignalWrite(false, ManualMeasuringSignal.ManualStopWeighing);
                                break;
                            case ManualMeasuringSignal.ScaleCheckStart:
                                break;
                        }

                    }

                }
            }
            catch (Exception err)
            {
                Common.Log.GetIns().WriteErrorLog(err, Common.Log.LogType.FormMain);
            }

        }
        #endregion

        #region ONS_ManualFormulaWrite

        /// <summary>
        /// Fills in the detail's line, line-local conduit number, serial and slot from the matching
        /// conduit, then writes the formula on that line.
        /// </summary>
        public override void ONS_ManualFormulaWrite(FormulaDetailModel FormulaDetailModel)
        {
            try
            {
                //修改FormulaDetail属性

                foreach (var Conduit in listConduitModels)
                {
                    // Conduits are matched by ConduitNo; without a match the detail keeps the
                    // LineNo it arrived with.
                    if (Conduit.ConduitNo == FormulaDetailModel.ConduitNo)
                    {
                        FormulaDetailModel.LineNo = Conduit.LineNo;
                        FormulaDetailModel.ScaleConduitNo = Conduit.ScaleConduitNo;
                        FormulaDetailModel.ScaleConduitSerialNo = Conduit.ScaleConduitSerialNo;
                        int ScaleNO =
                            (int)Math.Ceiling((double)Conduit.ScaleConduitSerialNo / (double)systemSetting.EachScaleBucketNum);
                        // Example with ScaleNum 4, EachScaleBucketNum 6: a line-2 conduit with
                        // serial 8 gives ceil(8/6) = 2 and slot 2 + 4 + 2 = 8, while a line-1
                        // conduit with serial 8 stays at 2.
                        FormulaDetailModel.ScaleNo = Conduit.LineNo == 1 ? ScaleNO : ScaleNO + systemSetting.ScaleNum + 2;
                        break;
                    }
                }
                // Details on any line other than 1 or 2 are not written.
                if (FormulaDetailModel.LineNo == 1)
                {
                    base.ONS_ManualFormulaWrite(FormulaDetailModel);
                }
                else if (FormulaDetailModel.LineNo == 2)
                {
                    // Only line-2 rows of the expanded detail list are sent, together with the
                    // manual bucket's line-local serial.
                    var listFormulaDetail = ON_ManualFormulaDetail(FormulaDetailModel);
                    if (OScale != null)
                    {
                        OScale.MFormulaWrite(listFormulaDetail.Where(s => s.LineNo == 2).ToList(),
                            FormulaDetailModel.ScaleConduitSerialNo);
                    }
                }
            }
            catch (Exception err)
            {
                Common.Log.GetIns().WriteErrorLog(err, Common.Log.LogType.FormMain);
            }

        }
        #endregion
        #endregion

        #region ONS_ScanBarcodeComplete

        protected override void ONS_ScanBarcodeComplete(int BucketNO, bool ScanOK)
        {
            try
            {
                //接收到信号
                if (BucketNO <= systemSetting.ScaleNum * systemSetting.EachScaleBucketNum) //机台1
                {
                    // Line-1 buckets, 1 to ScaleNum * EachScaleBucketNum, are answered by the base
                    // class alone.
                    base.ONS_ScanBarcodeComplete(BucketNO, ScanOK);
                }
                else
                {
                    ArrayList list;

                    if (BucketNO > systemSetting.ScaleNum * systemSetting.EachScaleBucketNum && BucketNO <= (systemSetting.ScaleNum + systemSetting.Scale2Num) * systemSetting.EachScaleBucketNum
                   )
                    {
                        base.ONS_ScanBarcodeComplete(BucketNO, false); //回复机台1，该信号非机台1的
                        //接第一个称位桶号,分配扫描完成
                        list = new ArrayList();
                        list.Add(string.Format("机台2->桶号{0},扫描完成信号{1}", (BucketNO - systemSetting.ScaleNum), ScanOK));
                        Common.Log.GetIns()
                            .WriteReadmeLog(list, Common.Log.LogType.Scale2, Common.TypeHelper.GetIns().GetDescription(LogTypeEnum.Barcode));
                        
                        if (OScale != null && ScanOK)
                        {
                            OScale.MScanBarcodeComplete(BucketNO - systemSetting.ScaleNum * systemSetting.EachScaleBucketNum, ScanOK);
                        }
                    }
                    else if (BucketNO < 90)
                    {
                        list = new ArrayList();
                        list.Add(string.Format("无效桶号{0}", BucketNO));
                        Common.Log.GetIns().WriteReadmeLog(list, Common.Log.LogType.Scale2, Common.TypeHelper.GetIns().GetDescription(LogTypeEnum.Barcode));
                        base.ONS_ScanBarcodeComplete(BucketNO,false);
                    }
                    else
                    {
                        list = new ArrayList();
                        list.Add(string.Format("错误代码{0}", BucketNO));
                        Common.Log.GetIns().WriteReadmeLog(list, Common.Log.LogType.Scale2, Common.TypeHelper.GetIns().GetDescription(LogTypeEnum.Barcode));
                        base.ONS_ScanBarcodeComplete(BucketNO, false);
                    }
                    
                }



            }
            catch (Exception err)
            {
                Common.Log.GetIns().WriteErrorLog(err, Common.Log.LogType.FormMain);
            }
        }
        #endregion

        #region  ONS_CheckScaleNo判断那台机台的校秤重量需要赋值

        protected override void ONS_CheckScaleNo(int ScaleNo)
        {
            try
            {
                ArrayList list;
                if (ScaleNo <= 0)
                {
                    list = new ArrayList();
                    list.Add("无效称位");
                    Common.Log.GetIns().WriteReadmeLog(list, Common.Log.LogType.Scale2, Common.TypeHelper.GetIns().GetDescription(LogTypeEnum.Other));
                }
                else if (ScaleNo <= systemSetting.ScaleNum)
                {
                    list = new ArrayList();
                    list.Add("机台1 称位");
                    Common.Log.GetIns().WriteReadmeLog(list, Common.Log.LogType.Scale2, Common.TypeHelper.GetIns().GetDescription(LogTypeEnum.Other));
                    base.ONS_CheckScaleNo(ScaleNo);    //调用重写方法
                }
                else if (ScaleNo <= systemSetting.ScaleNum + 2)
                {
                    list = new ArrayList();
                    list.Add("空称位");
                    Common.Log.GetIns().WriteReadmeLog(list, Common.Log.LogType.Scale2, Common.TypeHelper.GetIns().GetDescription(LogTypeEnum.Other));
                }
                else if (ScaleNo <= systemSetting.ScaleNum + systemSetting.Scale2Num + 2)
                {
                    // With ScaleNum 4 and Scale2Num 3, slots 7 to 9 land here.
                    WoBatchNotify objWoBatch = null;
                    objWoBatch = OnL_GetWoBatchRealTime(ScaleNo);
                    list = new ArrayList();
                    list.Add("机台2 称位");
                    list.Add(string.Format("当前称位磅秤重量{0}", objWoBatch != null ? objWoBatch.ScaleRealValue : 0));
                    Common.Log.GetIns().WriteReadmeLog(list, Common.Log.LogType.Scale2, Common.TypeHelper.GetIns().GetDescription(LogTypeEnum.Other));
                    if (objWoBatch != null)
                    {
                        GetCheckRealScaleValue(ScaleNo - 2, objWoBatch.ScaleRealValue);
                    }
                }
                else
                {
                    list = new ArrayList();
                    list.Add("无效称位");
                    Common.Log.GetIns().WriteReadmeLog(list, Common.Log.LogType.Scale2, Common.TypeHelper.GetIns().GetDescription(LogTypeEnum.Other));
                }
            }
            catch (Exception err)
            {
                Common.Log.GetIns().WriteErrorLog(err, Common.Log.LogType.FormMain);
            }
        }
        #endregion

        #region 计量桶工单显示 需要初始化PLC类才会重写方法 OnS_InitLoadTanksWoBatch

        protected override void OnS_InitLoadTanksWoBatch()
        {
            try
            {
                // Rebuilds the conduit table and the work-batch queue from the current settings,
                // then refreshes the display; anything previously queued is discarded.
                listConduitModels = new List<ConduitModel>();//初始化通道信息

                ConduitModel ConduitModel;
                int bucketCount = (systemSetting.ScaleNum + systemSetting.Scale2Num) * systemSetting.EachScaleBucketNum;
                int scaleNum = systemSetting.ScaleNum * systemSetting.EachScaleBucketNum;
                for (int i = 0; i < bucketCount; i++)
                {
                    ConduitModel = new ConduitModel();
                    ConduitModel.ConduitNo = "NO." + (i + 1).ToString("00");
                    ConduitModel.BucketNo = "NO." + (i + 1).ToString("00");
                    ConduitModel.ConduitSerialNo = i + 1;//通道流水号	

                    ConduitModel.LineNo = i < scaleNum ? 1 : 2;  // 所属机台号
                    ConduitModel.ScaleConduitNo = "NO." + (i < scaleNum ? i + 1 : (i + 1 - scaleNum)).ToString("00");
                    ConduitModel.ScaleConduitSerialNo = i < scaleNum ? i + 1 : (i + 1 - scaleNum); // 所属机台的通道号
                    listConduitModels.Add(ConduitModel);

                }

                QueueWorkBatchs = new Queue<WorkBatch>();

                // The queue gets one placeholder per scale plus two, 9 in the example, matching
                // the slot numbering in OnS_RefreshWoBatchs. OnS_DataUpLoad keeps that length by
                // enqueueing a placeholder for each batch it removes.
                for (int i = 0; i < (systemSetting.ScaleNum + systemSetting.Scale2Num) + 2; i++)
                {
                    var WBNew = new WorkBatch();
                    WBNew.isWeighing = false;
                    QueueWorkBatchs.Enqueue(WBNew);
                }

                //刷新显示
                OnS_RefreshWoBatchs();
            }
            catch (Exception err)
            {
                Common.Log.GetIns().WriteErrorLog(err, Common.Log.LogType.FormMain);
            }
        }
        #endregion

        #region 设置打开载入料库存 //0437 数据库做的判断
        /// <summary>
        /// 
        /// </summary>
        /// <param name="isInitLoad">是否为界面初始化加载库存[用于非系统预警初始化判断使用]</param>
        public override void ONS_GetMaterialStock(bool isInitLoad = false)
        {
            try
            {
                // Reads stock per bucket on a BackgroundWorker, updates each tank's stock text and
                // low-level flag, then writes the PC alarm from the combined low-level state.
                using (BackgroundWorker b = new BackgroundWorker())
                {
                    b.DoWork += new DoWorkEventHandler(
                    (send, args) =>
                    {
                        try
                        {
                            var ds = Model.GetBucketsQty();
                            bool LowLevel = false;
                            // If the data set has no table, this throws and the worker's own catch
                            // logs it.
                            foreach (DataRow row in ds.Tables[0].Rows)
                            {
                                Type type = TanksRealTime.GetType();
                                // A bucket number such as NO.05 becomes the property name
                                // TankNotify_NO_05 by swapping the dot for an underscore.
                                PropertyInfo tankPro =
                                  type.GetProperties()
                                      .FirstOrDefault(
                                          x => x.Name == string.Format("TankNotify_{0}", row["BucketNo"].ToString().Replace('.', '_')));

                                if (tankPro != null)
                                {
                                    Object tempobj = tankPro.GetValue(TanksRealTime, null);
                                    var tankReal = (TankNotify)(tempobj);
                                    // Qty is parsed from its string form, so a non-numeric value
                                    // throws and stops the remaining rows.
                                    tankReal.BucketNoStock = string.Format("{0:N0}", double.Parse(row["Qty"].ToString()));
                                    // Example: with FoolProofing on, BucketLowGaugeValue 50 and
                                    // Qty 40, the tank is low; with FoolProofing off, no tank is
                                    // low.
                                    tankReal.LowLevel = systemSetting.FoolProofing ? systemSetting.BucketLowGaugeValue > double.Parse(row["Qty"].ToString()) : false;
                                    // Only buckets within both lines count toward the combined
                                    // alarm; other matched tanks still get their stock shown.
                                    if (tankReal.BucketNo <= (systemSetting.ScaleNum + systemSetting.Scale2Num) * systemSetting.EachScaleBucketNum)
                                    {
                                        LowLevel = (LowLevel || tankReal.LowLevel ? true : false);
                                    }
                                }
                            }
                            //系统预警判断
                            if (systemSetting.FoolProofing)
                            {
                                // At initial load the alarm is written unconditionally; afterwards
                                // it is written only when it differs from Alarm.PCAlarm.
                                if (isInitLoad)//初始化
                                {
                                    ONS_WriteAlarm(LowLevel);
                                }
                                else
                                {
                                    if (Alarm.PCAlarm != LowLevel)
                                    {
                                        ONS_WriteAlarm(LowLevel);
                                    }
                                }
                            }
                            else
                            {
                                // With FoolProofing off, the alarm is forced false at load, or
                                // later whenever it is still set.
                                if (isInitLoad)
                                {
                                    ONS_WriteAlarm(false);
                                }
                                else
                                {
                                    if (Alarm.PCAlarm)
                                    {
                                        ONS_WriteAlarm(false);
                                    }
                                }
                            }
                        }
                        catch (Exception err)
                        {
                            Common.Log.GetIns().WriteErrorLog(err, Common.Log.LogType.FormLogin);
                        }
                    });
                    b.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
                        (send, args) =>
                        {
                            b.Dispose();
                        });
                    // RunWorkerAsync returns at once, so ONS_GetMaterialStock does not wait for
                    // the stock pass.
                    b.RunWorkerAsync();
                }
            }
            catch (Exception err)
            {
                Common.Log.GetIns().WriteErrorLog(err, Common.Log.LogType.FormMain);
            }
        }
        #endregion
    }

}
