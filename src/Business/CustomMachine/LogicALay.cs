/*
 * Extends the inherited scale control with batch handling: reacting to alarms, choosing the next
 * measurement flag, storing weights and building a completion barcode. Batches live in the
 * inherited QueueWorkBatchs collection and are addressed from its end, so scale number 1 is the
 * last element. Live display objects are found by reflection on numbered property names. For each
 * batch, weights are written into its formula details and alarms stamp those details;
 * OnBatchRecord then turns them into weighing records and a barcode and passes them to
 * ONO_AutoSacleBatchComplete, and ONL_JudgeNextMeasuringFlag advances the current work order and
 * sends the next flag. The virtual ONS_ and OnS_ hooks are empty here so that subclasses can fill
 * them in.
 */
using Common;
using OPC.FendaFen.Business.Common.SystemManage.SystemClass;
using OPC.FendaFen.Business.Common.SystemManage.SystemEnum;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using AutoScale.Common;
using OPC.FendaFen.Business.CustomModel;
using OPC.FendaFen.Business.Common.SystemManage.PrintBarcode;
using System.Data;
using System.ComponentModel;
using System.Threading;
using OPC.FendaFen.Business.PropertyUI.DProperty;
using AutoScale.Model;


namespace OPC.FendaFen.Business.CustomMachine
{
    /// <summary>
    /// 自定义机型获取信号
    /// </summary>
    public class LogicALay : SwitchScale
    {
        #region 构造函数
        /// <summary>
        /// Registers this type as its own default style key, so WPF looks up a style keyed to
        /// LogicALay instead of reusing the base control's style. It runs once, before the first
        /// instance is created.
        /// </summary>
        static LogicALay()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LogicALay), new FrameworkPropertyMetadata(typeof(LogicALay)));
        }

        /// <summary>
        /// Only forwards the settings to the base constructor; this class declares no fields of its
        /// own.
        /// </summary>
        public LogicALay(SystemSetting systemSetting)
            : base(systemSetting)
        {

        }

        #endregion

        #region 事件

        /// <summary>
        /// PLC状态触点
        /// </summary>
        /// <param name="isState"></param>
        protected virtual void ONS_DeviceSystemState(bool isState)
        {
        }

        /// <summary>
        /// Handles the alarm event for the batch on scale 1. After the base handling, if a work
        /// order is active and the batch was not an empty barrel, it flags a failed barrel and
        /// steps CurrentBatch back by one so the next flag decision repeats that batch. For
        /// example, 5 becomes 4 here, and ONL_JudgeNextMeasuringFlag raises it back to 5.
        /// </summary>
        protected override void OnL_Alarm_FirstScaleBatchCannelEvent()
        {
            base.OnL_Alarm_FirstScaleBatchCannelEvent();
            try
            {
                // With an empty queue nothing changes; with at least one batch, position Count - 1
                // is always inside the queue.
                if (QueueWorkBatchs.Count > 0)
                {
                    WorkBatch woBatch = OnL_GetScaleWoBatch(1);
                    WoBatchNotify woBatchNotify = OnL_GetWoBatchRealTime(1);
                    if (CurrentWorkOrder.WorkOrderNo != "" && !woBatch.isEmptyBarrel)
                    {
                        CurrentWorkOrder.ISFailureBarrel = true;
                        CurrentWorkOrder.CurrentBatch -= 1;
                    }
                    // The live panel and the batch are both reset to batch 0 and marked as an
                    // alarmed empty barrel that is no longer weighing. If no live panel number 1
                    // is found, this assignment throws and the catch logs it. The work order
                    // changes above stay, but the batch fields below are left as they were.
                    woBatchNotify.ScaleAlarm = true;
                    woBatchNotify.BatchAlarm = true;
                    woBatchNotify.Batch = 0;
                    woBatch.CurrentBatch = 0;
                    woBatch.isWeighing = false;
                    woBatch.BatchAlarm = true;
                    woBatch.isEmptyBarrel = true;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Exception);
            }
        }



        /// <summary>
        /// 计量异常
        /// </summary>
        /// <param name="BucketNo"></param>
        protected void OnL_MeasuringAlarm(AlarmEnum AlarmType, int BucketNo, int ScaleNo, WorkBatch WoBatch, WoBatchNotify woBatchRealTime)   //计量异常
        {
            try
            {
                // Each handled alarm type sets BatchAlarm on the live panel and on the batch only
                // when they carry a non-blank work order number, and then stamps alarm types onto
                // the buckets. Alarm types not listed here leave everything unchanged.
                switch (AlarmType)
                {
                    case AlarmEnum.MeasuringSurplus:
                        if (woBatchRealTime != null && !string.IsNullOrWhiteSpace(woBatchRealTime.WorkOrderNo))
                            woBatchRealTime.BatchAlarm = true;
                        if (WoBatch != null && !string.IsNullOrWhiteSpace(WoBatch.WorkOrderNo))
                            WoBatch.BatchAlarm = true;
                        if (WoBatch != null && WoBatch.listBucketFormulas != null)
                        {
                            // Example: with details numbered 1 to 5 and BucketNo 3, detail 3
                            // becomes MeasuringSurplus, 4 and 5 become NoMeasurement, and 1 and 2
                            // stay as they were. OnBatchRecord later records 3 as error 1, and 4
                            // and 5 as error 2 with their set value.
                            WoBatch.listBucketFormulas.Where(c => c.ConduitSerialNo == BucketNo).ToList()
                                                      .ForEach(err => err.AlarmType = AlarmEnum.MeasuringSurplus);
                            WoBatch.listBucketFormulas.Where(c => c.ConduitSerialNo > BucketNo).ToList()
                                                      .ForEach(err => err.AlarmType = AlarmEnum.NoMeasurement);

                        }
                        break;
                    case AlarmEnum.ScaleWeightChecking:
                        if (woBatchRealTime != null && !string.IsNullOrWhiteSpace(woBatchRealTime.WorkOrderNo))
                            woBatchRealTime.BatchAlarm = true;
                        if (WoBatch != null && !string.IsNullOrWhiteSpace(WoBatch.WorkOrderNo))
                            WoBatch.BatchAlarm = true;
                        if (WoBatch != null && WoBatch.listBucketFormulas != null)
                        {
                            // Here the cutoff is ScaleNo, not BucketNo, and it is inclusive: with
                            // ScaleNo 2, every detail whose ConduitSerialNo is 2 or higher becomes
                            // NoMeasurement.
                            WoBatch.listBucketFormulas.Where(c => c.ConduitSerialNo >= ScaleNo).ToList()
                                                .ForEach(err => err.AlarmType = AlarmEnum.NoMeasurement);
                        }
                        break;
                    case AlarmEnum.Abnormal:
                        if (woBatchRealTime != null && !string.IsNullOrWhiteSpace(woBatchRealTime.WorkOrderNo))
                            woBatchRealTime.BatchAlarm = true;
                        if (WoBatch != null && !string.IsNullOrWhiteSpace(WoBatch.WorkOrderNo))
                            WoBatch.BatchAlarm = true;
                        if (WoBatch != null && WoBatch.listBucketFormulas != null)
                        {
                            // Marks the same inclusive range as the ScaleWeightChecking case and
                            // writes NoMeasurement, not Abnormal, onto the details.
                            WoBatch.listBucketFormulas.Where(c => c.ConduitSerialNo >= ScaleNo).ToList()
                                                      .ForEach(err => err.AlarmType = AlarmEnum.NoMeasurement);

                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Exception);
            }
        }



        /// <summary>
        /// 陷入系统计量完成
        /// </summary>
        protected override void OnL_SystemRunComplete()
        {
            base.OnL_SystemRunComplete();
        }

        /// <summary>
        /// 单工单下一次计量旗标 
        /// </summary>
        protected void ONL_JudgeNextMeasuringFlag(WorkBatch queueWorkBatch)
        {

            try
            {
                // Decides the next measurement flag after a batch finishes, updates the queue with
                // it and sends it out. Any exception is logged and swallowed, so
                // CurrentMeasuringFlag keeps whatever value it had reached.
                ArrayList list = new ArrayList();
                list.Add("下一次计量旗标====================================================================");
                Log.GetIns().WriteReadmeLog(list, LogType.UploadControl, TypeHelper.GetIns().GetDescription<LogTypeEnum>(LogTypeEnum.NextMeasurementFlag));

                //单工单
                if (CurrentWorkOrder == null || CurrentWorkOrder.WorkOrderNo == "")
                {
                    // Without a work order, a new one is looked for only after an empty-barrel or
                    // same-formula-without-barrel step, and only when continuous production is
                    // enabled. Other flags go straight to the end-of-measuring check below.
                    if (CurrentMeasuringFlag == NextMeasuringEnum.IntoTheEmptyBarrels || CurrentMeasuringFlag == NextMeasuringEnum.SameFormulaNotIntoBarrel)
                    {
                        bool flag = false;
                        if (systemSetting.ContinuousProduction)
                        {
                            flag = GetWorkOrder();//获取工单
                        }

                        if (flag)
                        {
                            if (CurrentWorkOrder.IsJump)//是否跳过相同工单
                            {
                                // With IsJump set, an order that already has a batch in the queue
                                // is disposed again and the machine continues without a barrel.
                                // Any other fetched order starts with the different-formula flag.
                                if (QueueWorkBatchs.Where(won => won.WorkOrderNo == CurrentWorkOrder.WorkOrderNo).Count() > 0)
                                {
                                    CurrentWorkOrder.Dispose();
                                    CurrentMeasuringFlag = NextMeasuringEnum.SameFormulaNotIntoBarrel;
                                }
                                else
                                {
                                    CurrentMeasuringFlag = NextMeasuringEnum.DifferentFormulaIntoBarrel;
                                }
                            }
                            else
                            {
                                CurrentMeasuringFlag = NextMeasuringEnum.DifferentFormulaIntoBarrel;
                            }
                        }
                        else
                        {
                            // MeasurementEnd is chosen only when no queued batch is still weighing
                            // or holding an empty barrel. While any such batch remains, the cycle
                            // continues without a new barrel.
                            if (QueueWorkBatchs.Where(w => w.isWeighing || w.isEmptyBarrel).Count() == 0)
                            {
                                CurrentMeasuringFlag = NextMeasuringEnum.MeasurementEnd;
                            }
                            else
                            {
                                CurrentMeasuringFlag = NextMeasuringEnum.SameFormulaNotIntoBarrel;
                            }
                        }
                    }
                    else//全部计量完毕
                    {
                        if (QueueWorkBatchs.Where(w => w.isWeighing || w.isEmptyBarrel).Count() == 0)
                        {
                            CurrentMeasuringFlag = NextMeasuringEnum.MeasurementEnd;
                        }
                        else
                        {
                            CurrentMeasuringFlag = NextMeasuringEnum.SameFormulaNotIntoBarrel;
                        }
                    }
                }
                else//有工单
                {
                    // Example with FinishBatch 3: CurrentBatch 2 becomes 3, and without a formula
                    // update or a retried failure the flag is SameFormulaIntoBarrel. On the next
                    // call 3 is not below 3, so the completion branch runs instead.
                    if (CurrentWorkOrder.CurrentBatch < CurrentWorkOrder.FinishBatch)
                    {
                        CurrentWorkOrder.CurrentBatch += 1;
                        if (CurrentWorkOrder.isUpdateFormula)
                        {
                            // Reloading the order's formula leads to a different-formula barrel
                            // when it succeeds and to an empty barrel when it fails.
                            if (UpdateFormulaDetail(CurrentWorkOrder.WorkOrderNo))
                            {
                                CurrentMeasuringFlag = NextMeasuringEnum.DifferentFormulaIntoBarrel;
                            }
                            else
                            {
                                CurrentMeasuringFlag = NextMeasuringEnum.IntoTheEmptyBarrels;
                            }
                        }
                        else if (CurrentWorkOrder.ISFailureBarrel && CurrentMeasuringFlag == NextMeasuringEnum.DifferentFormulaIntoBarrel)
                        {
                            CurrentMeasuringFlag = NextMeasuringEnum.DifferentFormulaIntoBarrel;
                        }
                        else
                        {
                            CurrentMeasuringFlag = NextMeasuringEnum.SameFormulaIntoBarrel;
                        }
                        CurrentWorkOrder.ISFailureBarrel = false;
                    }
                    else//计量完成
                    {
                        if (CurrentWorkOrder.ISFailureBarrel && CurrentMeasuringFlag == NextMeasuringEnum.DifferentFormulaIntoBarrel && CurrentMeasuringFlag == NextMeasuringEnum.MeasuringDefault)
                        {
                            CurrentMeasuringFlag = NextMeasuringEnum.DifferentFormulaIntoBarrel;
                        }
                        else
                        {
                            // When the order's batches are done, the finished queue batch is
                            // marked as an empty barrel and the current order is disposed before
                            // the flag is sent.
                            CurrentMeasuringFlag = NextMeasuringEnum.IntoTheEmptyBarrels;
                            queueWorkBatch.isEmptyBarrel = true;
                            CurrentWorkOrder.Dispose();
                        }
                    }

                    // Clearing the failure marker here means it influences only the one decision
                    // that follows the scale 1 alarm.
                    CurrentWorkOrder.ISFailureBarrel = false;
                }

                list = new ArrayList();
                list.Add(string.Format("判断下一次计量旗标:{0}", TypeHelper.GetIns().GetDescription<NextMeasuringEnum>(CurrentMeasuringFlag)));

                Log.GetIns().WriteReadmeLog(list, LogType.UploadControl, TypeHelper.GetIns().GetDescription<LogTypeEnum>(LogTypeEnum.NextMeasurementFlag));
                // Every case passes the same batch and flag to UpdateEndQueue, so the flag value
                // does not change which call is made. The queue is updated before the flag is
                // written out.
                switch (CurrentMeasuringFlag)
                {
                    case NextMeasuringEnum.SameFormulaIntoBarrel://同一配方投桶
                    case NextMeasuringEnum.IntoTheEmptyBarrels://投空桶
                    case NextMeasuringEnum.SameFormulaNotIntoBarrel://同一配方不投桶
                        UpdateEndQueue(queueWorkBatch, CurrentMeasuringFlag);
                        break;
                    case NextMeasuringEnum.DifferentFormulaIntoBarrel://不同配方投桶
                        UpdateEndQueue(queueWorkBatch, CurrentMeasuringFlag);
                        break;
                    case NextMeasuringEnum.MeasuringDefault://计量默认
                    case NextMeasuringEnum.MeasurementEnd://计量完成
                    default:
                        UpdateEndQueue(queueWorkBatch, CurrentMeasuringFlag);
                        break;

                }

                // Calls the virtual hook, which does nothing in this class unless a subclass
                // overrides it.
                ONS_WriteNextMeasuringFlag(CurrentMeasuringFlag);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Exception);
            }
        }


        /// <summary>
        /// 写入下次计量旗标
        /// </summary>
        protected virtual void ONS_WriteNextMeasuringFlag(NextMeasuringEnum nextMeasuringEnum)
        {

        }


        /// <summary>
        /// 获取原料 重量，输入输出状态
        /// </summary>
        protected virtual void ONS_GetWeighting()
        {

        }



        /// <summary>
        /// Empty hook that receives a line number and values keyed by integer, for subclasses to
        /// override.
        /// </summary>
        protected virtual void OnS_DataUpLoad(int LineNo, Dictionary<int, double> dicValue)
        {
        }

        /// <summary>
        /// 更新队列计量重量
        /// </summary>
        /// <param name="Index"></param>
        /// <param name="bucketWeighing"></param>
        protected void OnL_UpdateQueueBucketWeighing(int Index, int ConduitSerialNo, double bucketWeighing)
        {
            try
            {
                // Index counts from the end of the queue, as in OnL_GetScaleWoBatch. With 4
                // batches, Index 1 addresses position 3 and Index 4 position 0, while Index 0 or 5
                // fails the range check and the call does nothing.
                int Indexx = QueueWorkBatchs.Count - Index;
                if (Indexx >= 0 && Indexx < QueueWorkBatchs.Count)
                {

                    WorkBatch queueWorkBatch = QueueWorkBatchs.ElementAt(Indexx);

                    if (queueWorkBatch != null && queueWorkBatch.listBucketFormulas != null)
                    {

                        // Only the first detail with the given serial number is updated, and only
                        // when its set value is positive. This matches OnBatchRecord, which builds
                        // records only for details with a positive set value.
                        FormulaDetailModel formulaDetailModel = queueWorkBatch.listBucketFormulas.Where(c => c.ConduitSerialNo == ConduitSerialNo).FirstOrDefault();

                        if (formulaDetailModel != null && formulaDetailModel.SetValue > 0)
                        {
                            // A double that is NaN or too large for decimal makes this conversion
                            // throw OverflowException, which the catch logs.
                            formulaDetailModel.ActualValue = (decimal)bucketWeighing;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Exception);
            }
        }



        /// <summary>
        /// 批次记录 
        /// </summary>
        /// <param name="QueueWorkBatch"></param>
        protected void OnBatchRecord(WorkBatch QueueWorkBatch)
        {
            try
            {
                // Unless the batch is still flagged as weighing and has formula details, the
                // method builds no records, no barcode and no completion call.
                if (QueueWorkBatch.isWeighing && QueueWorkBatch.listBucketFormulas != null)
                {
                    ArrayList listbach = new ArrayList();
                    listbach.Add(string.Format("工单:{0},批次{1}", QueueWorkBatch.WorkOrderNo, QueueWorkBatch.CurrentBatch));
                    Log.GetIns().WriteReadmeLog(listbach, LogType.UploadControl, TypeHelper.GetIns().GetDescription<LogTypeEnum>(LogTypeEnum.DataUpload));

                    //条码信息
                    WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel = new WorkOrderCompletionBarcodeModel();
                    workOrderCompletionBarcodeModel.listWeighingRecordModels = new List<WeighingRecordModel>();
                    workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels = new List<WeighingRecordModel>();
                    workOrderCompletionBarcodeModel.ProductNo = QueueWorkBatch.ProductNo;
                    workOrderCompletionBarcodeModel.WorkOrderNo = QueueWorkBatch.WorkOrderNo;
                    workOrderCompletionBarcodeModel.Batch = QueueWorkBatch.CurrentBatch;
                    workOrderCompletionBarcodeModel.OperatorID = systemSetting.OperatorID;

                    // Records are built before the barcode because the WeightCode segment sums
                    // their WeighingValue. Details with a zero set value get only a log line, not
                    // a record.
                    foreach (FormulaDetailModel BucketFormula in QueueWorkBatch.listBucketFormulas)
                    {
                        if (BucketFormula.SetValue > 0)
                        {
                            WeighingRecordModel weighingRecordModel = new WeighingRecordModel();
                            weighingRecordModel.Batch = QueueWorkBatch.CurrentBatch;
                            weighingRecordModel.MaterialNo = BucketFormula.MaterialNo;
                            weighingRecordModel.MaterialName = BucketFormula.MaterialName;
                            weighingRecordModel.ChannelNo = BucketFormula.ConduitNo;
                            weighingRecordModel.SetValue = BucketFormula.SetValue;
                            weighingRecordModel.WeighingValue = BucketFormula.ActualValue;
                            // The alarm type sets IsError and PrintError. None and the four other
                            // alarms listed with it give 0. MeasuringSurplus gives 1 and sets the
                            // alarm station. Abnormal and NoMeasurement give 2 and replace the
                            // weight with the set value. Any other type leaves the record's
                            // defaults.
                            switch (BucketFormula.AlarmType)
                            {
                                case AlarmEnum.None:
                                case AlarmEnum.TimeOut:
                                case AlarmEnum.MotorOverload:
                                case AlarmEnum.StableTimeOut:
                                case AlarmEnum.OtherAlarm:
                                    weighingRecordModel.IsError = 0;
                                    weighingRecordModel.PrintError = 0;
                                    break;
                                case AlarmEnum.MeasuringSurplus://计量超差
                                    // With several MeasuringSurplus details, each one overwrites
                                    // AlarmStation, so only the last serial number remains, for
                                    // example "(4)".
                                    workOrderCompletionBarcodeModel.AlarmStation = string.Format("({0})", BucketFormula.ConduitSerialNo);
                                    weighingRecordModel.IsError = 1;
                                    weighingRecordModel.PrintError = 1;
                                    break;
                                case AlarmEnum.Abnormal://其他异常
                                    weighingRecordModel.IsError = 2;
                                    weighingRecordModel.PrintError = 2;
                                    weighingRecordModel.WeighingValue = BucketFormula.SetValue;

                                    break;
                                case AlarmEnum.NoMeasurement://未计量
                                    weighingRecordModel.IsError = 2;
                                    weighingRecordModel.PrintError = 2;
                                    weighingRecordModel.WeighingValue = BucketFormula.SetValue;
                                    break;
                            }
                            weighingRecordModel.ChannelNo_Sort = BucketFormula.ConduitSerialNo;
                            workOrderCompletionBarcodeModel.listWeighingRecordModels.Add(weighingRecordModel);
                        }

                        ArrayList list = new ArrayList();
                        // The log line shows set and actual values multiplied by 1000 with a g
                        // suffix; for example, 0.25 appears as 250g.
                        list.Add(string.Format("原料编号:{0},桶号:{1},设定重量:{2}g,计量重量:{3}g", BucketFormula.MaterialNo, BucketFormula.ConduitNo, BucketFormula.SetValue * 1000, BucketFormula.ActualValue * 1000));
                        Log.GetIns().WriteReadmeLog(list, LogType.UploadControl, TypeHelper.GetIns().GetDescription<LogTypeEnum>(LogTypeEnum.DataUpload));
                    }

                    //条码流水号
                    if (systemSetting.MESExist)
                    {
                        // This composed barcode is the fallback. For order A100, machine 7 and
                        // batch 12 it is A1007 followed by 0012. GetBarcode overwrites it, and if
                        // that call throws, the fallback stays.
                        workOrderCompletionBarcodeModel.Barcode = QueueWorkBatch.WorkOrderNo + systemSetting.MachineID.ToString() + QueueWorkBatch.CurrentBatch.ToString("0000"); //条码
                        try
                        {
                            workOrderCompletionBarcodeModel.Barcode = b_WeighingRecord.GetBarcode(systemSetting.BU_Code + systemSetting.MachineID.ToString(), "AWS_" + systemSetting.MachineID.ToString());
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, LogType.Communication);
                        }
                    }
                    else
                    {
                        // Without MES, the segment barcode is built only when both creating and
                        // printing barcodes are enabled; otherwise the composed fallback is used.
                        if (systemSetting.CreateBarcode && systemSetting.PrintBarcode) //判断生成和打印条码开关
                        {
                            try
                            {
                                // If printBarcode is null or has no segment types, Barcode is not
                                // assigned in this branch.
                                if (printBarcode != null)
                                {
                                    if (printBarcode.printCodeTypes != null && printBarcode.printCodeTypes.Count > 0)
                                    {
                                        // TimeCode segments are skipped here because their text
                                        // comes from the database row below. SerialNumber has no
                                        // case here and is filled from that row as well.
                                        foreach (var item in printBarcode.printCodeTypes.Where(ww => ww.Type != "TimeCode" && ww.ValidFlag).OrderBy(order => order.Order))
                                        {
                                            switch (item.Type)
                                            {
                                                case "FactoryCode": //工厂
                                                    {
                                                        if (item.ValidFlag)
                                                        {
                                                            item.Text = systemSetting.BU_Code;
                                                        }
                                                        break;
                                                    }
                                                case "MachineCode": //机台
                                                    {
                                                        if (item.ValidFlag)
                                                        {
                                                            // Machine ID text longer than the segment is cut to
                                                            // its leading characters, and shorter text is
                                                            // zero-padded on the left. With length 3, ID 7 gives
                                                            // 007 and ID 12345 gives 123.
                                                            item.Text = (systemSetting.MachineID.ToString().Length > item.Length ? systemSetting.MachineID.ToString().Substring(0, item.Length) : systemSetting.MachineID.ToString().PadLeft(item.Length, '0'));
                                                        }
                                                        break;
                                                    }
                                                case "FormulaCode": //配方
                                                    {
                                                        if (item.ValidFlag)
                                                        {
                                                            // Formula and product segments follow the same
                                                            // pad-or-cut rule, and a null value becomes a
                                                            // segment of zeros.
                                                            if (QueueWorkBatch.FormulaNo == null)
                                                                item.Text = "0".PadLeft(item.Length, '0');
                                                            else if (QueueWorkBatch.FormulaNo.ToString().Length <= item.Length)
                                                                item.Text = QueueWorkBatch.FormulaNo.ToString().PadLeft(item.Length, '0');
                                                            else
                                                                item.Text = QueueWorkBatch.FormulaNo.ToString().Substring(0, item.Length);
                                                        }
                                                        break;
                                                    }
                                                case "ProductCode": //产品
                                                    {
                                                        if (item.ValidFlag)
                                                        {
                                                            if (QueueWorkBatch.ProductNo == null)
                                                                item.Text = "0".PadLeft(item.Length, '0');
                                                            else if (QueueWorkBatch.ProductNo.ToString().Length <= item.Length)
                                                                item.Text = QueueWorkBatch.ProductNo.ToString().PadLeft(item.Length, '0');
                                                            else
                                                                item.Text = QueueWorkBatch.ProductNo.ToString().Substring(0, item.Length);
                                                        }
                                                        break;
                                                    }
                                                case "OperatorCode": //操作员
                                                    {
                                                        if (item.ValidFlag)
                                                        {
                                                            // A null operator gives an empty segment, and a
                                                            // short operator ID is used unpadded, so this
                                                            // segment can be narrower than its Length.
                                                            if (systemSetting.OperatorID == null)
                                                                item.Text = "";
                                                            else if (systemSetting.OperatorID.Length <= item.Length)
                                                                item.Text = systemSetting.OperatorID;
                                                            else
                                                                item.Text = systemSetting.OperatorID.Substring(0, item.Length);
                                                        }
                                                        break;
                                                    }
                                                case "WeightCode": //重量
                                                    {
                                                        if (item.ValidFlag)
                                                        {

                                                            // The weights of the records built above are summed,
                                                            // multiplied by 10000 and rounded up. For example,
                                                            // 1.23456 gives 12346, which becomes 0012346 for
                                                            // length 7 or 1234 for length 4.
                                                            int iWeight = (int)Math.Ceiling(workOrderCompletionBarcodeModel.listWeighingRecordModels.Sum(av => (double)av.WeighingValue) * 10000);
                                                            if (iWeight.ToString().Length <= item.Length)
                                                                item.Text = iWeight.ToString().PadLeft(item.Length, '0');
                                                            else
                                                                item.Text = iWeight.ToString().Substring(0, item.Length);
                                                        }
                                                        break;
                                                    }
                                            }
                                        }
                                        // Only valid segments with BarcodeFlag set form the key
                                        // passed to GetPrintBarcode together with the time format.
                                        // The format is "12" when there is no TimeCode segment.
                                        string baropt = string.Join("", printBarcode.printCodeTypes.Where(ww => ww.Type != "TimeCode" && ww.ValidFlag && ww.BarcodeFlag).OrderBy(order => order.Order).Select(bt => bt.Text));

                                        string barFormat = "12";
                                        PrintCodeType fptimeType = printBarcode.printCodeTypes.Where(ww => ww.Type == "TimeCode").FirstOrDefault();
                                        if (fptimeType != null)
                                            barFormat = fptimeType.Format;

                                        DataSet dsBarcode = b_WeighingRecord.GetPrintBarcode(barFormat, baropt);

                                        PrintCodeType sntimeType = printBarcode.printCodeTypes.Where(ww => ww.Type == "SerialNumber").FirstOrDefault();
                                        //装载时间和流水号
                                        if (dsBarcode.Tables[0].Rows.Count > 0)
                                        {
                                            if (fptimeType != null)
                                                fptimeType.Text = dsBarcode.Tables[0].Rows[0]["headTime"].ToString();

                                            if (sntimeType != null)
                                                sntimeType.Text = dsBarcode.Tables[0].Rows[0]["serialnumber"].ToString().PadLeft(sntimeType.Length, '0');
                                        }

                                        //赋予条码值
                                        workOrderCompletionBarcodeModel.Barcode = string.Join("", printBarcode.printCodeTypes.Where(ww => ww.ValidFlag).OrderBy(order => order.Order).Select(barcode => barcode.Text));
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                Log.GetIns().WriteErrorLog(ex, LogType.Exception);
                                // Any failure while building the segments, such as a missing table
                                // or column in the result, falls back to the composed barcode.
                                workOrderCompletionBarcodeModel.Barcode = QueueWorkBatch.WorkOrderNo + systemSetting.MachineID.ToString() + QueueWorkBatch.CurrentBatch.ToString("0000"); //条码
                            }
                        }
                        else
                        {
                            workOrderCompletionBarcodeModel.Barcode = QueueWorkBatch.WorkOrderNo + systemSetting.MachineID.ToString() + QueueWorkBatch.CurrentBatch.ToString("0000"); //条码
                        }
                    }

                    // The barcode is published to BarcodeNotify and added to the error list when
                    // any record has IsError above 0, before the records are handed to
                    // ONO_AutoSacleBatchComplete.
                    BarcodeNotify.Barcode = workOrderCompletionBarcodeModel.Barcode;//条码

                    if (workOrderCompletionBarcodeModel.listWeighingRecordModels.Where(alarm => alarm.IsError > 0).Count() > 0)
                    {
                        BarcodeNotify.AddErrorBarcode(workOrderCompletionBarcodeModel.Barcode);//添加异常条码
                    }
                    ONO_AutoSacleBatchComplete(workOrderCompletionBarcodeModel, QueueWorkBatch);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Exception);
            }
        }


        /// <summary>
        /// 控制信号复位完成
        /// </summary>
        protected override void ONS_ControlResetComplete()
        {
            try
            {
                base.ONS_ControlResetComplete();
                // After the base reset handling, the work order state is updated with an empty
                // order number and the value 1; an exception from either call is logged.
                UpdateWorkOrderState("", 1);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Exception);
            }
        }


        /// <summary>
        /// 设置
        /// </summary>
        /// <returns></returns>
        protected virtual List<SystemSettingGroup> ONS_GetFactorySettingGroups()
        {
            // Returns null unless a subclass overrides it; the system settings hook below behaves
            // the same way.
            return null;
        }
        /// <summary>
        /// 系统设置
        /// </summary>
        /// <returns></returns>
        protected virtual List<SystemSettingGroup> ONS_GetSystemSettingGroups()
        {
            return null;
        }

        /// <summary>
        /// These three empty hooks, for numeric values, boolean values and tag selection, are keyed
        /// by line number and setting type and exist for subclasses to override.
        /// </summary>
        protected virtual void ONS_SF_SaveDoubleValue(int LineNo, SystemSettingTypeEnum SystemSettingType, Dictionary<int, double> dicValue)
        {

        }

        protected virtual void ONS_SF_SaveBoolenValue(int LineNo, SystemSettingTypeEnum SystemSettingType, Dictionary<int, bool> dicValue)
        {

        }

        protected virtual void ONS_SF_TagSelected(int LineNo, SystemSettingTypeEnum SystemSettingType)
        {

        }

        /// <summary>
        /// Starts a countdown and returns at once. A BackgroundWorker sleeps for times milliseconds
        /// on a pool thread, and its completion handler then logs and calls
        /// ONS_ManualSignalTimeOutWrite with the same line and signal. When started from the WPF UI
        /// thread, that handler runs back on the UI thread.
        /// </summary>
        protected void ManualMeasuringSignalCountdown(int LineNo, int times, ManualMeasuringSignal ManualMeasuringSignal)
        {
            try
            {
                RunWorkerCompletedEventHandler b = null;
                using (BackgroundWorker worker = new BackgroundWorker())
                {
                    worker.DoWork += new DoWorkEventHandler(delegate(object send, DoWorkEventArgs args)
                    {
                        try
                        {
                            ArrayList list = new ArrayList();
                            list.Add(" 开始 倒计时");
                            Log.GetIns().WriteReadmeLog(list, LogType.UploadControl, TypeHelper.GetIns().GetDescription<LogTypeEnum>(LogTypeEnum.ManualMeasuring));

                            // A negative value other than -1 makes Thread.Sleep throw; the error
                            // is logged and the timeout write follows at once. A value of -1
                            // sleeps forever, so the write never happens.
                            Thread.Sleep(times);
                        }
                        catch (Exception ex)
                        {
                            Common.Log.GetIns().WriteErrorLog(ex, LogType.Exception);
                        }
                    });
                    worker.RunWorkerCompleted += b = delegate(object send, RunWorkerCompletedEventArgs args)
                    {
                        ArrayList list = new ArrayList();
                        list.Add(string.Format("{0}毫秒秒倒计时到，开始OFF 信号", times));
                        Log.GetIns().WriteReadmeLog(list, LogType.UploadControl, TypeHelper.GetIns().GetDescription<LogTypeEnum>(LogTypeEnum.ManualMeasuring));

                        ONS_ManualSignalTimeOutWrite(LineNo, ManualMeasuringSignal);
                        worker.Dispose();
                    };
                    worker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Exception);
            }
        }

        /// <summary>
        /// 获取当前计量的批次信息
        /// </summary>
        /// <param name="ScaleNo"></param>
        /// <returns></returns>
        protected WorkBatch OnL_GetScaleWoBatch(int ScaleNo)
        {
            WorkBatch result = null;
            try
            {
                // Scale numbers count from the end: with 3 queued batches, scale 1 gets position 2
                // and scale 3 position 0. Scale 4 gives a negative index and null. Scale 0 asks
                // for position 3, which ElementAt rejects, so the error is logged and null is
                // returned.
                int Index = QueueWorkBatchs.Count - ScaleNo;
                if (Index >= 0)
                {
                    result = QueueWorkBatchs.ElementAt(Index);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Exception);
            }
            return result;
        }

        /// <summary>
        /// 获取计量批次实时信息
        /// </summary>
        /// <param name="Index"></param>
        /// <returns></returns>
        protected WoBatchNotify OnL_GetWoBatchRealTime(int Index)
        {
            WoBatchNotify result = null;
            try
            {
                // Live batch panels are found by property name with a two-digit number, so Index 3
                // reads WoBatchNotify_NO_03. An index above 36 returns null without a lookup. A
                // negative index formats as -01 and the like, which no property name can contain,
                // so it also returns null.
                if (Index <= 36)
                {
                    Type t = WoBatchsRealTime.GetType();
                    PropertyInfo woBatchPro = t.GetProperties().FirstOrDefault(x => x.Name == string.Format("WoBatchNotify_NO_{0:00}", Index));
                    if (woBatchPro != null)
                    {
                        object o = woBatchPro.GetValue(WoBatchsRealTime, null);
                        // A property of another type makes this cast throw; the catch logs it and
                        // null is returned.
                        result = (WoBatchNotify)o;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Exception);
            }
            return result;
        }

        /// <summary>
        /// 获取缸体实时信息
        /// </summary>
        /// <param name="Index"></param>
        /// <returns></returns>
        protected TankNotify OnS_GetTankRealTime(int Index)
        {
            TankNotify result = null;
            try
            {
                // Tank panels use the same reflection lookup, with names TankNotify_NO_ plus two
                // digits and a cap of 48.
                if (Index <= 48)
                {
                    Type t = TanksRealTime.GetType();
                    PropertyInfo tankPro = t.GetProperties().FirstOrDefault(x => x.Name == string.Format("TankNotify_NO_{0:00}", Index));
                    if (tankPro != null)
                    {
                        object o = tankPro.GetValue(TanksRealTime, null);
                        result = (TankNotify)o;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Exception);
            }
            return result;
        }


        /// <summary>
        /// 批次完成信息
        /// </summary>
        /// <param name="workOrderCompletionBarcodeModel"></param>
        /// <param name="QueueWorkBatch"></param>
        protected override void ONO_AutoSacleBatchComplete(WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel, WorkBatch QueueWorkBatch)
        {
            try
            {
                // Completing the batch here means storing its records through AddWeighingRecord.
                // Errors are logged and not passed back to OnBatchRecord.
                AddWeighingRecord(workOrderCompletionBarcodeModel,QueueWorkBatch);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Exception);
            }
        }
        #endregion
    }
}
