/*
 * Tracks one bucket's lock and feeding flags for binding; MeasuringFlag also reports each real
 * change, with the bucket number, through MeasuringFlagChangeEvent.
 */
using System;
using System.ComponentModel;

namespace OPC.FendaFen.Business.PropertyUI.DProperty
{
    /// <summary>
    /// 单个料桶实时状态通知
    /// </summary>
    public class TankNotify : INotifyPropertyChanged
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
        /// 投料状态改变：状态、料桶号
        /// </summary>
        public delegate void MeasuringFlagChangeEventArgs(bool MeasuringFlag, int BucketNo);
        public event MeasuringFlagChangeEventArgs MeasuringFlagChangeEvent;

        public TankNotify(int bucketNo)
        {
            BucketNo = bucketNo;
        }

        /// <summary>
        /// 料桶号
        /// </summary>
        public int BucketNo { get; private set; }

        /// <summary>
        /// Unlike MeasuringFlag, this setter notifies on every assignment, even when the value is
        /// unchanged.
        /// </summary>
        private bool _BucketNoLock = false;
        /// <summary>
        /// 料桶锁料
        /// </summary>
        public bool BucketNoLock { get { return _BucketNoLock; } set { _BucketNoLock = value; OnPropertyChanged("BucketNoLock"); } }

        private bool _MeasuringFlag = false;
        /// <summary>
        /// 料桶投料中，改变时触发 MeasuringFlagChangeEvent
        /// </summary>
        public bool MeasuringFlag
        {
            get { return _MeasuringFlag; }
            set
            {
                // Assigning the current value does nothing, with no PropertyChanged and no
                // MeasuringFlagChangeEvent, so the event fires once per real transition.
                if (_MeasuringFlag != value)
                {
                    _MeasuringFlag = value;
                    OnPropertyChanged("MeasuringFlag");
                    // Raised after the field and PropertyChanged are updated, so a handler reading
                    // MeasuringFlag sees the new value; it runs on the setter's thread.
                    if (MeasuringFlagChangeEvent != null) { MeasuringFlagChangeEvent(value, BucketNo); }
                }
            }
        }
    }
}
