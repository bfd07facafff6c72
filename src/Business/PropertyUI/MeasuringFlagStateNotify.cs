/*
 * Keeps a feeding flag and a work order number for each of buckets 1 to 24, and notifies listeners
 * when they are written. Each flag setter passes its backing field by reference to
 * SetMeasuringFlag, along with a bucket number written into that setter. A value is stored only
 * when it differs from the current one, and PropertyChanged and then MeasuringFlagChangeEvent fire
 * with the new value. Work order setters store any value and raise PropertyChanged on every write,
 * but never MeasuringFlagChangeEvent. Handlers run on whatever thread calls the setter, before the
 * setter returns.
 */
using System;
using System.ComponentModel;

namespace OPC.FendaFen.Business.PropertyUI
{
    /// <summary>
    /// 料斗投料中状态通知
    /// </summary>
    public class MeasuringFlagStateNotify : INotifyPropertyChanged
    {
        #region 通知
        /// <summary>
        /// Raised for both flag and work order properties with the property name as a string, and
        /// bindings match on that name. Renaming a property means changing the string passed in its
        /// setter too.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Checks for subscribers first because invoking a null event delegate throws
        /// NullReferenceException. Setters therefore work before any view has bound to this object.
        /// </summary>
        private void OnPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region MeasuringFlagChangeEvent
        /// <summary>
        /// 投料状态改变：状态、料斗号、对象（本类传 null）
        /// </summary>
        public delegate void MeasuringFlagChangeEventArgs(Boolean MeasuringFlag, Int32 BucketNo, Object obj);
        /// <summary>
        /// Subscribers get the new flag, the bucket number 1 to 24 from the setter, and null. The
        /// old value is not passed, but it is always the opposite of the new one, because this
        /// event only fires on a change.
        /// </summary>
        public event MeasuringFlagChangeEventArgs MeasuringFlagChangeEvent;

        /// <summary>
        /// 只在状态改变时保存并触发 MeasuringFlagChangeEvent
        /// </summary>
        private void SetMeasuringFlag(ref Boolean field, Boolean value, Int32 BucketNo, String propertyName)
        {
            // Equality guard. Setting MeasuringFlag_NO_03 to true while it is already true does
            // nothing, so repeatedly writing the same input raises no events. A change from false
            // to true raises both events once.
            if (field != value)
            {
                // The field is written through ref before any notification, so handlers that read
                // the property inside either event already see the new value.
                field = value;
                // PropertyChanged fires before MeasuringFlagChangeEvent. If a PropertyChanged
                // handler throws, the exception leaves the setter, MeasuringFlagChangeEvent is not
                // raised, and the field keeps the new value.
                OnPropertyChanged(propertyName);
                // Passes value, which equals the field at this point. Example: setting
                // MeasuringFlag_NO_07 from false to true calls handlers with (true, 7, null).
                if (MeasuringFlagChangeEvent != null) { MeasuringFlagChangeEvent(value, BucketNo, null); }
            }
        }
        #endregion

