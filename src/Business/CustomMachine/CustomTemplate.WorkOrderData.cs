/*
 * Loads the current weighing work order into CurrentWorkOrder for this WPF control and refreshes
 * its per-channel thresholds. It also sets up the scale channel list and batch queue, and hands
 * records, order state, alarms and bin-to-material data to the data layer. InitScaleQueue builds
 * listConduitModels and QueueWorkBatchs from the system settings. GetWorkOrder then creates one
 * formula entry per channel in listConduitModels, so the queue must be initialised first for the
 * bucket list to be filled. Most of the other methods give their work to a BackgroundWorker and
 * return at once, and results reach the rest of the control through WorkOrderStateChange,
 * MaterialStockChange, SaveWeighingRecord and properties of
 * bucketRealValueNotify.BucketParameterNotify that are set by reflection. Exceptions reaching the
 * methods' own catch blocks are logged with LogType.plc rather than rethrown.
 */
using AutoScale.BLL;
using AutoScale.BLL.Forms;
using AutoScale.Model;
using Common;
using OPC.FendaFen.Business.Common;
using OPC.FendaFen.Business.Common.SystemManage;
using OPC.FendaFen.Business.CustomModel;
using OPC.FendaFen.Business.PropertyUI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;

namespace OPC.FendaFen.Business.CustomMachine
{
    using SystemEnum = OPC.FendaFen.Business.Common.SystemManage.SystemEnum;

