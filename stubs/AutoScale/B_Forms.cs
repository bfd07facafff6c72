// Stands in for the maker's business layer AutoScale.BLL.Forms (work orders, weighing records,
// bins, alarms), working over the AutoScale.BLL.Store data set.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using AutoScale.Model;

namespace AutoScale.BLL.Forms
{
    /// <summary>
    /// 工单
    /// </summary>
    public class B_WorkOrder
    {
        /// <summary>
        /// The recipe rows (FormulaDetailModel column names) of the pending line orders (state 0,
        /// no MachineCode) in store order; DenseRank numbers the orders. lineNo 0 takes the rows of
        /// every line.
        /// </summary>
        public DataSet GetWorkOrder(int lineNo)
        {
            return Store.Run(false, ds =>
            {
                DataTable dt = new DataTable("Table");
                foreach (string c in new[] { "WorkOrderNo", "ProductNo", "FormulaNo", "Batch", "IsJump", "DenseRank", "CurrentBatch", "StartBatch", "BU_Code",
                    "LineNo", "ConduitNo", "BucketNo", "MaterialNo", "MaterialName", "SetValue", "Speed1", "Speed2", "Speed3", "Drop", "Inch", "Tolerance", "ActualValue" })
                    dt.Columns.Add(c);
                int rank = 0;
                foreach (DataRow wo in Store.Rows(ds, "WorkOrder").Where(r => Store.Int(r, "State") == 0 && Store.Text(r, "MachineCode") == ""))
                {
                    rank++;
                    foreach (DataRow fd in Store.Rows(ds, "FormulaDetail").Where(r => Store.Text(r, "WorkOrderNo") == Store.Text(wo, "WorkOrderNo")
                        && (lineNo == 0 || Store.Int(r, "LineNo") == lineNo)))
                    {
                        DataRow row = dt.NewRow();
                        foreach (DataColumn c in dt.Columns)
                            row[c] = c.ColumnName == "DenseRank" ? rank.ToString() : wo.Table.Columns.Contains(c.ColumnName) ? wo[c.ColumnName] : fd[c.ColumnName];
                        dt.Rows.Add(row);
                    }
                }
                DataSet result = new DataSet();
                result.Tables.Add(dt);
                return result;
            });
        }

        /// <summary>
        /// The order's current stage parameters per conduit: ChannelNo, Speed2, Speed3, Drop,
        /// Inch, Tolerance; channelNo null takes every conduit.
        /// </summary>
        public DataSet GetWorkOrderUpdateParameter(string workOrderNo, string channelNo)
        {
            return Store.Run(false, ds =>
            {
                DataSet result = Store.Table(Store.Rows(ds, "FormulaDetail").Where(r => Store.Text(r, "WorkOrderNo") == workOrderNo
                    && (channelNo == null || Store.Text(r, "ConduitNo") == channelNo)), "ConduitNo", "Speed2", "Speed3", "Drop", "Inch", "Tolerance");
                result.Tables[0].Columns["ConduitNo"].ColumnName = "ChannelNo";
                return result;
            });
        }

        /// <summary>
        /// Sets the order's state (2 processing, 3 ended, 1 ended abnormally); workOrderNo "" sets
        /// every processing order. False when there is no such order.
        /// </summary>
        public bool UpdateWorkOrderState(string workOrderNo, int state)
        {
            return Store.Run(true, ds =>
            {
                List<DataRow> orders = Store.Rows(ds, "WorkOrder").Where(r => workOrderNo == "" ? Store.Int(r, "State") == 2 : Store.Text(r, "WorkOrderNo") == workOrderNo).ToList();
                foreach (DataRow wo in orders) Store.Set(wo, "State", state);
                return orders.Count > 0;
            });
        }
    }