        #region 料斗投料中（当输入 = 1时，表示料斗在投料）
        /// <summary>
        /// Starts false, so setting bucket 1 to true is a change and raises both events with
        /// BucketNo 1. Setting it to false first raises nothing.
        /// </summary>
        private Boolean _MeasuringFlag_NO_01 = false;
        /// <summary>
        /// 1号料斗投料中
        /// </summary>
        public Boolean MeasuringFlag_NO_01 { get { return _MeasuringFlag_NO_01; } set { SetMeasuringFlag(ref _MeasuringFlag_NO_01, value, 1, "MeasuringFlag_NO_01"); } }
        /// <summary>
        /// Bucket 2. The setter passes 2, so MeasuringFlagChangeEvent handlers receive BucketNo 2
        /// for changes here.
        /// </summary>
        private Boolean _MeasuringFlag_NO_02 = false;
        /// <summary>
        /// 2号料斗投料中
        /// </summary>
        public Boolean MeasuringFlag_NO_02 { get { return _MeasuringFlag_NO_02; } set { SetMeasuringFlag(ref _MeasuringFlag_NO_02, value, 2, "MeasuringFlag_NO_02"); } }
        /// <summary>
        /// Bucket 3. Writing true and then true again raises the events once, on the first write
        /// only.
        /// </summary>
        private Boolean _MeasuringFlag_NO_03 = false;
        /// <summary>
        /// 3号料斗投料中
        /// </summary>
        public Boolean MeasuringFlag_NO_03 { get { return _MeasuringFlag_NO_03; } set { SetMeasuringFlag(ref _MeasuringFlag_NO_03, value, 3, "MeasuringFlag_NO_03"); } }
        /// <summary>
        /// Bucket 4. A write sequence of true, false, true raises three pairs of events, each
        /// carrying BucketNo 4.
        /// </summary>
        private Boolean _MeasuringFlag_NO_04 = false;
        /// <summary>
        /// 4号料斗投料中
        /// </summary>
        public Boolean MeasuringFlag_NO_04 { get { return _MeasuringFlag_NO_04; } set { SetMeasuringFlag(ref _MeasuringFlag_NO_04, value, 4, "MeasuringFlag_NO_04"); } }
        /// <summary>
        /// Bucket 5. Its number comes from the literal 5 in the setter, not from the property name
        /// string.
        /// </summary>
        private Boolean _MeasuringFlag_NO_05 = false;
        /// <summary>
        /// 5号料斗投料中
        /// </summary>
        public Boolean MeasuringFlag_NO_05 { get { return _MeasuringFlag_NO_05; } set { SetMeasuringFlag(ref _MeasuringFlag_NO_05, value, 5, "MeasuringFlag_NO_05"); } }
        /// <summary>
        /// Bucket 6. The name string passed must match the property name exactly for bindings to
        /// refresh.
        /// </summary>
        private Boolean _MeasuringFlag_NO_06 = false;
        /// <summary>
        /// 6号料斗投料中
        /// </summary>
        public Boolean MeasuringFlag_NO_06 { get { return _MeasuringFlag_NO_06; } set { SetMeasuringFlag(ref _MeasuringFlag_NO_06, value, 6, "MeasuringFlag_NO_06"); } }
        /// <summary>
        /// Bucket 7. Setting it to true reports (true, 7, null) to MeasuringFlagChangeEvent, after
        /// PropertyChanged.
        /// </summary>
        private Boolean _MeasuringFlag_NO_07 = false;
        /// <summary>
        /// 7号料斗投料中
        /// </summary>
        public Boolean MeasuringFlag_NO_07 { get { return _MeasuringFlag_NO_07; } set { SetMeasuringFlag(ref _MeasuringFlag_NO_07, value, 7, "MeasuringFlag_NO_07"); } }
        /// <summary>
        /// Bucket 8. Writing the current value again leaves both events silent, so no handler runs.
        /// </summary>
        private Boolean _MeasuringFlag_NO_08 = false;
        /// <summary>
        /// 8号料斗投料中
        /// </summary>
        public Boolean MeasuringFlag_NO_08 { get { return _MeasuringFlag_NO_08; } set { SetMeasuringFlag(ref _MeasuringFlag_NO_08, value, 8, "MeasuringFlag_NO_08"); } }
        /// <summary>
        /// Bucket 9. This flag is independent of WorkOrderNo_09, which is set separately and not
        /// checked here.
        /// </summary>
        private Boolean _MeasuringFlag_NO_09 = false;
        /// <summary>
        /// 9号料斗投料中
        /// </summary>
        public Boolean MeasuringFlag_NO_09 { get { return _MeasuringFlag_NO_09; } set { SetMeasuringFlag(ref _MeasuringFlag_NO_09, value, 9, "MeasuringFlag_NO_09"); } }
        /// <summary>
        /// Bucket 10. The setter passes 10 as BucketNo.
        /// </summary>
        private Boolean _MeasuringFlag_NO_10 = false;
        /// <summary>
        /// 10号料斗投料中
        /// </summary>
        public Boolean MeasuringFlag_NO_10 { get { return _MeasuringFlag_NO_10; } set { SetMeasuringFlag(ref _MeasuringFlag_NO_10, value, 10, "MeasuringFlag_NO_10"); } }
        /// <summary>
        /// Bucket 11. A change reports BucketNo 11 with the new flag value.
        /// </summary>
        private Boolean _MeasuringFlag_NO_11 = false;
        /// <summary>
        /// 11号料斗投料中
        /// </summary>
        public Boolean MeasuringFlag_NO_11 { get { return _MeasuringFlag_NO_11; } set { SetMeasuringFlag(ref _MeasuringFlag_NO_11, value, 11, "MeasuringFlag_NO_11"); } }
        /// <summary>
        /// Bucket 12. Setting it to false after true reports (false, 12, null).
        /// </summary>
        private Boolean _MeasuringFlag_NO_12 = false;
        /// <summary>
        /// 12号料斗投料中
        /// </summary>
        public Boolean MeasuringFlag_NO_12 { get { return _MeasuringFlag_NO_12; } set { SetMeasuringFlag(ref _MeasuringFlag_NO_12, value, 12, "MeasuringFlag_NO_12"); } }
        /// <summary>
        /// Bucket 13. Each setter passes its own field by ref, so a change here leaves the other
        /// buckets' flags untouched.
        /// </summary>
        private Boolean _MeasuringFlag_NO_13 = false;
        /// <summary>
        /// 13号料斗投料中
        /// </summary>
        public Boolean MeasuringFlag_NO_13 { get { return _MeasuringFlag_NO_13; } set { SetMeasuringFlag(ref _MeasuringFlag_NO_13, value, 13, "MeasuringFlag_NO_13"); } }
        /// <summary>
        /// Bucket 14. Writes that repeat the current value are ignored entirely.
        /// </summary>
        private Boolean _MeasuringFlag_NO_14 = false;
        /// <summary>
        /// 14号料斗投料中
        /// </summary>
        public Boolean MeasuringFlag_NO_14 { get { return _MeasuringFlag_NO_14; } set { SetMeasuringFlag(ref _MeasuringFlag_NO_14, value, 14, "MeasuringFlag_NO_14"); } }
        /// <summary>
        /// Bucket 15. Handlers that read MeasuringFlag_NO_15 see the new value already stored.
        /// </summary>
        private Boolean _MeasuringFlag_NO_15 = false;
        /// <summary>
        /// 15号料斗投料中
        /// </summary>
        public Boolean MeasuringFlag_NO_15 { get { return _MeasuringFlag_NO_15; } set { SetMeasuringFlag(ref _MeasuringFlag_NO_15, value, 15, "MeasuringFlag_NO_15"); } }
        /// <summary>
        /// Bucket 16. Change handlers receive BucketNo 16.
        /// </summary>
        private Boolean _MeasuringFlag_NO_16 = false;
        /// <summary>
        /// 16号料斗投料中
        /// </summary>
        public Boolean MeasuringFlag_NO_16 { get { return _MeasuringFlag_NO_16; } set { SetMeasuringFlag(ref _MeasuringFlag_NO_16, value, 16, "MeasuringFlag_NO_16"); } }
        /// <summary>
        /// Bucket 17. Starts false, like every flag in this class.
        /// </summary>
        private Boolean _MeasuringFlag_NO_17 = false;
        /// <summary>
        /// 17号料斗投料中
        /// </summary>
        public Boolean MeasuringFlag_NO_17 { get { return _MeasuringFlag_NO_17; } set { SetMeasuringFlag(ref _MeasuringFlag_NO_17, value, 17, "MeasuringFlag_NO_17"); } }
        /// <summary>
        /// Bucket 18. A change raises PropertyChanged for MeasuringFlag_NO_18, then the bucket
        /// event with 18.
        /// </summary>
        private Boolean _MeasuringFlag_NO_18 = false;
        /// <summary>
        /// 18号料斗投料中
        /// </summary>
        public Boolean MeasuringFlag_NO_18 { get { return _MeasuringFlag_NO_18; } set { SetMeasuringFlag(ref _MeasuringFlag_NO_18, value, 18, "MeasuringFlag_NO_18"); } }
        /// <summary>
        /// Bucket 19. The events fire only on a change from false to true or from true to false.
        /// </summary>
        private Boolean _MeasuringFlag_NO_19 = false;
        /// <summary>
        /// 19号料斗投料中
        /// </summary>
        public Boolean MeasuringFlag_NO_19 { get { return _MeasuringFlag_NO_19; } set { SetMeasuringFlag(ref _MeasuringFlag_NO_19, value, 19, "MeasuringFlag_NO_19"); } }
        /// <summary>
        /// Bucket 20. The setter passes 20 as BucketNo.
        /// </summary>
        private Boolean _MeasuringFlag_NO_20 = false;
        /// <summary>
        /// 20号料斗投料中
        /// </summary>
        public Boolean MeasuringFlag_NO_20 { get { return _MeasuringFlag_NO_20; } set { SetMeasuringFlag(ref _MeasuringFlag_NO_20, value, 20, "MeasuringFlag_NO_20"); } }
        /// <summary>
        /// Bucket 21. Change handlers receive null as the object argument.
        /// </summary>
        private Boolean _MeasuringFlag_NO_21 = false;
        /// <summary>
        /// 21号料斗投料中
        /// </summary>
        public Boolean MeasuringFlag_NO_21 { get { return _MeasuringFlag_NO_21; } set { SetMeasuringFlag(ref _MeasuringFlag_NO_21, value, 21, "MeasuringFlag_NO_21"); } }
        /// <summary>
        /// Bucket 22. Repeated writes of the same value raise no events.
        /// </summary>
        private Boolean _MeasuringFlag_NO_22 = false;
        /// <summary>
        /// 22号料斗投料中
        /// </summary>
        public Boolean MeasuringFlag_NO_22 { get { return _MeasuringFlag_NO_22; } set { SetMeasuringFlag(ref _MeasuringFlag_NO_22, value, 22, "MeasuringFlag_NO_22"); } }
        /// <summary>
        /// Bucket 23. Reports BucketNo 23 on a change.
        /// </summary>
        private Boolean _MeasuringFlag_NO_23 = false;
        /// <summary>
        /// 23号料斗投料中
        /// </summary>
        public Boolean MeasuringFlag_NO_23 { get { return _MeasuringFlag_NO_23; } set { SetMeasuringFlag(ref _MeasuringFlag_NO_23, value, 23, "MeasuringFlag_NO_23"); } }
        /// <summary>
        /// Bucket 24, the highest number here. No flag setter in this class reports a bucket number
        /// outside 1 to 24.
        /// </summary>
        private Boolean _MeasuringFlag_NO_24 = false;
        /// <summary>
        /// 24号料斗投料中
        /// </summary>
        public Boolean MeasuringFlag_NO_24 { get { return _MeasuringFlag_NO_24; } set { SetMeasuringFlag(ref _MeasuringFlag_NO_24, value, 24, "MeasuringFlag_NO_24"); } }
        #endregion