    public partial class CustomTemplate : System.Windows.Controls.Control
    {
        #region 配方称量
        /// <summary>
        /// Rebuilds CurrentWorkOrder from the first group of rows returned by
        /// b_WorkOrder.GetWorkOrder(0). It returns true only when such a group exists; a null data
        /// set, no tables, an empty first table or any exception gives false. Dispose is called
        /// before the query, so it has already run when false comes back. The result is two lists:
        /// listBucketFormulas, with one entry per channel in listConduitModels, and
        /// listOutBucketFormulas, with the rows handled outside the channels.
        /// </summary>
        private bool GetWorkOrder()
        {
            bool _bReturn = false;

            try
            {
                CurrentWorkOrder.Dispose();

                //加载订单配方
                DataSet ds = b_WorkOrder.GetWorkOrder(0);
                if (ds != null && ds.Tables.Count > 0)
                {
                    // Only table 0 is read; any further tables in the data set are ignored.
                    List<FormulaDetailModel> listWorkOrderFormulaDetails = chFormulaDetailModel.ConvertToList(ds.Tables[0]);
                    // Rows are grouped on all eight header fields, so rows that differ in any one
                    // of them fall into separate groups, for example one work order with two
                    // different CurrentBatch values. GroupBy keeps groups in the order of each
                    // key's first row, so FirstOrDefault below picks the group that holds the
                    // first row of the table, and every other group is dropped.
                    var groupWorkOrderFormulaDetails = (from w in listWorkOrderFormulaDetails
                        group w by new
                            {
                                w.WorkOrderNo, w.ProductNo, w.FormulaNo, w.Batch, w.IsJump, w.DenseRank, w.CurrentBatch, w.BU_Code
                            } into g
                        select g).ToList();

                    // An empty table produces no groups, which is the only way to reach false here
                    // without an exception once a table exists.
                    if (groupWorkOrderFormulaDetails.Count > 0)
                    {
                        // The header is copied from the first group's key; FirstOrDefault cannot
                        // return null at this point because Count > 0 was just checked.
                        CurrentWorkOrder.BU_Code = groupWorkOrderFormulaDetails.FirstOrDefault().Key.BU_Code;
                        CurrentWorkOrder.CurrentBatch = groupWorkOrderFormulaDetails.FirstOrDefault().Key.CurrentBatch;
                        CurrentWorkOrder.Batch = groupWorkOrderFormulaDetails.FirstOrDefault().Key.Batch;
                        // FinishBatch starts at the total Batch value and StartBatch (below) at
                        // CurrentBatch, both read from the same key.
                        CurrentWorkOrder.FinishBatch = groupWorkOrderFormulaDetails.FirstOrDefault().Key.Batch;
                        CurrentWorkOrder.isComplete = true;
                        CurrentWorkOrder.ProductNo = groupWorkOrderFormulaDetails.FirstOrDefault().Key.ProductNo;
                        CurrentWorkOrder.StartBatch = groupWorkOrderFormulaDetails.FirstOrDefault().Key.CurrentBatch;
                        CurrentWorkOrder.WorkOrderNo = groupWorkOrderFormulaDetails.FirstOrDefault().Key.WorkOrderNo;
                        CurrentWorkOrder.FormulaNo = groupWorkOrderFormulaDetails.FirstOrDefault().Key.FormulaNo;
                        CurrentWorkOrder.IsJump = groupWorkOrderFormulaDetails.FirstOrDefault().Key.IsJump;
                        // Every successful load leaves the order in the WaitDownLoadFormula state,
                        // whatever its CurrentBatch is.
                        CurrentWorkOrder.WorkOrderMeasuring = SystemEnum.WorkOrderMeasuring.WaitDownLoadFormula;

                        // Both lists are recreated here, so entries from an earlier load are never
                        // mixed into this order.
                        CurrentWorkOrder.listBucketFormulas = new List<FormulaDetailModel>();
                        CurrentWorkOrder.listOutBucketFormulas = new List<FormulaDetailModel>();

                        // One entry is made per configured channel, in the order of
                        // listConduitModels, so listBucketFormulas has the same length as that
                        // list; if InitScaleQueue has not filled it, the bucket list stays empty.
                        foreach (ConduitModel c in listConduitModels)
                        {
                            FormulaDetailModel engagedFormulaDetail = new FormulaDetailModel();
                            engagedFormulaDetail.WorkOrderNo = CurrentWorkOrder.WorkOrderNo;
                            engagedFormulaDetail.FormulaNo = CurrentWorkOrder.FormulaNo;
                            engagedFormulaDetail.ProductNo = CurrentWorkOrder.ProductNo;
                            engagedFormulaDetail.ConduitNo = c.ConduitNo;
                            engagedFormulaDetail.ConduitSerialNo = c.ConduitSerialNo;

                            // The first group is searched for a row whose ConduitNo equals the
                            // channel's, and the break keeps the first match, so a later duplicate
                            // row for the same channel is ignored. A channel with no matching row
                            // keeps only the header fields, ConduitNo and ConduitSerialNo, with
                            // all weights left at their defaults.
                            foreach (FormulaDetailModel FormulaDetail in groupWorkOrderFormulaDetails.FirstOrDefault().ToList())
                            {
                                FormulaDetailModel old = FormulaDetail;
                                if (c.ConduitNo == old.ConduitNo)
                                {
                                    engagedFormulaDetail.ActualValue = old.ActualValue;
                                    engagedFormulaDetail.Batch = old.Batch;
                                    engagedFormulaDetail.BU_Code = old.BU_Code;
                                    engagedFormulaDetail.BucketNo = old.BucketNo;
                                    engagedFormulaDetail.CurrentBatch = old.CurrentBatch;
                                    engagedFormulaDetail.DenseRank = old.DenseRank;
                                    engagedFormulaDetail.IsJump = old.IsJump;
                                    engagedFormulaDetail.LineNo = old.LineNo;
                                    engagedFormulaDetail.MaterialNo = old.MaterialNo;
                                    engagedFormulaDetail.StartBatch = old.StartBatch;
                                    engagedFormulaDetail.SetValue = old.SetValue;
                                    engagedFormulaDetail.Speed1 = old.Speed1;
                                    // Speed2, Speed3, Drop and Inch are stored as the source value
                                    // subtracted from SetValue, clamped at zero. With SetValue
                                    // 10.0 and a source Speed2 of 2.0 the entry gets 8.0, while a
                                    // source value of 12.0 gives a negative difference and so 0.
                                    // Speed1 is copied unchanged.
                                    engagedFormulaDetail.Speed2 = old.SetValue - old.Speed2 > 0
                                        ? old.SetValue - old.Speed2
                                        : 0;
                                    engagedFormulaDetail.Speed3 = old.SetValue - old.Speed3 > 0
                                        ? old.SetValue - old.Speed3
                                        : 0;
                                    engagedFormulaDetail.Drop = old.SetValue - old.Drop > 0
                                        ? old.SetValue - old.Drop
                                        : 0;
                                    engagedFormulaDetail.Inch = old.SetValue - old.Inch > 0
                                        ? old.SetValue - old.Inch
                                        : 0;
                                    engagedFormulaDetail.Tolerance = old.Tolerance;
                                    // UpperLimit is SetValue plus Tolerance, for example 10.0 +
                                    // 0.5 = 10.5.
                                    engagedFormulaDetail.UpperLimit = old.SetValue + old.Tolerance;
                                    break;
                                }
                            }

                            CurrentWorkOrder.listBucketFormulas.Add(engagedFormulaDetail);
                        }

                        // The out-of-channel list is drawn from the same first group, so it
                        // belongs to the same order and batch as the bucket entries.
                        List<FormulaDetailModel> listOutWorkOrderFormulaDetails = new List<FormulaDetailModel>();
                        // With MSBucket set, rows whose ConduitNo starts with MT. are taken;
                        // otherwise rows with a null or empty ConduitNo are taken. No row can pass
                        // both filters, and a row with any other channel number can only appear in
                        // the bucket list.
                        if (systemSetting.MSBucket)
                        {
                            /*称量机物料秤总量设定*/
                            listOutWorkOrderFormulaDetails = groupWorkOrderFormulaDetails.FirstOrDefault().ToList()
                                .Where(cn => cn.ConduitNo != "" && cn.ConduitNo != null && cn.ConduitNo.StartsWith("MT.")).ToList();
                        }
                        else
                        {
                            listOutWorkOrderFormulaDetails = groupWorkOrderFormulaDetails.FirstOrDefault().ToList().Where(cn => cn.ConduitNo == "" || cn.ConduitNo == null).ToList();
                        }

                        foreach (FormulaDetailModel FormulaDetail in listOutWorkOrderFormulaDetails)
                        {
                            FormulaDetailModel old = FormulaDetail;
                            // Each out entry copies a narrower set of fields than a bucket entry:
                            // it gets no speed, drop or UpperLimit values, but it does get
                            // MaterialName and overproof bounds.
                            FormulaDetailModel engagedFormulaDetail = new FormulaDetailModel();
                            engagedFormulaDetail.WorkOrderNo = CurrentWorkOrder.WorkOrderNo;
                            engagedFormulaDetail.FormulaNo = CurrentWorkOrder.FormulaNo;
                            engagedFormulaDetail.Batch = old.Batch;
                            engagedFormulaDetail.ConduitNo = old.ConduitNo;
                            engagedFormulaDetail.CurrentBatch = old.CurrentBatch;
                            engagedFormulaDetail.MaterialNo = old.MaterialNo;
                            engagedFormulaDetail.MaterialName = old.MaterialName;
                            engagedFormulaDetail.SetValue = old.SetValue;
                            engagedFormulaDetail.Tolerance = old.Tolerance;
                            // The overproof band is SetValue plus and minus Tolerance, so 10.0
                            // with 0.5 gives 10.5 and 9.5.
                            engagedFormulaDetail.OverproofUp = old.SetValue + old.Tolerance;
                            engagedFormulaDetail.OverproofDown = old.SetValue - old.Tolerance;
                            // Every out entry starts in the Scale_Catch metering state.
                            engagedFormulaDetail.MaterialMeteringState = AutoScale.Model.ManualPC.MaterialMeteringStateEnum.Scale_Catch;
                            CurrentWorkOrder.listOutBucketFormulas.Add(engagedFormulaDetail);
                        }

                        _bReturn = true;


                    }
                    else
                    {
                        _bReturn = false;
                    }


                }
                else
                {
                    _bReturn = false;
                }


            }
            catch (Exception ex)
            {
                // Any exception, including one thrown after some fields were assigned, is logged
                // and reported as false, and CurrentWorkOrder keeps whatever was set before the
                // throw.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.plc);
                return false;
            }


            return _bReturn;
        }
        /// <summary>
        /// Refreshes the thresholds of the current order's bucket entries from
        /// b_WorkOrder.GetWorkOrderUpdateParameter. It returns true only when a data set with at
        /// least one table comes back and CurrentWorkOrder carries the given WorkOrderNo; a
        /// different number leaves the entries untouched and returns false. SetValue is not changed
        /// here, only the values derived from it.
        /// </summary>
        private bool UpdateFormulaDetail(string WorkOrderNo)
        {
            bool _bReturn = false;
            try
            {
                DataSet ds = b_WorkOrder.GetWorkOrderUpdateParameter(WorkOrderNo, null);
                if (ds != null && ds.Tables.Count > 0)
                {
                    if (CurrentWorkOrder != null && CurrentWorkOrder.WorkOrderNo == WorkOrderNo)
                    {
                        // Every bucket entry is compared with every row of table 0 on ChannelNo,
                        // with no break, so when two rows share a channel the last one wins.
                        foreach (FormulaDetailModel engagedFormulaDetail in CurrentWorkOrder.listBucketFormulas)
                        {
                            foreach (DataRow row in ds.Tables[0].Rows)
                            {
                                if (engagedFormulaDetail.ConduitNo == row["ChannelNo"].ToString())
                                {
                                    // This uses the same clamp as GetWorkOrder, now with the row's
                                    // Speed2, Speed3, Drop and Inch: SetValue 10.0 and a row
                                    // Speed3 of 0.5 give 9.5. decimal.Parse uses the current
                                    // culture, and a value it cannot read throws into the catch
                                    // below after earlier entries were already updated.
                                    engagedFormulaDetail.Speed2 = engagedFormulaDetail.SetValue - decimal.Parse(row["Speed2"].ToString()) > 0
                                        ? engagedFormulaDetail.SetValue - decimal.Parse(row["Speed2"].ToString())
                                        : 0;
                                    engagedFormulaDetail.Speed3 = engagedFormulaDetail.SetValue - decimal.Parse(row["Speed3"].ToString()) > 0
                                        ? engagedFormulaDetail.SetValue - decimal.Parse(row["Speed3"].ToString())
                                        : 0;
                                    engagedFormulaDetail.Drop = engagedFormulaDetail.SetValue - decimal.Parse(row["Drop"].ToString()) > 0
                                        ? engagedFormulaDetail.SetValue - decimal.Parse(row["Drop"].ToString())
                                        : 0;
                                    engagedFormulaDetail.Inch = engagedFormulaDetail.SetValue - decimal.Parse(row["Inch"].ToString()) > 0
                                        ? engagedFormulaDetail.SetValue - decimal.Parse(row["Inch"].ToString())
                                        : 0;
                                    engagedFormulaDetail.Tolerance = engagedFormulaDetail.Tolerance;
                                    // UpperLimit takes the row's Tolerance column, so SetValue
                                    // 10.0 with Tolerance 0.3 gives 10.3.
                                    engagedFormulaDetail.UpperLimit = engagedFormulaDetail.SetValue + decimal.Parse(row["Tolerance"].ToString());
                                }
                            }
                        }

                        // True is returned even when no row matched any channel.
                        _bReturn = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.plc);
                return false;
            }
            return _bReturn;
        }
        #endregion


        #region 称量参数记录归档管理
        /// <summary>
        /// 记录归档采用Backgroud线程方式操作，避免与称量线程资源抢占
        /// </summary>
        /// <param name="workOrderCompletionBarcodeModel"></param>
        /// <param name="StartQueueWorkBatch"></param>
        protected void AddWeighingRecord(WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel, WorkBatch StartQueueWorkBatch)
        {
            // The method returns as soon as the worker starts. DoWork clears isPackAway on each
            // non-null record in listWeighingRecords, and on listWeighingRecordsTH when it is
            // present. Only after that does RunWorkerCompleted call SaveWeighingRecord with both
            // arguments, so the save sees the cleared flags. RunWorkerCompleted also fires when
            // DoWork throws, so the save runs in that case too.
            try
            {
                //启用线程同步添加历史记录数据
                using (var bck = new System.ComponentModel.BackgroundWorker())
                {
                    bck.DoWork += (send, args) =>
                    {
                        foreach (WeighingRecordModel weighingRecordModel in StartQueueWorkBatch.listWeighingRecords)
                        {
                            if (weighingRecordModel != null)
                            {
                                weighingRecordModel.isPackAway = false;
                            }
                        }

                        if (StartQueueWorkBatch.listWeighingRecordsTH != null)
                        {
                            StartQueueWorkBatch.listWeighingRecordsTH.isPackAway = false;
                        }
                    };

                    bck.RunWorkerCompleted += (send, args) =>
                    {
                        this.SaveWeighingRecord(workOrderCompletionBarcodeModel, StartQueueWorkBatch);
                    };
                    bck.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.plc);
            }
        }


        /// <summary>
        /// Fire-and-forget: SaveRealTimeWeighingRecord runs on a worker thread and the caller gets
        /// no result. An exception inside it ends up in the worker's Error, which the empty
        /// completion handler does not read, and the outer catch only sees failures while the
        /// worker is being set up.
        /// </summary>
        protected void AddRealTimeWeighingRecord(WeighingRecordModel weighingRecordModel)
        {
            try
            {
                //启用线程同步添加历史记录数据
                var bck = new System.ComponentModel.BackgroundWorker();
                bck.DoWork += (send, args) =>
                {
                    this.SaveRealTimeWeighingRecord(weighingRecordModel);
                };
                bck.RunWorkerCompleted += (_send, _args) =>
                {

                };
                bck.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.plc);
            }
        }

