/*
 * Keeps the queue batch, live scale readings and printed labels in step with the current work
 * order. UpdateEndQueue copies the current order's header and formula rows into a queue batch. On
 * the first run it also updates the order state and refreshes the batch schedule, and in every
 * successful case it reports the order and batch through QueueChange. PrintBarcode fills and
 * prints the completion label, including the 2D code when barcode creation is on for the matching
 * factory code, and then calls PrintErrorBarcode when any weighing record is flagged. Every method
 * here catches and logs its own exceptions to the custom error log rather than passing them to the
 * caller.
 */
using OPC.FendaFen.Business.Common.SystemManage.SystemClass;
using OPC.FendaFen.Business.Common.SystemManage.SystemEnum;
using OPC.FendaFen.Business.CustomModel;
using OPC.FendaFen.Business.PropertyUI;
using AutoScale.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using OPC.FendaFen.Business.Common.SystemManage;
using global::Common;
using System.Reflection;
using System.Data;

namespace OPC.FendaFen.Business.CustomMachine
{
    public partial class CustomTemplate : Control
    {
        /// <summary>
        /// 将当前工单数据写入队尾批次
        /// </summary>
        private bool UpdateEndQueue(WorkBatch queueWorkBatch, bool isFirstRun)
        {
            // Stays false unless the copy below finishes, so a null current order or a failure
            // while copying makes the method return false.
            var result = false;
            try
            {
                // With no current work order, nothing is copied, no state change happens and no
                // WorkOrderBatchChange is raised.
                if (this.CurrentWorkOrder != null)
                {

                    // The queue batch takes the current order's batch counters and identifiers, so
                    // it describes the same order and batch that are being weighed now.
                    queueWorkBatch.CurrentBatch = CurrentWorkOrder.CurrentBatch;
                    queueWorkBatch.Batch = CurrentWorkOrder.Batch;
                    queueWorkBatch.FinishBatch = CurrentWorkOrder.FinishBatch;
                    queueWorkBatch.ProductNo = CurrentWorkOrder.ProductNo;
                    queueWorkBatch.WorkOrderNo = CurrentWorkOrder.WorkOrderNo;
                    queueWorkBatch.FormulaNo = CurrentWorkOrder.FormulaNo;
                    // The queue entry is always marked as a weighing batch and not an empty
                    // barrel, whatever the current order holds for these flags.
                    queueWorkBatch.isEmptyBarrel = false;
                    queueWorkBatch.isWeighing = true;
                    queueWorkBatch.isComplete = CurrentWorkOrder.isComplete;

                    // A fresh list of new FormulaDetailModel objects is built, so the queue batch
                    // does not share formula row objects with the current order. Unlike the
                    // out-bucket list below, this list has no null check: a null
                    // listBucketFormulas throws, is logged, and the method returns false.
                    queueWorkBatch.listBucketFormulas = new List<FormulaDetailModel>();
                    foreach (var item in CurrentWorkOrder.listBucketFormulas)
                    {
                        // The 'as' cast yields null for an item of another type, and reading c
                        // then throws into the catch below, so the method returns false.
                        FormulaDetailModel c = item as FormulaDetailModel;
                        FormulaDetailModel a = new FormulaDetailModel();
                        a.ActualValue = c.ActualValue;
                        a.Batch = c.Batch;
                        a.BU_Code = c.BU_Code;
                        a.MaterialNo = c.MaterialNo;
                        a.BucketNo = c.BucketNo;
                        a.ConduitNo = c.ConduitNo;
                        a.ConduitSerialNo = c.ConduitSerialNo;
                        a.CurrentBatch = c.CurrentBatch;
                        a.DenseRank = c.DenseRank;
                        a.IsJump = c.IsJump;
                        a.LineNo = c.LineNo;
                        a.StartBatch = c.StartBatch;
                        a.SetValue = c.SetValue;

                        
                        a.Speed1 = c.Speed1;
                        a.Speed2 = c.Speed2;
                        a.Speed3 = c.Speed3;
                        a.Drop = c.Drop;
                        a.Inch = c.Inch;

                        a.Tolerance = c.Tolerance;
                        a.UpperLimit = c.UpperLimit;
                        queueWorkBatch.listBucketFormulas.Add(a);
                    }

                    // Only conduit, set value, tolerance, material and overproof limits are copied
                    // for out-bucket rows. A null source list leaves an empty list on the queue
                    // batch, never null.
                    queueWorkBatch.listOutBucketFormulas = new List<FormulaDetailModel>();
                    if (CurrentWorkOrder.listOutBucketFormulas != null)
                    {
                        foreach (var item in CurrentWorkOrder.listOutBucketFormulas)
                        {
                            FormulaDetailModel c = item as FormulaDetailModel;
                            FormulaDetailModel a = new FormulaDetailModel();
                            a.ConduitNo = c.ConduitNo;
                            a.SetValue = c.SetValue;

                            a.Tolerance = c.Tolerance;

                            a.MaterialNo = c.MaterialNo;
                            a.MaterialName = c.MaterialName;
                            a.OverproofUp = c.OverproofUp;
                            a.OverproofDown = c.OverproofDown;

                          
                            
                            queueWorkBatch.listOutBucketFormulas.Add(a);
                        }
                    }
                    // Set before the first-run step and the notification, so an exception thrown
                    // by them is logged and the method still returns true.
                    result = true;

                    //isFirstRun 是否第一次运行
                    if (isFirstRun)
                    {
                        // The order state is written with code 2 and the schedule is refreshed
                        // only on the first run, so later calls for the same order just refresh
                        // the queue data.
                        this.UpdateWorkOrderState(CurrentWorkOrder.WorkOrderNo, 2);
                        this.ONRefreshWorkOrderBatchSchedule();
                    }
                    // Reports the current batch number, not the total batch count, to
                    // WorkOrderBatchChange listeners.
                    this.QueueChange(CurrentWorkOrder.WorkOrderNo, CurrentWorkOrder.CurrentBatch);
                }
                return result;
            }
            catch (Exception e)
            {
                // The error is logged instead of rethrown, so the caller learns of the failure
                // only through the returned flag.
                Log.GetIns().WriteErrorLog(e, Log.LogType.CustomErrorLog);
                return result;
            }
        }
        /// <summary>
        /// Raises WorkOrderBatchChange with the given work order number and batch.
        /// </summary>
        private void QueueChange(string WorkOrderNo, int Batch)
        {
            // With no handler attached to WorkOrderBatchChange, the change is not reported.
            if (WorkOrderBatchChange != null)
            {
                WorkOrderBatchChange(WorkOrderNo, Batch);
            }
        }
        protected void RefreshMeasuringScaleRealValue(int ScaleNo)
        {
            try
            {
                // Scale readings are read by reflection from MeasuringRealValue, one property per
                // scale, picked by name from the scale number.
                var MeasuringRealValueType = MeasuringRealValue.GetType();
                PropertyInfo propertyInfo = null;
                // Scale numbers 1 to 12 map to a property name with a two-digit suffix; for
                // example, ScaleNo 7 selects MeasuringScaleRealValue_NO_07. Any other number
                // matches no case and leaves propertyInfo null.
                switch (ScaleNo)
                {
                    case 1:
                        propertyInfo = MeasuringRealValueType.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_01");
                        break;
                    case 2:
                        propertyInfo = MeasuringRealValueType.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_02");
                        break;
                    case 3:
                        propertyInfo = MeasuringRealValueType.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_03");
                        break;
                    case 4:
                        propertyInfo = MeasuringRealValueType.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_04");
                        break;
                    case 5:
                        propertyInfo = MeasuringRealValueType.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_05");
                        break;
                    case 6:
                        propertyInfo = MeasuringRealValueType.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_06");
                        break;
                    case 7:
                        propertyInfo = MeasuringRealValueType.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_07");
                        break;
                    case 8:
                        propertyInfo = MeasuringRealValueType.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_08");
                        break;
                    case 9:
                        propertyInfo = MeasuringRealValueType.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_09");
                        break;
                    case 10:
                        propertyInfo = MeasuringRealValueType.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_10");
                        break;
                    case 11:
                        propertyInfo = MeasuringRealValueType.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_11");
                        break;
                    case 12:
                        propertyInfo = MeasuringRealValueType.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_12");
                        break;


                }
                // When no property matched, nothing is refreshed and no error is logged.
                if (propertyInfo != null)
                {
                    var obj = propertyInfo.GetValue(MeasuringRealValue, null);
                    // A value of another type makes this cast throw, and the exception is logged
                    // by the catch below. A null value is passed on to
                    // ONRefreshMeasuringScaleRealValue as null.
                    MeasuringScaleRealValueNotify objMeasuringScaleRealValue = (MeasuringScaleRealValueNotify)obj;
                    this.ONRefreshMeasuringScaleRealValue(ScaleNo, objMeasuringScaleRealValue);
                }
            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.CustomErrorLog);
            }
        }
        /// <summary>
        /// 打印条码
        /// <param name="workOrderCompletionBarcodeModel">工单完工条码数据源</param>
        /// </summary>
        private void PrintBarcode(WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel)
        {
            try
            {
                // Nothing is filled or printed unless printing is enabled in the settings and a
                // completion label template is loaded.
                if (systemSetting.PrintBarcode==true)
                {

                
                if (printBarcode != null)
                {
                    if (printBarcode.printWords != null)
                    {
                        // Each text item's Text is a label that is looked up as an application
                        // resource key, and the found resource, or else the raw text, is placed in
                        // front of the value. Items whose Key matches no case keep their previous
                        // Content.
                        foreach (var item in printBarcode.printWords)
                        {
                            string name = item.Text;
                            name = Application.Current.TryFindResource(name) == null ? name : Application.Current.TryFindResource(name).ToString();
                            string content = name;
                            switch (item.Key)
                            {
                                case "WorkCommand":
                                    item.Content = content + workOrderCompletionBarcodeModel.WorkOrderNo;
                                    break;
                                case "Batch":
                                    item.Content = content + workOrderCompletionBarcodeModel.Batch;
                                    break;
                                case "FormulaName":
                                    item.Content = content + workOrderCompletionBarcodeModel.ProductNo;
                                    break;
                                case "MaterialPackageWeight":
                                    // Both record lists are summed, multiplied by 1000 and printed
                                    // in grams; for example, in-bucket values 0.25 and 0.5 plus an
                                    // outside value 0.1 give 750 + 100 = 850 g. A null list adds
                                    // 0.
                                    double weighingWeightTotal = 0;
                                    weighingWeightTotal =
                                        (workOrderCompletionBarcodeModel.listWeighingRecordModels != null ?
                                       workOrderCompletionBarcodeModel.listWeighingRecordModels.Sum(av => Convert.ToDouble(av.WeighingValue)) * 1000 : 0)
                                       +
                                       (workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels != null ?
                                        workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels.Sum(av => Convert.ToDouble(av.WeighingValue)) * 1000 : 0);
                                    item.Content = content + weighingWeightTotal + " g";
                                    break;
                                case "MachineName":
                                    item.Content = content + systemSetting.MachineID;
                                    break;
                                case "WeighingTime":
                                    item.Content = content + DateTime.Now.ToString(DateFormatConst.ShowLongDateTimeFormat);
                                    break;
                                case "EffectiveTime": //条码有效时间为7天
                                    item.Content = content + DateTime.Now.AddDays(7).ToString(DateFormatConst.ShowDateFormat);
                                    break;
                                case "Barcode":
                                    // The barcode text appears only when barcode creation is on
                                    // and the upper-cased factory code equals
                                    // Mtd.FactoryCode2DBarcode. In any other case the whole item,
                                    // label included, is blanked.
                                    if (systemSetting.CreateBarcode && systemSetting.FactoryCode.ToUpper() == Mtd.FactoryCode2DBarcode)
                                    {
                                        item.Content = content + workOrderCompletionBarcodeModel.Barcode;
                                    }
                                    else
                                    {
                                        item.Content = string.Empty;
                                    }
                                    break;

                            }
                        }
                    }
                    if (printBarcode.printCodes != null)
                    {

                        printBarcode.printCodes.ForEach(c =>
                        {
                        });
                    }
                    // 2D code content is built under the same condition as the printed barcode
                    // text, and only when both 2D lists hold at least one entry.
                    if (systemSetting.CreateBarcode && systemSetting.FactoryCode.ToUpper() == Mtd.FactoryCode2DBarcode)
                    {
                        if (printBarcode.print2DCodeTypes != null && printBarcode.print2DCodes != null
                            && printBarcode.print2DCodeTypes.Count > 0 && printBarcode.print2DCodes.Count > 0)
                        {
                            // Supplies the product number, customer order number and formula name
                            // for the code, looked up by work order number and batch.
                            var dt = b_WeighingRecord.GetPrint2DBarcode(workOrderCompletionBarcodeModel.WorkOrderNo, workOrderCompletionBarcodeModel.Batch);

                            // Only the first row is used. An empty table throws here, and the
                            // catch then stops the whole label from printing.
                            DataRow dr = dt.Rows[0];
                            // Only types with ValidFlag set get their Text refreshed, in ascending
                            // Order. Types not matched by a case keep the Text they already had.
                            foreach (var barcode in printBarcode.print2DCodeTypes.Where(ww => ww.ValidFlag == true).OrderBy(order=>order.Order))
                            {
                                switch (barcode.Type)
                                {
                                    case "CompletionBarcode":
                                        barcode.Text = workOrderCompletionBarcodeModel.Barcode;
                                        break;
                                    case "ProductNo":
                                        barcode.Text = dr["ProductNo"].ToString();
                                        break;
                                    case "CusWorkOrderNo":
                                        barcode.Text = dr["CusWorkOrderNo"].ToString();
                                        break;
                                    case "WorkOrderNo":
                                        barcode.Text = workOrderCompletionBarcodeModel.WorkOrderNo;
                                        break;
                                    case "Batch":
                                        barcode.Text = workOrderCompletionBarcodeModel.Batch.ToString();
                                        break;
                                    case "FormulaCode":
                                        barcode.Text = workOrderCompletionBarcodeModel.ProductNo;
                                        break;
                                    case "FormulaName":
                                        barcode.Text = dr["FormulaName"].ToString();
                                        break;
                                    case "PartClass":
                                        barcode.Text = "2";
                                        break;
                                    // This weight counts the in-bucket records only, unlike the
                                    // MaterialPackageWeight text item, which also adds the outside
                                    // records.
                                    case "WeighingWeight":
                                        barcode.Text = (workOrderCompletionBarcodeModel.listWeighingRecordModels != null ?
                                        workOrderCompletionBarcodeModel.listWeighingRecordModels.Sum(av => Convert.ToDouble(av.WeighingValue)) * 1000 : 0).ToString();
                                        break;
                                    case "Unit":
                                        barcode.Text = "g";
                                        break;
                                    case "WeighingTime":
                                        barcode.Text = DateTime.Now.ToString(barcode.Format);
                                        break;
                                    // The 2D code expiry uses the configured
                                    // CompletedBarcodeExDateAddDays offset and the type's own
                                    // Format, while the EffectiveTime text item above always adds
                                    // 7 days.
                                    case "ExDate":
                                        barcode.Text =
                                            DateTime.Now.AddDays(systemSetting.CompletedBarcodeExDateAddDays).ToString(barcode.Format);
                                        break;
                                    case "MachineNo":
                                        barcode.Text = systemSetting.MachineID.ToString();
                                        break;
                                    case "Retain1":
                                        barcode.Text = string.Empty;
                                        break;
                                    case "Retain2":
                                        barcode.Text = string.Empty;
                                        break;
                                    case "Retain3":
                                        barcode.Text = string.Empty;
                                        break;
                                }

                            }

                            // Each 2D code receives the same comma-joined text of the valid types
                            // in Order; for example, valid types WorkOrderNo, Batch and Unit give
                            // "A100,3,g". Invalid types are left out of the join.
                            printBarcode.print2DCodes.ForEach(b => b.Code = string.Join(",", printBarcode.print2DCodeTypes.Where(ww=>ww.ValidFlag==true).OrderBy(order => order.Order).Select(barcode1 => barcode1.Text)));
                        }
                    }

                    //打印条码
                    printBarcode.TSCBarcodePrint();

                    // Runs only after the completion label has gone to the printer, so an error
                    // label follows the normal label.
                    if (workOrderCompletionBarcodeModel.listWeighingRecordModels != null)
                    {
                        // Any record with a nonzero IsError triggers the extra error label. A null
                        // record list never does.
                        int errorCount = workOrderCompletionBarcodeModel.listWeighingRecordModels.Where(err => err.IsError != 0).Count();
                        if (errorCount > 0)
                        {
                            PrintErrorBarcode(workOrderCompletionBarcodeModel);
                        }
                    }
                }
            }
            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.CustomErrorLog);

            }
        }

        /// <summary>
        /// 打印条码
        /// <param name="workOrderCompletionBarcodeModel">工单完工条码数据源</param>
        /// </summary>
        private void PrintErrorBarcode(WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel)
        {
            try
            {
                // Printing must be enabled and an error label template must be loaded. If the
                // template has no text items, the label is still printed, with nothing filled in.
                if (systemSetting.PrintBarcode==true)
                {

                
                if (printErrorBarcode != null)
                {
                    if (printErrorBarcode.printWords != null)
                    {
                        // Every item is cleared first, so text left from an earlier error label
                        // never reaches this one, and items with no matching data print blank.
                        printErrorBarcode.printWords.ForEach(c => c.Content = "");
                        if (workOrderCompletionBarcodeModel.listWeighingRecordModels != null)
                        {
                            // Unlike PrintBarcode, these labels use the item's raw Text with no
                            // resource lookup.
                            var workCommand = printErrorBarcode.printWords.Where(name => name.Key == "WorkCommand").FirstOrDefault();
                            if (workCommand != null)
                            {
                                var content = workCommand.Text;
                                workCommand.Content = content + workOrderCompletionBarcodeModel.WorkOrderNo;
                            }

                            var Batch = printErrorBarcode.printWords.Where(name => name.Key == "Batch").FirstOrDefault();
                            if (Batch != null)
                            {
                                var content = Batch.Text;
                                Batch.Content = content + workOrderCompletionBarcodeModel.Batch;
                            }

                            var RowError = printErrorBarcode.printWords.Where(name => name.Key == "RowError").FirstOrDefault();
                            if (RowError != null)
                            {
                                // Only the first record with PrintError 1 is shown in the RowError
                                // item, as AlarmStation followed by its value in grams. If no
                                // record has that flag, the item stays blank.
                                var err = workOrderCompletionBarcodeModel.listWeighingRecordModels.Where(pe => pe.PrintError == 1).FirstOrDefault();
                                if (err != null)
                                {
                                    RowError.Content = workOrderCompletionBarcodeModel.AlarmStation + Convert.ToDouble(err.WeighingValue * 1000) + " g";

                                }
                            }
                            // Records with PrintError 2 fill a grid in ChannelNo_Sort order, four
                            // per row and up to five rows. From the sixth row on, no case matches,
                            // so any further flagged records are not printed. For example, the
                            // sixth flagged record lands in row 2, column 2.
                            var row = 1;
                            var column = 1;
                            foreach (var item in workOrderCompletionBarcodeModel.listWeighingRecordModels.OrderBy(cns => cns.ChannelNo_Sort))
                            {
                                if (item.PrintError == 2)
                                {
                                    switch (row)
                                    {
                                        case 1:
                                        case 2:
                                        case 3:
                                        case 4:
                                        case 5:
                                            switch (column)
                                            {
                                                case 1:
                                                case 2:
                                                case 3:
                                                    // Columns 1 to 3 use keys of the form
                                                    // ChannelName{row}-{column}. If the template lacks
                                                    // that key, the slot is skipped but the column still
                                                    // advances.
                                                    var Error1 = printErrorBarcode.printWords.Where(e1 => e1.Key == "ChannelName" + row + "-" + column).FirstOrDefault();
                                                    if (Error1 != null)
                                                    {
                                                        Error1.Content = "[" + item.ChannelNo_Sort + "]" + Convert.ToDouble(item.WeighingValue * 1000) + " g";
                                                    }
                                                    column += 1;
                                                    break;
                                                // The fourth column uses a key of the form
                                                // Name{row}-4 instead, then wraps to column 1 of the
                                                // next row.
                                                case 4:
                                                    var Error2 = printErrorBarcode.printWords.Where(e2 => e2.Key == "Name" + row + "-" + column).FirstOrDefault();
                                                    if (Error2 != null)
                                                    {
                                                        Error2.Content = "[" + item.ChannelNo_Sort + "]" + Convert.ToDouble(item.WeighingValue * 1000) + " g";
                                                    }
                                                    column = 1;
                                                    row += 1;
                                                    break;
                                            }
                                            break;
                                    }
                                }

                            }
                        }
                    }
                    // Printing happens even when the record list was null, in which case the label
                    // holds only the cleared items.
                    printErrorBarcode.TSCBarcodePrint();

                }
            }
            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.CustomErrorLog);
            }
        }
        /// <summary>
        /// Switches the machine between automatic and manual running based on its current state.
        /// </summary>
        public void AutoManualMode()
        {
            try
            {
                // From IDLE it calls Auto_Maunal(false), and from MANUAL it calls
                // Auto_Maunal(true). Any other running state is left unchanged.
                if (MState == RunningState.IDLE)
                {
                    this.Auto_Maunal(false);
                }
                else if (MState == RunningState.MANUAL)
                {
                    this.Auto_Maunal(true);
                }
            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.CustomErrorLog);
            }
        }
    }
}
