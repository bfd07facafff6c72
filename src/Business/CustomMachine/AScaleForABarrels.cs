/*
 * Drives a line of up to 24 scales, one per bucket, where each queued work batch moves one scale
 * forward each time a bucket weighing completes; the batch leaving the last scale is turned into
 * weighing records and a barcode. QueueWorkBatchs is inherited and shared by every method here,
 * and it works as a shift register: the batch at scale n sits at index Count − n, so scale 1 holds
 * the most recently enqueued entry and the head is the batch about to finish. Start, stop, weight
 * and alarm events write into the batch at the matching scale. Display methods use reflection to
 * push per-scale totals onto numbered notify properties.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Reflection;
using OPC.FendaFen.Business.Common.SystemManage;
using OPC.FendaFen.Business.Common.SystemManage.SystemClass;
using OPC.FendaFen.Business.CustomModel;
using OPC.FendaFen.Business.Common.SystemManage.SystemEnum;
using OPC.FendaFen.Business.PropertyUI;
using AutoScale.Model;
using Log = global::Common.Log;
using LogType = global::Common.Log.LogType;

namespace OPC.FendaFen.Business.CustomMachine
{
  /// <summary>
  /// Per-scale specialisation of CustomTemplate in which channel serial number, scale number and
  /// bucket number are the same value. The numbers that arrive with scale events therefore index
  /// both the queue (as Count − n) and the formula list (as ConduitSerialNo) directly.
  /// </summary>
  public class AScaleForABarrels : CustomTemplate
    {
        static AScaleForABarrels()
        {
            // Points the default style key at CustomTemplate, so WPF applies the base class's
            // style to this subclass instead of looking for a style keyed on AScaleForABarrels.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(AScaleForABarrels), new FrameworkPropertyMetadata(typeof(CustomTemplate)));
        }

        #region 按桶计量，从队列进行批次累加，UI显示最末点
        /// <summary>
        /// Passes the two barcode printers and the settings on through OnChildConstructors; the
        /// override below only forwards them to the base, so all setup comes from there.
        /// </summary>
        public AScaleForABarrels(PrintBarcode printBarcode, PrintBarcode printErrorBarcode, SystemSetting systemSetting)
        {
            OnChildConstructors(printBarcode, printErrorBarcode, systemSetting);
        }

        protected override void OnChildConstructors(PrintBarcode printBarcode, PrintBarcode printErrorBarcode, SystemSetting systemSetting)
        {
            base.OnChildConstructors(printBarcode, printErrorBarcode, systemSetting);
        }

        /// <summary>
        /// 更新计量门存值
        /// </summary>
        /// <param name="dItemValues"></param>
        protected override void OnBucketWeighingValue(Dictionary<int, double> dItemValues)
        {
            // Handles the end of a bucket weighing cycle in three steps, and their order matters.
            // First it stores each scale's final weight in the batch currently at that scale. Then
            // it retires the head batch into records and a barcode. Last it pushes an idle
            // placeholder, so the queue length, and with it every Count − n mapping, stays the
            // same.
            try
            {
                // The base handler runs before any queue entry is touched.
                base.OnBucketWeighingValue(dItemValues);
              
                // Keys outside 1–24 match no case and are dropped; each key serves as both scale
                // number and channel serial number. This loop must run before the Dequeue below,
                // because after it every index would point one scale off.
                foreach (int dItemValue in dItemValues.Keys)
                {
                    switch (dItemValue)
                    {
                        // Example with 24 queued batches: key 1 writes into index 23, the newest
                        // batch, and key 24 writes into index 0, the head that is dequeued next.
                        case 1: 
                        UpdateQueueBucketWeighing(1,1, dItemValues[1]); 
                        break;
                        case 2: 
                        UpdateQueueBucketWeighing(2,2, dItemValues[2]); 
                        break;
                        case 3: 
                        UpdateQueueBucketWeighing(3,3, dItemValues[3]); 
                        break;
                        case 4: 
                        UpdateQueueBucketWeighing(4,4, dItemValues[4]); 
                        break;
                        case 5: 
                        UpdateQueueBucketWeighing(5,5, dItemValues[5]); 
                        break;
                        case 6: 
                        UpdateQueueBucketWeighing(6,6, dItemValues[6]); 
                        break;
                        case 7: 
                        UpdateQueueBucketWeighing(7,7, dItemValues[7]); 
                        break;
                        case 8: 
                        UpdateQueueBucketWeighing(8,8, dItemValues[8]); 
                        break;
                        case 9: 
                        UpdateQueueBucketWeighing(9,9, dItemValues[9]); 
                        break;
                        case 10: 
                        UpdateQueueBucketWeighing(10,10, dItemValues[10]); 
                        break;
                        case 11: 
                        UpdateQueueBucketWeighing(11,11, dItemValues[11]); 
                        break;
                        case 12: 
                        UpdateQueueBucketWeighing(12,12, dItemValues[12]); 
                        break;
                        case 13: 
                        UpdateQueueBucketWeighing(13,13, dItemValues[13]); 
                        break;
                        case 14: 
                        UpdateQueueBucketWeighing(14,14, dItemValues[14]); 
                        break;
                        case 15: 
                        UpdateQueueBucketWeighing(15,15, dItemValues[15]); 
                        break;
                        case 16: 
                        UpdateQueueBucketWeighing(16,16, dItemValues[16]); 
                        break;
                        case 17: 
                        UpdateQueueBucketWeighing(17,17, dItemValues[17]); 
                        break;
                        case 18: 
                        UpdateQueueBucketWeighing(18,18, dItemValues[18]); 
                        break;
                        case 19: 
                        UpdateQueueBucketWeighing(19,19, dItemValues[19]); 
                        break;
                        case 20: 
                        UpdateQueueBucketWeighing(20,20, dItemValues[20]); 
                        break;
                        case 21: 
                        UpdateQueueBucketWeighing(21,21, dItemValues[21]); 
                        break;
                        case 22: 
                        UpdateQueueBucketWeighing(22,22, dItemValues[22]); 
                        break;
                        case 23: 
                        UpdateQueueBucketWeighing(23,23, dItemValues[23]); 
                        break;
                        case 24:
                        UpdateQueueBucketWeighing(24,24, dItemValues[24]);
                        break;
                    }
         
                }
            
                //从队列中获取本次任务
                WorkBatch workBatch = new WorkBatch();
                // Takes the head, which is the batch that was at the last scale; the WorkBatch
                // created on the previous line is discarded. If this call throws, the catch at the
                // end logs it, and the placeholder enqueue further down is skipped as well.
                workBatch = QueueWorkBatchs.Dequeue();
                // Placeholders enqueued by this method have isWeighing false, so they leave the
                // line without producing records or a barcode.
                if (workBatch.isWeighing && workBatch.listBucketFormulas != null)
                {
                    #region 签发条码 称量纪录
                    //签发条码
                    WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel = new WorkOrderCompletionBarcodeModel();
                    //称量纪录
                    workOrderCompletionBarcodeModel.listWeighingRecordModels = new List<WeighingRecordModel>();
                    workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels = new List<WeighingRecordModel>();
                    // Header fields of the completion model come from the retiring batch. The
                    // operator, however, is read from the current settings at completion time, not
                    // from when the batch started.
                    workOrderCompletionBarcodeModel.ProductNo = workBatch.ProductNo;
                    workOrderCompletionBarcodeModel.WorkOrderNo = workBatch.WorkOrderNo;
                    workOrderCompletionBarcodeModel.Batch = workBatch.CurrentBatch;
                    workOrderCompletionBarcodeModel.OperatorID = systemSetting.OperatorID;

                    //从配方中取出符合条件的值
                    foreach (FormulaDetailModel bucketFormula in workBatch.listBucketFormulas)
                    {
                        //获取设定值
                        if (bucketFormula.SetValue > 0)
                        {
                            //称量纪录
                            WeighingRecordModel weighingRecord = new WeighingRecordModel();
                            // Only formulas with a positive set value produce a record, so unused
                            // channels add nothing to the record list, the error check or the
                            // WeightCode total. Every formula is still written to the debug log
                            // below.
                            weighingRecord.Batch = workBatch.CurrentBatch;
                            weighingRecord.MaterialNo = bucketFormula.MaterialNo;
                            weighingRecord.MaterialName = bucketFormula.MaterialName;
                            weighingRecord.ChannelNo = bucketFormula.ConduitNo;
                            weighingRecord.SetValue = (decimal)bucketFormula.SetValue;
                            // ActualValue is whatever UpdateQueueBucketWeighing last wrote for
                            // this channel while the batch was at that scale.
                            weighingRecord.WeighingValue = (decimal)bucketFormula.ActualValue;
                            // IsError and PrintError follow the alarm. They are 0 for no alarm or
                            // for timeout, overload, stability and other alarms; 1 for surplus and
                            // scale weight check; 2 for abnormal or not measured. An alarm value
                            // not listed leaves both at their defaults.
                            switch (bucketFormula.AlarmType)
                            {
                                case AlarmEnum.None:
                                case AlarmEnum.TimeOut:
                                case AlarmEnum.MotorOverload:
                                case AlarmEnum.StableTimeOut:
                                case AlarmEnum.OtherAlarm:
                                    weighingRecord.IsError = 0;
                                    weighingRecord.PrintError = 0;
                                    break;
                                case AlarmEnum.MeasuringSurplus:
                                    // AlarmStation is overwritten by every flagged formula, so the
                                    // last one in list order wins. Round brackets mark a surplus
                                    // station; for example, channel 5 gives "(5)".
                                    workOrderCompletionBarcodeModel.AlarmStation = string.Format("({0})", bucketFormula.ConduitSerialNo);
                                    weighingRecord.IsError = 1;
                                    weighingRecord.PrintError = 1;
                                    break;
                                //称量杂料与异常同
                                case AlarmEnum.ScaleWeightChecking:
                                // Square brackets mark a weight-check station, for example "[3]".
                                // OnMeasuringAlarm charges this alarm to the channel before the
                                // reporting scale, so the number shown is that earlier channel.
                                workOrderCompletionBarcodeModel.AlarmStation = string.Format("[{0}]", bucketFormula.ConduitSerialNo);
                                    weighingRecord.IsError = 1;
                                    weighingRecord.PrintError = 1;
                                    break;
                                case AlarmEnum.Abnormal:
                                    // For abnormal and unmeasured channels, the recorded weight is
                                    // replaced by the set value. The record and the WeightCode
                                    // total then carry the target, not the reading.
                                    weighingRecord.IsError = 2;
                                    weighingRecord.PrintError = 2;
                                    weighingRecord.WeighingValue = (decimal)bucketFormula.SetValue;
                                    break;
                                // OnMeasuringAlarm gives this type to every channel after a
                                // surplus, weight-check or abnormal channel, so one alarm turns
                                // the rest of the batch into IsError 2 records.
                                case AlarmEnum.NoMeasurement:
                                    weighingRecord.IsError = 2;
                                    weighingRecord.PrintError = 2;
                                    weighingRecord.WeighingValue = (decimal)bucketFormula.SetValue;
                                    break;
                            }
                            // The record's sort key is the scale position (ConduitSerialNo), not
                            // the physical channel number stored in ChannelNo.
                            weighingRecord.ChannelNo_Sort = bucketFormula.ConduitSerialNo;

                            workOrderCompletionBarcodeModel.listWeighingRecordModels.Add(weighingRecord);
                            
                        }
                        // A debug entry is written for every formula in the batch, including those
                        // skipped above for a zero or negative set value.
                        arrLog = new ArrayList();
                        arrLog.Add(string.Format("原料编号：{0},桶号{1}，设定重量{2},计量重量{3}", bucketFormula.MaterialNo, bucketFormula.ConduitNo, bucketFormula.SetValue, bucketFormula.ActualValue));
                        Log.GetIns().WriteReadmeLog(arrLog, LogType.Debug, "BucketWeighing");
                    }
                    #endregion

                    #region 条码签发及报错
                    // The barcode is chosen by mode. MES mode asks the service. Otherwise the
                    // configured segment layout is built locally, but only when CreateBarcode and
                    // PrintBarcode are both set. In every other case, or on a local failure, the
                    // fallback WorkOrderNo + MachineID + four-digit batch is used.
                    if (systemSetting.MESExist)
                    {
                        // The fallback is assigned first so it survives if the MES call throws.
                        // For example, work order W100, machine 3 and batch 7 give "W10030007".
                        workOrderCompletionBarcodeModel.Barcode = workBatch.WorkOrderNo + systemSetting.MachineID.ToString() + workBatch.CurrentBatch.ToString("0000"); ;
                        //MES模式单独产生条码
                        try
                        {
                            // The service key joins BU code and machine ID, and the second
                            // argument prefixes the machine ID with "AWS_". A thrown error is only
                            // logged as a warning, and the fallback above stays in place.
                            workOrderCompletionBarcodeModel.Barcode = b_WeighingRecord.GetBarcode(systemSetting.BU_Code + systemSetting.MachineID.ToString(), "AWS_" + systemSetting.MachineID.ToString());
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, LogType.Warning);
                        }
                    }
                    else
                    {
                        //非MES模式
                        if (systemSetting.CreateBarcode && systemSetting.PrintBarcode)
                        {
                            // Any exception while building segments, including a failed
                            // GetPrintBarcode call or a missing result table, drops to the catch.
                            // The catch logs it and uses the fallback barcode.
                            try
                            {
                                // If printBarcode is null or has no segments, nothing in this
                                // branch assigns Barcode.
                                if (printBarcode != null)
                                {
                                    if (printBarcode.printCodeTypes != null && printBarcode.printCodeTypes.Count > 0)
                                    {
                                        // Segments are filled in Order, skipping disabled ones and
                                        // TimeCode, which is filled later from the database. Text
                                        // is written onto the shared printBarcode segment objects,
                                        // so it persists into the next batch until overwritten.
                                        // Segment types the switch does not list, such as
                                        // SerialNumber and ShiftNO, keep their existing Text here.
                                        foreach (PrintBarcode.PrintCodeType printCodeType in printBarcode.printCodeTypes.Where(ww => ww.Type != "TimeCode" && ww.ValidFlag).OrderBy(order => order.Order))
                                        {
                                            switch (printCodeType.Type)
                                            {
                                                case "FactoryCode"://厂商编号
                                                    if (printCodeType.ValidFlag)
                                                    {
                                                        // The factory segment takes BU_Code unchanged, with
                                                        // no padding or truncation to Length.
                                                        printCodeType.Text = systemSetting.BU_Code;
                                                    }
                                                    break;
                                                case "MachineCode"://计量机器编号
                                                    if (printCodeType.ValidFlag)
                                                    {
                                                        // A machine ID longer than Length is cut to its
                                                        // first Length characters; a shorter one is
                                                        // left-padded with zeros. With Length 3, ID 7 gives
                                                        // "007" and ID 12345 gives "123".
                                                        printCodeType.Text = systemSetting.MachineID.ToString().Length > printCodeType.Length ?
                                                                                            systemSetting.MachineID.ToString().Substring(0, printCodeType.Length) :
                                                                                            systemSetting.MachineID.ToString().PadLeft(printCodeType.Length, '0');
                                                    }
                                                    break;
                                                case "FormulaCode"://料单号
                                                    if (printCodeType.ValidFlag)
                                                    {
                                                        // A null formula number becomes Length zeros.
                                                        // Otherwise the same pad-or-truncate rule applies;
                                                        // for example, "F12" with Length 5 gives "00F12".
                                                        printCodeType.Text = workBatch.FormulaNo == null ? "0".PadLeft(printCodeType.Length, '0') :
                                                                                                               workBatch.FormulaNo.ToString().Length <= printCodeType.Length ?
                                                                                                               workBatch.FormulaNo.ToString().PadLeft(printCodeType.Length, '0') :
                                                                                                               workBatch.FormulaNo.ToString().Substring(0, printCodeType.Length);
                                                    }
                                                    break;
                                                case "ProductCode"://成品编号
                                                    if (printCodeType.ValidFlag)
                                                    {
                                                        // The product number follows the same null, pad and
                                                        // truncate rule as the formula number.
                                                        printCodeType.Text = workBatch.ProductNo == null ? "0".PadLeft(printCodeType.Length, '0') :
                                                                                                               workBatch.ProductNo.ToString().Length <= printCodeType.Length ?
                                                                                                               workBatch.ProductNo.ToString().PadLeft(printCodeType.Length, '0') :
                                                                                                               workBatch.ProductNo.ToString().Substring(0, printCodeType.Length);
                                                    }
                                                    break;
                                                case "OperatorCode"://操作员编号
                                                    if (printCodeType.ValidFlag)
                                                    {
                                                        // The operator ID is only truncated, never padded,
                                                        // and becomes empty when null, so this segment can
                                                        // be shorter than its Length.
                                                        printCodeType.Text = systemSetting.OperatorID == null ? "" : systemSetting.OperatorID.Length <= printCodeType.Length ? systemSetting.OperatorID : systemSetting.OperatorID.Substring(0, printCodeType.Length);
                                                    }
                                                    break;
                                                case "WeightCode"://总重量
                                                    if (printCodeType.ValidFlag)
                                                    {
                                                        // Sums the records built above, multiplies by 10000
                                                        // and rounds up. Records of 1.25 and 0.5 sum to
                                                        // 1.75, which gives 17500, and Length 6 pads that to
                                                        // "017500". If the digits exceed Length, the leading
                                                        // digits are kept.
                                                        int total = (int)Math.Ceiling(workOrderCompletionBarcodeModel.listWeighingRecordModels.Sum(av => (double)av.WeighingValue) * 10000);
                                                        printCodeType.Text = total.ToString().Length <= printCodeType.Length ? total.ToString().PadLeft(printCodeType.Length, '0') : total.ToString().Substring(0, printCodeType.Length);
                                                    }
                                                    break;
                                            }

                                        }
                                        // The lookup key for time and serial number is made of the
                                        // filled segments that have BarcodeFlag set, in Order,
                                        // with TimeCode excluded.
                                        string barcodeString = string.Join("", printBarcode.printCodeTypes.Where(ww => ww.Type != "TimeCode" && ww.ValidFlag && ww.BarcodeFlag).OrderBy(order => order.Order).Select(bt => bt.Text));
                                        #region 动态生成时间戳及流水号
                                        // The time format passed to GetPrintBarcode is "12" unless
                                        // a TimeCode segment supplies its own Format.
                                        string format = "12";
                                        PrintBarcode.PrintCodeType printCodeTypeFormat = printBarcode.printCodeTypes.Where(ww => ww.Type == "TimeCode").FirstOrDefault();
                                        if (printCodeTypeFormat != null)
                                        {
                                            format = printCodeTypeFormat.Format;
                                        }
                                        // The first table of the returned DataSet supplies
                                        // headTime, serialnumber and ShiftNo. If that table has no
                                        // rows, the three segments keep their previous Text.
                                        DataSet ds = b_WeighingRecord.GetPrintBarcode(format, barcodeString);
                                        PrintBarcode.PrintCodeType printCodeTypeSerialNumber = printBarcode.printCodeTypes.Where(ww => ww.Type == "SerialNumber").FirstOrDefault();
                                        PrintBarcode.PrintCodeType printCodeTypeShiftNO = printBarcode.printCodeTypes.Where(ww => ww.Type == "ShiftNO").FirstOrDefault();
                                        if (ds.Tables[0].Rows.Count > 0)
                                        {
                                            if (printCodeTypeFormat != null)
                                            {
                                                // The time text is used exactly as returned, with no
                                                // padding to the segment Length.
                                                printCodeTypeFormat.Text = ds.Tables[0].Rows[0]["headTime"].ToString();
                                            }
                                            if (printCodeTypeSerialNumber != null)
                                            {
                                                // The serial number is left-padded with zeros to the
                                                // segment Length, so 42 with Length 4 gives "0042";
                                                // a longer value is not cut.
                                                printCodeTypeSerialNumber.Text = ds.Tables[0].Rows[0]["serialnumber"].ToString().PadLeft(printCodeTypeSerialNumber.Length, '0');
                                            }
                                            if (printCodeTypeShiftNO != null)
                                            {
                                                // The shift number gets the same zero padding to its
                                                // segment Length.
                                                printCodeTypeShiftNO.Text = ds.Tables[0].Rows[0]["ShiftNo"] == null ? "".PadLeft(printCodeTypeShiftNO.Length, '0') : ds.Tables[0].Rows[0]["ShiftNo"].ToString().PadLeft(printCodeTypeShiftNO.Length, '0');
                                            }
                                        }
                                        #endregion

                                        // The final barcode joins every valid segment in Order,
                                        // including TimeCode, SerialNumber and ShiftNO, whether or
                                        // not BarcodeFlag is set. It can therefore differ from the
                                        // lookup key built above.
                                        workOrderCompletionBarcodeModel.Barcode = string.Join("", printBarcode.printCodeTypes.Where(ww => ww.ValidFlag).OrderBy(order => order.Order).Select(barcode => barcode.Text));
                                    }
                                }
                            }
                            catch (Exception ex)//非MES签发异常
                            {
                                // Local build failures are logged at Error level, unlike the MES
                                // warning, before the fallback barcode is applied.
                                Log.GetIns().WriteErrorLog(ex, LogType.Error);
                                workOrderCompletionBarcodeModel.Barcode = workBatch.WorkOrderNo + systemSetting.MachineID.ToString() + workBatch.CurrentBatch.ToString("0000");
                            }
                        }
                        else
                        {
                            // Reached when CreateBarcode or PrintBarcode is off; no segment layout
                            // is used.
                            workOrderCompletionBarcodeModel.Barcode = workBatch.WorkOrderNo + systemSetting.MachineID.ToString() + workBatch.CurrentBatch.ToString("0000"); ;
                        }
                    }
                    // Publishes the chosen barcode for display. In the layout branch with no
                    // segments, this is whatever Barcode the new model started with.
                    BarcodeNotify.Barcode = workOrderCompletionBarcodeModel.Barcode;

                    //签发报错条码
                    if (workOrderCompletionBarcodeModel.listWeighingRecordModels.Where(alarm => alarm.IsError > 0).Count() > 0)
                    {

                        // An error barcode with the same value is issued when at least one record
                        // has IsError 1 or 2.
                        BarcodeNotify.AddErrorBarcode(workOrderCompletionBarcodeModel.Barcode);
                    }
                    #endregion

                    arrLog = new ArrayList();
                    arrLog.Add("保存称量纪录");
                    Log.GetIns().WriteReadmeLog(arrLog, LogType.Debug);
                    // Saves the completion model. It is built only for a batch that was weighing,
                    // so placeholders never reach this call.
                    AddWeighingRecord(workOrderCompletionBarcodeModel, workBatch);
                }

                // Enqueues an idle batch at the tail, which is scale 1, in every case, even when
                // the head was itself a placeholder. One entry out and one entry in keeps Count
                // fixed.
                WorkBatch newWorkBatch = new WorkBatch();
                newWorkBatch.isWeighing = false;
                QueueWorkBatchs.Enqueue(newWorkBatch);
                // Hands the new placeholder to the base check, which decides whether to continue
                // with the next weighing.
                ONJudgeNextMeasuringFlag(newWorkBatch);//检查是否继续下一次称量

            }
            catch (Exception ex)
            {
                // Exceptions in this handler are only logged, and the caller sees no failure.
                Log.GetIns().WriteErrorLog(ex, LogType.Error);
            }
        }

        /// <summary>
        /// Writes a scale's final weight into the formula with the same serial number, in the batch
        /// currently at that scale. Every caller passes equal ScaleNo and ConduitSerialNo.
        /// </summary>
        private void UpdateQueueBucketWeighing(int ScaleNo,int ConduitSerialNo, double bucketWeighing)
        {
            try
            {
               
                    // Index Count − ScaleNo: with 10 entries, scale 1 is index 9 and scale 10 is
                    // index 0. A scale above Count gives a negative index, which the check below
                    // ignores.
                    int index = QueueWorkBatchs.Count - ScaleNo;
                    if (index >= 0 && index < QueueWorkBatchs.Count)
                    {
                        WorkBatch workBatch = QueueWorkBatchs.ElementAt(index);
                        if (workBatch != null && workBatch.listBucketFormulas != null)
                        {
                            // If the batch has no recipe line for this scale, no formula matches
                            // and the weight is dropped without a log entry.
                            FormulaDetailModel formula = workBatch.listBucketFormulas.Where(c => c.ConduitSerialNo == ConduitSerialNo).FirstOrDefault();
                            if (formula != null)
                            {
                            // Stored as decimal; this is the value OnBucketWeighingValue records
                            // when the batch retires.
                            formula.ActualValue = (decimal)bucketWeighing;
                            }
                        }
                    }
                
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Error);
            }
        }

        protected override void ONJudgeNextMeasuringFlag(WorkBatch queueWorkBatch)
        {
            // Adds nothing to the base check.
            base.ONJudgeNextMeasuringFlag(queueWorkBatch);
        }

        /// <summary>
        /// Refreshes each scale's display from the batch at that scale: work order, batch number,
        /// alarm flag, and the actual and set totals of the channels before it.
        /// </summary>
        protected override void ONRefreshWorkOrderBatchSchedule()
        {
            try
            {
                // Properties are found by name through reflection on MeasuringRealValue. A name
                // that does not exist yields null, and that scale is skipped.
                Type type = MeasuringRealValue.GetType();
                int iQueue = QueueWorkBatchs.Count;
                
                for (int i = 0; i < QueueWorkBatchs.Count; i++)
                {

                    PropertyInfo propertyWorkOrderNo = null;
                    WorkBatch waitWorkBatchs = QueueWorkBatchs.ElementAt(i);
                    // Inverse of the Count − ScaleNo mapping: index i belongs to scale Count − i.
                    // With 24 entries, index 0 is scale 24.
                    int iBucketNo = iQueue - i;      
 
                    // Scale n maps to property MeasuringScaleRealValue_NO_n with two digits.
                    // Scales above 24 match no case and get no display update.
                    switch(iBucketNo-1)
                    {
                      case 0:
                           propertyWorkOrderNo = type.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_01");
                            break;
                      case 1: 
                            propertyWorkOrderNo = type.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_02");
                            break;
                      case 2: 
                            propertyWorkOrderNo = type.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_03");
                            break;
                      case 3: 
                            propertyWorkOrderNo = type.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_04");
                            break;
                      case 4: 
                            propertyWorkOrderNo = type.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_05");
                            break;
                      case 5: 
                            propertyWorkOrderNo = type.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_06");
                            break;
                      case 6: 
                            propertyWorkOrderNo = type.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_07");
                            break;
                      case 7: 
                            propertyWorkOrderNo = type.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_08");
                            break;
                      case 8: 
                            propertyWorkOrderNo = type.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_09");
                            break;
                      case 9: 
                            propertyWorkOrderNo = type.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_10");
                            break;
                      case 10: 
                            propertyWorkOrderNo = type.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_11");
                            break;
                      case 11: 
                            propertyWorkOrderNo = type.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_12");
                            break;
                      case 12: 
                            propertyWorkOrderNo = type.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_13");
                            break;
                      case 13: 
                            propertyWorkOrderNo = type.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_14");
                            break;
                      case 14: 
                            propertyWorkOrderNo = type.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_15");
                            break;
                      case 15: 
                            propertyWorkOrderNo = type.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_16");
                            break;
                      case 16: 
                            propertyWorkOrderNo = type.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_17");
                            break;
                      case 17: 
                            propertyWorkOrderNo = type.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_18");
                            break;
                      case 18: 
                            propertyWorkOrderNo = type.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_19");
                            break;
                      case 19: 
                            propertyWorkOrderNo = type.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_20");
                            break;
                      case 20: 
                            propertyWorkOrderNo = type.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_21");
                            break;
                      case 21: 
                            propertyWorkOrderNo = type.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_22");
                            break;
                      case 22: 
                            propertyWorkOrderNo = type.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_23");
                            break;
                      case 23:
                            propertyWorkOrderNo = type.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_24");
                            break;
                     }
                    if (propertyWorkOrderNo != (PropertyInfo)null)
                    {
                        object value = propertyWorkOrderNo.GetValue(MeasuringRealValue, null);
                        MeasuringScaleRealValueNotify measuringScaleRealValue = (MeasuringScaleRealValueNotify)value;
                        measuringScaleRealValue.WorkOrderNo = waitWorkBatchs.WorkOrderNo;
                        measuringScaleRealValue.Batch = waitWorkBatchs.CurrentBatch;
                        measuringScaleRealValue.BatchAlarm = waitWorkBatchs.BatchAlarm;
                        // SetValue is cleared here; MeasuringFlagStateON and
                        // ONRefreshMeasuringScaleRealValue fill it once the scale starts weighing.
                        measuringScaleRealValue.SetValue = 0;
                        if (waitWorkBatchs.listBucketFormulas != null && waitWorkBatchs.listBucketFormulas.Count > 0)
                        {
                            // Totals cover only channels numbered below this scale, which are the
                            // stations already passed, multiplied by 1000. At scale 3, actual
                            // values of 0.5 and 0.25 on channels 1 and 2 give an ActualTotalValue
                            // of 750.
                            measuringScaleRealValue.ActualTotalValue = (decimal)waitWorkBatchs.listBucketFormulas.Where(cs => cs.ConduitSerialNo <= iBucketNo - 1).Sum(s =>s.ActualValue*1000 );
                            measuringScaleRealValue.SetTotalValue = (decimal)waitWorkBatchs.listBucketFormulas.Where(cs => cs.ConduitSerialNo <= iBucketNo - 1).Sum(s => s.SetValue * 1000);
                        }
                        else
                        {
                            // A batch without recipe lines, such as an idle placeholder, shows
                            // zero totals.
                            measuringScaleRealValue.ActualTotalValue = 0;
                            measuringScaleRealValue.SetTotalValue = 0;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Error);
            }
        }

        /// <summary>
        /// 报警信号
        /// </summary>
        /// <param name="AlarmType"></param>
        /// <param name="BucketNo"></param>
        /// <param name="ScaleNo"></param>
        protected override void OnMeasuringAlarm(AlarmEnum AlarmType, int BucketNo, int ScaleNo)
        {
            // Marks the alarmed formula in the batch at the reporting scale, sets every later
            // channel to NoMeasurement, and flags the batch with BatchAlarm. OnBucketWeighingValue
            // later turns these marks into IsError values and station text.
            int index = -1;
            try
            {
                switch (AlarmType)
                {
                    // Surplus finds both the batch and the formula by BucketNo. For example,
                    // BucketNo 5 in a recipe with channels 1–8 marks channel 5 as surplus and
                    // channels 6–8 as not measured.
                    case AlarmEnum.MeasuringSurplus:
                        index = QueueWorkBatchs.Count - BucketNo;
                        if (index >= 0 && index < QueueWorkBatchs.Count)
                        {
                            WorkBatch workBatch = QueueWorkBatchs.ElementAt(index);
                            if (workBatch.listBucketFormulas != null)
                            {
                                FormulaDetailModel formula = workBatch.listBucketFormulas.Where(c => c.ConduitSerialNo == BucketNo).FirstOrDefault();
                                if (formula != null)
                                {
                                    formula.AlarmType = AlarmEnum.MeasuringSurplus;
                                }
                                // Every channel after the surplus one is marked, whatever its set
                                // value; channels with no set value are filtered out later, when
                                // records are built.
                                workBatch.listBucketFormulas.Where(c => c.ConduitSerialNo > BucketNo).ToList().ForEach(err => err.AlarmType = AlarmEnum.NoMeasurement);
                            }
                            //当前工单批次报警发送
                            workBatch.BatchAlarm = true;
                        }
                        break;
                    //称量杂料
                    case AlarmEnum.ScaleWeightChecking:
                        //第一桶只有称料，不会出现称量杂料
                        if (ScaleNo == 1)
                        {
                        }
                        else
                        {
                            // A weight check reported at scale n is charged to channel n − 1 of
                            // the batch at scale n. For example, ScaleNo 4 marks channel 3 and
                            // sets channels 4 onward to not measured.
                            index = QueueWorkBatchs.Count - ScaleNo;
                            if (index >= 0 && index < QueueWorkBatchs.Count)
                            {
                                WorkBatch workBatch = QueueWorkBatchs.ElementAt(index);
                                if (workBatch.listBucketFormulas != null)
                                {
                                    FormulaDetailModel formula = workBatch.listBucketFormulas.Where(c => c.ConduitSerialNo == ScaleNo - 1).FirstOrDefault();
                                    // Only a channel that actually had a set value is marked.
                                    // BatchAlarm is still set below even when nothing was marked.
                                    if (formula != null && formula.SetValue > 0)
                                    {
                                        formula.AlarmType = AlarmEnum.ScaleWeightChecking;
                                        workBatch.listBucketFormulas.Where(c => c.ConduitSerialNo > ScaleNo - 1).ToList().ForEach(err => err.AlarmType = AlarmEnum.NoMeasurement);
                                    }
                                }
                                //当前工单批次报警发送
                                workBatch.BatchAlarm = true;
                            }
                        }
                        break;
                    case AlarmEnum.Abnormal:
                        // Abnormal uses ScaleNo to find both the batch and the channel.
                        index = QueueWorkBatchs.Count - ScaleNo;
                        if (index >= 0 && index < QueueWorkBatchs.Count)
                        {
                            WorkBatch workBatch = QueueWorkBatchs.ElementAt(index);
                            if (workBatch.listBucketFormulas != null)
                            {
                                FormulaDetailModel formula = workBatch.listBucketFormulas.Where(c => c.ConduitSerialNo ==ScaleNo).FirstOrDefault();
                                if (formula != null)
                                {
                                    formula.AlarmType = AlarmEnum.Abnormal;
                                    // Channel ScaleNo and every later one are set to
                                    // NoMeasurement. Both Abnormal and NoMeasurement become
                                    // IsError 2, with the set value as the recorded weight.
                                    workBatch.listBucketFormulas.Where(c => c.ConduitSerialNo >= ScaleNo).ToList().ForEach(err => err.AlarmType = AlarmEnum.NoMeasurement);
                                }
                            }
                            //当前工单批次报警发送
                            workBatch.BatchAlarm = true;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Error);
            }
        }

        /// <summary>
        /// 所有报警处理工艺
        /// </summary>
        /// <param name="AlarmType"></param>
        /// <param name="BucketNo"></param>
        /// <param name="ScaleNo"></param>
        /// <param name="AlarmFlag"></param>
        protected override void OnAlarm(AlarmEnum AlarmType, int BucketNo, int ScaleNo, bool AlarmFlag,string AlarmNo,object obj)
        {
            // Routes an alarm to the scale display and the queue, then hands the resulting batch
            // to the base handler in place of the incoming obj argument.
            try
            {
                WorkBatch workBatch = null;
                switch (AlarmType)
                {
                    // Timeout and surplus are located by BucketNo; the other four listed alarms
                    // are located by ScaleNo. Any other alarm type skips ShowScaleAlarm, and the
                    // base receives null.
                    case AlarmEnum.TimeOut:
                    case AlarmEnum.MeasuringSurplus:
                        workBatch = ShowScaleAlarm(AlarmType, BucketNo, AlarmFlag);
                        break;
                    case AlarmEnum.MotorOverload:
                    case AlarmEnum.Abnormal:
                    case AlarmEnum.ScaleWeightChecking:
                    case AlarmEnum.StableTimeOut:
                        workBatch = ShowScaleAlarm(AlarmType, ScaleNo, AlarmFlag);
                        break;
                }
                // AlarmFlag is passed on unchanged, so both raising and clearing an alarm reach
                // the base.
                base.OnAlarm(AlarmType, BucketNo, ScaleNo, AlarmFlag,AlarmNo,workBatch);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Error);
            }
        }

        /// <summary>
        /// 显示报警信息
        /// </summary>
        /// <param name="AlarmType"></param>
        /// <param name="ScaleNo"></param>
        /// <param name="AlarmFlag"></param>
        private WorkBatch ShowScaleAlarm(AlarmEnum AlarmType, int ScaleNo, bool AlarmFlag)
        {
            // The returned object is a new WorkBatch, never the queue entry itself. Callers can
            // read its work order and batch number, but changes to it do not reach the queue. It
            // stays at defaults when the alarm is cleared or when no weighing batch is at that
            // scale.
            WorkBatch workBatch = new WorkBatch();
            try
            {

                Type type = MeasuringRealValue.GetType();
                PropertyInfo property = null;
                // Same scale-to-property mapping as ONRefreshWorkOrderBatchSchedule: scale n
                // selects MeasuringScaleRealValue_NO_n, and scales outside 1–24 select nothing.
                switch (ScaleNo - 1)
                {
                    case 0: 
                        property = type.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_01");
                        break;
                    case 1: 
                        property = type.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_02");
                        break;
                    case 2: 
                        property = type.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_03");
                        break;
                    case 3: 
                        property = type.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_04");
                        break;
                    case 4: 
                        property = type.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_05");
                        break;
                    case 5: 
                        property = type.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_06");
                        break;
                    case 6: 
                        property = type.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_07");
                        break;
                    case 7: 
                        property = type.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_08");
                        break;
                    case 8: 
                        property = type.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_09");
                        break;
                    case 9: 
                        property = type.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_10");
                        break;
                    case 10: 
                        property = type.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_11");
                        break;
                    case 11: 
                        property = type.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_12");
                        break;
                    case 12: 
                        property = type.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_13");
                        break;
                    case 13: 
                        property = type.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_14");
                        break;
                    case 14: 
                        property = type.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_15");
                        break;
                    case 15: 
                        property = type.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_16");
                        break;
                    case 16: 
                        property = type.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_17");
                        break;
                    case 17: 
                        property = type.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_18");
                        break;
                    case 18: 
                        property = type.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_19");
                        break;
                    case 19: 
                        property = type.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_20");
                        break;
                    case 20: 
                        property = type.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_21");
                        break;
                    case 21: 
                        property = type.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_22");
                        break;
                    case 22: 
                        property = type.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_23");
                        break;
                    case 23: 
                        property = type.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_24");
                        break;
                }//end switch
                if (property != (PropertyInfo)null)
                {
                    object value = property.GetValue(MeasuringRealValue, null);
                    MeasuringScaleRealValueNotify measuringScaleRealValue = (MeasuringScaleRealValueNotify)value;
                    // The scale's alarm indicator follows AlarmFlag, so a clear event switches it
                    // off.
                    measuringScaleRealValue.ScaleAlarm = AlarmFlag;
                }

                // Only a raised alarm is recorded on the batch; clearing never removes entries
                // from its AlarmType list.
                if (AlarmFlag)
                {
                    int index = QueueWorkBatchs.Count - ScaleNo;
                    if (index >= 0 && index < QueueWorkBatchs.Count)
                    {
                        WorkBatch currentWaitDeltaWorkBatch = QueueWorkBatchs.ElementAt(index);
                        // Idle placeholders are left untouched, and the returned batch keeps its
                        // defaults.
                        if (currentWaitDeltaWorkBatch.isWeighing)
                        {
                            workBatch.WorkOrderNo = currentWaitDeltaWorkBatch.WorkOrderNo;
                            workBatch.CurrentBatch = currentWaitDeltaWorkBatch.CurrentBatch;
                            if (currentWaitDeltaWorkBatch.AlarmType != null)
                            {
                                // A repeated alarm of the same type is appended again, so the list
                                // can hold duplicates.
                                currentWaitDeltaWorkBatch.AlarmType.Add(AlarmType);
                            }
                            else
                            {
                                currentWaitDeltaWorkBatch.AlarmType = new List<AlarmEnum>();
                                currentWaitDeltaWorkBatch.AlarmType.Add(AlarmType);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Error);
            }

            return workBatch;
        }
        #endregion

        #region 按桶计量，从队列进行桶重量称取更新

        /// <summary>
        /// 称量停止后更新桶重量信息
        /// </summary>
        /// <param name="dItemValues"></param>
        protected override void MeasuringFlagStateOFF(Dictionary<int, double> dItemValues)
        {
            // When weighing stops, each reported scale weight is written into the batch at that
            // scale, shown on the display and stored as a real-time record. The queue is not
            // shifted here; only OnBucketWeighingValue does that.
            try
            {
                base.MeasuringFlagStateOFF(dItemValues);

                // Same key filter as OnBucketWeighingValue: only keys 1–24 are used, each as both
                // scale and channel number.
                foreach (int dItemValue in dItemValues.Keys)
                {
                    switch (dItemValue)
                    {
                        case 1: 
                        UpdateQueueMeasuringBucketWeighing(1,1, dItemValues[1]); 
                        break;
                        case 2: 
                        UpdateQueueMeasuringBucketWeighing(2,2, dItemValues[2]); 
                        break;
                        case 3: 
                        UpdateQueueMeasuringBucketWeighing(3,3, dItemValues[3]); 
                        break;
                        case 4: 
                        UpdateQueueMeasuringBucketWeighing(4,4, dItemValues[4]); 
                        break;
                        case 5: 
                        UpdateQueueMeasuringBucketWeighing(5,5, dItemValues[5]); 
                        break;
                        case 6: 
                        UpdateQueueMeasuringBucketWeighing(6,6, dItemValues[6]); 
                        break;
                        case 7: 
                        UpdateQueueMeasuringBucketWeighing(7,7, dItemValues[7]); 
                        break;
                        case 8: 
                        UpdateQueueMeasuringBucketWeighing(8,8, dItemValues[8]); 
                        break;
                        case 9: 
                        UpdateQueueMeasuringBucketWeighing(9,9, dItemValues[9]); 
                        break;
                        case 10: 
                        UpdateQueueMeasuringBucketWeighing(10,10, dItemValues[10]); 
                        break;
                        case 11: 
                        UpdateQueueMeasuringBucketWeighing(11,11, dItemValues[11]); 
                        break;
                        case 12: 
                        UpdateQueueMeasuringBucketWeighing(12,12, dItemValues[12]); 
                        break;
                        case 13: 
                        UpdateQueueMeasuringBucketWeighing(13,13, dItemValues[13]); 
                        break;
                        case 14: 
                        UpdateQueueMeasuringBucketWeighing(14,14, dItemValues[14]); 
                        break;
                        case 15: 
                        UpdateQueueMeasuringBucketWeighing(15,15, dItemValues[15]); 
                        break;
                        case 16: 
                        UpdateQueueMeasuringBucketWeighing(16,16, dItemValues[16]); 
                        break;
                        case 17: 
                        UpdateQueueMeasuringBucketWeighing(17,17, dItemValues[17]); 
                        break;
                        case 18: 
                        UpdateQueueMeasuringBucketWeighing(18,18, dItemValues[18]); 
                        break;
                        case 19: 
                        UpdateQueueMeasuringBucketWeighing(19,19, dItemValues[19]); 
                        break;
                        case 20: 
                        UpdateQueueMeasuringBucketWeighing(20,20, dItemValues[20]); 
                        break;
                        case 21: 
                        UpdateQueueMeasuringBucketWeighing(21,21, dItemValues[21]); 
                        break;
                        case 22: 
                        UpdateQueueMeasuringBucketWeighing(22,22, dItemValues[22]); 
                        break;
                        case 23: 
                        UpdateQueueMeasuringBucketWeighing(23,23, dItemValues[23]); 
                        break;
                        case 24:
                        UpdateQueueMeasuringBucketWeighing(24, 24, dItemValues[24]);
                        break;

                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Error);
            }
        }

        /// <summary>
        /// Stores the weight the same way as UpdateQueueBucketWeighing, then refreshes that scale's
        /// display and saves an immediate weighing record. Each stop therefore leaves a trace
        /// before the batch completes.
        /// </summary>
        private void UpdateQueueMeasuringBucketWeighing(int ScaleNo,int ConduitSerialNo, double bucketWeighing)
        {
            try
            {

                int index = QueueWorkBatchs.Count - ScaleNo;
                if (index >= 0 && index < QueueWorkBatchs.Count)
                {
                    WorkBatch workBatch = QueueWorkBatchs.ElementAt(index);
                    if (workBatch != null && workBatch.listBucketFormulas != null)
                    {
                        FormulaDetailModel formula = workBatch.listBucketFormulas.Where(c => c.ConduitSerialNo == ConduitSerialNo).FirstOrDefault();
                        if (formula != null)
                        {
                            formula.ActualValue = (decimal)bucketWeighing;
                            // The display refresh runs after ActualValue is updated. The displayed
                            // total covers only earlier channels, so this scale's own weight is
                            // not part of it.
                            RefreshMeasuringScaleRealValue(ScaleNo);
                            // The real-time record carries only work order, batch, channel,
                            // material and weight, with no set value or error flags.
                            WeighingRecordModel weighingRecordModel = new WeighingRecordModel();
                            weighingRecordModel.WorkOrderNo = workBatch.WorkOrderNo;
                            weighingRecordModel.Batch = workBatch.CurrentBatch;
                            weighingRecordModel.ChannelNo = formula.ConduitNo;
                            weighingRecordModel.MaterialNo = formula.MaterialNo;
                            weighingRecordModel.WeighingValue = (decimal)bucketWeighing;
                            AddRealTimeWeighingRecord(weighingRecordModel);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Error);
            }
        }

        /// <summary>
        /// When a scale starts weighing, loads that scale's set value into the batch sitting there
        /// and refreshes the display for that scale.
        /// </summary>
        protected override void MeasuringFlagStateON(int BucketNo)
        {
            try
            {
                int item = BucketNo;


                int index = QueueWorkBatchs.Count - item;
                if (index >= 0 && index < QueueWorkBatchs.Count)
                {
                    WorkBatch workBatch = QueueWorkBatchs.ElementAt(index);
                    // The work order is announced for the bucket before the recipe line is
                    // checked, so it updates even when the batch has no formula for this scale.
                    UpdateMeasuringBucketWorkOrderNo(workBatch.WorkOrderNo, BucketNo);
                    if (workBatch.listBucketFormulas != null)
                    {
                        FormulaDetailModel formula = workBatch.listBucketFormulas.Where(c => c.ConduitSerialNo == BucketNo).FirstOrDefault();
                        if (formula != null)
                        {
                            // A batch occupies one scale at a time, so its single SetValue field
                            // holds the target of its current scale. The field is replaced when
                            // the batch moves on and the next scale starts.
                            workBatch.SetValue = formula.SetValue;
                            RefreshMeasuringScaleRealValue(item);
                        }
                    }
                }



            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Error);
            }
        }

        /// <summary>
        /// 重载计量信息
        /// </summary>
        /// <param name="ScaleNo">秤台号</param>
        /// <param name="measuringScaleRealValue">通知</param>
        protected override void ONRefreshMeasuringScaleRealValue(int ScaleNo, MeasuringScaleRealValueNotify measuringScaleRealValue)
        {
            // Fills one scale's notify object from the batch at that scale: the target multiplied
            // by 1000, the alarm flag, and the actual total of the earlier channels.
            try
            {
                int index = QueueWorkBatchs.Count - ScaleNo;
                if (index >= 0 && index < QueueWorkBatchs.Count)
                {
                    WorkBatch workBatch = QueueWorkBatchs.ElementAt(index);
                   // SetValue comes from the batch field loaded by MeasuringFlagStateON; for
                   // example, 0.35 is shown as 350.
                   measuringScaleRealValue.SetValue = (decimal)(workBatch.SetValue * 1000);
                    measuringScaleRealValue.BatchAlarm = workBatch.BatchAlarm;
                    // The sum covers channel serial numbers up to ScaleNo − 1, matching
                    // ONRefreshWorkOrderBatchSchedule. Unlike that method, this one does not
                    // update SetTotalValue.
                    measuringScaleRealValue.ActualTotalValue = (decimal)workBatch.listBucketFormulas.Where(cs => cs.ConduitSerialNo <= ScaleNo - 1).Sum(s => s.ActualValue*1000 );
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Error);
            }
        }

        #endregion


        #region FormulaMainGridControl ConduitSerialNo =>ScaleNo 按秤台进行
        /// <summary>
        /// Copies the channel serial number into ScaleNo before the base writes the formula. Each
        /// recipe line is thus addressed to the scale with the same number, as the queue and
        /// formula lookups in this class expect.
        /// </summary>
        public override void ONFormulaWrite(FormulaDetailModel FormulaDetailModel)
        {
            try
            {
                FormulaDetailModel.ScaleNo = FormulaDetailModel.ConduitSerialNo;
                base.ONFormulaWrite(FormulaDetailModel);
            }
            catch (Exception ex)
            {
                // A failed write is only logged and does not reach the caller.
                Log.GetIns().WriteErrorLog(ex, LogType.Error);
            }
        }
        #endregion
    }
}