        #region 料斗投料工单号
        /// <summary>
        /// Starts as an empty string rather than null. Unlike the flags, every write raises
        /// PropertyChanged, even when the text is unchanged.
        /// </summary>
        private String _WorkOrderNo_01 = "";
        /// <summary>
        /// 1号料斗投料工单号
        /// </summary>
        public String WorkOrderNo_01 { get { return _WorkOrderNo_01; } set { _WorkOrderNo_01 = value; OnPropertyChanged("WorkOrderNo_01"); } }
        /// <summary>
        /// Bucket 2's order number. Any string, including null, is stored as given.
        /// </summary>
        private String _WorkOrderNo_02 = "";
        /// <summary>
        /// 2号料斗投料工单号
        /// </summary>
        public String WorkOrderNo_02 { get { return _WorkOrderNo_02; } set { _WorkOrderNo_02 = value; OnPropertyChanged("WorkOrderNo_02"); } }
        /// <summary>
        /// Bucket 3. No MeasuringFlagChangeEvent is raised when an order number changes.
        /// </summary>
        private String _WorkOrderNo_03 = "";
        /// <summary>
        /// 3号料斗投料工单号
        /// </summary>
        public String WorkOrderNo_03 { get { return _WorkOrderNo_03; } set { _WorkOrderNo_03 = value; OnPropertyChanged("WorkOrderNo_03"); } }
        /// <summary>
        /// Bucket 4. Writing the same number twice raises PropertyChanged twice.
        /// </summary>
        private String _WorkOrderNo_04 = "";
        /// <summary>
        /// 4号料斗投料工单号
        /// </summary>
        public String WorkOrderNo_04 { get { return _WorkOrderNo_04; } set { _WorkOrderNo_04 = value; OnPropertyChanged("WorkOrderNo_04"); } }
        /// <summary>
        /// Bucket 5. The value is not validated or trimmed.
        /// </summary>
        private String _WorkOrderNo_05 = "";
        /// <summary>
        /// 5号料斗投料工单号
        /// </summary>
        public String WorkOrderNo_05 { get { return _WorkOrderNo_05; } set { _WorkOrderNo_05 = value; OnPropertyChanged("WorkOrderNo_05"); } }
        /// <summary>
        /// Bucket 6. Its notification name is WorkOrderNo_06.
        /// </summary>
        private String _WorkOrderNo_06 = "";
        /// <summary>
        /// 6号料斗投料工单号
        /// </summary>
        public String WorkOrderNo_06 { get { return _WorkOrderNo_06; } set { _WorkOrderNo_06 = value; OnPropertyChanged("WorkOrderNo_06"); } }
        /// <summary>
        /// Bucket 7. Has no effect on MeasuringFlag_NO_07.
        /// </summary>
        private String _WorkOrderNo_07 = "";
        /// <summary>
        /// 7号料斗投料工单号
        /// </summary>
        public String WorkOrderNo_07 { get { return _WorkOrderNo_07; } set { _WorkOrderNo_07 = value; OnPropertyChanged("WorkOrderNo_07"); } }
        /// <summary>
        /// Bucket 8. Starts empty, so a bound view shows blank until an order is written.
        /// </summary>
        private String _WorkOrderNo_08 = "";
        /// <summary>
        /// 8号料斗投料工单号
        /// </summary>
        public String WorkOrderNo_08 { get { return _WorkOrderNo_08; } set { _WorkOrderNo_08 = value; OnPropertyChanged("WorkOrderNo_08"); } }
        /// <summary>
        /// Bucket 9. Stored and announced on every write.
        /// </summary>
        private String _WorkOrderNo_09 = "";
        /// <summary>
        /// 9号料斗投料工单号
        /// </summary>
        public String WorkOrderNo_09 { get { return _WorkOrderNo_09; } set { _WorkOrderNo_09 = value; OnPropertyChanged("WorkOrderNo_09"); } }
        /// <summary>
        /// Bucket 10. Any string value is accepted.
        /// </summary>
        private String _WorkOrderNo_10 = "";
        /// <summary>
        /// 10号料斗投料工单号
        /// </summary>
        public String WorkOrderNo_10 { get { return _WorkOrderNo_10; } set { _WorkOrderNo_10 = value; OnPropertyChanged("WorkOrderNo_10"); } }
        /// <summary>
        /// Bucket 11. Notifies with the name WorkOrderNo_11.
        /// </summary>
        private String _WorkOrderNo_11 = "";
        /// <summary>
        /// 11号料斗投料工单号
        /// </summary>
        public String WorkOrderNo_11 { get { return _WorkOrderNo_11; } set { _WorkOrderNo_11 = value; OnPropertyChanged("WorkOrderNo_11"); } }
        /// <summary>
        /// Bucket 12. No equality check, unlike the flags.
        /// </summary>
        private String _WorkOrderNo_12 = "";
        /// <summary>
        /// 12号料斗投料工单号
        /// </summary>
        public String WorkOrderNo_12 { get { return _WorkOrderNo_12; } set { _WorkOrderNo_12 = value; OnPropertyChanged("WorkOrderNo_12"); } }
        /// <summary>
        /// Bucket 13. Independent of the other buckets' orders.
        /// </summary>
        private String _WorkOrderNo_13 = "";
        /// <summary>
        /// 13号料斗投料工单号
        /// </summary>
        public String WorkOrderNo_13 { get { return _WorkOrderNo_13; } set { _WorkOrderNo_13 = value; OnPropertyChanged("WorkOrderNo_13"); } }
        /// <summary>
        /// Bucket 14. Writing null stores null, and the getter returns it.
        /// </summary>
        private String _WorkOrderNo_14 = "";
        /// <summary>
        /// 14号料斗投料工单号
        /// </summary>
        public String WorkOrderNo_14 { get { return _WorkOrderNo_14; } set { _WorkOrderNo_14 = value; OnPropertyChanged("WorkOrderNo_14"); } }
        /// <summary>
        /// Bucket 15. PropertyChanged fires synchronously in the setter.
        /// </summary>
        private String _WorkOrderNo_15 = "";
        /// <summary>
        /// 15号料斗投料工单号
        /// </summary>
        public String WorkOrderNo_15 { get { return _WorkOrderNo_15; } set { _WorkOrderNo_15 = value; OnPropertyChanged("WorkOrderNo_15"); } }
        /// <summary>
        /// Bucket 16. Starts as an empty string.
        /// </summary>
        private String _WorkOrderNo_16 = "";
        /// <summary>
        /// 16号料斗投料工单号
        /// </summary>
        public String WorkOrderNo_16 { get { return _WorkOrderNo_16; } set { _WorkOrderNo_16 = value; OnPropertyChanged("WorkOrderNo_16"); } }
        /// <summary>
        /// Bucket 17. Not linked to the flag setter or its event.
        /// </summary>
        private String _WorkOrderNo_17 = "";
        /// <summary>
        /// 17号料斗投料工单号
        /// </summary>
        public String WorkOrderNo_17 { get { return _WorkOrderNo_17; } set { _WorkOrderNo_17 = value; OnPropertyChanged("WorkOrderNo_17"); } }
        /// <summary>
        /// Bucket 18. Every write notifies, even with the same text.
        /// </summary>
        private String _WorkOrderNo_18 = "";
        /// <summary>
        /// 18号料斗投料工单号
        /// </summary>
        public String WorkOrderNo_18 { get { return _WorkOrderNo_18; } set { _WorkOrderNo_18 = value; OnPropertyChanged("WorkOrderNo_18"); } }
        /// <summary>
        /// Bucket 19. Notifies with the name WorkOrderNo_19.
        /// </summary>
        private String _WorkOrderNo_19 = "";
        /// <summary>
        /// 19号料斗投料工单号
        /// </summary>
        public String WorkOrderNo_19 { get { return _WorkOrderNo_19; } set { _WorkOrderNo_19 = value; OnPropertyChanged("WorkOrderNo_19"); } }
        /// <summary>
        /// Bucket 20. The value is stored as given.
        /// </summary>
        private String _WorkOrderNo_20 = "";
        /// <summary>
        /// 20号料斗投料工单号
        /// </summary>
        public String WorkOrderNo_20 { get { return _WorkOrderNo_20; } set { _WorkOrderNo_20 = value; OnPropertyChanged("WorkOrderNo_20"); } }
        /// <summary>
        /// Bucket 21. Starts empty until assigned.
        /// </summary>
        private String _WorkOrderNo_21 = "";
        /// <summary>
        /// 21号料斗投料工单号
        /// </summary>
        public String WorkOrderNo_21 { get { return _WorkOrderNo_21; } set { _WorkOrderNo_21 = value; OnPropertyChanged("WorkOrderNo_21"); } }
        /// <summary>
        /// Bucket 22. Notifies on every write.
        /// </summary>
        private String _WorkOrderNo_22 = "";
        /// <summary>
        /// 22号料斗投料工单号
        /// </summary>
        public String WorkOrderNo_22 { get { return _WorkOrderNo_22; } set { _WorkOrderNo_22 = value; OnPropertyChanged("WorkOrderNo_22"); } }
        /// <summary>
        /// Bucket 23. No bucket event is raised.
        /// </summary>
        private String _WorkOrderNo_23 = "";
        /// <summary>
        /// 23号料斗投料工单号
        /// </summary>
        public String WorkOrderNo_23 { get { return _WorkOrderNo_23; } set { _WorkOrderNo_23 = value; OnPropertyChanged("WorkOrderNo_23"); } }
        /// <summary>
        /// Bucket 24's order number, the last notifying property in this class.
        /// </summary>
        private String _WorkOrderNo_24 = "";
        /// <summary>
        /// 24号料斗投料工单号
        /// </summary>
        public String WorkOrderNo_24 { get { return _WorkOrderNo_24; } set { _WorkOrderNo_24 = value; OnPropertyChanged("WorkOrderNo_24"); } }
        #endregion
    }
}