    /// <summary>
    /// 称量纪录
    /// </summary>
    public class B_WeighingRecord
    {
        /// <summary>
        /// Records the batch with its bucket lines and its outside lines.
        /// </summary>
        public bool AddWeighingRecord(WorkOrderCompletionBarcodeModel m)
        {
            return Store.Run(true, ds => AddRecord(ds, m, m.listWeighingRecordModels, "Bucket") & AddRecord(ds, m, m.listOutsideWeighingRecordModels, "Outside"));
        }

        /// <summary>
        /// Records the batch with its outside lines (isOutside) or its bucket lines.
        /// </summary>
        public bool AddWeighingRecord(WorkOrderCompletionBarcodeModel m, bool isOutside)
        {
            return Store.Run(true, ds => isOutside ? AddRecord(ds, m, m.listOutsideWeighingRecordModels, "Outside") : AddRecord(ds, m, m.listWeighingRecordModels, "Bucket"));
        }

        /// <summary>
        /// Adds the batch header once (work order + batch) and appends the lines; the header's
        /// Weight is the sum of all its lines, and the order's CurrentBatch moves past the batch.
        /// </summary>
        private static bool AddRecord(DataSet ds, WorkOrderCompletionBarcodeModel m, List<WeighingRecordModel> lines, string kind)
        {
            string now = DateTime.Now.ToString("s");
            DataRow head = Store.Rows(ds, "WeighingRecord").FirstOrDefault(r => Store.Text(r, "WorkOrderNo") == m.WorkOrderNo && Store.Int(r, "Batch") == m.Batch)
                ?? Store.Add(ds, "WeighingRecord", "WorkOrderNo", m.WorkOrderNo, "Batch", m.Batch, "ProductNo", m.ProductNo, "OperatorID", m.OperatorID,
                    "Barcode", m.Barcode, "AlarmStation", m.AlarmStation, "RecordTime", now);
            foreach (WeighingRecordModel w in lines ?? new List<WeighingRecordModel>())
                AddLine(ds, m.WorkOrderNo, m.Batch, kind, w);
            Store.Set(head, "Weight", Store.Rows(ds, "WeighingRecordDetail").Where(r => Store.Text(r, "WorkOrderNo") == m.WorkOrderNo
                && Store.Int(r, "Batch") == m.Batch && Store.Text(r, "Kind") != "RealTime").Sum(r => Store.Dec(r, "WeighingValue")));
            DataRow wo = Store.WorkOrder(ds, m.WorkOrderNo);
            if (wo != null && Store.Int(wo, "CurrentBatch") <= m.Batch)
                Store.Set(wo, "CurrentBatch", Math.Min(m.Batch + 1, Store.Int(wo, "Batch")));
            return true;
        }

        private static void AddLine(DataSet ds, string workOrderNo, int batch, string kind, WeighingRecordModel w)
        {
            Store.Add(ds, "WeighingRecordDetail", "WorkOrderNo", workOrderNo, "Batch", batch, "Kind", kind, "ChannelNo", w.ChannelNo, "ChannelNo_Sort", w.ChannelNo_Sort,
                "MaterialNo", w.MaterialNo, "MaterialName", w.MaterialName, "SetValue", w.SetValue, "WeighingValue", w.WeighingValue,
                "IsError", w.IsError, "PrintError", w.PrintError, "RecordTime", DateTime.Now.ToString("s"));
        }

        /// <summary>
        /// Records one bucket's weighing as it happens and takes the weight off that bin's stock.
        /// </summary>
        public void AddRealTimeWeighingRecord(WeighingRecordModel w)
        {
            Store.Run(true, ds =>
            {
                AddLine(ds, w.WorkOrderNo, w.Batch, "RealTime", w);
                foreach (DataRow bin in Store.Rows(ds, "Bucket").Where(r => Store.Text(r, "BucketNo") == w.ChannelNo))
                    Store.Set(bin, "Qty", Store.Dec(bin, "Qty") - w.WeighingValue);
                return true;
            });
        }

        /// <summary>
        /// prefix + the next number (6 digits) of the series key.
        /// </summary>
        public string GetBarcode(string prefix, string key)
        {
            return Store.Run(true, ds => prefix + NextNo(ds, key).ToString("000000"));
        }

