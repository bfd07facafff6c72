/*
 * Holds the manual-scale work order number and batch for binding, raising PropertyChanged on every
 * assignment, even when the value is unchanged.
 */
using System;
using System.ComponentModel;

namespace OPC.FendaFen.Business.PropertyUI
{
    /// <summary>
    /// 手工磅工单缸次通知
    /// </summary>
    public class MS_WorkOrderNotify : INotifyPropertyChanged
    {
        #region 通知
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        /// <summary>
        /// WorkOrderNo starts as null and Batch as 0 until first set.
        /// </summary>
        private String _WorkOrderNo;
        /// <summary>
        /// 工单号
        /// </summary>
        public String WorkOrderNo { get { return _WorkOrderNo; } set { _WorkOrderNo = value; OnPropertyChanged("WorkOrderNo"); } }

        private Int32 _Batch;
        /// <summary>
        /// 缸次
        /// </summary>
        public Int32 Batch { get { return _Batch; } set { _Batch = value; OnPropertyChanged("Batch"); } }
    }
}
