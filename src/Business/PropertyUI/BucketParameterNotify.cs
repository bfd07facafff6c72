/*
 * Keeps display state for 24 numbered slots, in five parallel groups of bindable properties: two
 * string groups, one Visibility group and two Boolean groups, each numbered 01 through 24. Other
 * code writes these properties, and listeners subscribe to PropertyChanged to pick up the changes.
 * Every setter stores the new value when it differs and then raises PropertyChanged with that
 * property's own name through the one private OnPropertyChanged helper. No property reads or
 * writes another, so slots and groups are fully independent. The only ordering need is to
 * subscribe before the writes whose notices are wanted.
 */
using System;
using System.ComponentModel;
using System.Windows;

namespace OPC.FendaFen.Business.PropertyUI
{
    /// <summary>
    /// Implements INotifyPropertyChanged so bindings can refresh one property at a time, and
    /// IDisposable with an empty Dispose. All state lives in 120 private backing fields, five
    /// groups of 24, which start as empty strings, Visibility.Hidden or false depending on the
    /// group.
    /// </summary>
    public class BucketParameterNotify : INotifyPropertyChanged, IDisposable
    {
        #region INotifyPropertyChanged
        /// <summary>
        /// The event stays null until something subscribes, and OnPropertyChanged checks for that
        /// before invoking it.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// All 120 setters share this helper. It raises the event synchronously on the caller's
        /// thread, so every handler has finished before the setter returns. The arguments carry
        /// only the name, so a listener must read the property back to learn its new value.
        /// </summary>
        private void OnPropertyChanged(String propertyName)
        {
            // With no subscribers the event is null, and skipping the call here avoids a
            // NullReferenceException. The setter has already stored the value either way.
            if (PropertyChanged != null)
            {
                // The sender is this instance, so a handler attached to several of these objects
                // can tell which one changed.
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region BucketNoStock
        /// <summary>
        /// Starts as the empty string rather than null, so a binding that reads slot 01 before any
        /// write gets "".
        /// </summary>
        private String _BucketNoStock_NO_01 = "";
        /// <summary>
        /// Slot 01 of the first string group; the pattern of field, comparison, store and notify is
        /// identical in every slot of all five groups.
        /// </summary>
        public String BucketNoStock_NO_01
        {
            get { return _BucketNoStock_NO_01; }
            set
            {
                // String != compares characters ordinally, so a different string object holding
                // the same text counts as unchanged, while "a" and "A" count as different.
                if (_BucketNoStock_NO_01 != value)
                {
                    _BucketNoStock_NO_01 = value;
                }

                // This call sits outside the if, so it runs on every assignment. Writing "5" when
                // the field already holds "5" skips the store but still sends a
                // BucketNoStock_NO_01 notice.
                OnPropertyChanged("BucketNoStock_NO_01");
            }
        }

        private String _BucketNoStock_NO_02 = "";
        /// <summary>
        /// Accepts null: writing null over "" stores null and notifies, and the getter then returns
        /// null rather than the empty string.
        /// </summary>
        public String BucketNoStock_NO_02
        {
            get { return _BucketNoStock_NO_02; }
            set
            {
                if (_BucketNoStock_NO_02 != value)
                {
                    _BucketNoStock_NO_02 = value;
                }

                OnPropertyChanged("BucketNoStock_NO_02");
            }
        }

        private String _BucketNoStock_NO_03 = "";
        /// <summary>
        /// The literal passed to OnPropertyChanged must spell BucketNoStock_NO_03 exactly, because
        /// bindings match notices to properties by name. A copied block with the wrong number would
        /// refresh a different slot.
        /// </summary>
        public String BucketNoStock_NO_03
        {
            get { return _BucketNoStock_NO_03; }
            set
            {
                if (_BucketNoStock_NO_03 != value)
                {
                    _BucketNoStock_NO_03 = value;
                }

                OnPropertyChanged("BucketNoStock_NO_03");
            }
        }

        private String _BucketNoStock_NO_04 = "";
        /// <summary>
        /// No trimming or format check happens: " 7" and "7" are different values, and changing one
        /// to the other stores and notifies.
        /// </summary>
        public String BucketNoStock_NO_04
        {
            get { return _BucketNoStock_NO_04; }
            set
            {
                if (_BucketNoStock_NO_04 != value)
                {
                    _BucketNoStock_NO_04 = value;
                }

                OnPropertyChanged("BucketNoStock_NO_04");
            }
        }

        private String _BucketNoStock_NO_05 = "";
        /// <summary>
        /// The value is stored before the notice goes out, so a handler reading BucketNoStock_NO_05
        /// inside its callback already sees the new string.
        /// </summary>
        public String BucketNoStock_NO_05
        {
            get { return _BucketNoStock_NO_05; }
            set
            {
                if (_BucketNoStock_NO_05 != value)
                {
                    _BucketNoStock_NO_05 = value;
                }

                OnPropertyChanged("BucketNoStock_NO_05");
            }
        }

        private String _BucketNoStock_NO_06 = "";
        /// <summary>
        /// Ten identical writes to this slot give one store at most and ten notices, since the
        /// notify step ignores the comparison result.
        /// </summary>
        public String BucketNoStock_NO_06
        {
            get { return _BucketNoStock_NO_06; }
            set
            {
                if (_BucketNoStock_NO_06 != value)
                {
                    _BucketNoStock_NO_06 = value;
                }

                OnPropertyChanged("BucketNoStock_NO_06");
            }
        }

        private String _BucketNoStock_NO_07 = "";
        /// <summary>
        /// Writing this slot touches no other member; BucketNoStock_NO_08 and MaterialNo_NO_07 keep
        /// their values and raise nothing.
        /// </summary>
        public String BucketNoStock_NO_07
        {
            get { return _BucketNoStock_NO_07; }
            set
            {
                if (_BucketNoStock_NO_07 != value)
                {
                    _BucketNoStock_NO_07 = value;
                }

                OnPropertyChanged("BucketNoStock_NO_07");
            }
        }

        private String _BucketNoStock_NO_08 = "";
        /// <summary>
        /// On a fresh instance, assigning "" still raises a notice even though the field already
        /// holds "".
        /// </summary>
        public String BucketNoStock_NO_08
        {
            get { return _BucketNoStock_NO_08; }
            set
            {
                if (_BucketNoStock_NO_08 != value)
                {
                    _BucketNoStock_NO_08 = value;
                }

                OnPropertyChanged("BucketNoStock_NO_08");
            }
        }

        private String _BucketNoStock_NO_09 = "";
        /// <summary>
        /// Reading the getter has no side effects and raises no event; only the setter notifies.
        /// </summary>
        public String BucketNoStock_NO_09
        {
            get { return _BucketNoStock_NO_09; }
            set
            {
                if (_BucketNoStock_NO_09 != value)
                {
                    _BucketNoStock_NO_09 = value;
                }

                OnPropertyChanged("BucketNoStock_NO_09");
            }
        }

        private String _BucketNoStock_NO_10 = "";
        /// <summary>
        /// A handler that writes BucketNoStock_NO_10 again from inside its own callback re-enters
        /// this setter and raises a nested notice, so such a handler needs its own stop condition.
        /// </summary>
        public String BucketNoStock_NO_10
        {
            get { return _BucketNoStock_NO_10; }
            set
            {
                if (_BucketNoStock_NO_10 != value)
                {
                    _BucketNoStock_NO_10 = value;
                }

                OnPropertyChanged("BucketNoStock_NO_10");
            }
        }

        private String _BucketNoStock_NO_11 = "";
        /// <summary>
        /// Any string length is stored as given; the setter neither truncates nor pads the value.
        /// </summary>
        public String BucketNoStock_NO_11
        {
            get { return _BucketNoStock_NO_11; }
            set
            {
                if (_BucketNoStock_NO_11 != value)
                {
                    _BucketNoStock_NO_11 = value;
                }

                OnPropertyChanged("BucketNoStock_NO_11");
            }
        }

        private String _BucketNoStock_NO_12 = "";
        /// <summary>
        /// Example: "" to "12" stores and notifies, "12" to "12" notifies only, and "12" to null
        /// stores null and notifies, giving three notices in total.
        /// </summary>
        public String BucketNoStock_NO_12
        {
            get { return _BucketNoStock_NO_12; }
            set
            {
                if (_BucketNoStock_NO_12 != value)
                {
                    _BucketNoStock_NO_12 = value;
                }

                OnPropertyChanged("BucketNoStock_NO_12");
            }
        }

        private String _BucketNoStock_NO_13 = "";
        /// <summary>
        /// The string is held by reference and returned unchanged; strings are immutable, so a
        /// caller cannot alter the stored text afterwards.
        /// </summary>
        public String BucketNoStock_NO_13
        {
            get { return _BucketNoStock_NO_13; }
            set
            {
                if (_BucketNoStock_NO_13 != value)
                {
                    _BucketNoStock_NO_13 = value;
                }

                OnPropertyChanged("BucketNoStock_NO_13");
            }
        }

        private String _BucketNoStock_NO_14 = "";
        /// <summary>
        /// Changing only the case, "ab" to "AB", passes the != test because the comparison is case
        /// sensitive, so the field is updated.
        /// </summary>
        public String BucketNoStock_NO_14
        {
            get { return _BucketNoStock_NO_14; }
            set
            {
                if (_BucketNoStock_NO_14 != value)
                {
                    _BucketNoStock_NO_14 = value;
                }

                OnPropertyChanged("BucketNoStock_NO_14");
            }
        }

        private String _BucketNoStock_NO_15 = "";
        /// <summary>
        /// Each slot has its own field, so slot 15 keeps whatever it was last given no matter what
        /// the other slots hold.
        /// </summary>
        public String BucketNoStock_NO_15
        {
            get { return _BucketNoStock_NO_15; }
            set
            {
                if (_BucketNoStock_NO_15 != value)
                {
                    _BucketNoStock_NO_15 = value;
                }

                OnPropertyChanged("BucketNoStock_NO_15");
            }
        }

        private String _BucketNoStock_NO_16 = "";
        /// <summary>
        /// The event name string "BucketNoStock_NO_16" is the only thing that ties this notice to
        /// the binding; changing the property name means changing the literal too.
        /// </summary>
        public String BucketNoStock_NO_16
        {
            get { return _BucketNoStock_NO_16; }
            set
            {
                if (_BucketNoStock_NO_16 != value)
                {
                    _BucketNoStock_NO_16 = value;
                }

                OnPropertyChanged("BucketNoStock_NO_16");
            }
        }

        private String _BucketNoStock_NO_17 = "";
        /// <summary>
        /// Writing the value the getter just returned, as in x.BucketNoStock_NO_17 =
        /// x.BucketNoStock_NO_17, still produces a notice.
        /// </summary>
        public String BucketNoStock_NO_17
        {
            get { return _BucketNoStock_NO_17; }
            set
            {
                if (_BucketNoStock_NO_17 != value)
                {
                    _BucketNoStock_NO_17 = value;
                }

                OnPropertyChanged("BucketNoStock_NO_17");
            }
        }

        private String _BucketNoStock_NO_18 = "";
        /// <summary>
        /// null compared with null is equal under string !=, so a second null write skips the store
        /// and only notifies.
        /// </summary>
        public String BucketNoStock_NO_18
        {
            get { return _BucketNoStock_NO_18; }
            set
            {
                if (_BucketNoStock_NO_18 != value)
                {
                    _BucketNoStock_NO_18 = value;
                }

                OnPropertyChanged("BucketNoStock_NO_18");
            }
        }

        private String _BucketNoStock_NO_19 = "";
        /// <summary>
        /// With no subscriber attached, this setter is a plain store and the helper returns at its
        /// null check.
        /// </summary>
        public String BucketNoStock_NO_19
        {
            get { return _BucketNoStock_NO_19; }
            set
            {
                if (_BucketNoStock_NO_19 != value)
                {
                    _BucketNoStock_NO_19 = value;
                }

                OnPropertyChanged("BucketNoStock_NO_19");
            }
        }

        private String _BucketNoStock_NO_20 = "";
        /// <summary>
        /// Listeners that ignore the name and refresh everything still see a separate notice for
        /// each slot written.
        /// </summary>
        public String BucketNoStock_NO_20
        {
            get { return _BucketNoStock_NO_20; }
            set
            {
                if (_BucketNoStock_NO_20 != value)
                {
                    _BucketNoStock_NO_20 = value;
                }

                OnPropertyChanged("BucketNoStock_NO_20");
            }
        }

        private String _BucketNoStock_NO_21 = "";
        /// <summary>
        /// Control characters and line breaks inside the string are kept; nothing in the setter
        /// filters them.
        /// </summary>
        public String BucketNoStock_NO_21
        {
            get { return _BucketNoStock_NO_21; }
            set
            {
                if (_BucketNoStock_NO_21 != value)
                {
                    _BucketNoStock_NO_21 = value;
                }

                OnPropertyChanged("BucketNoStock_NO_21");
            }
        }

        private String _BucketNoStock_NO_22 = "";
        /// <summary>
        /// The notice is raised before the setter returns, so code after the assignment runs only
        /// once every handler has finished.
        /// </summary>
        public String BucketNoStock_NO_22
        {
            get { return _BucketNoStock_NO_22; }
            set
            {
                if (_BucketNoStock_NO_22 != value)
                {
                    _BucketNoStock_NO_22 = value;
                }

                OnPropertyChanged("BucketNoStock_NO_22");
            }
        }

        private String _BucketNoStock_NO_23 = "";
        /// <summary>
        /// The value lives only in memory in this instance; nothing here saves or reloads it.
        /// </summary>
        public String BucketNoStock_NO_23
        {
            get { return _BucketNoStock_NO_23; }
            set
            {
                if (_BucketNoStock_NO_23 != value)
                {
                    _BucketNoStock_NO_23 = value;
                }

                OnPropertyChanged("BucketNoStock_NO_23");
            }
        }

        private String _BucketNoStock_NO_24 = "";
        /// <summary>
        /// Last slot of the first string group; the numbering runs 01 to 24 with no slot 00 or 25.
        /// </summary>
        public String BucketNoStock_NO_24
        {
            get { return _BucketNoStock_NO_24; }
            set
            {
                if (_BucketNoStock_NO_24 != value)
                {
                    _BucketNoStock_NO_24 = value;
                }

                OnPropertyChanged("BucketNoStock_NO_24");
            }
        }
        #endregion

        #region MaterialNo
        /// <summary>
        /// The second string group follows the same layout, also starting at "" for each of its 24
        /// slots.
        /// </summary>
        private String _MaterialNo_NO_01 = "";
        /// <summary>
        /// Slot 01 of the material group; a write here raises only MaterialNo_NO_01 and leaves
        /// BucketNoStock_NO_01 alone.
        /// </summary>
        public String MaterialNo_NO_01
        {
            get { return _MaterialNo_NO_01; }
            set
            {
                if (_MaterialNo_NO_01 != value)
                {
                    _MaterialNo_NO_01 = value;
                }

                OnPropertyChanged("MaterialNo_NO_01");
            }
        }

        private String _MaterialNo_NO_02 = "";
        /// <summary>
        /// Example: assigning "M1" over "" stores "M1" and sends one MaterialNo_NO_02 notice;
        /// assigning "M1" again sends another notice without storing.
        /// </summary>
        public String MaterialNo_NO_02
        {
            get { return _MaterialNo_NO_02; }
            set
            {
                if (_MaterialNo_NO_02 != value)
                {
                    _MaterialNo_NO_02 = value;
                }

                OnPropertyChanged("MaterialNo_NO_02");
            }
        }

        private String _MaterialNo_NO_03 = "";
        /// <summary>
        /// A null write over "" counts as a change, so the field becomes null and the getter
        /// returns null.
        /// </summary>
        public String MaterialNo_NO_03
        {
            get { return _MaterialNo_NO_03; }
            set
            {
                if (_MaterialNo_NO_03 != value)
                {
                    _MaterialNo_NO_03 = value;
                }

                OnPropertyChanged("MaterialNo_NO_03");
            }
        }

        private String _MaterialNo_NO_04 = "";
        /// <summary>
        /// The setter stores the text as given; it does not check that it names a known material.
        /// </summary>
        public String MaterialNo_NO_04
        {
            get { return _MaterialNo_NO_04; }
            set
            {
                if (_MaterialNo_NO_04 != value)
                {
                    _MaterialNo_NO_04 = value;
                }

                OnPropertyChanged("MaterialNo_NO_04");
            }
        }

        private String _MaterialNo_NO_05 = "";
        /// <summary>
        /// A handler sees the new value, because the field is written before OnPropertyChanged
        /// runs.
        /// </summary>
        public String MaterialNo_NO_05
        {
            get { return _MaterialNo_NO_05; }
            set
            {
                if (_MaterialNo_NO_05 != value)
                {
                    _MaterialNo_NO_05 = value;
                }

                OnPropertyChanged("MaterialNo_NO_05");
            }
        }

        private String _MaterialNo_NO_06 = "";
        /// <summary>
        /// Leading zeros matter: "06" and "6" are different strings, and switching between them
        /// stores and notifies.
        /// </summary>
        public String MaterialNo_NO_06
        {
            get { return _MaterialNo_NO_06; }
            set
            {
                if (_MaterialNo_NO_06 != value)
                {
                    _MaterialNo_NO_06 = value;
                }

                OnPropertyChanged("MaterialNo_NO_06");
            }
        }

        private String _MaterialNo_NO_07 = "";
        /// <summary>
        /// The name literal must match MaterialNo_NO_07 exactly for a binding on that property to
        /// refresh.
        /// </summary>
        public String MaterialNo_NO_07
        {
            get { return _MaterialNo_NO_07; }
            set
            {
                if (_MaterialNo_NO_07 != value)
                {
                    _MaterialNo_NO_07 = value;
                }

                OnPropertyChanged("MaterialNo_NO_07");
            }
        }

        private String _MaterialNo_NO_08 = "";
        /// <summary>
        /// Reading this property never raises an event; only assignments do.
        /// </summary>
        public String MaterialNo_NO_08
        {
            get { return _MaterialNo_NO_08; }
            set
            {
                if (_MaterialNo_NO_08 != value)
                {
                    _MaterialNo_NO_08 = value;
                }

                OnPropertyChanged("MaterialNo_NO_08");
            }
        }

        private String _MaterialNo_NO_09 = "";
        /// <summary>
        /// Assigning the empty string on a fresh instance leaves the field as it was but still
        /// raises a MaterialNo_NO_09 notice.
        /// </summary>
        public String MaterialNo_NO_09
        {
            get { return _MaterialNo_NO_09; }
            set
            {
                if (_MaterialNo_NO_09 != value)
                {
                    _MaterialNo_NO_09 = value;
                }

                OnPropertyChanged("MaterialNo_NO_09");
            }
        }

        private String _MaterialNo_NO_10 = "";
        /// <summary>
        /// Only the field behind slot 10 changes; no other slot, and no Visibility or Boolean slot,
        /// is updated along with it.
        /// </summary>
        public String MaterialNo_NO_10
        {
            get { return _MaterialNo_NO_10; }
            set
            {
                if (_MaterialNo_NO_10 != value)
                {
                    _MaterialNo_NO_10 = value;
                }

                OnPropertyChanged("MaterialNo_NO_10");
            }
        }

        private String _MaterialNo_NO_11 = "";
        /// <summary>
        /// A different string object with the same characters counts as equal, so only the notice
        /// follows.
        /// </summary>
        public String MaterialNo_NO_11
        {
            get { return _MaterialNo_NO_11; }
            set
            {
                if (_MaterialNo_NO_11 != value)
                {
                    _MaterialNo_NO_11 = value;
                }

                OnPropertyChanged("MaterialNo_NO_11");
            }
        }

        private String _MaterialNo_NO_12 = "";
        /// <summary>
        /// The setter neither trims nor normalises, so "A " keeps its trailing space.
        /// </summary>
        public String MaterialNo_NO_12
        {
            get { return _MaterialNo_NO_12; }
            set
            {
                if (_MaterialNo_NO_12 != value)
                {
                    _MaterialNo_NO_12 = value;
                }

                OnPropertyChanged("MaterialNo_NO_12");
            }
        }

        private String _MaterialNo_NO_13 = "";
        /// <summary>
        /// Re-entering this setter from a MaterialNo_NO_13 handler raises a nested notice before
        /// the outer call returns.
        /// </summary>
        public String MaterialNo_NO_13
        {
            get { return _MaterialNo_NO_13; }
            set
            {
                if (_MaterialNo_NO_13 != value)
                {
                    _MaterialNo_NO_13 = value;
                }

                OnPropertyChanged("MaterialNo_NO_13");
            }
        }

        private String _MaterialNo_NO_14 = "";
        /// <summary>
        /// Repeated writes of one value cost one event per write; listeners that do heavy work run
        /// each time.
        /// </summary>
        public String MaterialNo_NO_14
        {
            get { return _MaterialNo_NO_14; }
            set
            {
                if (_MaterialNo_NO_14 != value)
                {
                    _MaterialNo_NO_14 = value;
                }

                OnPropertyChanged("MaterialNo_NO_14");
            }
        }

        private String _MaterialNo_NO_15 = "";
        /// <summary>
        /// With no subscriber attached, the helper returns at its null check, so the write is just
        /// a field store.
        /// </summary>
        public String MaterialNo_NO_15
        {
            get { return _MaterialNo_NO_15; }
            set
            {
                if (_MaterialNo_NO_15 != value)
                {
                    _MaterialNo_NO_15 = value;
                }

                OnPropertyChanged("MaterialNo_NO_15");
            }
        }

        private String _MaterialNo_NO_16 = "";
        /// <summary>
        /// Case matters: "abc" replacing "ABC" passes the comparison and is stored.
        /// </summary>
        public String MaterialNo_NO_16
        {
            get { return _MaterialNo_NO_16; }
            set
            {
                if (_MaterialNo_NO_16 != value)
                {
                    _MaterialNo_NO_16 = value;
                }

                OnPropertyChanged("MaterialNo_NO_16");
            }
        }

        private String _MaterialNo_NO_17 = "";
        /// <summary>
        /// The backing field's "" default is what a binding reads before the first write to slot
        /// 17.
        /// </summary>
        public String MaterialNo_NO_17
        {
            get { return _MaterialNo_NO_17; }
            set
            {
                if (_MaterialNo_NO_17 != value)
                {
                    _MaterialNo_NO_17 = value;
                }

                OnPropertyChanged("MaterialNo_NO_17");
            }
        }

        private String _MaterialNo_NO_18 = "";
        /// <summary>
        /// The sender of the notice is this instance, not the writer, so handlers cannot tell who
        /// made the change from the arguments.
        /// </summary>
        public String MaterialNo_NO_18
        {
            get { return _MaterialNo_NO_18; }
            set
            {
                if (_MaterialNo_NO_18 != value)
                {
                    _MaterialNo_NO_18 = value;
                }

                OnPropertyChanged("MaterialNo_NO_18");
            }
        }

        private String _MaterialNo_NO_19 = "";
        /// <summary>
        /// Example trace: null to "X" stores and notifies, "X" to "X" only notifies, "X" to ""
        /// stores and notifies.
        /// </summary>
        public String MaterialNo_NO_19
        {
            get { return _MaterialNo_NO_19; }
            set
            {
                if (_MaterialNo_NO_19 != value)
                {
                    _MaterialNo_NO_19 = value;
                }

                OnPropertyChanged("MaterialNo_NO_19");
            }
        }

        private String _MaterialNo_NO_20 = "";
        /// <summary>
        /// Slot 20 is independent; writing it twice in a row raises two MaterialNo_NO_20 notices
        /// whatever the values are.
        /// </summary>
        public String MaterialNo_NO_20
        {
            get { return _MaterialNo_NO_20; }
            set
            {
                if (_MaterialNo_NO_20 != value)
                {
                    _MaterialNo_NO_20 = value;
                }

                OnPropertyChanged("MaterialNo_NO_20");
            }
        }

        private String _MaterialNo_NO_21 = "";
        /// <summary>
        /// Any string length is accepted and returned unchanged by the getter.
        /// </summary>
        public String MaterialNo_NO_21
        {
            get { return _MaterialNo_NO_21; }
            set
            {
                if (_MaterialNo_NO_21 != value)
                {
                    _MaterialNo_NO_21 = value;
                }

                OnPropertyChanged("MaterialNo_NO_21");
            }
        }

        private String _MaterialNo_NO_22 = "";
        /// <summary>
        /// Renaming this property without updating the "MaterialNo_NO_22" literal would stop
        /// bindings on it from refreshing.
        /// </summary>
        public String MaterialNo_NO_22
        {
            get { return _MaterialNo_NO_22; }
            set
            {
                if (_MaterialNo_NO_22 != value)
                {
                    _MaterialNo_NO_22 = value;
                }

                OnPropertyChanged("MaterialNo_NO_22");
            }
        }

        private String _MaterialNo_NO_23 = "";
        /// <summary>
        /// The notice is synchronous, so the next statement after the assignment runs only after
        /// every handler has finished.
        /// </summary>
        public String MaterialNo_NO_23
        {
            get { return _MaterialNo_NO_23; }
            set
            {
                if (_MaterialNo_NO_23 != value)
                {
                    _MaterialNo_NO_23 = value;
                }

                OnPropertyChanged("MaterialNo_NO_23");
            }
        }

        private String _MaterialNo_NO_24 = "";
        /// <summary>
        /// Final slot of the material group; its setter has the same store-if-different,
        /// always-notify shape as the others.
        /// </summary>
        public String MaterialNo_NO_24
        {
            get { return _MaterialNo_NO_24; }
            set
            {
                if (_MaterialNo_NO_24 != value)
                {
                    _MaterialNo_NO_24 = value;
                }

                OnPropertyChanged("MaterialNo_NO_24");
            }
        }
        #endregion

        #region showBucketLock
        /// <summary>
        /// Visibility slots start as Hidden; in WPF layout a Hidden element still takes up space,
        /// while Collapsed gives it up.
        /// </summary>
        private Visibility _showBucketLock_NO_01 = Visibility.Hidden;
        /// <summary>
        /// Slot 01 of the Visibility group; it holds one of Visible, Hidden or Collapsed for a
        /// bound element.
        /// </summary>
        public Visibility showBucketLock_NO_01
        {
            get { return _showBucketLock_NO_01; }
            set
            {
                // Enum != compares the underlying values, so Hidden against Collapsed is a change
                // and Hidden against Hidden is not.
                if (_showBucketLock_NO_01 != value)
                {
                    _showBucketLock_NO_01 = value;
                }

                // As in the other groups, the notice goes out whether or not the value changed.
                OnPropertyChanged("showBucketLock_NO_01");
            }
        }

        private Visibility _showBucketLock_NO_02 = Visibility.Hidden;
        /// <summary>
        /// Example: Hidden to Visible stores and notifies, and Visible to Visible only notifies.
        /// </summary>
        public Visibility showBucketLock_NO_02
        {
            get { return _showBucketLock_NO_02; }
            set
            {
                if (_showBucketLock_NO_02 != value)
                {
                    _showBucketLock_NO_02 = value;
                }

                OnPropertyChanged("showBucketLock_NO_02");
            }
        }

        private Visibility _showBucketLock_NO_03 = Visibility.Hidden;
        /// <summary>
        /// Setting Hidden on a fresh instance matches the default, so the field is untouched but a
        /// notice is still raised.
        /// </summary>
        public Visibility showBucketLock_NO_03
        {
            get { return _showBucketLock_NO_03; }
            set
            {
                if (_showBucketLock_NO_03 != value)
                {
                    _showBucketLock_NO_03 = value;
                }

                OnPropertyChanged("showBucketLock_NO_03");
            }
        }

        private Visibility _showBucketLock_NO_04 = Visibility.Hidden;
        /// <summary>
        /// The setter does not check the value, so an integer cast to Visibility outside the three
        /// named members is stored as given.
        /// </summary>
        public Visibility showBucketLock_NO_04
        {
            get { return _showBucketLock_NO_04; }
            set
            {
                if (_showBucketLock_NO_04 != value)
                {
                    _showBucketLock_NO_04 = value;
                }

                OnPropertyChanged("showBucketLock_NO_04");
            }
        }

        private Visibility _showBucketLock_NO_05 = Visibility.Hidden;
        /// <summary>
        /// Changing Visible to Collapsed stores the new value; a bound element would then stop
        /// reserving layout space.
        /// </summary>
        public Visibility showBucketLock_NO_05
        {
            get { return _showBucketLock_NO_05; }
            set
            {
                if (_showBucketLock_NO_05 != value)
                {
                    _showBucketLock_NO_05 = value;
                }

                OnPropertyChanged("showBucketLock_NO_05");
            }
        }

        private Visibility _showBucketLock_NO_06 = Visibility.Hidden;
        /// <summary>
        /// The name literal "showBucketLock_NO_06" keeps the lower-case s of the property name, and
        /// a binding matches it exactly.
        /// </summary>
        public Visibility showBucketLock_NO_06
        {
            get { return _showBucketLock_NO_06; }
            set
            {
                if (_showBucketLock_NO_06 != value)
                {
                    _showBucketLock_NO_06 = value;
                }

                OnPropertyChanged("showBucketLock_NO_06");
            }
        }

        private Visibility _showBucketLock_NO_07 = Visibility.Hidden;
        /// <summary>
        /// A handler reading showBucketLock_NO_07 during its callback gets the new Visibility,
        /// since the store comes first.
        /// </summary>
        public Visibility showBucketLock_NO_07
        {
            get { return _showBucketLock_NO_07; }
            set
            {
                if (_showBucketLock_NO_07 != value)
                {
                    _showBucketLock_NO_07 = value;
                }

                OnPropertyChanged("showBucketLock_NO_07");
            }
        }

        private Visibility _showBucketLock_NO_08 = Visibility.Hidden;
        /// <summary>
        /// Only slot 08's field changes; the other Visibility slots keep their values.
        /// </summary>
        public Visibility showBucketLock_NO_08
        {
            get { return _showBucketLock_NO_08; }
            set
            {
                if (_showBucketLock_NO_08 != value)
                {
                    _showBucketLock_NO_08 = value;
                }

                OnPropertyChanged("showBucketLock_NO_08");
            }
        }

        private Visibility _showBucketLock_NO_09 = Visibility.Hidden;
        /// <summary>
        /// Toggling Visible, Hidden, Visible gives three stores and three notices.
        /// </summary>
        public Visibility showBucketLock_NO_09
        {
            get { return _showBucketLock_NO_09; }
            set
            {
                if (_showBucketLock_NO_09 != value)
                {
                    _showBucketLock_NO_09 = value;
                }

                OnPropertyChanged("showBucketLock_NO_09");
            }
        }

        private Visibility _showBucketLock_NO_10 = Visibility.Hidden;
        /// <summary>
        /// A struct-like enum value is copied on assignment, so the field holds its own value, not
        /// a reference to the caller's.
        /// </summary>
        public Visibility showBucketLock_NO_10
        {
            get { return _showBucketLock_NO_10; }
            set
            {
                if (_showBucketLock_NO_10 != value)
                {
                    _showBucketLock_NO_10 = value;
                }

                OnPropertyChanged("showBucketLock_NO_10");
            }
        }

        private Visibility _showBucketLock_NO_11 = Visibility.Hidden;
        /// <summary>
        /// Reading the getter returns the stored enum without raising anything.
        /// </summary>
        public Visibility showBucketLock_NO_11
        {
            get { return _showBucketLock_NO_11; }
            set
            {
                if (_showBucketLock_NO_11 != value)
                {
                    _showBucketLock_NO_11 = value;
                }

                OnPropertyChanged("showBucketLock_NO_11");
            }
        }

        private Visibility _showBucketLock_NO_12 = Visibility.Hidden;
        /// <summary>
        /// A handler that sets this same property again re-enters the setter and sends a nested
        /// notice.
        /// </summary>
        public Visibility showBucketLock_NO_12
        {
            get { return _showBucketLock_NO_12; }
            set
            {
                if (_showBucketLock_NO_12 != value)
                {
                    _showBucketLock_NO_12 = value;
                }

                OnPropertyChanged("showBucketLock_NO_12");
            }
        }

        private Visibility _showBucketLock_NO_13 = Visibility.Hidden;
        /// <summary>
        /// With no subscribers, writing slot 13 just updates the field.
        /// </summary>
        public Visibility showBucketLock_NO_13
        {
            get { return _showBucketLock_NO_13; }
            set
            {
                if (_showBucketLock_NO_13 != value)
                {
                    _showBucketLock_NO_13 = value;
                }

                OnPropertyChanged("showBucketLock_NO_13");
            }
        }

        private Visibility _showBucketLock_NO_14 = Visibility.Hidden;
        /// <summary>
        /// Hidden to Hidden twice gives zero stores and two notices.
        /// </summary>
        public Visibility showBucketLock_NO_14
        {
            get { return _showBucketLock_NO_14; }
            set
            {
                if (_showBucketLock_NO_14 != value)
                {
                    _showBucketLock_NO_14 = value;
                }

                OnPropertyChanged("showBucketLock_NO_14");
            }
        }

        private Visibility _showBucketLock_NO_15 = Visibility.Hidden;
        /// <summary>
        /// Slot 15 is independent of the string and Boolean slots with the same number.
        /// </summary>
        public Visibility showBucketLock_NO_15
        {
            get { return _showBucketLock_NO_15; }
            set
            {
                if (_showBucketLock_NO_15 != value)
                {
                    _showBucketLock_NO_15 = value;
                }

                OnPropertyChanged("showBucketLock_NO_15");
            }
        }

        private Visibility _showBucketLock_NO_16 = Visibility.Hidden;
        /// <summary>
        /// Because the default is Hidden, a view bound to slot 16 shows no visible element until
        /// Visible is written.
        /// </summary>
        public Visibility showBucketLock_NO_16
        {
            get { return _showBucketLock_NO_16; }
            set
            {
                if (_showBucketLock_NO_16 != value)
                {
                    _showBucketLock_NO_16 = value;
                }

                OnPropertyChanged("showBucketLock_NO_16");
            }
        }

        private Visibility _showBucketLock_NO_17 = Visibility.Hidden;
        /// <summary>
        /// The notice is raised before the setter returns, on the thread that made the assignment.
        /// </summary>
        public Visibility showBucketLock_NO_17
        {
            get { return _showBucketLock_NO_17; }
            set
            {
                if (_showBucketLock_NO_17 != value)
                {
                    _showBucketLock_NO_17 = value;
                }

                OnPropertyChanged("showBucketLock_NO_17");
            }
        }

        private Visibility _showBucketLock_NO_18 = Visibility.Hidden;
        /// <summary>
        /// Collapsed to Hidden is a change, so the field is updated and listeners are told.
        /// </summary>
        public Visibility showBucketLock_NO_18
        {
            get { return _showBucketLock_NO_18; }
            set
            {
                if (_showBucketLock_NO_18 != value)
                {
                    _showBucketLock_NO_18 = value;
                }

                OnPropertyChanged("showBucketLock_NO_18");
            }
        }

        private Visibility _showBucketLock_NO_19 = Visibility.Hidden;
        /// <summary>
        /// The setter applies no rule tying this slot to any other state; callers decide when to
        /// show or hide it.
        /// </summary>
        public Visibility showBucketLock_NO_19
        {
            get { return _showBucketLock_NO_19; }
            set
            {
                if (_showBucketLock_NO_19 != value)
                {
                    _showBucketLock_NO_19 = value;
                }

                OnPropertyChanged("showBucketLock_NO_19");
            }
        }

        private Visibility _showBucketLock_NO_20 = Visibility.Hidden;
        /// <summary>
        /// Writing the current value back, x.showBucketLock_NO_20 = x.showBucketLock_NO_20, still
        /// notifies.
        /// </summary>
        public Visibility showBucketLock_NO_20
        {
            get { return _showBucketLock_NO_20; }
            set
            {
                if (_showBucketLock_NO_20 != value)
                {
                    _showBucketLock_NO_20 = value;
                }

                OnPropertyChanged("showBucketLock_NO_20");
            }
        }

        private Visibility _showBucketLock_NO_21 = Visibility.Hidden;
        /// <summary>
        /// The literal must be updated along with any rename of showBucketLock_NO_21, or its
        /// binding stops refreshing.
        /// </summary>
        public Visibility showBucketLock_NO_21
        {
            get { return _showBucketLock_NO_21; }
            set
            {
                if (_showBucketLock_NO_21 != value)
                {
                    _showBucketLock_NO_21 = value;
                }

                OnPropertyChanged("showBucketLock_NO_21");
            }
        }

        private Visibility _showBucketLock_NO_22 = Visibility.Hidden;
        /// <summary>
        /// Example: from the Hidden default, Visible then Collapsed gives two stores and two
        /// notices.
        /// </summary>
        public Visibility showBucketLock_NO_22
        {
            get { return _showBucketLock_NO_22; }
            set
            {
                if (_showBucketLock_NO_22 != value)
                {
                    _showBucketLock_NO_22 = value;
                }

                OnPropertyChanged("showBucketLock_NO_22");
            }
        }

        private Visibility _showBucketLock_NO_23 = Visibility.Hidden;
        /// <summary>
        /// Every assignment to slot 23 passes through OnPropertyChanged exactly once.
        /// </summary>
        public Visibility showBucketLock_NO_23
        {
            get { return _showBucketLock_NO_23; }
            set
            {
                if (_showBucketLock_NO_23 != value)
                {
                    _showBucketLock_NO_23 = value;
                }

                OnPropertyChanged("showBucketLock_NO_23");
            }
        }

        private Visibility _showBucketLock_NO_24 = Visibility.Hidden;
        /// <summary>
        /// Last Visibility slot; like the others, it starts Hidden.
        /// </summary>
        public Visibility showBucketLock_NO_24
        {
            get { return _showBucketLock_NO_24; }
            set
            {
                if (_showBucketLock_NO_24 != value)
                {
                    _showBucketLock_NO_24 = value;
                }

                OnPropertyChanged("showBucketLock_NO_24");
            }
        }
        #endregion

        #region BucketTypeCleanDisplay
        /// <summary>
        /// Boolean slots in this group start false, so a binding sees false before the first write.
        /// </summary>
        private Boolean _BucketType_NO_01 = false;
        /// <summary>
        /// Slot 01 of the first Boolean group; with only two values, any write either flips it or
        /// repeats it.
        /// </summary>
        public Boolean BucketType_NO_01
        {
            get { return _BucketType_NO_01; }
            set
            {
                // For a bool, != is true only when the value flips, so repeating true or false
                // never stores.
                if (_BucketType_NO_01 != value)
                {
                    _BucketType_NO_01 = value;
                }

                // Raised even when nothing flipped, so writing false on a fresh instance still
                // sends a BucketType_NO_01 notice.
                OnPropertyChanged("BucketType_NO_01");
            }
        }

        private Boolean _BucketType_NO_02 = false;
        /// <summary>
        /// Example: false to true stores and notifies; true to true notifies only.
        /// </summary>
        public Boolean BucketType_NO_02
        {
            get { return _BucketType_NO_02; }
            set
            {
                if (_BucketType_NO_02 != value)
                {
                    _BucketType_NO_02 = value;
                }

                OnPropertyChanged("BucketType_NO_02");
            }
        }

        private Boolean _BucketType_NO_03 = false;
        /// <summary>
        /// The new value is in the field before handlers run, so a handler reading BucketType_NO_03
        /// gets it.
        /// </summary>
        public Boolean BucketType_NO_03
        {
            get { return _BucketType_NO_03; }
            set
            {
                if (_BucketType_NO_03 != value)
                {
                    _BucketType_NO_03 = value;
                }

                OnPropertyChanged("BucketType_NO_03");
            }
        }

        private Boolean _BucketType_NO_04 = false;
        /// <summary>
        /// Writing slot 04 changes no LowLevel or string slot with the same number.
        /// </summary>
        public Boolean BucketType_NO_04
        {
            get { return _BucketType_NO_04; }
            set
            {
                if (_BucketType_NO_04 != value)
                {
                    _BucketType_NO_04 = value;
                }

                OnPropertyChanged("BucketType_NO_04");
            }
        }

        private Boolean _BucketType_NO_05 = false;
        /// <summary>
        /// The name literal must read "BucketType_NO_05" exactly for bindings on this property to
        /// refresh.
        /// </summary>
        public Boolean BucketType_NO_05
        {
            get { return _BucketType_NO_05; }
            set
            {
                if (_BucketType_NO_05 != value)
                {
                    _BucketType_NO_05 = value;
                }

                OnPropertyChanged("BucketType_NO_05");
            }
        }

        private Boolean _BucketType_NO_06 = false;
        /// <summary>
        /// Three writes of true from the default give one store and three notices.
        /// </summary>
        public Boolean BucketType_NO_06
        {
            get { return _BucketType_NO_06; }
            set
            {
                if (_BucketType_NO_06 != value)
                {
                    _BucketType_NO_06 = value;
                }

                OnPropertyChanged("BucketType_NO_06");
            }
        }

        private Boolean _BucketType_NO_07 = false;
        /// <summary>
        /// Reading this property raises nothing.
        /// </summary>
        public Boolean BucketType_NO_07
        {
            get { return _BucketType_NO_07; }
            set
            {
                if (_BucketType_NO_07 != value)
                {
                    _BucketType_NO_07 = value;
                }

                OnPropertyChanged("BucketType_NO_07");
            }
        }

        private Boolean _BucketType_NO_08 = false;
        /// <summary>
        /// With no subscribers the helper returns at its null check, and the write is only a field
        /// store.
        /// </summary>
        public Boolean BucketType_NO_08
        {
            get { return _BucketType_NO_08; }
            set
            {
                if (_BucketType_NO_08 != value)
                {
                    _BucketType_NO_08 = value;
                }

                OnPropertyChanged("BucketType_NO_08");
            }
        }

        private Boolean _BucketType_NO_09 = false;
        /// <summary>
        /// A handler that writes BucketType_NO_09 again from its callback raises a nested notice.
        /// </summary>
        public Boolean BucketType_NO_09
        {
            get { return _BucketType_NO_09; }
            set
            {
                if (_BucketType_NO_09 != value)
                {
                    _BucketType_NO_09 = value;
                }

                OnPropertyChanged("BucketType_NO_09");
            }
        }

        private Boolean _BucketType_NO_10 = false;
        /// <summary>
        /// The setter applies no rule linking this flag to the other groups.
        /// </summary>
        public Boolean BucketType_NO_10
        {
            get { return _BucketType_NO_10; }
            set
            {
                if (_BucketType_NO_10 != value)
                {
                    _BucketType_NO_10 = value;
                }

                OnPropertyChanged("BucketType_NO_10");
            }
        }

        private Boolean _BucketType_NO_11 = false;
        /// <summary>
        /// Flipping true, false, true gives three stores and three notices.
        /// </summary>
        public Boolean BucketType_NO_11
        {
            get { return _BucketType_NO_11; }
            set
            {
                if (_BucketType_NO_11 != value)
                {
                    _BucketType_NO_11 = value;
                }

                OnPropertyChanged("BucketType_NO_11");
            }
        }

        private Boolean _BucketType_NO_12 = false;
        /// <summary>
        /// Slot 12 starts false, the same as every Boolean slot in both groups.
        /// </summary>
        public Boolean BucketType_NO_12
        {
            get { return _BucketType_NO_12; }
            set
            {
                if (_BucketType_NO_12 != value)
                {
                    _BucketType_NO_12 = value;
                }

                OnPropertyChanged("BucketType_NO_12");
            }
        }

        private Boolean _BucketType_NO_13 = false;
        /// <summary>
        /// The notice runs synchronously, so listeners have updated before the assignment statement
        /// completes.
        /// </summary>
        public Boolean BucketType_NO_13
        {
            get { return _BucketType_NO_13; }
            set
            {
                if (_BucketType_NO_13 != value)
                {
                    _BucketType_NO_13 = value;
                }

                OnPropertyChanged("BucketType_NO_13");
            }
        }

        private Boolean _BucketType_NO_14 = false;
        /// <summary>
        /// The bool is copied into the field; there is nothing shared to alter later.
        /// </summary>
        public Boolean BucketType_NO_14
        {
            get { return _BucketType_NO_14; }
            set
            {
                if (_BucketType_NO_14 != value)
                {
                    _BucketType_NO_14 = value;
                }

                OnPropertyChanged("BucketType_NO_14");
            }
        }

        private Boolean _BucketType_NO_15 = false;
        /// <summary>
        /// Assigning the value the getter just returned still raises a notice.
        /// </summary>
        public Boolean BucketType_NO_15
        {
            get { return _BucketType_NO_15; }
            set
            {
                if (_BucketType_NO_15 != value)
                {
                    _BucketType_NO_15 = value;
                }

                OnPropertyChanged("BucketType_NO_15");
            }
        }

        private Boolean _BucketType_NO_16 = false;
        /// <summary>
        /// Renaming this property means updating the "BucketType_NO_16" literal too, or bindings
        /// will miss its notices.
        /// </summary>
        public Boolean BucketType_NO_16
        {
            get { return _BucketType_NO_16; }
            set
            {
                if (_BucketType_NO_16 != value)
                {
                    _BucketType_NO_16 = value;
                }

                OnPropertyChanged("BucketType_NO_16");
            }
        }

        private Boolean _BucketType_NO_17 = false;
        /// <summary>
        /// Example: from false, writing false then true gives one store and two notices.
        /// </summary>
        public Boolean BucketType_NO_17
        {
            get { return _BucketType_NO_17; }
            set
            {
                if (_BucketType_NO_17 != value)
                {
                    _BucketType_NO_17 = value;
                }

                OnPropertyChanged("BucketType_NO_17");
            }
        }

        private Boolean _BucketType_NO_18 = false;
        /// <summary>
        /// Slot 18 holds its own value apart from every other slot.
        /// </summary>
        public Boolean BucketType_NO_18
        {
            get { return _BucketType_NO_18; }
            set
            {
                if (_BucketType_NO_18 != value)
                {
                    _BucketType_NO_18 = value;
                }

                OnPropertyChanged("BucketType_NO_18");
            }
        }

        private Boolean _BucketType_NO_19 = false;
        /// <summary>
        /// The sender passed to listeners is this object, the same for all 120 properties.
        /// </summary>
        public Boolean BucketType_NO_19
        {
            get { return _BucketType_NO_19; }
            set
            {
                if (_BucketType_NO_19 != value)
                {
                    _BucketType_NO_19 = value;
                }

                OnPropertyChanged("BucketType_NO_19");
            }
        }

        private Boolean _BucketType_NO_20 = false;
        /// <summary>
        /// Writing slot 20 only ever touches _BucketType_NO_20.
        /// </summary>
        public Boolean BucketType_NO_20
        {
            get { return _BucketType_NO_20; }
            set
            {
                if (_BucketType_NO_20 != value)
                {
                    _BucketType_NO_20 = value;
                }

                OnPropertyChanged("BucketType_NO_20");
            }
        }

        private Boolean _BucketType_NO_21 = false;
        /// <summary>
        /// Repeating the current value costs a notice each time but never a store.
        /// </summary>
        public Boolean BucketType_NO_21
        {
            get { return _BucketType_NO_21; }
            set
            {
                if (_BucketType_NO_21 != value)
                {
                    _BucketType_NO_21 = value;
                }

                OnPropertyChanged("BucketType_NO_21");
            }
        }

        private Boolean _BucketType_NO_22 = false;
        /// <summary>
        /// Handlers attached later get notices only for writes made after they subscribe; earlier
        /// values must be read directly.
        /// </summary>
        public Boolean BucketType_NO_22
        {
            get { return _BucketType_NO_22; }
            set
            {
                if (_BucketType_NO_22 != value)
                {
                    _BucketType_NO_22 = value;
                }

                OnPropertyChanged("BucketType_NO_22");
            }
        }

        private Boolean _BucketType_NO_23 = false;
        /// <summary>
        /// Any true or false is accepted; there is no further validation.
        /// </summary>
        public Boolean BucketType_NO_23
        {
            get { return _BucketType_NO_23; }
            set
            {
                if (_BucketType_NO_23 != value)
                {
                    _BucketType_NO_23 = value;
                }

                OnPropertyChanged("BucketType_NO_23");
            }
        }

        private Boolean _BucketType_NO_24 = false;
        /// <summary>
        /// Last slot of the first Boolean group, starting false like the rest.
        /// </summary>
        public Boolean BucketType_NO_24
        {
            get { return _BucketType_NO_24; }
            set
            {
                if (_BucketType_NO_24 != value)
                {
                    _BucketType_NO_24 = value;
                }

                OnPropertyChanged("BucketType_NO_24");
            }
        }
        #endregion

        #region LowLevelDisplay
        /// <summary>
        /// The second Boolean group repeats the layout: 24 flags that start false.
        /// </summary>
        private Boolean _LowLevel_NO_01 = false;
        /// <summary>
        /// Slot 01 of the low-level group; a write here raises only LowLevel_NO_01.
        /// </summary>
        public Boolean LowLevel_NO_01
        {
            get { return _LowLevel_NO_01; }
            set
            {
                // The comparison decides only whether to store; the notice after it is
                // unconditional.
                if (_LowLevel_NO_01 != value)
                {
                    _LowLevel_NO_01 = value;
                }

                OnPropertyChanged("LowLevel_NO_01");
            }
        }

        private Boolean _LowLevel_NO_02 = false;
        /// <summary>
        /// Example: false to true stores and notifies, then true to false stores and notifies
        /// again.
        /// </summary>
        public Boolean LowLevel_NO_02
        {
            get { return _LowLevel_NO_02; }
            set
            {
                if (_LowLevel_NO_02 != value)
                {
                    _LowLevel_NO_02 = value;
                }

                OnPropertyChanged("LowLevel_NO_02");
            }
        }

        private Boolean _LowLevel_NO_03 = false;
        /// <summary>
        /// Writing false on a new instance leaves the field unchanged but still notifies.
        /// </summary>
        public Boolean LowLevel_NO_03
        {
            get { return _LowLevel_NO_03; }
            set
            {
                if (_LowLevel_NO_03 != value)
                {
                    _LowLevel_NO_03 = value;
                }

                OnPropertyChanged("LowLevel_NO_03");
            }
        }

        private Boolean _LowLevel_NO_04 = false;
        /// <summary>
        /// The name literal must match LowLevel_NO_04 exactly for a binding to refresh.
        /// </summary>
        public Boolean LowLevel_NO_04
        {
            get { return _LowLevel_NO_04; }
            set
            {
                if (_LowLevel_NO_04 != value)
                {
                    _LowLevel_NO_04 = value;
                }

                OnPropertyChanged("LowLevel_NO_04");
            }
        }

        private Boolean _LowLevel_NO_05 = false;
        /// <summary>
        /// A handler reading LowLevel_NO_05 during its callback sees the value just written.
        /// </summary>
        public Boolean LowLevel_NO_05
        {
            get { return _LowLevel_NO_05; }
            set
            {
                if (_LowLevel_NO_05 != value)
                {
                    _LowLevel_NO_05 = value;
                }

                OnPropertyChanged("LowLevel_NO_05");
            }
        }

        private Boolean _LowLevel_NO_06 = false;
        /// <summary>
        /// This flag does not affect BucketType_NO_06 or any other slot.
        /// </summary>
        public Boolean LowLevel_NO_06
        {
            get { return _LowLevel_NO_06; }
            set
            {
                if (_LowLevel_NO_06 != value)
                {
                    _LowLevel_NO_06 = value;
                }

                OnPropertyChanged("LowLevel_NO_06");
            }
        }

        private Boolean _LowLevel_NO_07 = false;
        /// <summary>
        /// Reading the getter never notifies.
        /// </summary>
        public Boolean LowLevel_NO_07
        {
            get { return _LowLevel_NO_07; }
            set
            {
                if (_LowLevel_NO_07 != value)
                {
                    _LowLevel_NO_07 = value;
                }

                OnPropertyChanged("LowLevel_NO_07");
            }
        }

        private Boolean _LowLevel_NO_08 = false;
        /// <summary>
        /// Two writes of true in a row give one store and two notices.
        /// </summary>
        public Boolean LowLevel_NO_08
        {
            get { return _LowLevel_NO_08; }
            set
            {
                if (_LowLevel_NO_08 != value)
                {
                    _LowLevel_NO_08 = value;
                }

                OnPropertyChanged("LowLevel_NO_08");
            }
        }

        private Boolean _LowLevel_NO_09 = false;
        /// <summary>
        /// Without subscribers, the write is only a field store.
        /// </summary>
        public Boolean LowLevel_NO_09
        {
            get { return _LowLevel_NO_09; }
            set
            {
                if (_LowLevel_NO_09 != value)
                {
                    _LowLevel_NO_09 = value;
                }

                OnPropertyChanged("LowLevel_NO_09");
            }
        }

        private Boolean _LowLevel_NO_10 = false;
        /// <summary>
        /// A handler that writes LowLevel_NO_10 again re-enters the setter and sends a nested
        /// notice.
        /// </summary>
        public Boolean LowLevel_NO_10
        {
            get { return _LowLevel_NO_10; }
            set
            {
                if (_LowLevel_NO_10 != value)
                {
                    _LowLevel_NO_10 = value;
                }

                OnPropertyChanged("LowLevel_NO_10");
            }
        }

        private Boolean _LowLevel_NO_11 = false;
        /// <summary>
        /// Nothing in the setter links this flag to the string or Visibility slots.
        /// </summary>
        public Boolean LowLevel_NO_11
        {
            get { return _LowLevel_NO_11; }
            set
            {
                if (_LowLevel_NO_11 != value)
                {
                    _LowLevel_NO_11 = value;
                }

                OnPropertyChanged("LowLevel_NO_11");
            }
        }

        private Boolean _LowLevel_NO_12 = false;
        /// <summary>
        /// Each slot has its own field; slot 12 keeps its value whatever the other slots hold.
        /// </summary>
        public Boolean LowLevel_NO_12
        {
            get { return _LowLevel_NO_12; }
            set
            {
                if (_LowLevel_NO_12 != value)
                {
                    _LowLevel_NO_12 = value;
                }

                OnPropertyChanged("LowLevel_NO_12");
            }
        }

        private Boolean _LowLevel_NO_13 = false;
        /// <summary>
        /// The notice is synchronous and is raised on the writing thread.
        /// </summary>
        public Boolean LowLevel_NO_13
        {
            get { return _LowLevel_NO_13; }
            set
            {
                if (_LowLevel_NO_13 != value)
                {
                    _LowLevel_NO_13 = value;
                }

                OnPropertyChanged("LowLevel_NO_13");
            }
        }

        private Boolean _LowLevel_NO_14 = false;
        /// <summary>
        /// Renaming this property needs the literal "LowLevel_NO_14" changed with it.
        /// </summary>
        public Boolean LowLevel_NO_14
        {
            get { return _LowLevel_NO_14; }
            set
            {
                if (_LowLevel_NO_14 != value)
                {
                    _LowLevel_NO_14 = value;
                }

                OnPropertyChanged("LowLevel_NO_14");
            }
        }

        private Boolean _LowLevel_NO_15 = false;
        /// <summary>
        /// Example: true, true, false from the default gives two stores and three notices.
        /// </summary>
        public Boolean LowLevel_NO_15
        {
            get { return _LowLevel_NO_15; }
            set
            {
                if (_LowLevel_NO_15 != value)
                {
                    _LowLevel_NO_15 = value;
                }

                OnPropertyChanged("LowLevel_NO_15");
            }
        }

        private Boolean _LowLevel_NO_16 = false;
        /// <summary>
        /// Writing the current value back still raises a notice.
        /// </summary>
        public Boolean LowLevel_NO_16
        {
            get { return _LowLevel_NO_16; }
            set
            {
                if (_LowLevel_NO_16 != value)
                {
                    _LowLevel_NO_16 = value;
                }

                OnPropertyChanged("LowLevel_NO_16");
            }
        }

        private Boolean _LowLevel_NO_17 = false;
        /// <summary>
        /// Slot 17 accepts either Boolean value without checks.
        /// </summary>
        public Boolean LowLevel_NO_17
        {
            get { return _LowLevel_NO_17; }
            set
            {
                if (_LowLevel_NO_17 != value)
                {
                    _LowLevel_NO_17 = value;
                }

                OnPropertyChanged("LowLevel_NO_17");
            }
        }

        private Boolean _LowLevel_NO_18 = false;
        /// <summary>
        /// Listeners receive only the name and must read LowLevel_NO_18 to learn the value.
        /// </summary>
        public Boolean LowLevel_NO_18
        {
            get { return _LowLevel_NO_18; }
            set
            {
                if (_LowLevel_NO_18 != value)
                {
                    _LowLevel_NO_18 = value;
                }

                OnPropertyChanged("LowLevel_NO_18");
            }
        }

        private Boolean _LowLevel_NO_19 = false;
        /// <summary>
        /// Slot 19 starts false until some caller writes true.
        /// </summary>
        public Boolean LowLevel_NO_19
        {
            get { return _LowLevel_NO_19; }
            set
            {
                if (_LowLevel_NO_19 != value)
                {
                    _LowLevel_NO_19 = value;
                }

                OnPropertyChanged("LowLevel_NO_19");
            }
        }

        private Boolean _LowLevel_NO_20 = false;
        /// <summary>
        /// Writing slot 20 updates only _LowLevel_NO_20.
        /// </summary>
        public Boolean LowLevel_NO_20
        {
            get { return _LowLevel_NO_20; }
            set
            {
                if (_LowLevel_NO_20 != value)
                {
                    _LowLevel_NO_20 = value;
                }

                OnPropertyChanged("LowLevel_NO_20");
            }
        }

        private Boolean _LowLevel_NO_21 = false;
        /// <summary>
        /// Flipping twice, false to true and back to false, ends where it started but sends two
        /// notices.
        /// </summary>
        public Boolean LowLevel_NO_21
        {
            get { return _LowLevel_NO_21; }
            set
            {
                if (_LowLevel_NO_21 != value)
                {
                    _LowLevel_NO_21 = value;
                }

                OnPropertyChanged("LowLevel_NO_21");
            }
        }

        private Boolean _LowLevel_NO_22 = false;
        /// <summary>
        /// The sender in the notice is this instance.
        /// </summary>
        public Boolean LowLevel_NO_22
        {
            get { return _LowLevel_NO_22; }
            set
            {
                if (_LowLevel_NO_22 != value)
                {
                    _LowLevel_NO_22 = value;
                }

                OnPropertyChanged("LowLevel_NO_22");
            }
        }

        private Boolean _LowLevel_NO_23 = false;
        /// <summary>
        /// Any assignment here reaches OnPropertyChanged exactly once.
        /// </summary>
        public Boolean LowLevel_NO_23
        {
            get { return _LowLevel_NO_23; }
            set
            {
                if (_LowLevel_NO_23 != value)
                {
                    _LowLevel_NO_23 = value;
                }

                OnPropertyChanged("LowLevel_NO_23");
            }
        }

        private Boolean _LowLevel_NO_24 = false;
        /// <summary>
        /// Last of the 120 properties; like its group it starts false.
        /// </summary>
        public Boolean LowLevel_NO_24
        {
            get { return _LowLevel_NO_24; }
            set
            {
                if (_LowLevel_NO_24 != value)
                {
                    _LowLevel_NO_24 = value;
                }

                OnPropertyChanged("LowLevel_NO_24");
            }
        }
        #endregion

        /// <summary>
        /// The body is empty, so calling Dispose or leaving a using block does not clear any values
        /// or remove event subscribers, and the object stays usable afterwards.
        /// </summary>
        public void Dispose()
        {
        }
    }
	
}
