// Stands in for the maker's database behind AutoScale.BLL: one System.Data DataSet, loaded from
// and saved to one plain XML file (every value kept as text).
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;

namespace AutoScale.BLL
{
    /// <summary>
    /// The store the B_* classes read and change. Its file is appSettings "StoreFile" (default
    /// Data\Store.xml beside the exe); setting FilePath points it at another file and reloads.
    /// </summary>
    public static class Store
    {
        /// <summary>
        /// Tables and their columns. WorkOrder.State: 0 pending, 2 processing, 3 ended, 1 ended abnormally; an order
        /// with a MachineCode belongs to that manual scale. Weights are kg.
        /// </summary>
        private static readonly Dictionary<string, string[]> tables = new Dictionary<string, string[]>
        {
            { "WorkOrder", new[] { "WorkOrderNo", "ProductNo", "FormulaNo", "FormulaName", "CusWorkOrderNo", "BU_Code", "Batch", "CurrentBatch", "StartBatch", "IsJump", "State", "MachineCode" } },
            { "FormulaDetail", new[] { "WorkOrderNo", "LineNo", "ConduitNo", "BucketNo", "MaterialNo", "MaterialName", "SetValue", "Speed1", "Speed2", "Speed3", "Drop", "Inch", "Tolerance", "ActualValue" } },
            { "WeighingRecord", new[] { "WorkOrderNo", "Batch", "ProductNo", "OperatorID", "Barcode", "AlarmStation", "Weight", "RecordTime" } },
            { "WeighingRecordDetail", new[] { "WorkOrderNo", "Batch", "Kind", "ChannelNo", "ChannelNo_Sort", "MaterialNo", "MaterialName", "SetValue", "WeighingValue", "IsError", "PrintError", "RecordTime" } },
            { "Bucket", new[] { "MachineID", "BucketNo", "PartNo", "Qty" } },
            { "MaterialBarcode", new[] { "Barcode", "PartNo", "Qty", "BucketNo", "op1", "BookTime" } },
            { "Alarm", new[] { "AlarmCode", "AlarmMsg", "AlarmGroup", "AlarmNote", "WorkOrderNo", "Batch", "AlarmTime" } },
            { "BarcodeSeries", new[] { "SeriesKey", "LastNo" } },
            { "Shift", new[] { "ShiftNo", "StartTime" } },
            { "ScaleCheck", new[] { "StartTime", "EndTime" } }
        };

        private static readonly object sync = new object();
        private static string filePath;
        private static DataSet data;

        public static string FilePath
        {
            get
            {
                if (filePath == null)
                {
                    string file = ConfigurationManager.AppSettings["StoreFile"] ?? "Data\\Store.xml";
                    filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file.Replace('\\', Path.DirectorySeparatorChar));
                }
                return filePath;
            }
            set
            {
                lock (sync)
                {
                    filePath = value;
                    data = null;
                }
            }
        }

        /// <summary>
        /// Runs work on the store under one lock; when save is true the store is written back.
        /// </summary>
        internal static T Run<T>(bool save, Func<DataSet, T> work)
        {
            lock (sync)
            {
                if (data == null)
                {
                    DataSet ds = new DataSet("Store");
                    ds.ReadXml(FilePath);
                    foreach (KeyValuePair<string, string[]> t in tables)
                    {
                        DataTable table = ds.Tables[t.Key] ?? ds.Tables.Add(t.Key);
                        foreach (string column in t.Value.Where(c => !table.Columns.Contains(c))) table.Columns.Add(column);
                    }
                    data = ds;
                }
                T result = work(data);
                if (save) data.WriteXml(FilePath, XmlWriteMode.IgnoreSchema);
                return result;
            }
        }

        internal static IEnumerable<DataRow> Rows(DataSet ds, string table)
        {
            return ds.Tables[table].Rows.Cast<DataRow>();
        }

        /// <summary>
        /// Appends a row from name/value pairs.
        /// </summary>
        internal static DataRow Add(DataSet ds, string table, params object[] nameValues)
        {
            DataRow row = ds.Tables[table].NewRow();
            for (int i = 0; i < nameValues.Length; i += 2) Set(row, (string)nameValues[i], nameValues[i + 1]);
            ds.Tables[table].Rows.Add(row);
            return row;
        }

        internal static void Set(DataRow row, string column, object value)
        {
            row[column] = Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A new data set holding a copy of the given columns of rows.
        /// </summary>
        internal static DataSet Table(IEnumerable<DataRow> rows, params string[] columns)
        {
            DataTable dt = new DataTable("Table");
            foreach (string column in columns) dt.Columns.Add(column);
            foreach (DataRow row in rows) dt.Rows.Add(columns.Select(c => row[c]).ToArray());
            DataSet ds = new DataSet();
            ds.Tables.Add(dt);
            return ds;
        }

        internal static string Text(DataRow row, string column)
        {
            return row[column] == DBNull.Value ? "" : (string)row[column];
        }

        internal static int Int(DataRow row, string column)
        {
            return row[column] == DBNull.Value ? 0 : int.Parse((string)row[column], CultureInfo.InvariantCulture);
        }

        internal static decimal Dec(DataRow row, string column)
        {
            return row[column] == DBNull.Value ? 0 : decimal.Parse((string)row[column], CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Bucket number of "NO.05" is 5.
        /// </summary>
        internal static int BucketNumber(string bucketNo)
        {
            return int.Parse(bucketNo.Substring(bucketNo.IndexOf('.') + 1), CultureInfo.InvariantCulture);
        }

        internal static DataRow WorkOrder(DataSet ds, string workOrderNo)
        {
            return Rows(ds, "WorkOrder").FirstOrDefault(r => Text(r, "WorkOrderNo") == workOrderNo);
        }

        internal static void AddAlarm(AutoScale.Model.AlarmModel m)
        {
            Run(true, ds => Add(ds, "Alarm", "AlarmCode", m.AlarmCode, "AlarmMsg", m.AlarmMsg, "AlarmGroup", m.AlarmGroup, "AlarmNote", m.AlarmNote,
                "WorkOrderNo", m.WorkOrderNo, "Batch", m.Batch, "AlarmTime", DateTime.Now.ToString("s")));
        }
    }
}