        /// <summary>
        /// Writes the new state through b_WorkOrder.UpdateWorkOrderState on a worker thread and
        /// returns immediately, so callers cannot assume the database is updated when this method
        /// returns.
        /// </summary>
        protected void UpdateWorkOrderState(string strWorkOrderNo, int OrderState)
        {
            try
            {
                var bck = new System.ComponentModel.BackgroundWorker();
                bck.DoWork += (send, args) =>
                {
                    b_WorkOrder.UpdateWorkOrderState(strWorkOrderNo, OrderState);
                };
                bck.RunWorkerCompleted += (_send, _args) =>
                    {
                        // WorkOrderStateChange runs after the worker finishes, whether or not
                        // UpdateWorkOrderState threw, and is given null.
                        if (WorkOrderStateChange != null)
                        {
                            WorkOrderStateChange(null);
                        }

                    };
                bck.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.plc);
            }
        }


        #endregion
        #region 根据视觉条码查询物料库存信息
        /// <summary>
        /// 获取物料库货位  单线投料机器必须设置好绑定关系，屏蔽以下获取方式，直接使用绑定关系
        /// 1、物料库进出库绑定 更新 物料料目绑定关系
        /// 2、称量系统读取绑定关系
        /// </summary>
        /// <param name="isInitLoad"></param>
        public void GetMaterialStock(bool isInitLoad)
        {
            // The stock list comes from one of two sources, chosen by
            // EnableSolidMaterial_TraySorted and both queried by MachineID. Each row's BucketNo is
            // turned into a property name, and that property on BucketParameterNotify receives the
            // row's PartNo. A second worker runs BucketsAlarmCheck from this worker's completion
            // handler, so the alarm check starts only after the stock load has finished or failed.
            try
            {
                using (var bck = new System.ComponentModel.BackgroundWorker())
                {
                    bck.DoWork += (send, args) =>
                    {
                        DataSet ds = null;
                        if (systemSetting.EnableSolidMaterial_TraySorted)
                        {
                            ds = _bLTP_MRP_SolidMaterial_TraySorted.GetMaterialStockList(systemSetting.MachineID);
                        }
                        else
                        {
                            ds = _bLTP_MRP_HOPPER_MaterialBarcode.GetTrayMaterialStockList(systemSetting.MachineID);
                        }


                        // A null data set throws here on the worker thread. The error lands in
                        // args.Error, which the completion handler does not read.
                        if (ds.Tables.Count > 0)
                        {
                            // Properties are read once per call and reused for every row.
                            System.Type t = bucketRealValueNotify.BucketParameterNotify.GetType();
                            PropertyInfo[] pis = t.GetProperties();
                            if (pis != null && pis.Count() > 0)
                            {
                                foreach (DataRow dr in ds.Tables[0].Rows)
                                {
                                    foreach (PropertyInfo _pi in pis)
                                    {
                                        //取称量箱
                                        if (dr["BucketNo"] != null)
                                        {
                                            // The name is MaterialNo_ plus BucketNo with dots
                                            // turned into underscores, so BucketNo NO.03 targets
                                            // MaterialNo_NO_03. A row whose bucket has no such
                                            // property changes nothing, and the break stops the
                                            // scan at the first match, so a later row for the same
                                            // bucket overwrites an earlier one.
                                            if ("MaterialNo_" + dr["BucketNo"].ToString().Replace('.', '_') == _pi.Name)
                                            {
                                                // arrLog is a field of the control and is reassigned
                                                // here on the worker thread, so it is shared with
                                                // any other code that uses it.
                                                arrLog = new ArrayList();
                                                arrLog.Add("加载" + dr["BucketNo"].ToString());
                                                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.systemconfig, "test");
                                                // A null PartNo becomes an empty string; otherwise
                                                // its ToString value is stored.
                                                _pi.SetValue(bucketRealValueNotify.BucketParameterNotify, dr["PartNo"] == null ? "" : dr["PartNo"].ToString(), null);
                                                break;
                                            }
                                        }
                                    }
                                }
                            }

                            // Unlike in GetMaterialBucket, MaterialStockChange is invoked on the worker thread,
                            // with this as the argument, and only when a table was returned.
                            if (MaterialStockChange != null)
                            {
                                MaterialStockChange(this);
                            }

                        }
                    };
                    bck.RunWorkerCompleted += (_send, _args) =>
                    {
                        // 库存加载后检查料斗低位报警
                        System.ComponentModel.BackgroundWorker bckAlarm = new System.ComponentModel.BackgroundWorker();
                        // isInitLoad is passed unchanged to BucketsAlarmCheck together with this
                        // control, and the alarm worker's completion goes to
                        // bckWorkerAlarm_RunWorkerCompleted.
                        bckAlarm.DoWork += new BucketsAlarmCheck { customTemplate = this, isInitLoad = isInitLoad }.BucketsAlarm_DoWork;
                        bckAlarm.RunWorkerCompleted += bckWorkerAlarm_RunWorkerCompleted;
                        bckAlarm.RunWorkerAsync();
                    };
                    bck.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.plc);
            }
        }

        #endregion
        #region 获取称量机箱物料信息
        /// <summary>
        /// Performs the same bin-to-part load as GetMaterialStock, but from GetMaterialBuckets. The
        /// inner try logs DoWork errors, and MaterialStockChange(null) still runs in the completion handler after a
        /// failure.
        /// </summary>
        public void GetMaterialBucket()
        {
            try
            {
                var bck = new System.ComponentModel.BackgroundWorker();
                bck.DoWork += (send, args) =>
                {
                    try
                    {
                        // The result of bmb.GetMaterialBuckets is not checked for null or for a
                        // table count, so either case throws into the inner catch and the
                        // properties keep their previous values.
                        DataSet ds = bmb.GetMaterialBuckets(systemSetting.MachineID);

                        System.Type t = bucketRealValueNotify.BucketParameterNotify.GetType();
                        PropertyInfo[] pis = t.GetProperties();
                        if (pis != null && pis.Count() > 0)
                        {
                            foreach (DataRow dr in ds.Tables[0].Rows)
                            {
                                foreach (PropertyInfo _pi in pis)
                                {
                                    //取称量箱
                                    if (dr["BucketNo"] != null)
                                    {

                                        if ("MaterialNo_" + dr["BucketNo"].ToString().Replace('.', '_') == _pi.Name)
                                        {

                                            arrLog = new ArrayList();
                                            arrLog.Add("加载" + dr["BucketNo"].ToString());
                                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.systemconfig, "test");
                                            _pi.SetValue(bucketRealValueNotify.BucketParameterNotify, dr["PartNo"] == null ? "" : dr["PartNo"].ToString(), null);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.plc);
                    }
                };
                bck.RunWorkerCompleted += (_send, _args) =>
                {
                    if (MaterialStockChange != null)
                    {
                        MaterialStockChange(null);
                    }
                };
                bck.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.plc);
            }
        }

        /// <summary>
        /// Sets the 24 lock indicators showBucketLock_NO_01 to showBucketLock_NO_24 on
        /// BucketParameterNotify to Visible when FoolProofing is on and to Hidden when it is off.
        /// It runs on the calling thread, and the count is fixed at 24, independent of ScaleNum or
        /// EachScaleBucketNum. In WPF, Hidden keeps the indicator's layout space, unlike Collapsed.
        /// </summary>
        private void ShowLockBucket()
        {
            try
            {
                // The reflected property list only serves as a check that the type has properties;
                // the assignments below are made directly.
                System.Type t = bucketRealValueNotify.BucketParameterNotify.GetType();
                PropertyInfo[] pis = t.GetProperties();
                if (pis != null && pis.Count() > 0)
                {
                    for (int i = 1; i <= 24; i++)
                    {
                        switch (i)
                        {
                            case 1:
                                bucketRealValueNotify.BucketParameterNotify.showBucketLock_NO_01 = systemSetting.FoolProofing ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
                                break;
                            case 2:
                                bucketRealValueNotify.BucketParameterNotify.showBucketLock_NO_02 = systemSetting.FoolProofing ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
                                break;
                            case 3:
                                bucketRealValueNotify.BucketParameterNotify.showBucketLock_NO_03 = systemSetting.FoolProofing ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
                                break;
                            case 4:
                                bucketRealValueNotify.BucketParameterNotify.showBucketLock_NO_04 = systemSetting.FoolProofing ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
                                break;
                            case 5:
                                bucketRealValueNotify.BucketParameterNotify.showBucketLock_NO_05 = systemSetting.FoolProofing ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
                                break;
                            case 6:
                                bucketRealValueNotify.BucketParameterNotify.showBucketLock_NO_06 = systemSetting.FoolProofing ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
                                break;
                            case 7:
                                bucketRealValueNotify.BucketParameterNotify.showBucketLock_NO_07 = systemSetting.FoolProofing ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
                                break;
                            case 8:
                                bucketRealValueNotify.BucketParameterNotify.showBucketLock_NO_08 = systemSetting.FoolProofing ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
                                break;
                            case 9:
                                bucketRealValueNotify.BucketParameterNotify.showBucketLock_NO_09 = systemSetting.FoolProofing ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
                                break;
                            case 10:
                                bucketRealValueNotify.BucketParameterNotify.showBucketLock_NO_10 = systemSetting.FoolProofing ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
                                break;
                            case 11:
                                bucketRealValueNotify.BucketParameterNotify.showBucketLock_NO_11 = systemSetting.FoolProofing ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
                                break;
                            case 12:
                                bucketRealValueNotify.BucketParameterNotify.showBucketLock_NO_12 = systemSetting.FoolProofing ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
                                break;
                            case 13:
                                bucketRealValueNotify.BucketParameterNotify.showBucketLock_NO_13 = systemSetting.FoolProofing ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
                                break;
                            case 14:
                                bucketRealValueNotify.BucketParameterNotify.showBucketLock_NO_14 = systemSetting.FoolProofing ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
                                break;
                            case 15:
                                bucketRealValueNotify.BucketParameterNotify.showBucketLock_NO_15 = systemSetting.FoolProofing ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
                                break;
                            case 16:
                                bucketRealValueNotify.BucketParameterNotify.showBucketLock_NO_16 = systemSetting.FoolProofing ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
                                break;
                            case 17:
                                bucketRealValueNotify.BucketParameterNotify.showBucketLock_NO_17 = systemSetting.FoolProofing ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
                                break;
                            case 18:
                                bucketRealValueNotify.BucketParameterNotify.showBucketLock_NO_18 = systemSetting.FoolProofing ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
                                break;
                            case 19:
                                bucketRealValueNotify.BucketParameterNotify.showBucketLock_NO_19 = systemSetting.FoolProofing ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
                                break;
                            case 20:
                                bucketRealValueNotify.BucketParameterNotify.showBucketLock_NO_20 = systemSetting.FoolProofing ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
                                break;
                            case 21:
                                bucketRealValueNotify.BucketParameterNotify.showBucketLock_NO_21 = systemSetting.FoolProofing ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
                                break;
                            case 22:
                                bucketRealValueNotify.BucketParameterNotify.showBucketLock_NO_22 = systemSetting.FoolProofing ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
                                break;
                            case 23:
                                bucketRealValueNotify.BucketParameterNotify.showBucketLock_NO_23 = systemSetting.FoolProofing ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
                                break;
                            case 24:
                                bucketRealValueNotify.BucketParameterNotify.showBucketLock_NO_24 = systemSetting.FoolProofing ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
                                break;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.plc);
            }
        }
        #endregion


        #region 异常处理
        /// <summary>
        /// Hands the alarm to _bSS_WeighingMachine_Alarm.AddAlarm on a worker thread, adding this
        /// machine's MachineID, and returns at once. obj defaults to null and is passed through
        /// unchanged. Errors inside AddAlarm go to the worker's Error and are not logged here.
        /// </summary>
        private void AddAlarm(SystemEnum.AlarmEnum AlarmType, int BucketNo, int ScaleNo, bool AlarmFlag, string AlarmNo, Object obj = null)
        {
            try
            {
                using (var bck = new System.ComponentModel.BackgroundWorker())
                {
                    bck.DoWork += (send, args) =>
                    {
                        _bSS_WeighingMachine_Alarm.AddAlarm(AlarmType, BucketNo, ScaleNo, AlarmFlag, AlarmNo, systemSetting.MachineID, obj);
                    };
                    bck.RunWorkerCompleted += (_send, _args) =>
                    {

                    };
                    bck.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.plc);
            }
        }

        #endregion

        #region 称量通用方法
        /// <summary>
        /// Rebuilds the channel list and the batch queue from the settings. Both are cleared first,
        /// so a second call replaces rather than appends. GetWorkOrder creates one bucket entry per
        /// channel built here, so this must run before an order is loaded.
        /// </summary>
        private void InitScaleQueue()
        {
            try
            {
                listConduitModels.Clear();
                // The channel count is ScaleNum times EachScaleBucketNum, so 2 scales with 12
                // buckets each give 24 channels, and a zero or negative product leaves the list
                // empty.
                int intScales = systemSetting.ScaleNum * systemSetting.EachScaleBucketNum;

                for (int i = 0; i < intScales; i++)
                {
                    ConduitModel conduitModel = new ConduitModel();
                    // Channel and bucket numbers are identical, 1-based and padded to two digits:
                    // i = 0 gives NO.01 and i = 11 gives NO.12, while from 100 on the number grows
                    // to three digits. These strings are what GetWorkOrder matches against each
                    // row's ConduitNo.
                    conduitModel.ConduitNo = "NO." + (i + 1).ToString("00");
                    conduitModel.BucketNo = "NO." + (i + 1).ToString("00");
                    conduitModel.ConduitSerialNo = i + 1;
                    listConduitModels.Add(conduitModel);
                }

                // One WorkBatch is queued per scale, not per channel, and each starts with
                // isWeighing false.
                QueueWorkBatchs.Clear();
                for (int i = 0; i < systemSetting.ScaleNum; i++)
                {
                    WorkBatch workBatch = new WorkBatch();
                    workBatch.isWeighing = false;
                    QueueWorkBatchs.Enqueue(workBatch);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.plc);
            }
        }
        /// <summary>
        /// Resets each batch already in QueueWorkBatchs through its Dispose without removing it, so
        /// the queue keeps its length and order, and then asks the display to refresh. Nothing
        /// happens when the queue is null.
        /// </summary>
        private void InitQueueDispose()
        {
            //1 、加载订单前 先进行配料通道的销毁清空--只有满足通道选择条件的转交给下一秤去配料
            try
            {
                if (QueueWorkBatchs != null)
                {
                    for (int i = 0; i < QueueWorkBatchs.Count; i++)
                    {
                        // A Queue has no indexer, so ElementAt walks from the head to reach
                        // position i.
                        QueueWorkBatchs.ElementAt(i).Dispose();  //销毁、重置配料参数
                    }

                    //加载界面显示
                    ONRefreshWorkOrderBatchSchedule();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.plc);
            }

        }


        #endregion

    }
}
