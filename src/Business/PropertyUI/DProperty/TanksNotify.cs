/*
 * Gathers 48 TankNotify instances into one object and merges their measuring-flag notifications
 * into a single event. The constructor builds every instance with its number from 1 to 48 and then
 * attaches one shared private handler to each instance's MeasuringFlagChangeEvent. When any
 * instance raises that event, the handler passes its flag and number on through this class's own
 * MeasuringFlagChangeEvent, adding null as a third argument. Listeners therefore subscribe once
 * here instead of 48 times, and they learn which instance changed only from the forwarded number.
 */
namespace OPC.FendaFen.Business.PropertyUI.DProperty
{
    /// <summary>
    /// Each TanksNotify owns its own set of 48 instances, so two TanksNotify objects never share
    /// tanks or listeners. Beyond the properties, the only behaviour is the wiring done in the
    /// constructor and the forwarding handler.
    /// </summary>
    public class TanksNotify
    {
        /// <summary>
        /// This delegate has three parameters, while the shared handler below takes only a flag and
        /// a number. Code that handles this event should expect the third argument, obj, to be null
        /// whenever the call comes from this class.
        /// </summary>
        public delegate void MeasuringFlagChangeEventArgs(bool MeasuringFlag, int BucketNo, object obj);

        /// <summary>
        /// The event stays null until an outside listener subscribes. Each forwarded change runs
        /// every subscribed listener in turn, synchronously, on whichever thread raised the tank's
        /// own event.
        /// </summary>
        public event MeasuringFlagChangeEventArgs MeasuringFlagChangeEvent;

        /// <summary>
        /// Each property holds one tank, and the number in its name matches the number passed to
        /// its constructor: NO_01 is built with 1, and NO_10 with 10. The setter is public, so
        /// replacing an instance after construction leaves the new one without the forwarding
        /// subscription. The replaced instance stays subscribed and can still raise this class's
        /// event.
        /// </summary>
        public TankNotify TankNotify_NO_01 { get; set; }

        public TankNotify TankNotify_NO_02 { get; set; }

        public TankNotify TankNotify_NO_03 { get; set; }

        public TankNotify TankNotify_NO_04 { get; set; }

        public TankNotify TankNotify_NO_05 { get; set; }

        public TankNotify TankNotify_NO_06 { get; set; }

        public TankNotify TankNotify_NO_07 { get; set; }

        public TankNotify TankNotify_NO_08 { get; set; }

        public TankNotify TankNotify_NO_09 { get; set; }

        public TankNotify TankNotify_NO_10 { get; set; }

        public TankNotify TankNotify_NO_11 { get; set; }

        public TankNotify TankNotify_NO_12 { get; set; }

        public TankNotify TankNotify_NO_13 { get; set; }

        public TankNotify TankNotify_NO_14 { get; set; }

        public TankNotify TankNotify_NO_15 { get; set; }

        public TankNotify TankNotify_NO_16 { get; set; }

        public TankNotify TankNotify_NO_17 { get; set; }

        public TankNotify TankNotify_NO_18 { get; set; }

        public TankNotify TankNotify_NO_19 { get; set; }

        public TankNotify TankNotify_NO_20 { get; set; }

        public TankNotify TankNotify_NO_21 { get; set; }

        public TankNotify TankNotify_NO_22 { get; set; }

        public TankNotify TankNotify_NO_23 { get; set; }

        public TankNotify TankNotify_NO_24 { get; set; }

        public TankNotify TankNotify_NO_25 { get; set; }

        public TankNotify TankNotify_NO_26 { get; set; }

        public TankNotify TankNotify_NO_27 { get; set; }

        public TankNotify TankNotify_NO_28 { get; set; }

        public TankNotify TankNotify_NO_29 { get; set; }

        public TankNotify TankNotify_NO_30 { get; set; }

        public TankNotify TankNotify_NO_31 { get; set; }

        public TankNotify TankNotify_NO_32 { get; set; }

        public TankNotify TankNotify_NO_33 { get; set; }

        public TankNotify TankNotify_NO_34 { get; set; }

        public TankNotify TankNotify_NO_35 { get; set; }

        public TankNotify TankNotify_NO_36 { get; set; }

        public TankNotify TankNotify_NO_37 { get; set; }

        public TankNotify TankNotify_NO_38 { get; set; }

        public TankNotify TankNotify_NO_39 { get; set; }

        public TankNotify TankNotify_NO_40 { get; set; }

        public TankNotify TankNotify_NO_41 { get; set; }

        public TankNotify TankNotify_NO_42 { get; set; }

        public TankNotify TankNotify_NO_43 { get; set; }

        public TankNotify TankNotify_NO_44 { get; set; }

        public TankNotify TankNotify_NO_45 { get; set; }

        public TankNotify TankNotify_NO_46 { get; set; }