        private static int NextNo(DataSet ds, string key)
        {
            DataRow series = Store.Rows(ds, "BarcodeSeries").FirstOrDefault(r => Store.Text(r, "SeriesKey") == key)
                ?? Store.Add(ds, "BarcodeSeries", "SeriesKey", key, "LastNo", 0);
            int no = Store.Int(series, "LastNo") + 1;
            Store.Set(series, "LastNo", no);
            return no;
        }

        /// <summary>
        /// One row: headTime (now; format of digits n = the first n characters of yyyyMMddHHmmss,
        /// otherwise a date format), serialnumber (next number of the series key) and ShiftNo
        /// (the shift whose StartTime is the latest not after now, else the last one).
        /// </summary>
        public DataSet GetPrintBarcode(string format, string key)
        {
            return Store.Run(true, ds =>
            {
                DateTime now = DateTime.Now;
                int length;
                string head = int.TryParse(format, out length) ? now.ToString("yyyyMMddHHmmss").Substring(0, Math.Min(length, 14)) : now.ToString(format);
                string time = now.ToString("HH:mm");
                List<DataRow> shifts = Store.Rows(ds, "Shift").OrderBy(r => Store.Text(r, "StartTime")).ToList();
                DataRow shift = shifts.LastOrDefault(r => string.CompareOrdinal(Store.Text(r, "StartTime"), time) <= 0) ?? shifts.LastOrDefault();
                DataTable dt = new DataTable("Table");
                dt.Columns.Add("headTime");
                dt.Columns.Add("serialnumber");
                dt.Columns.Add("ShiftNo");
                dt.Rows.Add(head, NextNo(ds, key).ToString(), shift == null ? (object)DBNull.Value : shift["ShiftNo"]);
                DataSet result = new DataSet();
                result.Tables.Add(dt);
                return result;
            });
        }

        /// <summary>
        /// ProductNo, CusWorkOrderNo, FormulaName of the order for its 2D code.
        /// </summary>
        public DataTable GetPrint2DBarcode(string workOrderNo, int batch)
        {
            return Store.Run(false, ds => Store.Table(Store.Rows(ds, "WorkOrder").Where(r => Store.Text(r, "WorkOrderNo") == workOrderNo),
                "ProductNo", "CusWorkOrderNo", "FormulaName").Tables[0]);
        }

        /// <summary>
        /// The manual-scale orders being weighed (state 1; of that MachineCode unless ""):
        /// WorkOrderNo, TargetBatchNum (Batch), FinishBatchNum (batches recorded).
        /// </summary>
        public DataTable GetPrintBarcodeWO(string machineCode)
        {
            return Store.Run(false, ds =>
            {
                DataTable dt = new DataTable("Table");
                dt.Columns.Add("WorkOrderNo");
                dt.Columns.Add("TargetBatchNum");
                dt.Columns.Add("FinishBatchNum");
                foreach (DataRow wo in Store.Rows(ds, "WorkOrder").Where(r => Store.Int(r, "State") == 1 && Store.Text(r, "MachineCode") != ""
                    && (machineCode == "" || Store.Text(r, "MachineCode") == machineCode)))
                    dt.Rows.Add(wo["WorkOrderNo"], wo["Batch"], Store.Rows(ds, "WeighingRecord").Count(r => Store.Text(r, "WorkOrderNo") == Store.Text(wo, "WorkOrderNo")).ToString());
                return dt;
            });
        }

        /// <summary>
        /// After a re-print: the batch's stored weight and barcode.
        /// </summary>
        public void UpdateCompletionBarcode(string workOrderNo, int currentBatch, decimal weighingValue, string barcode)
        {
            Store.Run(true, ds =>
            {
                foreach (DataRow head in Store.Rows(ds, "WeighingRecord").Where(r => Store.Text(r, "WorkOrderNo") == workOrderNo && Store.Int(r, "Batch") == currentBatch))
                {
                    Store.Set(head, "Weight", weighingValue);
                    Store.Set(head, "Barcode", barcode);
                }
                return true;
            });
        }

