/*
 * Holds one scale station's live weight, work order, batch, two alarm flags, and set and
 * running-total values for binding. Every setter stores its value and raises PropertyChanged with
 * its property name, even when the value is unchanged, so bound views refresh on each write.
 */
using System;
using System.ComponentModel;

namespace OPC.FendaFen.Business.PropertyUI
{
    /// <summary>
    /// 秤（工位）实时值通知
    /// </summary>
    public class MeasuringScaleRealValueNotify : INotifyPropertyChanged
    {
        #region 通知
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Skips raising when nothing has subscribed, so values can be set before any view binds.
        /// </summary>
        private void OnPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        private Decimal _ScaleRealValue;
        /// <summary>
        /// 秤实时重量
        /// </summary>
        public Decimal ScaleRealValue { get { return _ScaleRealValue; } set { _ScaleRealValue = value; OnPropertyChanged("ScaleRealValue"); } }

        /// <summary>
        /// Starts as an empty string, so a binding shows blank until an order is written. The other
        /// fields start at their type defaults of 0 or false.
        /// </summary>
        private String _WorkOrderNo = "";
        /// <summary>
        /// 工位工单号
        /// </summary>
        public String WorkOrderNo { get { return _WorkOrderNo; } set { _WorkOrderNo = value; OnPropertyChanged("WorkOrderNo"); } }

        private Int32 _Batch;
        /// <summary>
        /// 工位缸次
        /// </summary>
        public Int32 Batch { get { return _Batch; } set { _Batch = value; OnPropertyChanged("Batch"); } }

        private Boolean _BatchAlarm;
        /// <summary>
        /// 缸次报警
        /// </summary>
        public Boolean BatchAlarm { get { return _BatchAlarm; } set { _BatchAlarm = value; OnPropertyChanged("BatchAlarm"); } }

        private Boolean _ScaleAlarm;
        /// <summary>
        /// 秤报警
        /// </summary>
        public Boolean ScaleAlarm { get { return _ScaleAlarm; } set { _ScaleAlarm = value; OnPropertyChanged("ScaleAlarm"); } }

        /// <summary>
        /// SetValue, SetTotalValue and ActualTotalValue are in grams according to their comments.
        /// Nothing here converts units or derives the totals, so the writer supplies each figure.
        /// </summary>
        private Decimal _SetValue;
        /// <summary>
        /// 工位设定值(g)
        /// </summary>
        public Decimal SetValue { get { return _SetValue; } set { _SetValue = value; OnPropertyChanged("SetValue"); } }

        private Decimal _SetTotalValue;
        /// <summary>
        /// 已过工位设定值合计(g)
        /// </summary>
        public Decimal SetTotalValue { get { return _SetTotalValue; } set { _SetTotalValue = value; OnPropertyChanged("SetTotalValue"); } }

        private Decimal _ActualTotalValue;
        /// <summary>
        /// 已过工位实际值合计(g)
        /// </summary>
        public Decimal ActualTotalValue { get { return _ActualTotalValue; } set { _ActualTotalValue = value; OnPropertyChanged("ActualTotalValue"); } }
    }
}