        public TankNotify TankNotify_NO_47 { get; set; }

        /// <summary>
        /// NO_48 is the highest number. The count of 48 exists only because the properties,
        /// construction lines and subscription lines are each written out by hand. Adding a tank
        /// means adding a property, a construction line and a subscription line that all use the
        /// same number.
        /// </summary>
        public TankNotify TankNotify_NO_48 { get; set; }

        /// <summary>
        /// The constructor must create every instance before subscribing, because attaching a
        /// handler to a null property would throw a NullReferenceException.
        /// </summary>
        public TanksNotify()
        {
            // The constructor argument for each instance is written out by hand to match its
            // property suffix. A copy-paste slip, such as building NO_09 with 8, would compile
            // without error and pair the wrong number with that property.
            this.TankNotify_NO_01 = new TankNotify(1);
            this.TankNotify_NO_02 = new TankNotify(2);
            this.TankNotify_NO_03 = new TankNotify(3);
            this.TankNotify_NO_04 = new TankNotify(4);
            this.TankNotify_NO_05 = new TankNotify(5);
            this.TankNotify_NO_06 = new TankNotify(6);
            this.TankNotify_NO_07 = new TankNotify(7);
            this.TankNotify_NO_08 = new TankNotify(8);
            this.TankNotify_NO_09 = new TankNotify(9);
            this.TankNotify_NO_10 = new TankNotify(10);
            this.TankNotify_NO_11 = new TankNotify(11);
            this.TankNotify_NO_12 = new TankNotify(12);
            this.TankNotify_NO_13 = new TankNotify(13);
            this.TankNotify_NO_14 = new TankNotify(14);
            this.TankNotify_NO_15 = new TankNotify(15);
            this.TankNotify_NO_16 = new TankNotify(16);
            this.TankNotify_NO_17 = new TankNotify(17);
            this.TankNotify_NO_18 = new TankNotify(18);
            this.TankNotify_NO_19 = new TankNotify(19);
            this.TankNotify_NO_20 = new TankNotify(20);
            this.TankNotify_NO_21 = new TankNotify(21);
            this.TankNotify_NO_22 = new TankNotify(22);
            this.TankNotify_NO_23 = new TankNotify(23);
            this.TankNotify_NO_24 = new TankNotify(24);
            this.TankNotify_NO_25 = new TankNotify(25);
            this.TankNotify_NO_26 = new TankNotify(26);
            this.TankNotify_NO_27 = new TankNotify(27);
            this.TankNotify_NO_28 = new TankNotify(28);
            this.TankNotify_NO_29 = new TankNotify(29);
            this.TankNotify_NO_30 = new TankNotify(30);
            this.TankNotify_NO_31 = new TankNotify(31);
            this.TankNotify_NO_32 = new TankNotify(32);
            this.TankNotify_NO_33 = new TankNotify(33);
            this.TankNotify_NO_34 = new TankNotify(34);
            this.TankNotify_NO_35 = new TankNotify(35);
            this.TankNotify_NO_36 = new TankNotify(36);
            this.TankNotify_NO_37 = new TankNotify(37);
            this.TankNotify_NO_38 = new TankNotify(38);
            this.TankNotify_NO_39 = new TankNotify(39);
            this.TankNotify_NO_40 = new TankNotify(40);
            this.TankNotify_NO_41 = new TankNotify(41);
            this.TankNotify_NO_42 = new TankNotify(42);
            this.TankNotify_NO_43 = new TankNotify(43);
            this.TankNotify_NO_44 = new TankNotify(44);
            this.TankNotify_NO_45 = new TankNotify(45);
            this.TankNotify_NO_46 = new TankNotify(46);
            this.TankNotify_NO_47 = new TankNotify(47);
            this.TankNotify_NO_48 = new TankNotify(48);

            // All 48 subscriptions point at the same private handler, so the handler cannot see
            // which property raised the event. It only receives the number that the raising
            // instance passes. Subscribing happens after all instances are built, so nothing a
            // TankNotify raises inside its own constructor reaches this class's listeners.
            this.TankNotify_NO_01.MeasuringFlagChangeEvent += new TankNotify.MeasuringFlagChangeEventArgs(TankNotify_MeasuringFlagChangeEvent);
            this.TankNotify_NO_02.MeasuringFlagChangeEvent += new TankNotify.MeasuringFlagChangeEventArgs(TankNotify_MeasuringFlagChangeEvent);
            this.TankNotify_NO_03.MeasuringFlagChangeEvent += new TankNotify.MeasuringFlagChangeEventArgs(TankNotify_MeasuringFlagChangeEvent);
            this.TankNotify_NO_04.MeasuringFlagChangeEvent += new TankNotify.MeasuringFlagChangeEventArgs(TankNotify_MeasuringFlagChangeEvent);
            this.TankNotify_NO_05.MeasuringFlagChangeEvent += new TankNotify.MeasuringFlagChangeEventArgs(TankNotify_MeasuringFlagChangeEvent);
            this.TankNotify_NO_06.MeasuringFlagChangeEvent += new TankNotify.MeasuringFlagChangeEventArgs(TankNotify_MeasuringFlagChangeEvent);
            this.TankNotify_NO_07.MeasuringFlagChangeEvent += new TankNotify.MeasuringFlagChangeEventArgs(TankNotify_MeasuringFlagChangeEvent);
            this.TankNotify_NO_08.MeasuringFlagChangeEvent += new TankNotify.MeasuringFlagChangeEventArgs(TankNotify_MeasuringFlagChangeEvent);
            this.TankNotify_NO_09.MeasuringFlagChangeEvent += new TankNotify.MeasuringFlagChangeEventArgs(TankNotify_MeasuringFlagChangeEvent);
            this.TankNotify_NO_10.MeasuringFlagChangeEvent += new TankNotify.MeasuringFlagChangeEventArgs(TankNotify_MeasuringFlagChangeEvent);
            this.TankNotify_NO_11.MeasuringFlagChangeEvent += new TankNotify.MeasuringFlagChangeEventArgs(TankNotify_MeasuringFlagChangeEvent);
            this.TankNotify_NO_12.MeasuringFlagChangeEvent += new TankNotify.MeasuringFlagChangeEventArgs(TankNotify_MeasuringFlagChangeEvent);
            this.TankNotify_NO_13.MeasuringFlagChangeEvent += new TankNotify.MeasuringFlagChangeEventArgs(TankNotify_MeasuringFlagChangeEvent);
            this.TankNotify_NO_14.MeasuringFlagChangeEvent += new TankNotify.MeasuringFlagChangeEventArgs(TankNotify_MeasuringFlagChangeEvent);
            this.TankNotify_NO_15.MeasuringFlagChangeEvent += new TankNotify.MeasuringFlagChangeEventArgs(TankNotify_MeasuringFlagChangeEvent);
            this.TankNotify_NO_16.MeasuringFlagChangeEvent += new TankNotify.MeasuringFlagChangeEventArgs(TankNotify_MeasuringFlagChangeEvent);
            this.TankNotify_NO_17.MeasuringFlagChangeEvent += new TankNotify.MeasuringFlagChangeEventArgs(TankNotify_MeasuringFlagChangeEvent);
            this.TankNotify_NO_18.MeasuringFlagChangeEvent += new TankNotify.MeasuringFlagChangeEventArgs(TankNotify_MeasuringFlagChangeEvent);
            this.TankNotify_NO_19.MeasuringFlagChangeEvent += new TankNotify.MeasuringFlagChangeEventArgs(TankNotify_MeasuringFlagChangeEvent);
            this.TankNotify_NO_20.MeasuringFlagChangeEvent += new TankNotify.MeasuringFlagChangeEventArgs(TankNotify_MeasuringFlagChangeEvent);
            this.TankNotify_NO_21.MeasuringFlagChangeEvent += new TankNotify.MeasuringFlagChangeEventArgs(TankNotify_MeasuringFlagChangeEvent);
            this.TankNotify_NO_22.MeasuringFlagChangeEvent += new TankNotify.MeasuringFlagChangeEventArgs(TankNotify_MeasuringFlagChangeEvent);
            this.TankNotify_NO_23.MeasuringFlagChangeEvent += new TankNotify.MeasuringFlagChangeEventArgs(TankNotify_MeasuringFlagChangeEvent);
            this.TankNotify_NO_24.MeasuringFlagChangeEvent += new TankNotify.MeasuringFlagChangeEventArgs(TankNotify_MeasuringFlagChangeEvent);
            this.TankNotify_NO_25.MeasuringFlagChangeEvent += new TankNotify.MeasuringFlagChangeEventArgs(TankNotify_MeasuringFlagChangeEvent);
            this.TankNotify_NO_26.MeasuringFlagChangeEvent += new TankNotify.MeasuringFlagChangeEventArgs(TankNotify_MeasuringFlagChangeEvent);
            this.TankNotify_NO_27.MeasuringFlagChangeEvent += new TankNotify.MeasuringFlagChangeEventArgs(TankNotify_MeasuringFlagChangeEvent);
            this.TankNotify_NO_28.MeasuringFlagChangeEvent += new TankNotify.MeasuringFlagChangeEventArgs(TankNotify_MeasuringFlagChangeEvent);
            this.TankNotify_NO_29.MeasuringFlagChangeEvent += new TankNotify.MeasuringFlagChangeEventArgs(TankNotify_MeasuringFlagChangeEvent);
            this.TankNotify_NO_30.MeasuringFlagChangeEvent += new TankNotify.MeasuringFlagChangeEventArgs(TankNotify_MeasuringFlagChangeEvent);
            this.TankNotify_NO_31.MeasuringFlagChangeEvent += new TankNotify.MeasuringFlagChangeEventArgs(TankNotify_MeasuringFlagChangeEvent);
            this.TankNotify_NO_32.MeasuringFlagChangeEvent += new TankNotify.MeasuringFlagChangeEventArgs(TankNotify_MeasuringFlagChangeEvent);
            this.TankNotify_NO_33.MeasuringFlagChangeEvent += new TankNotify.MeasuringFlagChangeEventArgs(TankNotify_MeasuringFlagChangeEvent);
            this.TankNotify_NO_34.MeasuringFlagChangeEvent += new TankNotify.MeasuringFlagChangeEventArgs(TankNotify_MeasuringFlagChangeEvent);
            this.TankNotify_NO_35.MeasuringFlagChangeEvent += new TankNotify.MeasuringFlagChangeEventArgs(TankNotify_MeasuringFlagChangeEvent);
            this.TankNotify_NO_36.MeasuringFlagChangeEvent += new TankNotify.MeasuringFlagChangeEventArgs(TankNotify_MeasuringFlagChangeEvent);
            this.TankNotify_NO_37.MeasuringFlagChangeEvent += new TankNotify.MeasuringFlagChangeEventArgs(TankNotify_MeasuringFlagChangeEvent);
            this.TankNotify_NO_38.MeasuringFlagChangeEvent += new TankNotify.MeasuringFlagChangeEventArgs(TankNotify_MeasuringFlagChangeEvent);
            this.TankNotify_NO_39.MeasuringFlagChangeEvent += new TankNotify.MeasuringFlagChangeEventArgs(TankNotify_MeasuringFlagChangeEvent);
            this.TankNotify_NO_40.MeasuringFlagChangeEvent += new TankNotify.MeasuringFlagChangeEventArgs(TankNotify_MeasuringFlagChangeEvent);
            this.TankNotify_NO_41.MeasuringFlagChangeEvent += new TankNotify.MeasuringFlagChangeEventArgs(TankNotify_MeasuringFlagChangeEvent);
            this.TankNotify_NO_42.MeasuringFlagChangeEvent += new TankNotify.MeasuringFlagChangeEventArgs(TankNotify_MeasuringFlagChangeEvent);
            this.TankNotify_NO_43.MeasuringFlagChangeEvent += new TankNotify.MeasuringFlagChangeEventArgs(TankNotify_MeasuringFlagChangeEvent);
            this.TankNotify_NO_44.MeasuringFlagChangeEvent += new TankNotify.MeasuringFlagChangeEventArgs(TankNotify_MeasuringFlagChangeEvent);
            this.TankNotify_NO_45.MeasuringFlagChangeEvent += new TankNotify.MeasuringFlagChangeEventArgs(TankNotify_MeasuringFlagChangeEvent);
            this.TankNotify_NO_46.MeasuringFlagChangeEvent += new TankNotify.MeasuringFlagChangeEventArgs(TankNotify_MeasuringFlagChangeEvent);
            this.TankNotify_NO_47.MeasuringFlagChangeEvent += new TankNotify.MeasuringFlagChangeEventArgs(TankNotify_MeasuringFlagChangeEvent);
            // Leaving out any one of these subscription lines would still give a working property.
            // However, that tank's flag changes would never reach this class's listeners, and
            // nothing would report the gap.
            this.TankNotify_NO_48.MeasuringFlagChangeEvent += new TankNotify.MeasuringFlagChangeEventArgs(TankNotify_MeasuringFlagChangeEvent);
        }

        /// <summary>
        /// The handler matches TankNotify.MeasuringFlagChangeEventArgs with two parameters, a bool
        /// and an int, which is why it can be attached to every instance. It passes both values on
        /// unchanged. It does not filter repeated values, check the range of the number, or compare
        /// the number against the property that raised the event.
        /// </summary>
        private void TankNotify_MeasuringFlagChangeEvent(bool MeasuringFlag, int BucketNo)
        {
            // The event field is null while there are no listeners, and invoking a null delegate
            // throws a NullReferenceException. Without this check, the first tank to raise its
            // event before anyone subscribed here would fail inside the tank's own raise call.
            if (this.MeasuringFlagChangeEvent != null)
            {
                // The flag and number are forwarded as received, and null fills the third slot.
                // For example, if an instance raises its event with false and 12, every listener
                // here receives false, 12 and null. If a listener throws an exception, it passes
                // back through this handler into the tank that raised the event, and any listeners
                // after it are not called.
                this.MeasuringFlagChangeEvent(MeasuringFlag, BucketNo, null);
            }
        }
    }
}
