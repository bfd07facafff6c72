namespace OPC.FendaFen.Business.CustomMachine
{
    using AutoScale.BLL;
    using AutoScale.BLL.Forms;
    using AutoScale.Model;
    using global::Common;
    using OPC.FendaFen.Business.Common.SystemManage;
    using static OPC.FendaFen.Business.Common.SystemManage.PrintBarcode;
    using OPC.FendaFen.Business.CustomModel;
    using OPC.FendaFen.Business.CustomScale;
    using OPC.FendaFen.Business.PropertyUI;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing.Printing;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    [TemplatePart(Name="PART_ButtonStart", Type=typeof(Button))]
    public partial class CustomTemplate : Control
    {
        public delegate void ButtonActionEventArgs(object obj);

        public delegate bool CustomActionEventArgs(object obj);

        public delegate void MSResetEventArgs(object obj);

        public delegate void MSWorkOrderBatchChangeEventArgs();

        public delegate void MaterialStockChangeEventArgs(object obj);

        public delegate void WorkOrderBarcodePrintArgs(string WorkOrderNo);

        public delegate void WorkOrderBatchChangeEventArgs(string workOrderNo, int Batch);

        public delegate void WorkOrderStateChangeEventArgs(object obj);

        /// <summary>
        /// 料斗库存报警检查完成事件
        /// </summary>
        public event MaterialStockChangeEventArgs CheckOrder;

        private void bckWorkerAlarm_RunWorkerCompleted(object send, RunWorkerCompletedEventArgs args)
        {
            // CheckOrder is raised with null when the alarm check finishes, whether or not the
            // work succeeded. The worker is disposed afterwards.
            if (this.CheckOrder != null)
            {
                this.CheckOrder(null);
            }
            BackgroundWorker worker = (BackgroundWorker)send;
            worker.Dispose();
        }

        private void bckWorkerAlarmSingle_RunWorkerCompleted(object send, RunWorkerCompletedEventArgs args)
        {
            BackgroundWorker worker = (BackgroundWorker)send;
            worker.Dispose();
        }

        private void bckWorkerCheckOrderAlarmCount_RunWorkerCompleted(object send, RunWorkerCompletedEventArgs args)
        {
            if (this.CheckOrder != null)
            {
                this.CheckOrder(null);
            }
            BackgroundWorker worker = (BackgroundWorker)send;
            worker.Dispose();
        }

        private void bckWorkerPrintBarcode_RunWorkerCompleted(object send, RunWorkerCompletedEventArgs args)
        {
            BackgroundWorker worker = (BackgroundWorker)send;
            worker.Dispose();
        }

        private sealed partial class BucketsAlarmCheck
        {
            public CustomTemplate customTemplate;
            public bool isInitLoad;

            public void BucketsAlarm_DoWork(object send, DoWorkEventArgs args)
            {
                try
                {
                    DataSet bucketsQty = this.customTemplate.bmb.GetBucketsQty();
                    Type type = this.customTemplate.bucketRealValueNotify.BucketParameterNotify.GetType();

                    PropertyInfo[] properties = type.GetProperties();
                    bool isAlarm = false;
                    if ((properties != null) && (properties.Count<PropertyInfo>() > 0))
                    {
                        foreach (DataRow row in bucketsQty.Tables[0].Rows)
                        {
                            PropertyInfo stockProperty = null;
                            PropertyInfo lowLevelProperty = null;
                            // Property names can't contain '.', so the dot in the bucket number
                            // becomes '_'. For example, "NO.03" looks up "BucketNoStock_NO_03"
                            // here and "LowLevel_NO_03" below.
                            stockProperty = properties.FirstOrDefault<PropertyInfo>(x => x.Name == ("BucketNoStock_" + row["BucketNo"].ToString().Replace('.', '_')));
                            lowLevelProperty = properties.FirstOrDefault<PropertyInfo>(x => x.Name == ("LowLevel_" + row["BucketNo"].ToString().Replace('.', '_')));
                            if (stockProperty != null)
                            {
                                // "{0:N0}" rounds to a whole number with group separators in the
                                // current culture, e.g. 12345.6 shows as "12,346".
                                stockProperty.SetValue(this.customTemplate.bucketRealValueNotify.BucketParameterNotify, string.Format("{0:N0}", double.Parse(row["Qty"].ToString())), null);
                            }
                            if (lowLevelProperty != null)
                            {
                                string str = string.Format("NO.{0:00}", this.customTemplate.systemSetting.EachScaleBucketNum * this.customTemplate.systemSetting.ScaleNum);
                                // The bucket number and the limit are compared as text, so this
                                // matches numeric order only while both use the two-digit "NO.xx"
                                // form. For example, 6 buckets per scale and 2 scales give
                                // "NO.12", so "NO.01" to "NO.12" are checked and the later buckets
                                // are skipped.
                                if (string.Compare(row["BucketNo"].ToString(), str) <= 0)
                                {
                                    lowLevelProperty.SetValue(this.customTemplate.bucketRealValueNotify.BucketParameterNotify, (this.customTemplate.systemSetting.BucketLowGaugeValue > double.Parse(row["Qty"].ToString())), null);
                                    // One low bucket is enough to raise the alarm for the whole
                                    // machine. The test is strict, so stock equal to
                                    // BucketLowGaugeValue is not low.
                                    isAlarm = isAlarm || (this.customTemplate.systemSetting.BucketLowGaugeValue > double.Parse(row["Qty"].ToString()));
                                }
                            }
                        }
                    }
                    // On the first load the alarm state is always written so the controller starts
                    // in step. After that it is written only when it differs from Alarm.PCAlarm,
                    // which avoids repeated writes on every check.
                    if (this.isInitLoad)
                    {
                        this.customTemplate.arrLog = new ArrayList();
                        this.customTemplate.arrLog.Add(string.Format("写入报警isAlarm:{0}", isAlarm.ToString()));
                        Log.GetIns().WriteReadmeLog(this.customTemplate.arrLog, Log.LogType.DEBUG_BASICFUNCTION);

                        this.customTemplate.PCAlarmWrite(isAlarm);
                    }
                    else
                    {
                        this.customTemplate.arrLog = new ArrayList();
                        this.customTemplate.arrLog.Add(string.Format("写入报警前判断Alarm.PCAlarm:{0} isAlarm:{1}", this.customTemplate.Alarm.PCAlarm.ToString(), isAlarm.ToString()));
                        Log.GetIns().WriteReadmeLog(this.customTemplate.arrLog, Log.LogType.DEBUG_BASICFUNCTION);

                        if (this.customTemplate.Alarm.PCAlarm != isAlarm)
                        {
                            this.customTemplate.arrLog = new ArrayList();
                            this.customTemplate.arrLog.Add(string.Format("判断后写入报警isAlarm:{0}", isAlarm.ToString()));
                            Log.GetIns().WriteReadmeLog(this.customTemplate.arrLog, Log.LogType.DEBUG_BASICFUNCTION);

                            this.customTemplate.PCAlarmWrite(isAlarm);
                        }
                    }
                }
                catch (Exception exception)
                {
                    // A Qty that double.Parse rejects ends the loop here. The remaining buckets
                    // are not updated and no alarm state is written on this pass.
                    Log.GetIns().WriteErrorLog(exception, Log.LogType.LOGIC);
                }
            }
        }

        private sealed class AlarmRecordWork
        {
            public CustomTemplate owner;
            public OPC.FendaFen.Business.Common.SystemManage.SystemEnum.AlarmEnum AlarmType;
            public string AlarmNo;
            public object obj;

            public void DoWork(object send, DoWorkEventArgs args)
            {
                AutoScale.Model.AlarmModel alarmModel;
                OPC.FendaFen.Business.CustomModel.WorkBatch nextingWorkBatch;
                try
                {
                    alarmModel = new AlarmModel();
                    alarmModel.AlarmCode = ((int)this.AlarmType).ToString();
                    alarmModel.AlarmMsg = this.AlarmNo;
                    alarmModel.WorkOrderNo = "";
                    alarmModel.Batch = 0;
                    // With no batch, or with an object that is not a WorkBatch, the alarm is still
                    // saved with an empty work order and batch 0.
                    if (this.obj != null)
                    {
                        try
                        {
                            nextingWorkBatch = (OPC.FendaFen.Business.CustomModel.WorkBatch)this.obj;
                            alarmModel.WorkOrderNo = nextingWorkBatch.WorkOrderNo;
                            alarmModel.Batch = nextingWorkBatch.CurrentBatch;
                        }
                        catch (Exception e)
                        {
                            Log.GetIns().WriteErrorLog(e, Log.LogType.OTHER);
                        }
                    }
                    // This runs on a worker thread. Any failure is only logged, so the caller
                    // never learns that the alarm was not stored.
                    this.owner.b_alarm.AddAlarm(alarmModel);
                }
                catch (Exception e)
                {
                    Log.GetIns().WriteErrorLog(e, Log.LogType.LOGIC);
                }
            }
        }

        private sealed class BarcodeCodeSetter
        {
            public CustomTemplate owner;
            public AutoScale.Model.WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel;

            public void SetCode(PrintCode code)
            {
                // The barcode from the completion model is copied into the print code as it
                // stands, and an empty barcode stays empty.
                code.Code = this.workOrderCompletionBarcodeModel.Barcode;
            }
        }

        private sealed class PrintWordCellMatcher
        {
            public int row;
            public int column;

            public bool IsCellWord(PrintWord name)
            {
                // Cell keys have the form "Row{row}_{column}", e.g. row 2, column 3 gives
                // "Row2_3".
                return name.Key == ("Row" + this.row + "_" + this.column);
            }

            public bool IsCellWordKey(PrintWord name)
            {
                return name.Key == ("Row" + this.row + "_" + this.column);
            }
        }

        private sealed class ManualWeighingWork
        {
            public CustomTemplate owner;
            public Dictionary<int, double> dItemValues;

            public void DoWork(object send, DoWorkEventArgs args)
            {
                try
                {
                    if (this.dItemValues.Count > 0)
                    {
                        this.owner.arrLog = new ArrayList();
                        this.owner.arrLog.Add(string.Format("手动计量，开始保存数据，管道号{0},计量管道号{1}", this.owner.winManualMode.ConduitSerialNo, this.dItemValues.Keys.FirstOrDefault<int>()));
                        Log.GetIns().WriteReadmeLog(this.owner.arrLog, Log.LogType.DEBUG_BASICFUNCTION);

                        // Results are saved only when the first key matches the conduit open in
                        // the manual window. Readings for any other conduit are ignored.
                        if (this.dItemValues.Keys.FirstOrDefault<int>() == this.owner.winManualMode.ConduitSerialNo)
                        {
                            // The window gets the reading multiplied by 1000, e.g. 0.25 becomes
                            // 250. The stored record below keeps the unscaled value.
                            this.owner.winManualMode.WeighingComplete(this.dItemValues[this.owner.winManualMode.ConduitSerialNo] * 1000.0);

                            AutoScale.Model.WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel = new WorkOrderCompletionBarcodeModel();
                            workOrderCompletionBarcodeModel.listWeighingRecordModels = new List<WeighingRecordModel>();
                            workOrderCompletionBarcodeModel.ProductNo = this.owner.winManualMode.FormulaNo;
                            // Manual results have no real work order, so they are all saved under
                            // the fixed order "ManualWeighed", batch 1.
                            workOrderCompletionBarcodeModel.WorkOrderNo = "ManualWeighed";
                            workOrderCompletionBarcodeModel.Barcode = "";
                            workOrderCompletionBarcodeModel.Batch = 1;
                            workOrderCompletionBarcodeModel.OperatorID = this.owner.systemSetting.OperatorID;
                            AutoScale.Model.WeighingRecordModel listWReModel = new WeighingRecordModel();
                            listWReModel.WorkOrderNo = "ManualWeighed";
                            listWReModel.Batch = 1;
                            listWReModel.ChannelNo = this.owner.winManualMode.ConduitNo;
                            listWReModel.MaterialNo = this.owner.winManualMode.MaterialNo;
                            listWReModel.WeighingValue = (decimal)this.dItemValues[this.owner.winManualMode.ConduitSerialNo];
                            workOrderCompletionBarcodeModel.listWeighingRecordModels.Add(listWReModel);
                            // The real-time record is added before the full completion record that
                            // holds the same weighing.
                            this.owner.AddRealTimeWeighingRecord(listWReModel);
                            this.owner.AddWeighingRecord(workOrderCompletionBarcodeModel, null);
                        }
                    }
                }
                catch (Exception exception)
                {
                    Log.GetIns().WriteErrorLog(exception, Log.LogType.LOGIC);
                }
            }
        }

        private sealed class ScaleStartMatcher
        {
            public OPC.FendaFen.Business.CustomModel.WorkBatch scaleStart;
            public AutoScale.Model.WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel;

            /// <summary>
            /// This matches every batch of the work order. IsScaleStartNotify also requires the
            /// batch to match.
            /// </summary>
            public bool IsSameWorkOrder(AutoScale.Model.WorkOrderCompletionBarcodeModel w)
            {
                return w.WorkOrderNo == this.workOrderCompletionBarcodeModel.WorkOrderNo;
            }

            public bool IsScaleStartNotify(OPC.FendaFen.Business.PropertyUI.MS_WorkOrderNotify w)
            {
                return (w.WorkOrderNo == this.scaleStart.WorkOrderNo) && (w.Batch == this.scaleStart.CurrentBatch);
            }
        }

        private sealed class MSScaleStartMatcher
        {
            public OPC.FendaFen.Business.CustomModel.WorkBatch msScaleStart;

            public bool IsSameWorkOrder(AutoScale.Model.WorkOrderCompletionBarcodeModel w)
            {
                return w.WorkOrderNo == this.msScaleStart.WorkOrderNo;
            }

            public bool IsScaleStartNotify(OPC.FendaFen.Business.PropertyUI.MS_WorkOrderNotify w)
            {
                return (w.WorkOrderNo == this.msScaleStart.WorkOrderNo) && (w.Batch == this.msScaleStart.CurrentBatch);
            }
        }

#if ONLINE_MS_DIALOG // 需要 OnLineMSMsg 对话框，没有文件提供它，也没有代码创建 WorkOrderDialog，不编译
        private sealed class WorkOrderDialogState
        {
            public OnLineMSMsg onLineMSMsg;
            public string msg;
            public string sWorkOrderNo;
        }

        private sealed class WorkOrderDialog
        {
            public WorkOrderDialogState dialogState;
            public bool isWorkOrderEnd;
            public CustomTemplate owner;

            public void ShowWorkOrderDialog()
            {
                // The AH025 resource text is a format string, and {0} receives the work order
                // number.
                this.dialogState.onLineMSMsg = new OnLineMSMsg("ALARM", string.Format(Application.Current.FindResource("AH025").ToString(), this.dialogState.sWorkOrderNo), false, this.isWorkOrderEnd);
                this.dialogState.onLineMSMsg.WorkOrderEndEvent += () =>
                {
                    B_WorkOrder workOrder = new B_WorkOrder();
                    // A work order that CanBeEndWorkOrder rejects stays open. The operator only
                    // sees the AH026 message.
                    if (!workOrder.CanBeEndWorkOrder(this.dialogState.sWorkOrderNo))
                    {
                        this.dialogState.msg = Application.Current.FindResource("AH026").ToString();
                        MessageBox.Show(this.dialogState.msg);
                    }
                    else
                    {
                        workOrder.EndWorkOrder(this.dialogState.sWorkOrderNo);
                        // The list is refreshed before WorkOrderEnd is raised, so listeners see
                        // the order already ended.
                        B_MainForm.RefreshWorkOrderList();
                        if (this.owner.WorkOrderEnd != null) this.owner.WorkOrderEnd(this.dialogState.sWorkOrderNo);
                    }
                };
                this.dialogState.onLineMSMsg.WorkOrderStartEvent += this.StartWorkOrder;
                this.dialogState.onLineMSMsg.WorkOrderPrintBarcodeEvent += () =>
                {
                    // Printing the barcode raises the same WorkOrderEnd event without ending the
                    // order in the database.
                    if (this.owner.WorkOrderEnd != null) this.owner.WorkOrderEnd(this.dialogState.sWorkOrderNo);
                };
                // All handlers are attached first, because ShowDialog blocks until the dialog
                // closes.
                this.dialogState.onLineMSMsg.ShowDialog();
            }

            private void StartWorkOrder()
            {
                // The state is set to Ready and the system run only when GetWorkOrder succeeds.
                // Ready is set before SystemRun.
                if (this.owner.GetWorkOrder())
                {
                    this.owner.MState = Common.SystemManage.SystemEnum.RunningState.Ready;
                    this.owner.SystemRun();
                }
            }
        }
#endif
    }
}
