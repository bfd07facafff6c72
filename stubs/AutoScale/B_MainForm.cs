// Stands in for the maker's business layer AutoScale.BLL (main form: material barcode check and
// booking, scan alarms; bin stock lists), working over the AutoScale.BLL.Store data set.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using AutoScale.Model;

namespace AutoScale.BLL
{
    public class B_MainForm
    {
        /// <summary>
        /// The bucket number (1..48) of the one bin that holds the barcode's part, or an alarm
        /// code: 91 unknown barcode (A080), 92 barcode already booked to a bin (A081), 93 its part
        /// is in no bin (A082), 94 its part is in more than one bin (A083).
        /// </summary>
        public int IsValidBarcode(string barcode)
        {
            return Store.Run(false, ds =>
            {
                DataRow label = Store.Rows(ds, "MaterialBarcode").FirstOrDefault(r => Store.Text(r, "Barcode") == barcode);
                if (label == null) return 91;
                if (Store.Text(label, "BucketNo") != "") return 92;
                List<DataRow> bins = Bins(ds, label);
                if (bins.Count == 0) return 93;
                if (bins.Count > 1) return 94;
                return Store.BucketNumber(Store.Text(bins[0], "BucketNo"));
            });
        }

        private static List<DataRow> Bins(DataSet ds, DataRow label)
        {
            return Store.Rows(ds, "Bucket").Where(r => Store.Text(r, "PartNo") == Store.Text(label, "PartNo")).ToList();
        }

        /// <summary>
        /// Books the barcode to the bin of its part: the label gets the bin, operator and time,
        /// and the bin's stock grows by the label's quantity.
        /// </summary>
        public void AddBarcodeToBucket(MaterialBarcodeModel model)
        {
            Store.Run(true, ds =>
            {
                DataRow label = Store.Rows(ds, "MaterialBarcode").First(r => Store.Text(r, "Barcode") == model.Barcode);
                DataRow bin = Bins(ds, label).First();
                Store.Set(label, "BucketNo", Store.Text(bin, "BucketNo"));
                Store.Set(label, "op1", model.op1);
                Store.Set(label, "BookTime", DateTime.Now.ToString("s"));
                Store.Set(bin, "Qty", Store.Dec(bin, "Qty") + Store.Dec(label, "Qty"));
                return true;
            });
        }

        public void AddAlarmLog(AlarmModel model)
        {
            Store.AddAlarm(model);
        }
    }
}

namespace AutoScale.BLL.Manual
{
    /// <summary>
    /// 手工磅工单
    /// </summary>
    public class B_WorkOrder
    {
        /// <summary>
        /// The first open order of that manual scale with its material line: Batch, CurrentBatch,
        /// MaterialNo, MaterialName, ProductNo, SetValue (kg), WorkOrderNo.
        /// </summary>
        public DataSet GetWorkOrder(string machineCode)
        {
            return Store.Run(false, ds =>
            {
                DataTable dt = new DataTable("Table");
                foreach (string c in new[] { "WorkOrderNo", "ProductNo", "Batch", "CurrentBatch", "MaterialNo", "MaterialName", "SetValue" }) dt.Columns.Add(c);
                DataRow wo = Store.Rows(ds, "WorkOrder").FirstOrDefault(r => Store.Int(r, "State") < 3 && Store.Text(r, "MachineCode") == machineCode);
                DataRow fd = wo == null ? null : Store.Rows(ds, "FormulaDetail").FirstOrDefault(r => Store.Text(r, "WorkOrderNo") == Store.Text(wo, "WorkOrderNo"));
                if (fd != null) dt.Rows.Add(wo["WorkOrderNo"], wo["ProductNo"], wo["Batch"], wo["CurrentBatch"], fd["MaterialNo"], fd["MaterialName"], fd["SetValue"]);
                DataSet result = new DataSet();
                result.Tables.Add(dt);
                return result;
            });
        }
    }
}
