/*
 * Groups three per-hopper notifier objects, creating each one in the constructor and exposing it
 * through a property. It also relays the measuring-flag child's change event through an event of
 * its own, so a listener can subscribe here instead of on the child.
 */
using System;
using System.ComponentModel;

namespace OPC.FendaFen.Business.PropertyUI
{
    /// <summary>
    /// 料斗实时参数通知
    /// </summary>
    public class BucketRealValueNotify : INotifyPropertyChanged, IDisposable
    {
        #region 通知
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region MeasuringFlagChangeEvent
        /// <summary>
        /// The flag, the hopper number and obj are passed through to handlers exactly as the child
        /// supplied them.
        /// </summary>
        public delegate void MeasuringFlagChangeEventArgs(Boolean MeasuringFlag, Int32 BucketNo, Object obj);
        public event MeasuringFlagChangeEventArgs MeasuringFlagChangeEvent;

        private MeasuringFlagStateNotify measuringFlagStateNotify;
        /// <summary>
        /// 料斗投料中状态 通知
        /// </summary>
        public MeasuringFlagStateNotify MeasuringFlagStateNotify { get => measuringFlagStateNotify; set => measuringFlagStateNotify = value; }
        #endregion

        #region BucketNoLockNotify
        private BucketNoLockNotify bucketNoLockNotify;
        /// <summary>
        /// 料斗锁料通知 通知
        /// </summary>
        public BucketNoLockNotify BucketNoLockNotify { get => bucketNoLockNotify; set => bucketNoLockNotify = value; }
        #endregion

        #region BucketParameter
        private BucketParameterNotify bucketParameterNotify;
        /// <summary>
        /// 料斗参数通知 通知
        /// </summary>
        public BucketParameterNotify BucketParameterNotify { get => bucketParameterNotify; set => bucketParameterNotify = value; }
        #endregion

        public BucketRealValueNotify()
        {
            MeasuringFlagStateNotify = new MeasuringFlagStateNotify();
            BucketNoLockNotify = new BucketNoLockNotify();
            BucketParameterNotify = new BucketParameterNotify();

            // This subscription is the only link to the outer event. An instance assigned later
            // through the MeasuringFlagStateNotify setter is not subscribed, so its changes would
            // not be forwarded.
            MeasuringFlagStateNotify.MeasuringFlagChangeEvent += MeasuringFlagStateNotify_MeasuringFlagChangeEvent;
        }

        private void MeasuringFlagStateNotify_MeasuringFlagChangeEvent(bool MeasuringFlag, int BucketNo, object obj)
        {
            // Forwards the same three arguments; if nothing is subscribed here, the change is
            // dropped.
            if (MeasuringFlagChangeEvent != null) { MeasuringFlagChangeEvent(MeasuringFlag, BucketNo, obj); }
        }

        /// <summary>
        /// The body is empty: it neither unsubscribes from the child event nor disposes
        /// BucketNoLockNotify.
        /// </summary>
        public void Dispose()
        {

        }
    }
}
