/*
 * Runs a weighing line in which each scale serves two buckets: bucket n belongs to scale ceil(n /
 * 2), and buckets 1 to 24 and scales 1 to 12 are handled. QueueWorkBatchs holds one WorkBatch per
 * scale position, and the batch for scale S sits at index Count - S, so scale 1 is the newest
 * entry and the highest scale is the head. Overrides of the base hooks write bucket readings,
 * alarms and set values into the matching batch, and refresh notify objects picked by name from
 * MeasuringRealValue. When final bucket weights arrive, the head batch is dequeued and turned into
 * weighing records and a barcode, which are then saved. An empty batch is enqueued in its place,
 * so every remaining batch moves one scale number up.
 */
using AutoScale.BLL.Forms;
using AutoScale.Model;
using Common;
using OPC.FendaFen.Business.Common.SystemManage;
using OPC.FendaFen.Business.Common.SystemManage.SystemEnum;
using OPC.FendaFen.Business.CustomModel;
using OPC.FendaFen.Business.PropertyUI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace OPC.FendaFen.Business.CustomMachine
{
    using SystemEnum = OPC.FendaFen.Business.Common.SystemManage.SystemEnum;

    /// <summary>
    /// Keeps no fields of its own. Every handler finds its batch through QueueWorkBatchs using the
    /// same Count - scale index, so all handlers must agree on the bucket-to-scale pairing.
    /// </summary>
    public class AScaleForTwoBarrels : CustomTemplate
    {
        static AScaleForTwoBarrels()
        {
            // Points the default style key at CustomTemplate, so WPF applies the base template's
            // default style to this control instead of looking for a style keyed to this subclass.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(AScaleForTwoBarrels), new FrameworkPropertyMetadata(typeof(CustomTemplate)));
        }

        public AScaleForTwoBarrels(PrintBarcode printBarcode, PrintBarcode printErrorBarcode, Common.SystemManage.SystemClass.SystemSetting systemSetting)
        {
            // The override below only forwards to the base, so all setup with the printers and
            // system settings happens there.
            OnChildConstructors(printBarcode, printErrorBarcode, systemSetting);
        }

        protected override void OnChildConstructors(PrintBarcode printBarcode, PrintBarcode printErrorBarcode, Common.SystemManage.SystemClass.SystemSetting systemSetting)
        {
            base.OnChildConstructors(printBarcode, printErrorBarcode, systemSetting);
        }

        /// <summary>
        /// Receives final bucket readings keyed by bucket number and writes each one into the batch
        /// at that bucket's scale. It then retires the head batch: builds its weighing records and
        /// barcode, saves them, and pushes an empty batch so the queue length stays the same.
        /// Everything runs in one try block, so any failure is logged and stops the rest of the
        /// cycle, including the enqueue.
        /// </summary>
        protected override void OnBucketWeighingValue(Dictionary<int, double> dItemValues)
        {
            try
            {
                base.OnBucketWeighingValue(dItemValues);

                // Keys outside 1 to 24 match no case and are ignored. Buckets pair up as scale =
                // ceil(bucket / 2): 1-2 go to scale 1, 3-4 to scale 2, up to 23-24 on scale 12.
                // With 12 batches queued, bucket 5 goes to scale 3, which is the batch at index 9.
                foreach (var item in dItemValues.Keys)
                {
                    switch (item)
                    {
                        case 1://1桶
                            UpdateQueueBucketWeighing(1, 1, dItemValues[item]);
                            break;
                        case 2://2桶
                            UpdateQueueBucketWeighing(1, 2, dItemValues[item]);
                            break;
                        case 3://3桶
                            UpdateQueueBucketWeighing(2, 3, dItemValues[item]);
                            break;
                        case 4://4桶
                            UpdateQueueBucketWeighing(2, 4, dItemValues[item]);
                            break;
                        case 5://5桶
                            UpdateQueueBucketWeighing(3, 5, dItemValues[item]);
                            break;
                        case 6://6桶
                            UpdateQueueBucketWeighing(3, 6, dItemValues[item]);
                            break;
                        case 7://7桶
                            UpdateQueueBucketWeighing(4, 7, dItemValues[item]);
                            break;
                        case 8://8桶
                            UpdateQueueBucketWeighing(4, 8, dItemValues[item]);
                            break;
                        case 9://9桶
                            UpdateQueueBucketWeighing(5, 9, dItemValues[item]);
                            break;
                        case 10://10桶
                            UpdateQueueBucketWeighing(5, 10, dItemValues[item]);
                            break;
                        case 11://11桶
                            UpdateQueueBucketWeighing(6, 11, dItemValues[item]);
                            break;
                        case 12://12桶
                            UpdateQueueBucketWeighing(6, 12, dItemValues[item]);
                            break;
                        case 13://13桶
                            UpdateQueueBucketWeighing(7, 13, dItemValues[item]);
                            break;
                        case 14://14桶
                            UpdateQueueBucketWeighing(7, 14, dItemValues[item]);
                            break;
                        case 15://15桶
                            UpdateQueueBucketWeighing(8, 15, dItemValues[item]);
                            break;
                        case 16://16桶
                            UpdateQueueBucketWeighing(8, 16, dItemValues[item]);
                            break;
                        case 17://17桶
                            UpdateQueueBucketWeighing(9, 17, dItemValues[item]);
                            break;
                        case 18://18桶
                            UpdateQueueBucketWeighing(9, 18, dItemValues[item]);
                            break;
                        case 19://19桶
                            UpdateQueueBucketWeighing(10, 19, dItemValues[item]);
                            break;
                        case 20://20桶
                            UpdateQueueBucketWeighing(10, 20, dItemValues[item]);
                            break;
                        case 21://21桶
                            UpdateQueueBucketWeighing(11, 21, dItemValues[item]);
                            break;
                        case 22://22桶
                            UpdateQueueBucketWeighing(11, 22, dItemValues[item]);
                            break;
                        case 23://23桶
                            UpdateQueueBucketWeighing(12, 23, dItemValues[item]);
                            break;
                        case 24://24桶
                            UpdateQueueBucketWeighing(12, 24, dItemValues[item]);
                            break;
                    }
                }

                WorkBatch WorkBatch = new WorkBatch();
                // Readings are written before this dequeue, so the head batch has already received
                // its values for the highest scale. Dequeue on an empty queue throws; the outer
                // catch logs it, and no empty batch is enqueued.
                WorkBatch = QueueWorkBatchs.Dequeue();
                // Placeholder batches pushed at the end of this method have isWeighing false. When
                // one reaches the head it is dropped without records or a barcode.
                if (WorkBatch.isWeighing && WorkBatch.listBucketFormulas != null)
                {
                    // Called before the records are built. Its outcome is read through
                    // isOutsideWeighing when the save path is chosen at the end.
                    IsOutsideWeighing(WorkBatch);
                    // Collects the header fields and the records that the save step at the end
                    // receives.
                    WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel = new WorkOrderCompletionBarcodeModel();
                    workOrderCompletionBarcodeModel.listWeighingRecordModels = new List<WeighingRecordModel>();
                    workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels = new List<WeighingRecordModel>();
                    workOrderCompletionBarcodeModel.ProductNo = WorkBatch.ProductNo;
                    workOrderCompletionBarcodeModel.WorkOrderNo = WorkBatch.WorkOrderNo;
                    workOrderCompletionBarcodeModel.Batch = WorkBatch.CurrentBatch;
                    workOrderCompletionBarcodeModel.OperatorID = systemSetting.OperatorID;
                    // Every formula line is logged below, but only lines with a positive set value
                    // become weighing records. Undosed buckets therefore never count toward the
                    // error check or the weight code.
                    foreach (var bucketWeighinghModel in WorkBatch.listBucketFormulas)
                    {
                        if (bucketWeighinghModel.SetValue > 0)
                        {
                            WeighingRecordModel weighingRecordModel = new WeighingRecordModel();
                            weighingRecordModel.Batch = WorkBatch.CurrentBatch;
                            weighingRecordModel.MaterialNo = bucketWeighinghModel.MaterialNo;
                            weighingRecordModel.MaterialName = bucketWeighinghModel.MaterialName;
                            weighingRecordModel.ChannelNo = bucketWeighinghModel.ConduitNo;
                            weighingRecordModel.SetValue = bucketWeighinghModel.SetValue;
                            weighingRecordModel.WeighingValue = bucketWeighinghModel.ActualValue;
                            // Sorts alarms into three IsError levels. Level 0 keeps the measured
                            // value. Level 1 (surplus or weight check) also writes the bucket
                            // serial into AlarmStation, in round brackets for surplus and square
                            // brackets for weight check; a later alarmed line overwrites an
                            // earlier one. Level 2 (abnormal or not measured) replaces the
                            // measured value with the set value. Alarm values not listed leave
                            // IsError and PrintError at their defaults.
                            switch (bucketWeighinghModel.AlarmType)
                            {
                                case SystemEnum.AlarmEnum.None:
                                case SystemEnum.AlarmEnum.TimeOut:
                                case SystemEnum.AlarmEnum.MotorOverload:
                                case SystemEnum.AlarmEnum.StableTimeOut:
                                case SystemEnum.AlarmEnum.OtherAlarm:
                                    weighingRecordModel.IsError = 0;
                                    weighingRecordModel.PrintError = 0;
                                    break;
                                case SystemEnum.AlarmEnum.MeasuringSurplus:
                                    workOrderCompletionBarcodeModel.AlarmStation = string.Format("({0})", bucketWeighinghModel.ConduitSerialNo);
                                    weighingRecordModel.IsError = 1;
                                    weighingRecordModel.PrintError = 1;
                                    break;
                                case SystemEnum.AlarmEnum.ScaleWeightChecking:
                                    workOrderCompletionBarcodeModel.AlarmStation = string.Format("[{0}]", bucketWeighinghModel.ConduitSerialNo);
                                    weighingRecordModel.IsError = 1;
                                    weighingRecordModel.PrintError = 1;
                                    break;
                                case SystemEnum.AlarmEnum.Abnormal:
                                    weighingRecordModel.IsError = 2;
                                    weighingRecordModel.PrintError = 2;
                                    weighingRecordModel.WeighingValue = bucketWeighinghModel.SetValue;
                                    break;
                                case SystemEnum.AlarmEnum.NoMeasurement:
                                    weighingRecordModel.IsError = 2;
                                    weighingRecordModel.PrintError = 2;
                                    weighingRecordModel.WeighingValue = bucketWeighinghModel.SetValue;
                                    break;
                            }
                            // ChannelNo holds the conduit number, while ChannelNo_Sort keeps the
                            // serial number that the bucket-to-scale mapping and the alarm
                            // handlers match on.
                            weighingRecordModel.ChannelNo_Sort = bucketWeighinghModel.ConduitSerialNo;
                            workOrderCompletionBarcodeModel.listWeighingRecordModels.Add(weighingRecordModel);
                        }
                        // Logs each formula line, dosed or not, with its material, conduit, set
                        // and measured values under the BucketWeighing tag.
                        arrLog = new System.Collections.ArrayList();
                        arrLog.Add(string.Format("原料编号：{0},桶号{1}，设定重量{2},计量重量{3}",
                            bucketWeighinghModel.MaterialNo, bucketWeighinghModel.ConduitNo,
                            bucketWeighinghModel.SetValue, bucketWeighinghModel.ActualValue));
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLCData, "BucketWeighing");
                    }

                    // The barcode comes from one of three sources: MES, the configured print
                    // parts, or a default made of work order number, machine ID and the batch as
                    // four digits. For example, WO12 with machine 3 and batch 7 gives WO1230007.
                    if (systemSetting.MESExist)
                    {
                        // The default is set first, so it remains if the MES call throws.
                        workOrderCompletionBarcodeModel.Barcode = WorkBatch.WorkOrderNo + systemSetting.MachineID.ToString() + WorkBatch.CurrentBatch.ToString("0000");
                        try
                        {
                            // Replaces the default with the value from GetBarcode. The keys are
                            // the BU code plus machine ID, and AWS_ plus machine ID.
                            workOrderCompletionBarcodeModel.Barcode = b_WeighingRecord.GetBarcode(systemSetting.BU_Code + systemSetting.MachineID.ToString(), "AWS_" + systemSetting.MachineID.ToString());
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomException);
                        }
                    }
                    else
                    {
                        // Print parts are used only when barcodes are both created and printed;
                        // otherwise the default form is taken.
                        if (systemSetting.CreateBarcode && systemSetting.PrintBarcode)
                        {
                            try
                            {
                                // If the part list is null or empty, nothing in this block runs
                                // and the model's Barcode stays as constructed.
                                if (printBarcode != null && printBarcode.printCodeTypes != null && printBarcode.printCodeTypes.Count > 0)
                                {
                                    // TimeCode is skipped here because its text comes from the
                                    // database call below. Part types not named in the switch,
                                    // such as SerialNumber or ShiftNO, keep their current text
                                    // until they are filled later. The ValidFlag checks inside the
                                    // cases repeat this filter.
                                    foreach (var printCodeType in printBarcode.printCodeTypes.Where(ww => ww.Type != "TimeCode" && ww.ValidFlag).OrderBy(order => order.Order))
                                    {
                                        switch (printCodeType.Type)
                                        {
                                            case "FactoryCode":
                                                if (printCodeType.ValidFlag)
                                                {
                                                    printCodeType.Text = systemSetting.BU_Code;
                                                }
                                                break;
                                            case "MachineCode":
                                                if (printCodeType.ValidFlag)
                                                {
                                                    // Longer values are cut to the part's length and
                                                    // shorter ones are zero-padded on the left. Machine
                                                    // 3 with length 2 gives 03; machine 1234 with length
                                                    // 2 gives 12.
                                                    printCodeType.Text = systemSetting.MachineID.ToString().Length > printCodeType.Length ? systemSetting.MachineID.ToString().Substring(0, printCodeType.Length) : systemSetting.MachineID.ToString().PadLeft(printCodeType.Length, '0');
                                                }
                                                break;
                                            case "FormulaCode":
                                                if (printCodeType.ValidFlag)
                                                {
                                                    // A null formula number becomes all zeros of the
                                                    // part's length; otherwise the same pad-or-cut rule
                                                    // as the machine code applies.
                                                    printCodeType.Text = WorkBatch.FormulaNo == null ? "0".PadLeft(printCodeType.Length, '0') : WorkBatch.FormulaNo.ToString().Length <= printCodeType.Length ? WorkBatch.FormulaNo.ToString().PadLeft(printCodeType.Length, '0') : WorkBatch.FormulaNo.ToString().Substring(0, printCodeType.Length);
                                                }
                                                break;
                                            case "ProductCode":
                                                if (printCodeType.ValidFlag)
                                                {
                                                    // Same rule for the product number: null gives
                                                    // zeros, shorter values are padded, longer ones are
                                                    // cut.
                                                    printCodeType.Text = WorkBatch.ProductNo == null ? "0".PadLeft(printCodeType.Length, '0') : WorkBatch.ProductNo.ToString().Length <= printCodeType.Length ? WorkBatch.ProductNo.ToString().PadLeft(printCodeType.Length, '0') : WorkBatch.ProductNo.ToString().Substring(0, printCodeType.Length);
                                                }
                                                break;
                                            case "OperatorCode":
                                                if (printCodeType.ValidFlag)
                                                {
                                                    // The operator ID is cut but never padded, so a
                                                    // short ID makes this part, and the barcode, shorter
                                                    // than its configured length. A null ID gives an
                                                    // empty part.
                                                    printCodeType.Text = systemSetting.OperatorID == null ? "" : systemSetting.OperatorID.Length <= printCodeType.Length ? systemSetting.OperatorID : systemSetting.OperatorID.Substring(0, printCodeType.Length);
                                                }
                                                break;
                                            case "WeightCode":
                                                if (printCodeType.ValidFlag)
                                                {
                                                    // Takes the total weighed value of the records built
                                                    // above, multiplies it by 10000 and rounds up. A
                                                    // total of 1.23456 gives 12345.6, then 12346, and
                                                    // with length 6 the text 012346. Level 2 records
                                                    // contribute their set value here, because their
                                                    // weighing value was replaced.
                                                    int Weight = (int)Math.Ceiling(workOrderCompletionBarcodeModel.listWeighingRecordModels.Sum(av => av.WeighingValue) * 10000);
                                                    printCodeType.Text = Weight.ToString().Length <= printCodeType.Length ? Weight.ToString().PadLeft(printCodeType.Length, '0') : Weight.ToString().Substring(0, printCodeType.Length);
                                                }
                                                break;
                                        }

                                    }
                                    // Only parts flagged for barcode content feed the database
                                    // query. The final barcode below joins every valid part, so
                                    // the two strings can differ.
                                    string BarcodeContent = string.Join("", printBarcode.printCodeTypes.Where(ww => ww.Type != "TimeCode" && ww.ValidFlag && ww.BarcodeFlag).OrderBy(order => order.Order).Select(bt => bt.Text));
                                    // Fallback time format used when no TimeCode part exists.
                                    string Format = "12";
                                    var cc = printBarcode.printCodeTypes.Where(ww => ww.Type == "TimeCode").FirstOrDefault();
                                    if (cc != null)
                                    {
                                        Format = cc.Format;
                                    }
                                    // The headTime, serialnumber and ShiftNo columns are read from
                                    // the first row of the first table of this result to fill the
                                    // remaining parts.
                                    System.Data.DataSet dataSet = b_WeighingRecord.GetPrintBarcode(Format, BarcodeContent);
                                    var time = printBarcode.printCodeTypes.Where(ww => ww.Type == "TimeCode").FirstOrDefault();
                                    var serialnum = printBarcode.printCodeTypes.Where(ww => ww.Type == "SerialNumber").FirstOrDefault();
                                    var shiftnum = printBarcode.printCodeTypes.Where(ww => ww.Type == "ShiftNO").FirstOrDefault();
                                    // With no rows, the time, serial and shift parts keep whatever
                                    // text they already hold.
                                    if (dataSet.Tables[0].Rows.Count > 0)
                                    {
                                        if (time != null)
                                        {
                                            time.Text = dataSet.Tables[0].Rows[0]["headTime"].ToString();
                                        }
                                        if (serialnum != null)
                                        {
                                            // The serial number is zero-padded to the part length
                                            // but not cut when it is longer.
                                            serialnum.Text = dataSet.Tables[0].Rows[0]["serialnumber"].ToString().PadLeft(serialnum.Length, '0');
                                        }
                                        if (shiftnum != null)
                                        {
                                            shiftnum.Text = dataSet.Tables[0].Rows[0]["ShiftNo"] == null ? "".PadLeft(shiftnum.Length, '0') : dataSet.Tables[0].Rows[0]["ShiftNo"].ToString().PadLeft(shiftnum.Length, '0');
                                        }
                                    }
                                    // The final barcode joins all valid parts, TimeCode included,
                                    // in Order.
                                    workOrderCompletionBarcodeModel.Barcode = string.Join("", printBarcode.printCodeTypes.Where(ww => ww.ValidFlag).OrderBy(order => order.Order).Select(barcode => barcode.Text));
                                }
                            }
                            catch (Exception ex)
                            {
                                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
                                // Any failure while building from parts falls back to the default
                                // barcode form.
                                workOrderCompletionBarcodeModel.Barcode = WorkBatch.WorkOrderNo + systemSetting.MachineID.ToString() + WorkBatch.CurrentBatch.ToString("0000");
                            }
                        }
                        else
                        {
                            workOrderCompletionBarcodeModel.Barcode = WorkBatch.WorkOrderNo + systemSetting.MachineID.ToString() + WorkBatch.CurrentBatch.ToString("0000");
                        }
                    }
                    // Publishes the barcode, and also lists it as an error barcode when any record
                    // has IsError above zero.
                    BarcodeNotify.Barcode = workOrderCompletionBarcodeModel.Barcode;
                    if (workOrderCompletionBarcodeModel.listWeighingRecordModels.Where(alarm => alarm.IsError > 0).Count() > 0)
                    {
                        BarcodeNotify.AddErrorBarcode(workOrderCompletionBarcodeModel.Barcode);
                    }

                    arrLog = new System.Collections.ArrayList();
                    arrLog.Add("保存称量纪录");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLCData);
                    // Depending on isOutsideWeighing, the records are saved as a normal weighing
                    // record or handed with the batch to AutoSacleBatchComplete.
                    if (!isOutsideWeighing)
                        AddWeighingRecord(workOrderCompletionBarcodeModel, WorkBatch);
                    else
                        AutoSacleBatchComplete(WorkBatch, workOrderCompletionBarcodeModel);
                }
                // The placeholder takes the tail position, which is scale 1, so each remaining
                // batch now sits one scale higher: the batch at scale 1 before is at scale 2
                // after. The same placeholder is passed to ONJudgeNextMeasuringFlag.
                WorkBatch workBatchEmpty = new WorkBatch();
                workBatchEmpty.isWeighing = false;
                QueueWorkBatchs.Enqueue(workBatchEmpty);
                ONJudgeNextMeasuringFlag(workBatchEmpty);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }

        /// <summary>
        /// 修改对应队列桶计量值
        /// </summary>
        /// <param name="ScaleNo">队列循序</param>
        /// <param name="ConduitSerialNo">桶序列号</param>
        /// <param name="bucketWeighing">计量值</param>
        private void UpdateQueueBucketWeighing(int ScaleNo, int ConduitSerialNo, double bucketWeighing)
        {
            try
            {
                // Scale S maps to queue index Count - S. With 12 entries, scale 1 is index 11 and
                // scale 12 is index 0, the head; a scale beyond the queue length gives a negative
                // index and is skipped. Only the first formula with the serial number is updated.
                // The double-to-decimal conversion throws for NaN or out-of-range values, and the
                // catch logs it.
                int i = QueueWorkBatchs.Count - ScaleNo;
                if (i >= 0 && i < QueueWorkBatchs.Count)
                {
                    WorkBatch workBatch = QueueWorkBatchs.ElementAt(i);
                    if (workBatch != null && workBatch.listBucketFormulas != null)
                    {
                        var bucketWeighinghModel = workBatch.listBucketFormulas.Where(c => c.ConduitSerialNo == ConduitSerialNo).FirstOrDefault();
                        if (bucketWeighinghModel != null)
                        {
                            bucketWeighinghModel.ActualValue = (decimal)bucketWeighing;
                        }
                    }
                }
            }catch(Exception ex){
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }

        /// <summary>
        /// Adds nothing to the base behaviour.
        /// </summary>
        protected override void ONJudgeNextMeasuringFlag(WorkBatch queueWorkBatch)
        {
            base.ONJudgeNextMeasuringFlag(queueWorkBatch);
        }

        /// <summary>
        /// 刷新生产页面的完成批及计划批
        /// </summary>
        protected override void ONRefreshWorkOrderBatchSchedule()
        {
            try
            {
                Type typeMeasuringRealValue = MeasuringRealValue.GetType();//通过反射属性运行时创建
                PropertyInfo _PropertyInfo = null;
                // The count is taken once. The loop walks from the head (highest scale) to the
                // tail (scale 1), giving each entry the scale Count - i; positions above 12 find
                // no property and are skipped.
                int countQueueWorkBatchs = QueueWorkBatchs.Count;
                for (int i = 0; i < QueueWorkBatchs.Count; i++)
                {
                    _PropertyInfo = null;
                    WorkBatch workBatch = QueueWorkBatchs.ElementAt(i);
                    int ScaleNo = countQueueWorkBatchs - i;
                    // Looks up the notify property for that scale by name on MeasuringRealValue's
                    // runtime type. The name uses a two-digit suffix, so scale 3 reads
                    // MeasuringScaleRealValue_NO_03.
                    switch (ScaleNo)
                    {
                        case 1:
                            _PropertyInfo = typeMeasuringRealValue.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_01");
                            break;
                        case 2:
                            _PropertyInfo = typeMeasuringRealValue.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_02");
                            break;
                        case 3:
                            _PropertyInfo = typeMeasuringRealValue.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_03");
                            break;
                        case 4:
                            _PropertyInfo = typeMeasuringRealValue.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_04");
                            break;
                        case 5:
                            _PropertyInfo = typeMeasuringRealValue.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_05");
                            break;
                        case 6:
                            _PropertyInfo = typeMeasuringRealValue.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_06");
                            break;
                        case 7:
                            _PropertyInfo = typeMeasuringRealValue.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_07");
                            break;
                        case 8:
                            _PropertyInfo = typeMeasuringRealValue.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_08");
                            break;
                        case 9:
                            _PropertyInfo = typeMeasuringRealValue.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_09");
                            break;
                        case 10:
                            _PropertyInfo = typeMeasuringRealValue.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_10");
                            break;
                        case 11:
                            _PropertyInfo = typeMeasuringRealValue.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_11");
                            break;
                        case 12:
                            _PropertyInfo = typeMeasuringRealValue.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_12");
                            break;
                    }
                    if (_PropertyInfo != null)
                    {
                        object _object = _PropertyInfo.GetValue(MeasuringRealValue, null);
                        // The cast expects each such property to hold a
                        // MeasuringScaleRealValueNotify. Anything else throws, and the catch ends
                        // the refresh for the remaining scales.
                        MeasuringScaleRealValueNotify measuringScaleRealValueNotify = (MeasuringScaleRealValueNotify)_object;
                        measuringScaleRealValueNotify.WorkOrderNo = workBatch.WorkOrderNo;
                        measuringScaleRealValueNotify.Batch = workBatch.CurrentBatch;
                        measuringScaleRealValueNotify.BatchAlarm = workBatch.BatchAlarm;
                        // The per-bucket set value is cleared here;
                        // ONRefreshMeasuringScaleRealValue later fills it from workBatch.SetValue.
                        measuringScaleRealValueNotify.SetValue = 0;
                        if (workBatch.listBucketFormulas!=null && workBatch.listBucketFormulas.Count > 0)
                        {
                            // Totals are cumulative: every bucket up to this scale's higher
                            // bucket, 2 * ScaleNo, counts, so scale 3 sums buckets 1 to 6. Values
                            // are multiplied by 1000, and a batch without formulas shows zeros.
                            measuringScaleRealValueNotify.ActualTotalValue = (decimal)(workBatch.listBucketFormulas.Where(cs => cs.ConduitSerialNo <= 2 * ScaleNo).Sum(s => s.ActualValue * 1000));
                            measuringScaleRealValueNotify.SetTotalValue = (decimal)(workBatch.listBucketFormulas.Where(cs => cs.ConduitSerialNo <= 2 * ScaleNo).Sum(s => s.SetValue * 1000));
                        }
                        else
                        {
                            measuringScaleRealValueNotify.ActualTotalValue = 0;
                            measuringScaleRealValueNotify.SetTotalValue = 0;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }

        /// <summary>
        /// Marks alarms on the bucket formulas of the batch at the affected scale, so that
        /// OnBucketWeighingValue later turns them into error levels. Alarm types not listed change
        /// nothing.
        /// </summary>
        protected override void OnMeasuringAlarm(AlarmEnum AlarmType, int BucketNo, int ScaleNo)
        {
            try
            {
                int i = -1;

                switch (AlarmType)
                {
                    case SystemEnum.AlarmEnum.MeasuringSurplus://计量溢出
                        //防止发生溢出时通知的桶号有误
                        int bucketCount = (int)Math.Ceiling(BucketNo / 2.0);
                        // Surplus is reported per bucket, so its scale is ceil(bucket / 2): bucket
                        // 5 gives scale 3 and index Count - 3. The bucket itself gets
                        // MeasuringSurplus, and every higher-numbered bucket gets NoMeasurement.
                        i = QueueWorkBatchs.Count - bucketCount;
                        if (i >= 0 && i < QueueWorkBatchs.Count)
                        {
                            WorkBatch workBatch = QueueWorkBatchs.ElementAt(i);
                            if (workBatch.listBucketFormulas != null)
                            {
                                var bucketWeighinghModel = workBatch.listBucketFormulas.Where(c => c.ConduitSerialNo == BucketNo).FirstOrDefault();
                                if (bucketWeighinghModel != null)
                                {
                                    bucketWeighinghModel.AlarmType = SystemEnum.AlarmEnum.MeasuringSurplus;
                                }
                                workBatch.listBucketFormulas.Where(c => c.ConduitSerialNo > BucketNo).ToList().ForEach(err => err.AlarmType = SystemEnum.AlarmEnum.NoMeasurement);
                            }
                            // BatchAlarm is set whenever the batch is found, even if it has no
                            // formulas.
                            workBatch.BatchAlarm = true;
                        }
                        break;
                    case SystemEnum.AlarmEnum.ScaleWeightChecking://称重核查
                        // Scale 1 has no preceding scale, so a weight-check alarm there is ignored
                        // and BatchAlarm is not set.
                        if (ScaleNo == 1)
                            break;
                        // The check blames the two buckets of the previous scale, read from the
                        // batch now at ScaleNo; ScaleNo 4 gives buckets 5 and 6. The higher bucket
                        // is blamed if it was dosed, otherwise the lower one if dosed, and all
                        // later buckets become NoMeasurement. If neither was dosed, no bucket gets
                        // the alarm, but buckets above the lower one still become NoMeasurement.
                        int smallBucket = (ScaleNo - 1) * 2 - 1;
                        int maxBucket = (ScaleNo - 1) * 2;
                        i = QueueWorkBatchs.Count - ScaleNo;
                        if (i >= 0 && i < QueueWorkBatchs.Count)
                        {
                            WorkBatch workBatch = QueueWorkBatchs.ElementAt(i);
                            if (workBatch.listBucketFormulas != null)
                            {
                                var maxWeighinghModel = workBatch.listBucketFormulas.Where(c => c.ConduitSerialNo == maxBucket).FirstOrDefault();
                                if (maxWeighinghModel != null && maxWeighinghModel.SetValue > 0)
                                {
                                    maxWeighinghModel.AlarmType = SystemEnum.AlarmEnum.ScaleWeightChecking;
                                    workBatch.listBucketFormulas.Where(c => c.ConduitSerialNo > maxBucket).ToList().ForEach(err => err.AlarmType = SystemEnum.AlarmEnum.NoMeasurement);
                                }
                                else
                                {
                                    var minWeighinghModel = workBatch.listBucketFormulas.Where(c => c.ConduitSerialNo == smallBucket).FirstOrDefault();
                                    if (minWeighinghModel != null && minWeighinghModel.SetValue > 0)
                                    {
                                        minWeighinghModel.AlarmType = SystemEnum.AlarmEnum.ScaleWeightChecking;
                                        workBatch.listBucketFormulas.Where(c => c.ConduitSerialNo > smallBucket).ToList().ForEach(err => err.AlarmType = SystemEnum.AlarmEnum.NoMeasurement);
                                    }
                                    else
                                    {
                                        workBatch.listBucketFormulas.Where(c => c.ConduitSerialNo > smallBucket).ToList().ForEach(err => err.AlarmType = SystemEnum.AlarmEnum.NoMeasurement);
                                    }
                                }
                            }
                            workBatch.BatchAlarm = true;
                        }
                        break;
                    case SystemEnum.AlarmEnum.Abnormal://称重出现异常
                        // Abnormal refers to this scale's own buckets: ScaleNo 3 gives buckets 5
                        // and 6. Both Abnormal and NoMeasurement lead to error level 2, where the
                        // set value is recorded in place of the measured one.
                        int AbnormalsmallBucket = ScaleNo * 2 - 1;
                        int AbnormalmaxBucket = ScaleNo * 2;
                        i = QueueWorkBatchs.Count - ScaleNo;
                        if (i >= 0 && i < QueueWorkBatchs.Count)
                        {
                            WorkBatch workBatch = QueueWorkBatchs.ElementAt(i);
                            if (workBatch.listBucketFormulas != null)
                            {
                                var ErrmaxWeighinghModel = workBatch.listBucketFormulas.Where(c => c.ConduitSerialNo == AbnormalmaxBucket).FirstOrDefault();
                                var ErrminWeighinghModel = workBatch.listBucketFormulas.Where(c => c.ConduitSerialNo == AbnormalsmallBucket).FirstOrDefault();
                                if (ErrmaxWeighinghModel != null)
                                {
                                    ErrmaxWeighinghModel.AlarmType = SystemEnum.AlarmEnum.Abnormal;
                                    workBatch.listBucketFormulas.Where(c => c.ConduitSerialNo >= AbnormalmaxBucket).ToList().ForEach(err => err.AlarmType = SystemEnum.AlarmEnum.NoMeasurement);
                                }
                                if (ErrminWeighinghModel != null)
                                {
                                    ErrminWeighinghModel.AlarmType = SystemEnum.AlarmEnum.Abnormal;
                                }
                            }
                            workBatch.BatchAlarm = true;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }

        /// <summary>
        /// Maps an alarm to the scale whose display and batch it concerns. The base then receives
        /// the call with the snapshot from ShowScaleAlarm, or with null for None, OtherAlarm and
        /// unlisted types.
        /// </summary>
        protected override void OnAlarm(AlarmEnum AlarmType, int BucketNo, int ScaleNo, bool AlarmFlag, string AlarmNo, object obj)
        {
            try
            {
                WorkBatch workBatch = null;
                switch (AlarmType)
                {
                    case SystemEnum.AlarmEnum.None://正常
                        break;
                    case SystemEnum.AlarmEnum.TimeOut://计量超时
                    case SystemEnum.AlarmEnum.MeasuringSurplus://计量溢出
                        // Timeout and surplus arrive with a bucket number and are converted to its
                        // scale, for example bucket 8 to scale 4. A bucket of 0 or less gives
                        // scale 0 and skips the display update.
                        int bucketCount = (int)Math.Ceiling(BucketNo / 2.0);
                        if (bucketCount > 0)
                        {
                            workBatch = ShowScaleAlarm(AlarmType, bucketCount, AlarmFlag);
                        }
                        break;
                    case SystemEnum.AlarmEnum.ScaleWeightChecking://称重核查
                    case SystemEnum.AlarmEnum.MotorOverload://电机过载
                    case SystemEnum.AlarmEnum.Abnormal://称重出现异常
                    case SystemEnum.AlarmEnum.StableTimeOut://等待稳定超时
                        // These alarms already carry the scale number.
                        workBatch = ShowScaleAlarm(AlarmType, ScaleNo, AlarmFlag);
                        break;
                    case SystemEnum.AlarmEnum.OtherAlarm://外部设备故障（尚未应用此类型）
                        break;
                }
                // The base is called for every alarm type, including None.
                base.OnAlarm(AlarmType, BucketNo, ScaleNo, AlarmFlag, AlarmNo, workBatch);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }

        /// <summary>
        /// 刷新电子秤报警样式
        /// </summary>
        /// <param name="AlarmType">报警类型</param>
        /// <param name="ScaleNo">电子秤编号</param>
        /// <param name="AlarmFlag">报警开关</param>
        private WorkBatch ShowScaleAlarm(AlarmEnum AlarmType, int ScaleNo, bool AlarmFlag)
        {
            // This snapshot is returned even when nothing is copied into it. Callers get an empty
            // batch when the alarm is cleared, when the scale has no queue entry, when the batch
            // is not weighing, or when a step throws.
            WorkBatch workBatchAlarm = new WorkBatch();
            try
            {
                Type typeMeasuringRealValue = MeasuringRealValue.GetType();//通过反射属性运行时创建
                PropertyInfo _PropertyInfo = null;
                // Uses the same name lookup as the schedule refresh. Scales outside 1 to 12 update
                // no display but still reach the queue logic below.
                switch (ScaleNo)
                {
                    case 1:
                        _PropertyInfo = typeMeasuringRealValue.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_01");
                        break;
                    case 2:
                        _PropertyInfo = typeMeasuringRealValue.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_02");
                        break;
                    case 3:
                        _PropertyInfo = typeMeasuringRealValue.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_03");
                        break;
                    case 4:
                        _PropertyInfo = typeMeasuringRealValue.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_04");
                        break;
                    case 5:
                        _PropertyInfo = typeMeasuringRealValue.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_05");
                        break;
                    case 6:
                        _PropertyInfo = typeMeasuringRealValue.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_06");
                        break;
                    case 7:
                        _PropertyInfo = typeMeasuringRealValue.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_07");
                        break;
                    case 8:
                        _PropertyInfo = typeMeasuringRealValue.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_08");
                        break;
                    case 9:
                        _PropertyInfo = typeMeasuringRealValue.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_09");
                        break;
                    case 10:
                        _PropertyInfo = typeMeasuringRealValue.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_10");
                        break;
                    case 11:
                        _PropertyInfo = typeMeasuringRealValue.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_11");
                        break;
                    case 12:
                        _PropertyInfo = typeMeasuringRealValue.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_12");
                        break;
                }
                if (_PropertyInfo != null)
                {
                    object _object = _PropertyInfo.GetValue(MeasuringRealValue, null);
                    MeasuringScaleRealValueNotify measuringScaleRealValueNotify = (MeasuringScaleRealValueNotify)_object;
                    measuringScaleRealValueNotify.ScaleAlarm = AlarmFlag;
                }
                // Only raising an alarm touches the batch. Clearing an alarm resets the display
                // flag, and the AlarmType entries stay on the batch.
                if (AlarmFlag)
                {
                    int i = QueueWorkBatchs.Count - ScaleNo;
                    if (i >= 0 && i < QueueWorkBatchs.Count)
                    {
                        WorkBatch workBatch = QueueWorkBatchs.ElementAt(i);
                        if (workBatch.isWeighing)
                        {
                            workBatchAlarm.WorkOrderNo = workBatch.WorkOrderNo;
                            workBatchAlarm.CurrentBatch = workBatch.CurrentBatch;

                            // Each raise appends to the list, so the same type can appear more
                            // than once.
                            if (workBatch.AlarmType != null)//任意桶报警
                            {
                                workBatch.AlarmType.Add(AlarmType);
                            }
                            else
                            {
                                workBatch.AlarmType = new List<AlarmEnum>();
                                workBatch.AlarmType.Add(AlarmType);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
            return workBatchAlarm;
        }

        /// <summary>
        /// Uses the same bucket-to-scale pairing as OnBucketWeighingValue. Readings go through
        /// UpdateQueueMeasuringBucketWeighing, which also refreshes the scale display and logs a
        /// real-time record; nothing is dequeued here.
        /// </summary>
        protected override void MeasuringFlagStateOFF(Dictionary<int, double> dItemValues)
        {
            try
            {
                base.MeasuringFlagStateOFF(dItemValues);

                foreach (var item in dItemValues.Keys)
                {
                    switch (item)
                    {
                        case 1://1桶
                            UpdateQueueMeasuringBucketWeighing(1, 1, dItemValues[item]);
                            break;
                        case 2://2桶
                            UpdateQueueMeasuringBucketWeighing(1, 2, dItemValues[item]);
                            break;
                        case 3://3桶
                            UpdateQueueMeasuringBucketWeighing(2, 3, dItemValues[item]);
                            break;
                        case 4://4桶
                            UpdateQueueMeasuringBucketWeighing(2, 4, dItemValues[item]);
                            break;
                        case 5://5桶
                            UpdateQueueMeasuringBucketWeighing(3, 5, dItemValues[item]);
                            break;
                        case 6://6桶
                            UpdateQueueMeasuringBucketWeighing(3, 6, dItemValues[item]);
                            break;
                        case 7://7桶
                            UpdateQueueMeasuringBucketWeighing(4, 7, dItemValues[item]);
                            break;
                        case 8://8桶
                            UpdateQueueMeasuringBucketWeighing(4, 8, dItemValues[item]);
                            break;
                        case 9://9桶
                            UpdateQueueMeasuringBucketWeighing(5, 9, dItemValues[item]);
                            break;
                        case 10://10桶
                            UpdateQueueMeasuringBucketWeighing(5, 10, dItemValues[item]);
                            break;
                        case 11://11桶
                            UpdateQueueMeasuringBucketWeighing(6, 11, dItemValues[item]);
                            break;
                        case 12://12桶
                            UpdateQueueMeasuringBucketWeighing(6, 12, dItemValues[item]);
                            break;
                        case 13://13桶
                            UpdateQueueMeasuringBucketWeighing(7, 13, dItemValues[item]);
                            break;
                        case 14://14桶
                            UpdateQueueMeasuringBucketWeighing(7, 14, dItemValues[item]);
                            break;
                        case 15://15桶
                            UpdateQueueMeasuringBucketWeighing(8, 15, dItemValues[item]);
                            break;
                        case 16://16桶
                            UpdateQueueMeasuringBucketWeighing(8, 16, dItemValues[item]);
                            break;
                        case 17://17桶
                            UpdateQueueMeasuringBucketWeighing(9, 17, dItemValues[item]);
                            break;
                        case 18://18桶
                            UpdateQueueMeasuringBucketWeighing(9, 18, dItemValues[item]);
                            break;
                        case 19://19桶
                            UpdateQueueMeasuringBucketWeighing(10, 19, dItemValues[item]);
                            break;
                        case 20://20桶
                            UpdateQueueMeasuringBucketWeighing(10, 20, dItemValues[item]);
                            break;
                        case 21://21桶
                            UpdateQueueMeasuringBucketWeighing(11, 21, dItemValues[item]);
                            break;
                        case 22://22桶
                            UpdateQueueMeasuringBucketWeighing(11, 22, dItemValues[item]);
                            break;
                        case 23://23桶
                            UpdateQueueMeasuringBucketWeighing(12, 23, dItemValues[item]);
                            break;
                        case 24://24桶
                            UpdateQueueMeasuringBucketWeighing(12, 24, dItemValues[item]);
                            break;

                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }

        private void UpdateQueueMeasuringBucketWeighing(int ScaleNo, int ConduitSerialNo, double bucketWeighing)
        {
            try
            {
                // Finds the batch exactly as UpdateQueueBucketWeighing does, via index Count -
                // ScaleNo.
                int i = QueueWorkBatchs.Count - ScaleNo;
                if (i >= 0 && i < QueueWorkBatchs.Count)
                {
                    WorkBatch workBatch = QueueWorkBatchs.ElementAt(i);
                    if (workBatch != null && workBatch.listBucketFormulas != null)
                    {
                        var bucketWeighinghModel = workBatch.listBucketFormulas.Where(c => c.ConduitSerialNo == ConduitSerialNo).FirstOrDefault();
                        if (bucketWeighinghModel != null)
                        {
                            bucketWeighinghModel.ActualValue = (decimal)bucketWeighing;
                            // Runs after the new value is stored, so the refresh includes it. The
                            // real-time record carries only the work order, batch, channel,
                            // material and weight.
                            RefreshMeasuringScaleRealValue(ScaleNo);
                            WeighingRecordModel weighingRecordModel = new WeighingRecordModel();
                            weighingRecordModel.WorkOrderNo = workBatch.WorkOrderNo;
                            weighingRecordModel.Batch = workBatch.CurrentBatch;
                            weighingRecordModel.ChannelNo = bucketWeighinghModel.ConduitNo;
                            weighingRecordModel.MaterialNo = bucketWeighinghModel.MaterialNo;
                            weighingRecordModel.WeighingValue = (decimal)bucketWeighing;
                            AddRealTimeWeighingRecord(weighingRecordModel);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }

        protected override void MeasuringFlagStateON(int BucketNo)
        {
            try
            {
                // The bucket now being measured is converted to its scale: bucket 7 gives scale 4
                // and index Count - 4.
                int bucket = (int)Math.Ceiling(BucketNo / 2.0);
                int i = QueueWorkBatchs.Count - bucket;
                if (i >= 0 && i < QueueWorkBatchs.Count)
                {
                    WorkBatch workBatch = QueueWorkBatchs.ElementAt(i);
                    // The bucket's work order is updated even when the batch has no formulas.
                    UpdateMeasuringBucketWorkOrderNo(workBatch.WorkOrderNo, BucketNo);
                    if (workBatch.listBucketFormulas != null)
                    {
                        var bucketWeighinghModel = workBatch.listBucketFormulas.Where(c => c.ConduitSerialNo == BucketNo).FirstOrDefault();
                        if (bucketWeighinghModel != null)
                        {
                            // Stores this bucket's set value on the batch;
                            // ONRefreshMeasuringScaleRealValue reports it, multiplied by 1000, as
                            // the scale's current set value.
                            workBatch.SetValue = bucketWeighinghModel.SetValue;
                            RefreshMeasuringScaleRealValue(bucket);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }

        protected override void ONRefreshMeasuringScaleRealValue(int ScaleNo, MeasuringScaleRealValueNotify measuringScaleRealValue)
        {
            try
            {
                // Fills the given notify object from the batch at this scale: the current bucket's
                // set value, the batch alarm flag, and the cumulative actual total over buckets 1
                // to 2 * ScaleNo, both values multiplied by 1000. A scale outside the queue leaves
                // the object unchanged.
                int i = QueueWorkBatchs.Count - ScaleNo;
                if (i >= 0 && i < QueueWorkBatchs.Count)
                {
                    WorkBatch workBatch = QueueWorkBatchs.ElementAt(i);
                    measuringScaleRealValue.SetValue = (decimal)(workBatch.SetValue * 1000);
                    measuringScaleRealValue.BatchAlarm = workBatch.BatchAlarm;
                    measuringScaleRealValue.ActualTotalValue = (decimal)(workBatch.listBucketFormulas.Where(cs => cs.ConduitSerialNo <= 2 * ScaleNo).Sum(s => s.ActualValue * 1000));
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }

        public override void ONFormulaWrite(FormulaDetailModel FormulaDetailModel)
        {
            try
            {
                // Assigns the scale before the base writes the formula line. Conduit 7 gives 3.5,
                // rounded up to scale 4, and conduit 8 also gives scale 4.
                FormulaDetailModel.ScaleNo = (int)Math.Ceiling((double)FormulaDetailModel.ConduitSerialNo / 2.0);
                base.ONFormulaWrite(FormulaDetailModel);
            }
            catch (Exception ex)
            {

                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }
    }
}