        /// <summary>
        /// Records an empty-bucket re-weigh (its only caller reports it when done).
        /// </summary>
        public void SaveScaleCheckDataToDB(ScaleCheckModel scm, bool isUpdateEndTime)
        {
            string now = DateTime.Now.ToString("s");
            Store.Run(true, ds => Store.Add(ds, "ScaleCheck", "StartTime", now, "EndTime", now));
        }
    }

    /// <summary>
    /// 料仓 (bins with their part and stock)
    /// </summary>
    public class B_MaterialAndBucket
    {
        /// <summary>
        /// BucketNo, PartNo of the machine's bins.
        /// </summary>
        public DataSet GetMaterialBuckets(int machineId)
        {
            return Store.Run(false, ds => Store.Table(Store.Rows(ds, "Bucket").Where(r => Store.Int(r, "MachineID") == machineId), "BucketNo", "PartNo"));
        }

        /// <summary>
        /// BucketNo, Qty (kg) of every bin.
        /// </summary>
        public DataSet GetBucketsQty()
        {
            return Store.Run(false, ds => Store.Table(Store.Rows(ds, "Bucket"), "BucketNo", "Qty"));
        }
    }

    /// <summary>
    /// 报警纪录
    /// </summary>
    public class B_Alarm
    {
        public void AddAlarm(AlarmModel alarmModel)
        {
            Store.AddAlarm(alarmModel);
        }
    }

    /// <summary>
    /// 称重机报警: one alarm row for each raised or cleared alarm of a machine's bucket or scale;
    /// obj is the batch weighing then (its WorkOrderNo and CurrentBatch), or null.
    /// </summary>
    public class B_SS_WeighingMachine_Alarm
    {
        public void AddAlarm(Enum alarmType, int bucketNo, int scaleNo, bool alarmFlag, string alarmNo, int machineId, object obj)
        {
            Func<string, object> batch = name => obj == null || obj.GetType().GetProperty(name) == null ? null : obj.GetType().GetProperty(name).GetValue(obj, null);
            Store.AddAlarm(new AlarmModel
            {
                AlarmCode = Convert.ToInt32(alarmType).ToString(),
                AlarmMsg = alarmNo,
                AlarmGroup = alarmType.ToString(),
                AlarmNote = string.Format("Machine {0} Scale {1} Bucket {2} {3}", machineId, scaleNo, bucketNo, alarmFlag ? "ON" : "OFF"),
                WorkOrderNo = (string)batch("WorkOrderNo"),
                Batch = Convert.ToInt32(batch("CurrentBatch") ?? 0)
            });
        }
    }

    /// <summary>
    /// 料仓库存 (tray-sorted solid material): BucketNo, PartNo of the machine's bins.
    /// </summary>
    public class B_LTP_MRP_SolidMaterial_TraySorted
    {
        public DataSet GetMaterialStockList(int machineId)
        {
            return new B_MaterialAndBucket().GetMaterialBuckets(machineId);
        }
    }

    /// <summary>
    /// 料斗原料条码库存: BucketNo, PartNo of the labels booked to the machine's bins.
    /// </summary>
    public class B_LTP_MRP_HOPPER_MaterialBarcode
    {
        public DataSet GetTrayMaterialStockList(int machineId)
        {
            return Store.Run(false, ds =>
            {
                HashSet<string> bins = new HashSet<string>(Store.Rows(ds, "Bucket").Where(r => Store.Int(r, "MachineID") == machineId).Select(r => Store.Text(r, "BucketNo")));
                return Store.Table(Store.Rows(ds, "MaterialBarcode").Where(r => bins.Contains(Store.Text(r, "BucketNo"))), "BucketNo", "PartNo");
            });
        }
    }
}
