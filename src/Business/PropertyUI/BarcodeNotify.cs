/*
 * Holds the latest finished barcode and a growing list of error barcodes for binding; Dispose
 * resets both for a new work order, and the object stays usable afterward.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;

namespace OPC.FendaFen.Business.PropertyUI
{
    /// <summary>
    /// 完工条码通知
    /// </summary>
    public class BarcodeNotify : INotifyPropertyChanged, IDisposable
    {
        #region 通知
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        private String _Barcode = "";
        /// <summary>
        /// 最新完工条码
        /// </summary>
        public String Barcode { get { return _Barcode; } set { _Barcode = value; OnPropertyChanged("Barcode"); } }

        private List<String> listErrorBarcode = new List<String>();
        /// <summary>
        /// 异常条码，逗号分隔
        /// </summary>
        public String ErrorBarcode { get { return String.Join(",", listErrorBarcode); } }

        /// <summary>
        /// 添加异常条码
        /// </summary>
        public void AddErrorBarcode(String barcode)
        {
            // Duplicates are kept, and the notice is raised by hand because ErrorBarcode is
            // computed from the list; adding "A" then "B" gives "A,B".
            listErrorBarcode.Add(barcode);
            OnPropertyChanged("ErrorBarcode");
        }

        /// <summary>
        /// 新工单开始时清空条码
        /// </summary>
        public void Dispose()
        {
            Barcode = "";
            listErrorBarcode.Clear();
            // Clear on the list raises nothing, so this notice is what refreshes the bound text.
            OnPropertyChanged("ErrorBarcode");
        }
    }
}
