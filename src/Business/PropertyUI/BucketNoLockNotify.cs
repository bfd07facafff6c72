/*
 * Holds 24 boolean flags, one per hopper numbered 01 to 24, and raises PropertyChanged whenever
 * any of them is assigned, so that bound views can refresh. Every property has the same shape: a
 * private backing field that starts false, a getter that returns it, and a setter that stores the
 * new value if it differs and then calls OnPropertyChanged with the property's own name.
 * OnPropertyChanged is the only path to the event and does nothing when no handler is attached.
 * BucketRealValueNotify creates an instance and exposes it.
 */
using System;
using System.ComponentModel;

namespace OPC.FendaFen.Business.PropertyUI
{
    /// <summary>
    /// 料斗锁料通知
    /// </summary>
    public class BucketNoLockNotify : INotifyPropertyChanged, IDisposable
    {
        #region 通知
        /// <summary>
        /// Raised with the name of the flag that was assigned; it stays null until something
        /// subscribes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Calls handlers synchronously on the caller's thread, so every subscriber has run before
        /// the property setter returns.
        /// </summary>
        private void OnPropertyChanged(String propertyName)
        {
            // With no subscribers, an assignment only updates the backing field and produces no
            // event.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region 料斗投料定检值（当输入 = 1时，表示1号料斗在等待投料）
        /// <summary>
        /// Every backing field starts false, so all 24 hoppers read as not waiting until a value is
        /// first written.
        /// </summary>
        private Boolean _BucketNoLock_NO_01 = false;
        /// <summary>
        /// 料斗投料定检值（当输入 = 1时，表示1号料斗在等待投料）
        /// </summary> 
        public Boolean BucketNoLock_NO_01
        {
            // Plain read of the backing field with no side effects, so bindings can poll it
            // freely.
            get { return _BucketNoLock_NO_01; }
            set
            {
                // The comparison decides only whether the field is written; the notification below
                // sits outside this block.
                if (_BucketNoLock_NO_01 != value)
                {
                    _BucketNoLock_NO_01 = value;
                }
                // Fires on every assignment, even an unchanged one: setting false while the flag
                // is already false still raises the event for "BucketNoLock_NO_01". The literal
                // must match the property name exactly, because name-based bindings only refresh
                // on a matching name.
                OnPropertyChanged("BucketNoLock_NO_01");
            }
        }
        /// <summary>
        /// Hopper 2 repeats the pattern of hopper 1; the 24 blocks differ only in the two-digit
        /// suffix, which is zero-padded, so hopper 7 maps to BucketNoLock_NO_07.
        /// </summary>
        private Boolean _BucketNoLock_NO_02 = false;
        /// <summary>
        /// 料斗投料定检值（当输入 = 1时，表示2号料斗在等待投料）
        /// </summary> 
        public Boolean BucketNoLock_NO_02
        {
            get { return _BucketNoLock_NO_02; }
            set
            {
                if (_BucketNoLock_NO_02 != value)
                {
                    _BucketNoLock_NO_02 = value;
                }
                // If the property is renamed, this string must be updated by hand, because nothing
                // here ties it to the property name.
                OnPropertyChanged("BucketNoLock_NO_02");
            }
        }
        private Boolean _BucketNoLock_NO_03 = false;
        /// <summary>
        /// 料斗投料定检值（当输入 = 1时，表示3号料斗在等待投料）
        /// </summary> 
        public Boolean BucketNoLock_NO_03
        {
            get { return _BucketNoLock_NO_03; }
            set
            {
                if (_BucketNoLock_NO_03 != value)
                {
                    _BucketNoLock_NO_03 = value;
                }
                // The event argument carries only the name and no value, so a handler must read
                // the property back to learn the new state.
                OnPropertyChanged("BucketNoLock_NO_03");
            }
        }
        private Boolean _BucketNoLock_NO_04 = false;
        /// <summary>
        /// 料斗投料定检值（当输入 = 1时，表示4号料斗在等待投料）
        /// </summary> 
        public Boolean BucketNoLock_NO_04
        {
            get { return _BucketNoLock_NO_04; }
            set
            {
                if (_BucketNoLock_NO_04 != value)
                {
                    _BucketNoLock_NO_04 = value;
                }
                OnPropertyChanged("BucketNoLock_NO_04");
            }
        }
        private Boolean _BucketNoLock_NO_05 = false;
        /// <summary>
        /// 料斗投料定检值（当输入 = 1时，表示5号料斗在等待投料）
        /// </summary> 
        public Boolean BucketNoLock_NO_05
        {
            get { return _BucketNoLock_NO_05; }
            set
            {
                if (_BucketNoLock_NO_05 != value)
                {
                    _BucketNoLock_NO_05 = value;
                }
                // Setting true and then false raises two events, one per assignment, in the order
                // they were made.
                OnPropertyChanged("BucketNoLock_NO_05");
            }
        }
        private Boolean _BucketNoLock_NO_06 = false;
        /// <summary>
        /// 料斗投料定检值（当输入 = 1时，表示6号料斗在等待投料）
        /// </summary> 
        public Boolean BucketNoLock_NO_06
        {
            get { return _BucketNoLock_NO_06; }
            set
            {
                if (_BucketNoLock_NO_06 != value)
                {
                    _BucketNoLock_NO_06 = value;
                }
                // There is no bulk setter, so a caller that updates several hoppers makes one
                // assignment, and gets one event, per flag.
                OnPropertyChanged("BucketNoLock_NO_06");
            }
        }
        private Boolean _BucketNoLock_NO_07 = false;
        /// <summary>
        /// 料斗投料定检值（当输入 = 1时，表示7号料斗在等待投料）
        /// </summary> 
        public Boolean BucketNoLock_NO_07
        {
            get { return _BucketNoLock_NO_07; }
            set
            {
                if (_BucketNoLock_NO_07 != value)
                {
                    _BucketNoLock_NO_07 = value;
                }
                OnPropertyChanged("BucketNoLock_NO_07");
            }
        }
        private Boolean _BucketNoLock_NO_08 = false;
        /// <summary>
        /// 料斗投料定检值（当输入 = 1时，表示8号料斗在等待投料）
        /// </summary> 
        public Boolean BucketNoLock_NO_08
        {
            get { return _BucketNoLock_NO_08; }
            set
            {
                if (_BucketNoLock_NO_08 != value)
                {
                    _BucketNoLock_NO_08 = value;
                }
                // The property is bool, so the "input = 1" in the comment means true here; the
                // conversion from the raw input is done by whoever assigns it.
                OnPropertyChanged("BucketNoLock_NO_08");
            }
        }
        private Boolean _BucketNoLock_NO_09 = false;
        /// <summary>
        /// 料斗投料定检值（当输入 = 1时，表示9号料斗在等待投料）
        /// </summary> 
        public Boolean BucketNoLock_NO_09
        {
            get { return _BucketNoLock_NO_09; }
            set
            {
                if (_BucketNoLock_NO_09 != value)
                {
                    _BucketNoLock_NO_09 = value;
                }
                // A wrong literal here would notify listeners about a different hopper while this
                // one keeps showing its old value.
                OnPropertyChanged("BucketNoLock_NO_09");
            }
        }
        private Boolean _BucketNoLock_NO_10 = false;
        /// <summary>
        /// 料斗投料定检值（当输入 = 1时，表示10号料斗在等待投料）
        /// </summary> 
        public Boolean BucketNoLock_NO_10
        {
            get { return _BucketNoLock_NO_10; }
            set
            {
                if (_BucketNoLock_NO_10 != value)
                {
                    _BucketNoLock_NO_10 = value;
                }
                // Two-digit numbering continues from hopper 10 onward, so the suffix always has
                // exactly two characters.
                OnPropertyChanged("BucketNoLock_NO_10");
            }
        }
        private Boolean _BucketNoLock_NO_11 = false;
        /// <summary>
        /// 料斗投料定检值（当输入 = 1时，表示11号料斗在等待投料）
        /// </summary> 
        public Boolean BucketNoLock_NO_11
        {
            get { return _BucketNoLock_NO_11; }
            set
            {
                if (_BucketNoLock_NO_11 != value)
                {
                    _BucketNoLock_NO_11 = value;
                }
                OnPropertyChanged("BucketNoLock_NO_11");
            }
        }
        private Boolean _BucketNoLock_NO_12 = false;
        /// <summary>
        /// 料斗投料定检值（当输入 = 1时，表示12号料斗在等待投料）
        /// </summary> 
        public Boolean BucketNoLock_NO_12
        {
            get { return _BucketNoLock_NO_12; }
            set
            {
                if (_BucketNoLock_NO_12 != value)
                {
                    _BucketNoLock_NO_12 = value;
                }
                // Because notification is unconditional, a caller that rewrites all 24 flags on
                // every pass raises 24 events per pass, even when nothing changed.
                OnPropertyChanged("BucketNoLock_NO_12");
            }
        }
        private Boolean _BucketNoLock_NO_13 = false;
        /// <summary>
        /// 料斗投料定检值（当输入 = 1时，表示13号料斗在等待投料）
        /// </summary> 
        public Boolean BucketNoLock_NO_13
        {
            get { return _BucketNoLock_NO_13; }
            set
            {
                if (_BucketNoLock_NO_13 != value)
                {
                    _BucketNoLock_NO_13 = value;
                }
                OnPropertyChanged("BucketNoLock_NO_13");
            }
        }
        private Boolean _BucketNoLock_NO_14 = false;
        /// <summary>
        /// 料斗投料定检值（当输入 = 1时，表示14号料斗在等待投料）
        /// </summary> 
        public Boolean BucketNoLock_NO_14
        {
            get { return _BucketNoLock_NO_14; }
            set
            {
                if (_BucketNoLock_NO_14 != value)
                {
                    _BucketNoLock_NO_14 = value;
                }
                // The setter neither checks nor enforces any relation between hoppers, so any
                // combination of the 24 flags can be true at once.
                OnPropertyChanged("BucketNoLock_NO_14");
            }
        }
        private Boolean _BucketNoLock_NO_15 = false;
        /// <summary>
        /// 料斗投料定检值（当输入 = 1时，表示15号料斗在等待投料）
        /// </summary> 
        public Boolean BucketNoLock_NO_15
        {
            get { return _BucketNoLock_NO_15; }
            set
            {
                if (_BucketNoLock_NO_15 != value)
                {
                    _BucketNoLock_NO_15 = value;
                }
                OnPropertyChanged("BucketNoLock_NO_15");
            }
        }
        private Boolean _BucketNoLock_NO_16 = false;
        /// <summary>
        /// 料斗投料定检值（当输入 = 1时，表示16号料斗在等待投料）
        /// </summary> 
        public Boolean BucketNoLock_NO_16
        {
            get { return _BucketNoLock_NO_16; }
            set
            {
                if (_BucketNoLock_NO_16 != value)
                {
                    _BucketNoLock_NO_16 = value;
                }
                // Like each setter, this one writes the field before raising the event, so
                // handlers that read the property see the new value.
                OnPropertyChanged("BucketNoLock_NO_16");
            }
        }
        private Boolean _BucketNoLock_NO_17 = false;
        /// <summary>
        /// 料斗投料定检值（当输入 = 1时，表示17号料斗在等待投料）
        /// </summary> 
        public Boolean BucketNoLock_NO_17
        {
            get { return _BucketNoLock_NO_17; }
            set
            {
                if (_BucketNoLock_NO_17 != value)
                {
                    _BucketNoLock_NO_17 = value;
                }
                OnPropertyChanged("BucketNoLock_NO_17");
            }
        }
        private Boolean _BucketNoLock_NO_18 = false;
        /// <summary>
        /// 料斗投料定检值（当输入 = 1时，表示18号料斗在等待投料）
        /// </summary> 
        public Boolean BucketNoLock_NO_18
        {
            get { return _BucketNoLock_NO_18; }
            set
            {
                if (_BucketNoLock_NO_18 != value)
                {
                    _BucketNoLock_NO_18 = value;
                }
                // No locking guards the field or the event; each property read and write is
                // handled on its own.
                OnPropertyChanged("BucketNoLock_NO_18");
            }
        }
        private Boolean _BucketNoLock_NO_19 = false;
        /// <summary>
        /// 料斗投料定检值（当输入 = 1时，表示19号料斗在等待投料）
        /// </summary> 
        public Boolean BucketNoLock_NO_19
        {
            get { return _BucketNoLock_NO_19; }
            set
            {
                if (_BucketNoLock_NO_19 != value)
                {
                    _BucketNoLock_NO_19 = value;
                }
                OnPropertyChanged("BucketNoLock_NO_19");
            }
        }
        private Boolean _BucketNoLock_NO_20 = false;
        /// <summary>
        /// 料斗投料定检值（当输入 = 1时，表示20号料斗在等待投料）
        /// </summary> 
        public Boolean BucketNoLock_NO_20
        {
            get { return _BucketNoLock_NO_20; }
            set
            {
                if (_BucketNoLock_NO_20 != value)
                {
                    _BucketNoLock_NO_20 = value;
                }
                // Event handlers may assign other flags on this same object; those assignments
                // raise their own events, nested inside this call.
                OnPropertyChanged("BucketNoLock_NO_20");
            }
        }
        private Boolean _BucketNoLock_NO_21 = false;
        /// <summary>
        /// 料斗投料定检值（当输入 = 1时，表示21号料斗在等待投料）
        /// </summary> 
        public Boolean BucketNoLock_NO_21
        {
            get { return _BucketNoLock_NO_21; }
            set
            {
                if (_BucketNoLock_NO_21 != value)
                {
                    _BucketNoLock_NO_21 = value;
                }
                OnPropertyChanged("BucketNoLock_NO_21");
            }
        }
        private Boolean _BucketNoLock_NO_22 = false;
        /// <summary>
        /// 料斗投料定检值（当输入 = 1时，表示22号料斗在等待投料）
        /// </summary> 
        public Boolean BucketNoLock_NO_22
        {
            get { return _BucketNoLock_NO_22; }
            set
            {
                if (_BucketNoLock_NO_22 != value)
                {
                    _BucketNoLock_NO_22 = value;
                }
                // The name passed here is what listeners filter on, so it must stay unique among
                // the 24 properties.
                OnPropertyChanged("BucketNoLock_NO_22");
            }
        }
        private Boolean _BucketNoLock_NO_23 = false;
        /// <summary>
        /// 料斗投料定检值（当输入 = 1时，表示23号料斗在等待投料）
        /// </summary> 
        public Boolean BucketNoLock_NO_23
        {
            get { return _BucketNoLock_NO_23; }
            set
            {
                if (_BucketNoLock_NO_23 != value)
                {
                    _BucketNoLock_NO_23 = value;
                }
                OnPropertyChanged("BucketNoLock_NO_23");
            }
        }
        private Boolean _BucketNoLock_NO_24 = false;
        /// <summary>
        /// 料斗投料定检值（当输入 = 1时，表示24号料斗在等待投料）
        /// </summary> 
        public Boolean BucketNoLock_NO_24
        {
            get { return _BucketNoLock_NO_24; }
            set
            {
                if (_BucketNoLock_NO_24 != value)
                {
                    _BucketNoLock_NO_24 = value;
                }
                // Hopper 24 is the last flag; adding a hopper means adding another field, property
                // and matching literal in this same form.
                OnPropertyChanged("BucketNoLock_NO_24");
            }
        }
        #endregion

        /// <summary>
        /// The body is empty: calling it neither detaches PropertyChanged handlers nor resets any
        /// flag, and the object remains usable afterwards.
        /// </summary>
        public void Dispose()
        {

        }
    }
}
