/*
 * Tracks a large set of boolean alarm flags that outside code writes through their setters, and
 * turns the active ones into one comma-separated message plus per-alarm notifications. On a real
 * change, most setters add or remove their entry in ImportantAlarm (a resource key per flag) or
 * ImportantAlarmValue (a fixed prefix plus a shared resource key). They then call AlarmChange to
 * rebuild ErrorMassage from the WPF application resources, and raise ScaleAlarmEvent with a
 * category, a bucket or scale number and a code. Only after that do they store the new value and
 * raise PropertyChanged. The two dictionaries are the shared state that AlarmChange reads, and
 * only the flag setters write them. OPCConnectionState reports through ScaleStateEvent instead,
 * and FailureBarrel also raises FirstScaleBatchCannelEvent when it turns on.
 */
using System;
using System.Windows;
using OPC.FendaFen.Business.Common;
using System.ComponentModel;
using System.Collections.Generic;
using AutoScale.Model;
using AutoScale.BLL;
using Common;
using OPC.FendaFen.Business.Common.SystemManage;
using SystemEnum = OPC.FendaFen.Business.Common.SystemManage.SystemEnum;
namespace OPC.FendaFen.Business.PropertyUI
{
    /// <summary>
    /// Every public flag stands on its own and there is no combined "any alarm active" property.
    /// Consumers either bind to ErrorMassage for the rendered text, bind to single flags, or
    /// subscribe to ScaleAlarmEvent to get each transition with its category and code.
    /// </summary>
    public class AlarmNotify : INotifyPropertyChanged , IDisposable
    {
        #region Public Notify      
        /// <summary>
        /// Raised by the setters after the backing field is updated, with the property name passed
        /// as a string literal. If a property is renamed without updating its literal, its bindings
        /// stop refreshing and nothing reports an error.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Turns a property name into a PropertyChanged notification. When nothing is subscribed,
        /// the call does nothing.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            // The event field is read once for the null test and again for the call.
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
        /// <summary>
        /// Despite the EventArgs suffix this is a delegate type. The timeout and overproof setters
        /// pass their number as BucketNo with ScaleNo 0. The weight-check, motor, abnormal, stable
        /// and low-level setters pass 0 and put their number in ScaleNo. The single alarms pass 0
        /// for both. obj is null in every call this class makes.
        /// </summary>
        public delegate void ScaleAlarmEventArgs(SystemEnum.AlarmEnum AlarmType, int BucketNo, int ScaleNo, bool AlarmFlag, string AlarmNo,object obj);
        /// <summary>
        /// Raised once per real transition of a flag, after ErrorMassage has been rebuilt and
        /// before the flag's field is stored. Handlers must take the new state from AlarmFlag,
        /// because the property getter still returns the previous value.
        /// </summary>
        public event ScaleAlarmEventArgs ScaleAlarmEvent;
        /// <summary>
        /// Same shape as ScaleAlarmEventArgs except that AlarmFlag is an int. Only
        /// OPCConnectionState raises it, passing the new connection state number.
        /// </summary>
        public delegate void ScaleStateEventArgs(SystemEnum.AlarmEnum AlarmType, int BucketNo, int ScaleNo, int AlarmFlag, string AlarmNo, object obj);
        /// <summary>
        /// Raised only by OPCConnectionState, before the new state is stored.
        /// </summary>
        public event ScaleStateEventArgs ScaleStateEvent;
        /// <summary>
        /// Parameterless notification with no arguments to inspect. Handlers only learn that
        /// FailureBarrel has just turned on.
        /// </summary>
        public delegate void FirstScaleBatchCannelEventArgs();
        /// <summary>
        /// Raised only from the FailureBarrel setter on its false-to-true transition, before the
        /// message is rebuilt and before ScaleAlarmEvent.
        /// </summary>
        public event FirstScaleBatchCannelEventArgs FirstScaleBatchCannelEvent;
        
        #region 当前报警信息        
        /// <summary>
        /// Maps each active flag's property name to the resource key shown for it. AlarmChange
        /// walks the Values, so having an entry here is exactly what makes a flag appear in
        /// ErrorMassage. The keys are string literals that must be identical in the add and remove
        /// branches of each setter, or a cleared flag would stay in the message.
        /// </summary>
        private Dictionary<string, string> ImportantAlarm = new Dictionary<string, string>();
        /// <summary>
        /// Same role for flags whose text is a fixed prefix plus a shared resource; for example,
        /// MeteringTimeout_NO_21 stores FixedText NO.21 and LanguageCode AA000. AlarmChange appends
        /// these after every ImportantAlarm entry, so they always come at the end of the message,
        /// no matter when they were raised.
        /// </summary>
        private Dictionary<string, AlarmValue> ImportantAlarmValue = new Dictionary<string, AlarmValue>();
        /// <summary>
        /// Starts empty, which matches the empty dictionaries. AlarmChange resets it to empty
        /// before each rebuild.
        /// </summary>
        private string _ErrorMassage = "";
        /// <summary>
        /// Comma-separated text of every active alarm, rebuilt as a whole by AlarmChange. Outside
        /// code can write it, but any value written is replaced on the next rebuild.
        /// </summary>
        public string ErrorMassage
        {
            get
            {  
               // Returns the text from the last rebuild, not a live view of the dictionaries.
               return _ErrorMassage;
            }
            set
            {
                // A direct write skips the dictionaries, so it lasts only until some flag changes.
                _ErrorMassage = value;
                // Raised on every assignment, including ones that leave the text unchanged,
                // because there is no equality check. A single rebuild therefore raises several
                // notifications in a row.
                OnPropertyChanged("ErrorMassage");
            }
        }
        #endregion
        #region 计量超时
        /// <summary>
        /// Starts false, like every flag here, matching the empty dictionaries. So the first write
        /// of true counts as a change, and a first write of false is ignored.
        /// </summary>
        private bool _MeteringTimeout_NO_1 = false;
        /// <summary>
        /// Timeout number 1, the model for every numbered flag below. A transition updates the
        /// dictionary, rebuilds the message, raises ScaleAlarmEvent with TimeOut, BucketNo 1 and
        /// ScaleNo 0, stores the value, and then raises PropertyChanged.
        /// </summary>
        public bool MeteringTimeout_NO_1
        {
            get
            {
                // Returns the stored field, which changes only in the last step of the setter.
                return _MeteringTimeout_NO_1;
            }
            set
            {
                // A write that repeats the current value returns here without touching the
                // dictionary or raising anything. A poller can write the same flag every cycle,
                // and only real transitions produce events and rebuilds.
                if (_MeteringTimeout_NO_1 != value)
                {
                    // true adds the entry and false removes it. This branch keeps the dictionary
                    // in step with the flag.
                    if (value)
                    {
                        // Guarded because Dictionary.Add throws ArgumentException when the key is
                        // already present.
                        if (!ImportantAlarm.ContainsKey("MeteringTimeout_NO_1"))
                        {
                            // The key is the property name and the value A001 is the resource key
                            // that AlarmChange looks up for the display text.
                            ImportantAlarm.Add("MeteringTimeout_NO_1", "A001");
                        }
                    }
                    else
                    {
                        // The same literal key as the add branch. If the two spellings differed,
                        // clearing the flag would leave its text in the message.
                        if (ImportantAlarm.ContainsKey("MeteringTimeout_NO_1"))
                        {
                            // Removing the pair is what drops this alarm's text on the rebuild
                            // that follows.
                            ImportantAlarm.Remove("MeteringTimeout_NO_1");
                        }
                    }
                    // Rebuilds the whole message from both dictionaries, so the change shows at
                    // once. It runs before the field is stored, so anything that reads
                    // MeteringTimeout_NO_1 during the rebuild or the event still gets the old
                    // value.
                    AlarmChange();
                    // With no subscribers the call is skipped. Otherwise handlers get (TimeOut, 1,
                    // 0, flag, A001, null): setting true sends true, and a later clear sends the
                    // same tuple with false.
                    if (ScaleAlarmEvent != null)
                    {
						// 计量超时
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.TimeOut, 1, 0, value, "A001",null);
                    }

                    // Stored only after the event. A handler that writes the same new value back
                    // to this property finds the field unchanged and runs the whole sequence a
                    // second time.
                    _MeteringTimeout_NO_1 = value;
                    // Bindings are notified last, once the getter returns the new value.
                    OnPropertyChanged("MeteringTimeout_NO_1");                  
                }
            }
        }

        private bool _MeteringTimeout_NO_2 = false;
        /// <summary>
        /// Timeout number 2: a change to true files A002 under the key MeteringTimeout_NO_2, and a
        /// change to false deletes it. With timeouts 1 and 2 both on, ErrorMassage holds the A001
        /// and A002 texts joined by one comma.
        /// </summary>
        public bool MeteringTimeout_NO_2
        {
            get
            {
                return _MeteringTimeout_NO_2;
            }
            set
            {
                if (_MeteringTimeout_NO_2 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MeteringTimeout_NO_2"))
                        {
                            ImportantAlarm.Add("MeteringTimeout_NO_2", "A002");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MeteringTimeout_NO_2"))
                        {
                            ImportantAlarm.Remove("MeteringTimeout_NO_2");
                        }
                    }
                    AlarmChange();
                    // Handlers get (TimeOut, 2, 0, flag, A002, null). The second argument is what
                    // separates this flag from the other timeouts.
                    if (ScaleAlarmEvent != null)
                    {
						// 计量超时
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.TimeOut, 2, 0, value, "A002",null);
                    }

                    _MeteringTimeout_NO_2 = value;
                    OnPropertyChanged("MeteringTimeout_NO_2");                  
                }
            }
        }

        private bool _MeteringTimeout_NO_3 = false;
        /// <summary>
        /// Timeout number 3: resource key A003 and BucketNo 3. Clearing it while timeout 1 stays on
        /// rebuilds the message to the A001 text alone, with no leftover comma, because AlarmChange
        /// starts again from an empty string.
        /// </summary>
        public bool MeteringTimeout_NO_3
        {
            get
            {
                return _MeteringTimeout_NO_3;
            }
            set
            {
                if (_MeteringTimeout_NO_3 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MeteringTimeout_NO_3"))
                        {
                            ImportantAlarm.Add("MeteringTimeout_NO_3", "A003");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MeteringTimeout_NO_3"))
                        {
                            ImportantAlarm.Remove("MeteringTimeout_NO_3");
                        }
                    }
                    AlarmChange();
                    // Sends (TimeOut, 3, 0, flag, A003, null) after the message already reflects
                    // the change.
                    if (ScaleAlarmEvent != null)
                    {
						// 计量超时
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.TimeOut, 3, 0, value, "A003",null);
                    }

                    _MeteringTimeout_NO_3 = value;
                    OnPropertyChanged("MeteringTimeout_NO_3");                  
                }
            }
        }

        private bool _MeteringTimeout_NO_4 = false;
        /// <summary>
        /// Timeout number 4: A004 and BucketNo 4. The key literal MeteringTimeout_NO_4 appears in
        /// both dictionary branches and again in OnPropertyChanged, and every copy must match for
        /// raise and clear to stay paired.
        /// </summary>
        public bool MeteringTimeout_NO_4
        {
            get
            {
                return _MeteringTimeout_NO_4;
            }
            set
            {
                if (_MeteringTimeout_NO_4 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MeteringTimeout_NO_4"))
                        {
                            ImportantAlarm.Add("MeteringTimeout_NO_4", "A004");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MeteringTimeout_NO_4"))
                        {
                            ImportantAlarm.Remove("MeteringTimeout_NO_4");
                        }
                    }
                    AlarmChange();
                    // Sends (TimeOut, 4, 0, flag, A004, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 计量超时
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.TimeOut, 4, 0, value, "A004",null);
                    }

                    _MeteringTimeout_NO_4 = value;
                    OnPropertyChanged("MeteringTimeout_NO_4");                  
                }
            }
        }

        private bool _MeteringTimeout_NO_5 = false;
        /// <summary>
        /// Timeout number 5: A005 with BucketNo 5. A write of true followed by another true gives
        /// one dictionary entry and one event, because the guard stops the second write.
        /// </summary>
        public bool MeteringTimeout_NO_5
        {
            get
            {
                return _MeteringTimeout_NO_5;
            }
            set
            {
                if (_MeteringTimeout_NO_5 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MeteringTimeout_NO_5"))
                        {
                            ImportantAlarm.Add("MeteringTimeout_NO_5", "A005");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MeteringTimeout_NO_5"))
                        {
                            ImportantAlarm.Remove("MeteringTimeout_NO_5");
                        }
                    }
                    AlarmChange();
                    // Sends (TimeOut, 5, 0, flag, A005, null) once per transition.
                    if (ScaleAlarmEvent != null)
                    {
						// 计量超时
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.TimeOut, 5, 0, value, "A005",null);
                    }

                    _MeteringTimeout_NO_5 = value;
                    OnPropertyChanged("MeteringTimeout_NO_5");                  
                }
            }
        }

        private bool _MeteringTimeout_NO_6 = false;
        /// <summary>
        /// Timeout number 6: A006 and BucketNo 6. ScaleAlarmEvent handlers run after ErrorMassage
        /// already includes or leaves out the A006 text, so they can read the rebuilt message but
        /// must take the flag itself from AlarmFlag.
        /// </summary>
        public bool MeteringTimeout_NO_6
        {
            get
            {
                return _MeteringTimeout_NO_6;
            }
            set
            {
                if (_MeteringTimeout_NO_6 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MeteringTimeout_NO_6"))
                        {
                            ImportantAlarm.Add("MeteringTimeout_NO_6", "A006");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MeteringTimeout_NO_6"))
                        {
                            ImportantAlarm.Remove("MeteringTimeout_NO_6");
                        }
                    }
                    AlarmChange();
                    // Sends (TimeOut, 6, 0, flag, A006, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 计量超时
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.TimeOut, 6, 0, value, "A006",null);
                    }

                    _MeteringTimeout_NO_6 = value;
                    OnPropertyChanged("MeteringTimeout_NO_6");                  
                }
            }
        }

        private bool _MeteringTimeout_NO_7 = false;
        /// <summary>
        /// Timeout number 7: A007, BucketNo 7, ScaleNo 0. In this group the second event argument
        /// carries the number, and ScaleNo stays 0 for every timeout flag from 1 to 24.
        /// </summary>
        public bool MeteringTimeout_NO_7
        {
            get
            {
                return _MeteringTimeout_NO_7;
            }
            set
            {
                if (_MeteringTimeout_NO_7 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MeteringTimeout_NO_7"))
                        {
                            ImportantAlarm.Add("MeteringTimeout_NO_7", "A007");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MeteringTimeout_NO_7"))
                        {
                            ImportantAlarm.Remove("MeteringTimeout_NO_7");
                        }
                    }
                    AlarmChange();
                    // Sends (TimeOut, 7, 0, flag, A007, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 计量超时
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.TimeOut, 7, 0, value, "A007",null);
                    }

                    _MeteringTimeout_NO_7 = value;
                    OnPropertyChanged("MeteringTimeout_NO_7");                  
                }
            }
        }

        private bool _MeteringTimeout_NO_8 = false;
        /// <summary>
        /// Timeout number 8: A008 with BucketNo 8. If a ScaleAlarmEvent handler throws, this setter
        /// stops before the field is stored and before PropertyChanged, so the dictionary shows the
        /// new state while the getter still returns the old one.
        /// </summary>
        public bool MeteringTimeout_NO_8
        {
            get
            {
                return _MeteringTimeout_NO_8;
            }
            set
            {
                if (_MeteringTimeout_NO_8 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MeteringTimeout_NO_8"))
                        {
                            ImportantAlarm.Add("MeteringTimeout_NO_8", "A008");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MeteringTimeout_NO_8"))
                        {
                            ImportantAlarm.Remove("MeteringTimeout_NO_8");
                        }
                    }
                    AlarmChange();
                    // Sends (TimeOut, 8, 0, flag, A008, null). Nothing here catches a handler's
                    // exception.
                    if (ScaleAlarmEvent != null)
                    {
						// 计量超时
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.TimeOut, 8, 0, value, "A008",null);
                    }

                    _MeteringTimeout_NO_8 = value;
                    OnPropertyChanged("MeteringTimeout_NO_8");                  
                }
            }
        }

        private bool _MeteringTimeout_NO_9 = false;
        /// <summary>
        /// Timeout number 9: A009 and BucketNo 9. Every transition rebuilds the whole message. With
        /// k alarms active, one change raises up to 2k+1 ErrorMassage notifications: the reset,
        /// then a comma and a text per entry, so k = 3 gives up to 7.
        /// </summary>
        public bool MeteringTimeout_NO_9
        {
            get
            {
                return _MeteringTimeout_NO_9;
            }
            set
            {
                if (_MeteringTimeout_NO_9 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MeteringTimeout_NO_9"))
                        {
                            ImportantAlarm.Add("MeteringTimeout_NO_9", "A009");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MeteringTimeout_NO_9"))
                        {
                            ImportantAlarm.Remove("MeteringTimeout_NO_9");
                        }
                    }
                    AlarmChange();
                    // Sends (TimeOut, 9, 0, flag, A009, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 计量超时
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.TimeOut, 9, 0, value, "A009",null);
                    }

                    _MeteringTimeout_NO_9 = value;
                    OnPropertyChanged("MeteringTimeout_NO_9");                  
                }
            }
        }

        private bool _MeteringTimeout_NO_10 = false;
        /// <summary>
        /// Timeout number 10: the code becomes A010 while BucketNo is 10. Keys, codes and numbers
        /// are separate literals, and nothing derives one from another, so all three must be edited
        /// together.
        /// </summary>
        public bool MeteringTimeout_NO_10
        {
            get
            {
                return _MeteringTimeout_NO_10;
            }
            set
            {
                if (_MeteringTimeout_NO_10 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MeteringTimeout_NO_10"))
                        {
                            ImportantAlarm.Add("MeteringTimeout_NO_10", "A010");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MeteringTimeout_NO_10"))
                        {
                            ImportantAlarm.Remove("MeteringTimeout_NO_10");
                        }
                    }
                    AlarmChange();
                    // Sends (TimeOut, 10, 0, flag, A010, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 计量超时
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.TimeOut, 10, 0, value, "A010",null);
                    }

                    _MeteringTimeout_NO_10 = value;
                    OnPropertyChanged("MeteringTimeout_NO_10");                  
                }
            }
        }

        private bool _MeteringTimeout_NO_11 = false;
        /// <summary>
        /// Timeout number 11: A011, BucketNo 11. Clearing it when no other alarm is active still
        /// runs a rebuild, which leaves ErrorMassage empty.
        /// </summary>
        public bool MeteringTimeout_NO_11
        {
            get
            {
                return _MeteringTimeout_NO_11;
            }
            set
            {
                if (_MeteringTimeout_NO_11 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MeteringTimeout_NO_11"))
                        {
                            ImportantAlarm.Add("MeteringTimeout_NO_11", "A011");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MeteringTimeout_NO_11"))
                        {
                            ImportantAlarm.Remove("MeteringTimeout_NO_11");
                        }
                    }
                    AlarmChange();
                    // Sends (TimeOut, 11, 0, flag, A011, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 计量超时
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.TimeOut, 11, 0, value, "A011",null);
                    }

                    _MeteringTimeout_NO_11 = value;
                    OnPropertyChanged("MeteringTimeout_NO_11");                  
                }
            }
        }

        private bool _MeteringTimeout_NO_12 = false;
        /// <summary>
        /// Timeout number 12: A012 and BucketNo 12. The event fires whether or not the application
        /// has a resource for A012; a missing resource only means the message gets no text for this
        /// entry.
        /// </summary>
        public bool MeteringTimeout_NO_12
        {
            get
            {
                return _MeteringTimeout_NO_12;
            }
            set
            {
                if (_MeteringTimeout_NO_12 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MeteringTimeout_NO_12"))
                        {
                            ImportantAlarm.Add("MeteringTimeout_NO_12", "A012");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MeteringTimeout_NO_12"))
                        {
                            ImportantAlarm.Remove("MeteringTimeout_NO_12");
                        }
                    }
                    AlarmChange();
                    // Sends (TimeOut, 12, 0, flag, A012, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 计量超时
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.TimeOut, 12, 0, value, "A012",null);
                    }

                    _MeteringTimeout_NO_12 = value;
                    OnPropertyChanged("MeteringTimeout_NO_12");                  
                }
            }
        }

        private bool _MeteringTimeout_NO_13 = false;
        /// <summary>
        /// Timeout number 13: A013, BucketNo 13. A write of false before the flag was ever true is
        /// ignored by the guard, so a false event for this flag only ever follows a true one.
        /// </summary>
        public bool MeteringTimeout_NO_13
        {
            get
            {
                return _MeteringTimeout_NO_13;
            }
            set
            {
                if (_MeteringTimeout_NO_13 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MeteringTimeout_NO_13"))
                        {
                            ImportantAlarm.Add("MeteringTimeout_NO_13", "A013");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MeteringTimeout_NO_13"))
                        {
                            ImportantAlarm.Remove("MeteringTimeout_NO_13");
                        }
                    }
                    AlarmChange();
                    // Sends (TimeOut, 13, 0, flag, A013, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 计量超时
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.TimeOut, 13, 0, value, "A013",null);
                    }

                    _MeteringTimeout_NO_13 = value;
                    OnPropertyChanged("MeteringTimeout_NO_13");                  
                }
            }
        }

        private bool _MeteringTimeout_NO_14 = false;
        /// <summary>
        /// Timeout number 14: A014 with BucketNo 14. Same order as number 1: dictionary, rebuild,
        /// event, store, notify.
        /// </summary>
        public bool MeteringTimeout_NO_14
        {
            get
            {
                return _MeteringTimeout_NO_14;
            }
            set
            {
                if (_MeteringTimeout_NO_14 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MeteringTimeout_NO_14"))
                        {
                            ImportantAlarm.Add("MeteringTimeout_NO_14", "A014");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MeteringTimeout_NO_14"))
                        {
                            ImportantAlarm.Remove("MeteringTimeout_NO_14");
                        }
                    }
                    AlarmChange();
                    // Sends (TimeOut, 14, 0, flag, A014, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 计量超时
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.TimeOut, 14, 0, value, "A014",null);
                    }

                    _MeteringTimeout_NO_14 = value;
                    OnPropertyChanged("MeteringTimeout_NO_14");                  
                }
            }
        }

        private bool _MeteringTimeout_NO_15 = false;
        /// <summary>
        /// Timeout number 15: A015 and BucketNo 15. The rebuild reads both dictionaries, so pieces
        /// from the numbered flags kept in ImportantAlarmValue stay in the message while this flag
        /// changes.
        /// </summary>
        public bool MeteringTimeout_NO_15
        {
            get
            {
                return _MeteringTimeout_NO_15;
            }
            set
            {
                if (_MeteringTimeout_NO_15 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MeteringTimeout_NO_15"))
                        {
                            ImportantAlarm.Add("MeteringTimeout_NO_15", "A015");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MeteringTimeout_NO_15"))
                        {
                            ImportantAlarm.Remove("MeteringTimeout_NO_15");
                        }
                    }
                    AlarmChange();
                    // Sends (TimeOut, 15, 0, flag, A015, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 计量超时
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.TimeOut, 15, 0, value, "A015",null);
                    }

                    _MeteringTimeout_NO_15 = value;
                    OnPropertyChanged("MeteringTimeout_NO_15");                  
                }
            }
        }

        private bool _MeteringTimeout_NO_16 = false;
        /// <summary>
        /// Timeout number 16: A016, BucketNo 16. Changing this flag's code means editing the Add
        /// call and the matching event argument, since the two hold separate copies of A016.
        /// </summary>
        public bool MeteringTimeout_NO_16
        {
            get
            {
                return _MeteringTimeout_NO_16;
            }
            set
            {
                if (_MeteringTimeout_NO_16 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MeteringTimeout_NO_16"))
                        {
                            ImportantAlarm.Add("MeteringTimeout_NO_16", "A016");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MeteringTimeout_NO_16"))
                        {
                            ImportantAlarm.Remove("MeteringTimeout_NO_16");
                        }
                    }
                    AlarmChange();
                    // Sends (TimeOut, 16, 0, flag, A016, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 计量超时
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.TimeOut, 16, 0, value, "A016",null);
                    }

                    _MeteringTimeout_NO_16 = value;
                    OnPropertyChanged("MeteringTimeout_NO_16");                  
                }
            }
        }

        private bool _MeteringTimeout_NO_17 = false;
        /// <summary>
        /// Timeout number 17: A017 and BucketNo 17. The event's AlarmNo matches the resource key
        /// stored in the dictionary, so a handler can look up the same text AlarmChange shows.
        /// </summary>
        public bool MeteringTimeout_NO_17
        {
            get
            {
                return _MeteringTimeout_NO_17;
            }
            set
            {
                if (_MeteringTimeout_NO_17 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MeteringTimeout_NO_17"))
                        {
                            ImportantAlarm.Add("MeteringTimeout_NO_17", "A017");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MeteringTimeout_NO_17"))
                        {
                            ImportantAlarm.Remove("MeteringTimeout_NO_17");
                        }
                    }
                    AlarmChange();
                    // Sends (TimeOut, 17, 0, flag, A017, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 计量超时
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.TimeOut, 17, 0, value, "A017",null);
                    }

                    _MeteringTimeout_NO_17 = value;
                    OnPropertyChanged("MeteringTimeout_NO_17");                  
                }
            }
        }

        private bool _MeteringTimeout_NO_18 = false;
        /// <summary>
        /// Timeout number 18: A018 with BucketNo 18. Clearing it removes only its own key, and the
        /// other timeout entries stay as they are apart from the rebuild.
        /// </summary>
        public bool MeteringTimeout_NO_18
        {
            get
            {
                return _MeteringTimeout_NO_18;
            }
            set
            {
                if (_MeteringTimeout_NO_18 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MeteringTimeout_NO_18"))
                        {
                            ImportantAlarm.Add("MeteringTimeout_NO_18", "A018");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MeteringTimeout_NO_18"))
                        {
                            ImportantAlarm.Remove("MeteringTimeout_NO_18");
                        }
                    }
                    AlarmChange();
                    // Sends (TimeOut, 18, 0, flag, A018, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 计量超时
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.TimeOut, 18, 0, value, "A018",null);
                    }

                    _MeteringTimeout_NO_18 = value;
                    OnPropertyChanged("MeteringTimeout_NO_18");                  
                }
            }
        }

        private bool _MeteringTimeout_NO_19 = false;
        /// <summary>
        /// Timeout number 19: A019, BucketNo 19. Raise, clear, raise gives three events carrying
        /// true, false and true, and leaves one entry in ImportantAlarm.
        /// </summary>
        public bool MeteringTimeout_NO_19
        {
            get
            {
                return _MeteringTimeout_NO_19;
            }
            set
            {
                if (_MeteringTimeout_NO_19 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MeteringTimeout_NO_19"))
                        {
                            ImportantAlarm.Add("MeteringTimeout_NO_19", "A019");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MeteringTimeout_NO_19"))
                        {
                            ImportantAlarm.Remove("MeteringTimeout_NO_19");
                        }
                    }
                    AlarmChange();
                    // Sends (TimeOut, 19, 0, flag, A019, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 计量超时
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.TimeOut, 19, 0, value, "A019",null);
                    }

                    _MeteringTimeout_NO_19 = value;
                    OnPropertyChanged("MeteringTimeout_NO_19");                  
                }
            }
        }

        private bool _MeteringTimeout_NO_20 = false;
        /// <summary>
        /// Timeout number 20: A020 and BucketNo 20, the last timeout flag kept in ImportantAlarm.
        /// From 21 on, this group moves to ImportantAlarmValue.
        /// </summary>
        public bool MeteringTimeout_NO_20
        {
            get
            {
                return _MeteringTimeout_NO_20;
            }
            set
            {
                if (_MeteringTimeout_NO_20 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MeteringTimeout_NO_20"))
                        {
                            ImportantAlarm.Add("MeteringTimeout_NO_20", "A020");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MeteringTimeout_NO_20"))
                        {
                            ImportantAlarm.Remove("MeteringTimeout_NO_20");
                        }
                    }
                    AlarmChange();
                    // Sends (TimeOut, 20, 0, flag, A020, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 计量超时
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.TimeOut, 20, 0, value, "A020",null);
                    }

                    _MeteringTimeout_NO_20 = value;
                    OnPropertyChanged("MeteringTimeout_NO_20");                  
                }
            }
        }

        private bool _MeteringTimeout_NO_21 = false;
        /// <summary>
        /// Timeout number 21 works differently: its entry goes into ImportantAlarmValue, so it is
        /// rendered after every plain code, as a prefix plus a shared text rather than its own
        /// resource.
        /// </summary>
        public bool MeteringTimeout_NO_21
        {
            get
            {
                return _MeteringTimeout_NO_21;
            }
            set
            {
                if (_MeteringTimeout_NO_21 != value)
                {
                    if (value)
                    {
                        // Checks the second dictionary, because this flag's key never goes into
                        // ImportantAlarm.
                        if (!ImportantAlarmValue.ContainsKey("MeteringTimeout_NO_21"))
                        {   
                            // FixedText NO.21 with a trailing space, plus the shared key AA000.
                            // AlarmChange adds one more space, so if AA000 resolves to text T the
                            // piece reads NO.21, two spaces, T. If timeout 3 is also on, the A003
                            // text comes first, whichever turned on first.
                            ImportantAlarmValue.Add("MeteringTimeout_NO_21", new AlarmValue() { FixedText = "NO.21 ", LanguageCode = "AA000" });
                        }
                    }
                    else
                    {
                        // Removal also works on ImportantAlarmValue; a lookup in the wrong
                        // dictionary would never find this key.
                        if (ImportantAlarmValue.ContainsKey("MeteringTimeout_NO_21"))
                        {
                            ImportantAlarmValue.Remove("MeteringTimeout_NO_21");
                        }
                    }
                    AlarmChange();
                    // The event code AA021 differs from the key used in the message (AA000).
                    // Handlers receive the per-number code with BucketNo 21 and ScaleNo 0.
                    if (ScaleAlarmEvent != null)
                    {
						// 计量超时
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.TimeOut, 21, 0, value, "AA021",null);
                    }

                    _MeteringTimeout_NO_21 = value;
                    OnPropertyChanged("MeteringTimeout_NO_21");                  
                }
            }
        }
        private bool _MeteringTimeout_NO_22 = false;
        /// <summary>
        /// Timeout number 22: same layout as 21, with prefix NO.22 and AA000 in the message and
        /// AA022 in the event with BucketNo 22. With 21 and 22 both on, the message gets two
        /// prefixed pieces joined by a comma, both showing the same AA000 text.
        /// </summary>
        public bool MeteringTimeout_NO_22
        {
            get
            {
                return _MeteringTimeout_NO_22;
            }
            set
            {
                if (_MeteringTimeout_NO_22 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarmValue.ContainsKey("MeteringTimeout_NO_22"))
                        {   
                            ImportantAlarmValue.Add("MeteringTimeout_NO_22", new AlarmValue() { FixedText = "NO.22 ", LanguageCode = "AA000" });
                        }
                    }
                    else
                    {
                        if (ImportantAlarmValue.ContainsKey("MeteringTimeout_NO_22"))
                        {
                            ImportantAlarmValue.Remove("MeteringTimeout_NO_22");
                        }
                    }
                    AlarmChange();
                    // Sends (TimeOut, 22, 0, flag, AA022, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 计量超时
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.TimeOut, 22, 0, value, "AA022",null);
                    }

                    _MeteringTimeout_NO_22 = value;
                    OnPropertyChanged("MeteringTimeout_NO_22");                  
                }
            }
        }
        private bool _MeteringTimeout_NO_23 = false;
        /// <summary>
        /// Timeout number 23: prefix NO.23, message key AA000, event code AA023 with BucketNo 23.
        /// Its key lives only in ImportantAlarmValue, so removing it never touches the plain-code
        /// dictionary.
        /// </summary>
        public bool MeteringTimeout_NO_23
        {
            get
            {
                return _MeteringTimeout_NO_23;
            }
            set
            {
                if (_MeteringTimeout_NO_23 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarmValue.ContainsKey("MeteringTimeout_NO_23"))
                        {   
                            ImportantAlarmValue.Add("MeteringTimeout_NO_23", new AlarmValue() { FixedText = "NO.23 ", LanguageCode = "AA000" });
                        }
                    }
                    else
                    {
                        if (ImportantAlarmValue.ContainsKey("MeteringTimeout_NO_23"))
                        {
                            ImportantAlarmValue.Remove("MeteringTimeout_NO_23");
                        }
                    }
                    AlarmChange();
                    // Sends (TimeOut, 23, 0, flag, AA023, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 计量超时
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.TimeOut, 23, 0, value, "AA023",null);
                    }

                    _MeteringTimeout_NO_23 = value;
                    OnPropertyChanged("MeteringTimeout_NO_23");                  
                }
            }
        }
        private bool _MeteringTimeout_NO_24 = false;
        /// <summary>
        /// Timeout number 24, the last in the group: prefix NO.24 and AA000 for the text, AA024 and
        /// BucketNo 24 for the event.
        /// </summary>
        public bool MeteringTimeout_NO_24
        {
            get
            {
                return _MeteringTimeout_NO_24;
            }
            set
            {
                if (_MeteringTimeout_NO_24 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarmValue.ContainsKey("MeteringTimeout_NO_24"))
                        {   
                            ImportantAlarmValue.Add("MeteringTimeout_NO_24", new AlarmValue() { FixedText = "NO.24 ", LanguageCode = "AA000" });
                        }
                    }
                    else
                    {
                        if (ImportantAlarmValue.ContainsKey("MeteringTimeout_NO_24"))
                        {
                            ImportantAlarmValue.Remove("MeteringTimeout_NO_24");
                        }
                    }
                    AlarmChange();
                    // Sends (TimeOut, 24, 0, flag, AA024, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 计量超时
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.TimeOut, 24, 0, value, "AA024",null);
                    }

                    _MeteringTimeout_NO_24 = value;
                    OnPropertyChanged("MeteringTimeout_NO_24");                  
                }
            }
        }

        #endregion

        #region 计量剩余报警
        private bool _MeteringOverproof_NO_1 = false;
        /// <summary>
        /// Overproof number 1 follows the timeout sequence but reports MeasuringSurplus. Its code
        /// A021 continues after A020, so the codes stored for the two groups' first twenty flags
        /// never overlap.
        /// </summary>
        public bool MeteringOverproof_NO_1
        {
            get
            {
                return _MeteringOverproof_NO_1;
            }
            set
            {
                if (_MeteringOverproof_NO_1 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MeteringOverproof_NO_1"))
                        {
                            // Stored under the name MeteringOverproof_NO_1 with code A021. The
                            // dictionary keys are property names, so a timeout and an overproof
                            // with the same number never collide.
                            ImportantAlarm.Add("MeteringOverproof_NO_1", "A021");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MeteringOverproof_NO_1"))
                        {
                            ImportantAlarm.Remove("MeteringOverproof_NO_1");
                        }
                    }
                    AlarmChange();
                    // Handlers get (MeasuringSurplus, 1, 0, flag, A021, null); as in the timeout
                    // group, BucketNo carries the number.
                    if (ScaleAlarmEvent != null)
                    {
						// 计量预警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.MeasuringSurplus, 1, 0, value, "A021",null);
                    }

                    // Stored after the event, as in every flag setter, so handlers still read the
                    // previous state from the getter.
                    _MeteringOverproof_NO_1 = value;
                    OnPropertyChanged("MeteringOverproof_NO_1");                  
                }
            }
        }

        private bool _MeteringOverproof_NO_2 = false;
        /// <summary>
        /// Overproof number 2: A022 and BucketNo 2. If timeout 2 and overproof 2 are both on, the
        /// message holds the A002 and A022 texts as two separate pieces, because each flag owns its
        /// own key.
        /// </summary>
        public bool MeteringOverproof_NO_2
        {
            get
            {
                return _MeteringOverproof_NO_2;
            }
            set
            {
                if (_MeteringOverproof_NO_2 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MeteringOverproof_NO_2"))
                        {
                            ImportantAlarm.Add("MeteringOverproof_NO_2", "A022");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MeteringOverproof_NO_2"))
                        {
                            ImportantAlarm.Remove("MeteringOverproof_NO_2");
                        }
                    }
                    AlarmChange();
                    // Sends (MeasuringSurplus, 2, 0, flag, A022, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 计量预警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.MeasuringSurplus, 2, 0, value, "A022",null);
                    }

                    _MeteringOverproof_NO_2 = value;
                    OnPropertyChanged("MeteringOverproof_NO_2");                  
                }
            }
        }

        private bool _MeteringOverproof_NO_3 = false;
        /// <summary>
        /// Overproof number 3: A023, BucketNo 3. Clearing it while others stay on shortens the
        /// message by one piece and one comma.
        /// </summary>
        public bool MeteringOverproof_NO_3
        {
            get
            {
                return _MeteringOverproof_NO_3;
            }
            set
            {
                if (_MeteringOverproof_NO_3 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MeteringOverproof_NO_3"))
                        {
                            ImportantAlarm.Add("MeteringOverproof_NO_3", "A023");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MeteringOverproof_NO_3"))
                        {
                            ImportantAlarm.Remove("MeteringOverproof_NO_3");
                        }
                    }
                    AlarmChange();
                    // Sends (MeasuringSurplus, 3, 0, flag, A023, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 计量预警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.MeasuringSurplus, 3, 0, value, "A023",null);
                    }

                    _MeteringOverproof_NO_3 = value;
                    OnPropertyChanged("MeteringOverproof_NO_3");                  
                }
            }
        }

        private bool _MeteringOverproof_NO_4 = false;
        /// <summary>
        /// Overproof number 4: A024 and BucketNo 4. Apart from the code, only the MeasuringSurplus
        /// category tells this event apart from timeout 4.
        /// </summary>
        public bool MeteringOverproof_NO_4
        {
            get
            {
                return _MeteringOverproof_NO_4;
            }
            set
            {
                if (_MeteringOverproof_NO_4 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MeteringOverproof_NO_4"))
                        {
                            ImportantAlarm.Add("MeteringOverproof_NO_4", "A024");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MeteringOverproof_NO_4"))
                        {
                            ImportantAlarm.Remove("MeteringOverproof_NO_4");
                        }
                    }
                    AlarmChange();
                    // Sends (MeasuringSurplus, 4, 0, flag, A024, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 计量预警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.MeasuringSurplus, 4, 0, value, "A024",null);
                    }

                    _MeteringOverproof_NO_4 = value;
                    OnPropertyChanged("MeteringOverproof_NO_4");                  
                }
            }
        }

        private bool _MeteringOverproof_NO_5 = false;
        /// <summary>
        /// Overproof number 5: A025, BucketNo 5. The guard drops repeated writes of the same value,
        /// so a poller refreshing this flag does not flood handlers.
        /// </summary>
        public bool MeteringOverproof_NO_5
        {
            get
            {
                return _MeteringOverproof_NO_5;
            }
            set
            {
                if (_MeteringOverproof_NO_5 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MeteringOverproof_NO_5"))
                        {
                            ImportantAlarm.Add("MeteringOverproof_NO_5", "A025");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MeteringOverproof_NO_5"))
                        {
                            ImportantAlarm.Remove("MeteringOverproof_NO_5");
                        }
                    }
                    AlarmChange();
                    // Sends (MeasuringSurplus, 5, 0, flag, A025, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 计量预警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.MeasuringSurplus, 5, 0, value, "A025",null);
                    }

                    _MeteringOverproof_NO_5 = value;
                    OnPropertyChanged("MeteringOverproof_NO_5");                  
                }
            }
        }

        private bool _MeteringOverproof_NO_6 = false;
        /// <summary>
        /// Overproof number 6: A026 and BucketNo 6. During the event the getter still reports the
        /// previous state, because the field is assigned afterwards.
        /// </summary>
        public bool MeteringOverproof_NO_6
        {
            get
            {
                return _MeteringOverproof_NO_6;
            }
            set
            {
                if (_MeteringOverproof_NO_6 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MeteringOverproof_NO_6"))
                        {
                            ImportantAlarm.Add("MeteringOverproof_NO_6", "A026");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MeteringOverproof_NO_6"))
                        {
                            ImportantAlarm.Remove("MeteringOverproof_NO_6");
                        }
                    }
                    AlarmChange();
                    // Sends (MeasuringSurplus, 6, 0, flag, A026, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 计量预警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.MeasuringSurplus, 6, 0, value, "A026",null);
                    }

                    _MeteringOverproof_NO_6 = value;
                    OnPropertyChanged("MeteringOverproof_NO_6");                  
                }
            }
        }

        private bool _MeteringOverproof_NO_7 = false;
        /// <summary>
        /// Overproof number 7: A027 with BucketNo 7. The codes are fixed literals following one
        /// rule: overproof n uses A0 followed by 20 plus n, so 7 gives A027 and 20 gives A040.
        /// </summary>
        public bool MeteringOverproof_NO_7
        {
            get
            {
                return _MeteringOverproof_NO_7;
            }
            set
            {
                if (_MeteringOverproof_NO_7 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MeteringOverproof_NO_7"))
                        {
                            ImportantAlarm.Add("MeteringOverproof_NO_7", "A027");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MeteringOverproof_NO_7"))
                        {
                            ImportantAlarm.Remove("MeteringOverproof_NO_7");
                        }
                    }
                    AlarmChange();
                    // Sends (MeasuringSurplus, 7, 0, flag, A027, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 计量预警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.MeasuringSurplus, 7, 0, value, "A027",null);
                    }

                    _MeteringOverproof_NO_7 = value;
                    OnPropertyChanged("MeteringOverproof_NO_7");                  
                }
            }
        }

        private bool _MeteringOverproof_NO_8 = false;
        /// <summary>
        /// Overproof number 8: A028, BucketNo 8. The message uses whatever the A028 resource holds
        /// when AlarmChange runs; a later change to that resource shows only after the next
        /// rebuild.
        /// </summary>
        public bool MeteringOverproof_NO_8
        {
            get
            {
                return _MeteringOverproof_NO_8;
            }
            set
            {
                if (_MeteringOverproof_NO_8 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MeteringOverproof_NO_8"))
                        {
                            ImportantAlarm.Add("MeteringOverproof_NO_8", "A028");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MeteringOverproof_NO_8"))
                        {
                            ImportantAlarm.Remove("MeteringOverproof_NO_8");
                        }
                    }
                    AlarmChange();
                    // Sends (MeasuringSurplus, 8, 0, flag, A028, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 计量预警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.MeasuringSurplus, 8, 0, value, "A028",null);
                    }

                    _MeteringOverproof_NO_8 = value;
                    OnPropertyChanged("MeteringOverproof_NO_8");                  
                }
            }
        }

        private bool _MeteringOverproof_NO_9 = false;
        /// <summary>
        /// Overproof number 9: A029 and BucketNo 9. Turning it on with nothing else active makes
        /// ErrorMassage exactly the A029 text, with no comma.
        /// </summary>
        public bool MeteringOverproof_NO_9
        {
            get
            {
                return _MeteringOverproof_NO_9;
            }
            set
            {
                if (_MeteringOverproof_NO_9 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MeteringOverproof_NO_9"))
                        {
                            ImportantAlarm.Add("MeteringOverproof_NO_9", "A029");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MeteringOverproof_NO_9"))
                        {
                            ImportantAlarm.Remove("MeteringOverproof_NO_9");
                        }
                    }
                    AlarmChange();
                    // Sends (MeasuringSurplus, 9, 0, flag, A029, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 计量预警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.MeasuringSurplus, 9, 0, value, "A029",null);
                    }

                    _MeteringOverproof_NO_9 = value;
                    OnPropertyChanged("MeteringOverproof_NO_9");                  
                }
            }
        }

        private bool _MeteringOverproof_NO_10 = false;
        /// <summary>
        /// Overproof number 10: A030, BucketNo 10. Only the literals differ from number 1.
        /// </summary>
        public bool MeteringOverproof_NO_10
        {
            get
            {
                return _MeteringOverproof_NO_10;
            }
            set
            {
                if (_MeteringOverproof_NO_10 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MeteringOverproof_NO_10"))
                        {
                            ImportantAlarm.Add("MeteringOverproof_NO_10", "A030");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MeteringOverproof_NO_10"))
                        {
                            ImportantAlarm.Remove("MeteringOverproof_NO_10");
                        }
                    }
                    AlarmChange();
                    // Sends (MeasuringSurplus, 10, 0, flag, A030, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 计量预警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.MeasuringSurplus, 10, 0, value, "A030",null);
                    }

                    _MeteringOverproof_NO_10 = value;
                    OnPropertyChanged("MeteringOverproof_NO_10");                  
                }
            }
        }

        private bool _MeteringOverproof_NO_11 = false;
        /// <summary>
        /// Overproof number 11: A031 and BucketNo 11. Setting true and then false in quick
        /// succession still raises two events and two rebuilds, because the guard filters only
        /// repeats, not fast toggles.
        /// </summary>
        public bool MeteringOverproof_NO_11
        {
            get
            {
                return _MeteringOverproof_NO_11;
            }
            set
            {
                if (_MeteringOverproof_NO_11 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MeteringOverproof_NO_11"))
                        {
                            ImportantAlarm.Add("MeteringOverproof_NO_11", "A031");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MeteringOverproof_NO_11"))
                        {
                            ImportantAlarm.Remove("MeteringOverproof_NO_11");
                        }
                    }
                    AlarmChange();
                    // Sends (MeasuringSurplus, 11, 0, flag, A031, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 计量预警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.MeasuringSurplus, 11, 0, value, "A031",null);
                    }

                    _MeteringOverproof_NO_11 = value;
                    OnPropertyChanged("MeteringOverproof_NO_11");                  
                }
            }
        }

        private bool _MeteringOverproof_NO_12 = false;
        /// <summary>
        /// Overproof number 12: A032, BucketNo 12. The dictionary add comes before the rebuild,
        /// which is what lets the rebuild include the new text.
        /// </summary>
        public bool MeteringOverproof_NO_12
        {
            get
            {
                return _MeteringOverproof_NO_12;
            }
            set
            {
                if (_MeteringOverproof_NO_12 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MeteringOverproof_NO_12"))
                        {
                            ImportantAlarm.Add("MeteringOverproof_NO_12", "A032");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MeteringOverproof_NO_12"))
                        {
                            ImportantAlarm.Remove("MeteringOverproof_NO_12");
                        }
                    }
                    AlarmChange();
                    // Sends (MeasuringSurplus, 12, 0, flag, A032, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 计量预警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.MeasuringSurplus, 12, 0, value, "A032",null);
                    }

                    _MeteringOverproof_NO_12 = value;
                    OnPropertyChanged("MeteringOverproof_NO_12");                  
                }
            }
        }

        private bool _MeteringOverproof_NO_13 = false;
        /// <summary>
        /// Overproof number 13: A033 with BucketNo 13. A handler that throws stops the setter
        /// before the field and PropertyChanged, while the dictionary already holds the new state.
        /// </summary>
        public bool MeteringOverproof_NO_13
        {
            get
            {
                return _MeteringOverproof_NO_13;
            }
            set
            {
                if (_MeteringOverproof_NO_13 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MeteringOverproof_NO_13"))
                        {
                            ImportantAlarm.Add("MeteringOverproof_NO_13", "A033");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MeteringOverproof_NO_13"))
                        {
                            ImportantAlarm.Remove("MeteringOverproof_NO_13");
                        }
                    }
                    AlarmChange();
                    // Sends (MeasuringSurplus, 13, 0, flag, A033, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 计量预警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.MeasuringSurplus, 13, 0, value, "A033",null);
                    }

                    _MeteringOverproof_NO_13 = value;
                    OnPropertyChanged("MeteringOverproof_NO_13");                  
                }
            }
        }

        private bool _MeteringOverproof_NO_14 = false;
        /// <summary>
        /// Overproof number 14: A034 and BucketNo 14. With overproofs 1 and 14 on, clearing 1
        /// leaves only the A034 text in ErrorMassage.
        /// </summary>
        public bool MeteringOverproof_NO_14
        {
            get
            {
                return _MeteringOverproof_NO_14;
            }
            set
            {
                if (_MeteringOverproof_NO_14 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MeteringOverproof_NO_14"))
                        {
                            ImportantAlarm.Add("MeteringOverproof_NO_14", "A034");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MeteringOverproof_NO_14"))
                        {
                            ImportantAlarm.Remove("MeteringOverproof_NO_14");
                        }
                    }
                    AlarmChange();
                    // Sends (MeasuringSurplus, 14, 0, flag, A034, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 计量预警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.MeasuringSurplus, 14, 0, value, "A034",null);
                    }

                    _MeteringOverproof_NO_14 = value;
                    OnPropertyChanged("MeteringOverproof_NO_14");                  
                }
            }
        }

        private bool _MeteringOverproof_NO_15 = false;
        /// <summary>
        /// Overproof number 15: A035, BucketNo 15. ScaleNo is 0 for the whole overproof group.
        /// </summary>
        public bool MeteringOverproof_NO_15
        {
            get
            {
                return _MeteringOverproof_NO_15;
            }
            set
            {
                if (_MeteringOverproof_NO_15 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MeteringOverproof_NO_15"))
                        {
                            ImportantAlarm.Add("MeteringOverproof_NO_15", "A035");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MeteringOverproof_NO_15"))
                        {
                            ImportantAlarm.Remove("MeteringOverproof_NO_15");
                        }
                    }
                    AlarmChange();
                    // Sends (MeasuringSurplus, 15, 0, flag, A035, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 计量预警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.MeasuringSurplus, 15, 0, value, "A035",null);
                    }

                    _MeteringOverproof_NO_15 = value;
                    OnPropertyChanged("MeteringOverproof_NO_15");                  
                }
            }
        }

        private bool _MeteringOverproof_NO_16 = false;
        /// <summary>
        /// Overproof number 16: A036 and BucketNo 16. The PropertyChanged name literal must stay
        /// identical to the property name for bindings to refresh.
        /// </summary>
        public bool MeteringOverproof_NO_16
        {
            get
            {
                return _MeteringOverproof_NO_16;
            }
            set
            {
                if (_MeteringOverproof_NO_16 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MeteringOverproof_NO_16"))
                        {
                            ImportantAlarm.Add("MeteringOverproof_NO_16", "A036");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MeteringOverproof_NO_16"))
                        {
                            ImportantAlarm.Remove("MeteringOverproof_NO_16");
                        }
                    }
                    AlarmChange();
                    // Sends (MeasuringSurplus, 16, 0, flag, A036, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 计量预警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.MeasuringSurplus, 16, 0, value, "A036",null);
                    }

                    _MeteringOverproof_NO_16 = value;
                    OnPropertyChanged("MeteringOverproof_NO_16");                  
                }
            }
        }

        private bool _MeteringOverproof_NO_17 = false;
        /// <summary>
        /// Overproof number 17: A037, BucketNo 17. Nothing in this class resets the flags together;
        /// each must be written false on its own to drop out of the message.
        /// </summary>
        public bool MeteringOverproof_NO_17
        {
            get
            {
                return _MeteringOverproof_NO_17;
            }
            set
            {
                if (_MeteringOverproof_NO_17 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MeteringOverproof_NO_17"))
                        {
                            ImportantAlarm.Add("MeteringOverproof_NO_17", "A037");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MeteringOverproof_NO_17"))
                        {
                            ImportantAlarm.Remove("MeteringOverproof_NO_17");
                        }
                    }
                    AlarmChange();
                    // Sends (MeasuringSurplus, 17, 0, flag, A037, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 计量预警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.MeasuringSurplus, 17, 0, value, "A037",null);
                    }

                    _MeteringOverproof_NO_17 = value;
                    OnPropertyChanged("MeteringOverproof_NO_17");                  
                }
            }
        }

        private bool _MeteringOverproof_NO_18 = false;
        /// <summary>
        /// Overproof number 18: A038 and BucketNo 18. The event goes out after the message has
        /// already been rebuilt.
        /// </summary>
        public bool MeteringOverproof_NO_18
        {
            get
            {
                return _MeteringOverproof_NO_18;
            }
            set
            {
                if (_MeteringOverproof_NO_18 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MeteringOverproof_NO_18"))
                        {
                            ImportantAlarm.Add("MeteringOverproof_NO_18", "A038");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MeteringOverproof_NO_18"))
                        {
                            ImportantAlarm.Remove("MeteringOverproof_NO_18");
                        }
                    }
                    AlarmChange();
                    // Sends (MeasuringSurplus, 18, 0, flag, A038, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 计量预警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.MeasuringSurplus, 18, 0, value, "A038",null);
                    }

                    _MeteringOverproof_NO_18 = value;
                    OnPropertyChanged("MeteringOverproof_NO_18");                  
                }
            }
        }

        private bool _MeteringOverproof_NO_19 = false;
        /// <summary>
        /// Overproof number 19: A039, BucketNo 19. A raise adds one piece to the message and a
        /// clear removes it; the other active pieces are rebuilt along with it.
        /// </summary>
        public bool MeteringOverproof_NO_19
        {
            get
            {
                return _MeteringOverproof_NO_19;
            }
            set
            {
                if (_MeteringOverproof_NO_19 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MeteringOverproof_NO_19"))
                        {
                            ImportantAlarm.Add("MeteringOverproof_NO_19", "A039");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MeteringOverproof_NO_19"))
                        {
                            ImportantAlarm.Remove("MeteringOverproof_NO_19");
                        }
                    }
                    AlarmChange();
                    // Sends (MeasuringSurplus, 19, 0, flag, A039, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 计量预警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.MeasuringSurplus, 19, 0, value, "A039",null);
                    }

                    _MeteringOverproof_NO_19 = value;
                    OnPropertyChanged("MeteringOverproof_NO_19");                  
                }
            }
        }

        private bool _MeteringOverproof_NO_20 = false;
        /// <summary>
        /// Overproof number 20: A040 and BucketNo 20, the last overproof flag kept in
        /// ImportantAlarm.
        /// </summary>
        public bool MeteringOverproof_NO_20
        {
            get
            {
                return _MeteringOverproof_NO_20;
            }
            set
            {
                if (_MeteringOverproof_NO_20 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MeteringOverproof_NO_20"))
                        {
                            ImportantAlarm.Add("MeteringOverproof_NO_20", "A040");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MeteringOverproof_NO_20"))
                        {
                            ImportantAlarm.Remove("MeteringOverproof_NO_20");
                        }
                    }
                    AlarmChange();
                    // Sends (MeasuringSurplus, 20, 0, flag, A040, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 计量预警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.MeasuringSurplus, 20, 0, value, "A040",null);
                    }

                    _MeteringOverproof_NO_20 = value;
                    OnPropertyChanged("MeteringOverproof_NO_20");                  
                }
            }
        }

        private bool _MeteringOverproof_NO_21 = false;
        /// <summary>
        /// Overproof number 21 moves to ImportantAlarmValue with prefix NO.21 and message key
        /// AB000, so it is shown after all plain codes. The event uses AB021 with BucketNo 21.
        /// </summary>
        public bool MeteringOverproof_NO_21
        {
            get
            {
                return _MeteringOverproof_NO_21;
            }
            set
            {
                if (_MeteringOverproof_NO_21 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarmValue.ContainsKey("MeteringOverproof_NO_21"))
                        {   
                            // Worked example: if AB000 resolves to text T, this entry renders as
                            // NO.21, two spaces, T. With timeout 21 and overproof 21 both on, the
                            // message has two pieces with the same prefix, one showing the AA000
                            // text and one the AB000 text.
                            ImportantAlarmValue.Add("MeteringOverproof_NO_21", new AlarmValue() { FixedText = "NO.21 ", LanguageCode = "AB000" });
                        }
                    }
                    else
                    {
                        if (ImportantAlarmValue.ContainsKey("MeteringOverproof_NO_21"))
                        {
                            ImportantAlarmValue.Remove("MeteringOverproof_NO_21");
                        }
                    }
                    AlarmChange();
                    // Sends (MeasuringSurplus, 21, 0, flag, AB021, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 计量预警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.MeasuringSurplus, 21, 0, value, "AB021",null);
                    }

                    _MeteringOverproof_NO_21 = value;
                    OnPropertyChanged("MeteringOverproof_NO_21");                  
                }
            }
        }
        private bool _MeteringOverproof_NO_22 = false;
        /// <summary>
        /// Overproof number 22: prefix NO.22 and AB000 in the message, AB022 with BucketNo 22 in
        /// the event.
        /// </summary>
        public bool MeteringOverproof_NO_22
        {
            get
            {
                return _MeteringOverproof_NO_22;
            }
            set
            {
                if (_MeteringOverproof_NO_22 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarmValue.ContainsKey("MeteringOverproof_NO_22"))
                        {   
                            ImportantAlarmValue.Add("MeteringOverproof_NO_22", new AlarmValue() { FixedText = "NO.22 ", LanguageCode = "AB000" });
                        }
                    }
                    else
                    {
                        if (ImportantAlarmValue.ContainsKey("MeteringOverproof_NO_22"))
                        {
                            ImportantAlarmValue.Remove("MeteringOverproof_NO_22");
                        }
                    }
                    AlarmChange();
                    // Sends (MeasuringSurplus, 22, 0, flag, AB022, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 计量预警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.MeasuringSurplus, 22, 0, value, "AB022",null);
                    }

                    _MeteringOverproof_NO_22 = value;
                    OnPropertyChanged("MeteringOverproof_NO_22");                  
                }
            }
        }
        private bool _MeteringOverproof_NO_23 = false;
        /// <summary>
        /// Overproof number 23: prefix NO.23 and AB000 for the text, event code AB023 with BucketNo
        /// 23. Clearing it deletes only its own key from ImportantAlarmValue.
        /// </summary>
        public bool MeteringOverproof_NO_23
        {
            get
            {
                return _MeteringOverproof_NO_23;
            }
            set
            {
                if (_MeteringOverproof_NO_23 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarmValue.ContainsKey("MeteringOverproof_NO_23"))
                        {   
                            ImportantAlarmValue.Add("MeteringOverproof_NO_23", new AlarmValue() { FixedText = "NO.23 ", LanguageCode = "AB000" });
                        }
                    }
                    else
                    {
                        if (ImportantAlarmValue.ContainsKey("MeteringOverproof_NO_23"))
                        {
                            ImportantAlarmValue.Remove("MeteringOverproof_NO_23");
                        }
                    }
                    AlarmChange();
                    // Sends (MeasuringSurplus, 23, 0, flag, AB023, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 计量预警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.MeasuringSurplus, 23, 0, value, "AB023",null);
                    }

                    _MeteringOverproof_NO_23 = value;
                    OnPropertyChanged("MeteringOverproof_NO_23");                  
                }
            }
        }
        private bool _MeteringOverproof_NO_24 = false;
        /// <summary>
        /// Overproof number 24: prefix NO.24 and AB000 for the text, AB024 and BucketNo 24 for the
        /// event, closing the group.
        /// </summary>
        public bool MeteringOverproof_NO_24
        {
            get
            {
                return _MeteringOverproof_NO_24;
            }
            set
            {
                if (_MeteringOverproof_NO_24 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarmValue.ContainsKey("MeteringOverproof_NO_24"))
                        {   
                            ImportantAlarmValue.Add("MeteringOverproof_NO_24", new AlarmValue() { FixedText = "NO.24 ", LanguageCode = "AB000" });
                        }
                    }
                    else
                    {
                        if (ImportantAlarmValue.ContainsKey("MeteringOverproof_NO_24"))
                        {
                            ImportantAlarmValue.Remove("MeteringOverproof_NO_24");
                        }
                    }
                    AlarmChange();
                    // Sends (MeasuringSurplus, 24, 0, flag, AB024, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 计量预警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.MeasuringSurplus, 24, 0, value, "AB024",null);
                    }

                    _MeteringOverproof_NO_24 = value;
                    OnPropertyChanged("MeteringOverproof_NO_24");                  
                }
            }
        }
        #endregion
          
        #region  故障进料斗
        private bool _FailureBarrel = false;
        /// <summary>
        /// A single flag with no number: A071 in the message, OtherAlarm with BucketNo and ScaleNo
        /// both 0 in the event, and one extra notification when it turns on.
        /// </summary>
        public bool FailureBarrel
        {
            get
            {
                return _FailureBarrel;
            }
            set
            {
                if (_FailureBarrel != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("FailureBarrel"))
                        {
                            // Added before FirstScaleBatchCannelEvent fires, but the message is
                            // not rebuilt until after that event returns.
                            ImportantAlarm.Add("FailureBarrel", "A071");
                        }
                        // Raised only on the false-to-true transition and before AlarmChange, so
                        // its handlers run while ErrorMassage still lacks the A071 text and
                        // FailureBarrel still reads false. Clearing the flag raises nothing here.
                        if (FirstScaleBatchCannelEvent != null)
                        {
                            FirstScaleBatchCannelEvent();
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("FailureBarrel"))
                        {
                            ImportantAlarm.Remove("FailureBarrel");
                        }
                    }
                    AlarmChange();
                    // The call passes OtherAlarm with both numbers 0, so the code A071 is all that
                    // tells this alarm apart from the other OtherAlarm flags.
                    if (ScaleAlarmEvent != null)
                    {
						// 其他报警
						if(this.ScaleAlarmEvent!=null)            
                          this.ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 0, value, "A071",null);
                    }
                    // Stored late, as in the other setters, so handlers of both events see
                    // FailureBarrel as false during a raise.
                    _FailureBarrel = value;
                    OnPropertyChanged("FailureBarrel");                  
                }
            }
        }
        #endregion
        #region 秤重检查超过范围报警
        private bool _WeightCheckingOverproof_NO_1 = false;
        /// <summary>
        /// Weight-check number 1 reports ScaleWeightChecking. Unlike the timeout and overproof
        /// groups it puts its number in ScaleNo and 0 in BucketNo. Its code A041 follows the
        /// overproof codes.
        /// </summary>
        public bool WeightCheckingOverproof_NO_1
        {
            get
            {
                return _WeightCheckingOverproof_NO_1;
            }
            set
            {
                if (_WeightCheckingOverproof_NO_1 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("WeightCheckingOverproof_NO_1"))
                        {
                            // Stored as WeightCheckingOverproof_NO_1 with A041. Clearing the flag
                            // removes this pair, and the next rebuild drops its text.
                            ImportantAlarm.Add("WeightCheckingOverproof_NO_1", "A041");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("WeightCheckingOverproof_NO_1"))
                        {
                            ImportantAlarm.Remove("WeightCheckingOverproof_NO_1");
                        }
                    }
                    AlarmChange();
                    // Sends (ScaleWeightChecking, 0, 1, flag, A041, null), so handlers keyed on
                    // BucketNo see 0 for every weight-check flag.
                    if (ScaleAlarmEvent != null)
                    {
						// 秤重检查
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.ScaleWeightChecking, 0, 1, value, "A041",null);
                    }

                    _WeightCheckingOverproof_NO_1 = value;
                    OnPropertyChanged("WeightCheckingOverproof_NO_1");                  
                }
            }
        }

        private bool _WeightCheckingOverproof_NO_2 = false;
        /// <summary>
        /// Weight-check number 2: A042 and ScaleNo 2. Codes in this group run A040 plus the number,
        /// so 2 gives A042 and 10 gives A050.
        /// </summary>
        public bool WeightCheckingOverproof_NO_2
        {
            get
            {
                return _WeightCheckingOverproof_NO_2;
            }
            set
            {
                if (_WeightCheckingOverproof_NO_2 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("WeightCheckingOverproof_NO_2"))
                        {
                            ImportantAlarm.Add("WeightCheckingOverproof_NO_2", "A042");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("WeightCheckingOverproof_NO_2"))
                        {
                            ImportantAlarm.Remove("WeightCheckingOverproof_NO_2");
                        }
                    }
                    AlarmChange();
                    // Sends (ScaleWeightChecking, 0, 2, flag, A042, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 秤重检查
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.ScaleWeightChecking, 0, 2, value, "A042",null);
                    }

                    _WeightCheckingOverproof_NO_2 = value;
                    OnPropertyChanged("WeightCheckingOverproof_NO_2");                  
                }
            }
        }

        private bool _WeightCheckingOverproof_NO_3 = false;
        /// <summary>
        /// Weight-check number 3: A043, ScaleNo 3. Writing true while it is already true changes
        /// nothing and raises nothing.
        /// </summary>
        public bool WeightCheckingOverproof_NO_3
        {
            get
            {
                return _WeightCheckingOverproof_NO_3;
            }
            set
            {
                if (_WeightCheckingOverproof_NO_3 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("WeightCheckingOverproof_NO_3"))
                        {
                            ImportantAlarm.Add("WeightCheckingOverproof_NO_3", "A043");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("WeightCheckingOverproof_NO_3"))
                        {
                            ImportantAlarm.Remove("WeightCheckingOverproof_NO_3");
                        }
                    }
                    AlarmChange();
                    // Sends (ScaleWeightChecking, 0, 3, flag, A043, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 秤重检查
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.ScaleWeightChecking, 0, 3, value, "A043",null);
                    }

                    _WeightCheckingOverproof_NO_3 = value;
                    OnPropertyChanged("WeightCheckingOverproof_NO_3");                  
                }
            }
        }

        private bool _WeightCheckingOverproof_NO_4 = false;
        /// <summary>
        /// Weight-check number 4: A044 with ScaleNo 4. The A044 text enters the message after the
        /// dictionary update and before handlers run.
        /// </summary>
        public bool WeightCheckingOverproof_NO_4
        {
            get
            {
                return _WeightCheckingOverproof_NO_4;
            }
            set
            {
                if (_WeightCheckingOverproof_NO_4 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("WeightCheckingOverproof_NO_4"))
                        {
                            ImportantAlarm.Add("WeightCheckingOverproof_NO_4", "A044");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("WeightCheckingOverproof_NO_4"))
                        {
                            ImportantAlarm.Remove("WeightCheckingOverproof_NO_4");
                        }
                    }
                    AlarmChange();
                    // Sends (ScaleWeightChecking, 0, 4, flag, A044, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 秤重检查
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.ScaleWeightChecking, 0, 4, value, "A044",null);
                    }

                    _WeightCheckingOverproof_NO_4 = value;
                    OnPropertyChanged("WeightCheckingOverproof_NO_4");                  
                }
            }
        }

        private bool _WeightCheckingOverproof_NO_5 = false;
        /// <summary>
        /// Weight-check number 5: A045 and ScaleNo 5, following the same add, rebuild, event,
        /// store, notify order.
        /// </summary>
        public bool WeightCheckingOverproof_NO_5
        {
            get
            {
                return _WeightCheckingOverproof_NO_5;
            }
            set
            {
                if (_WeightCheckingOverproof_NO_5 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("WeightCheckingOverproof_NO_5"))
                        {
                            ImportantAlarm.Add("WeightCheckingOverproof_NO_5", "A045");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("WeightCheckingOverproof_NO_5"))
                        {
                            ImportantAlarm.Remove("WeightCheckingOverproof_NO_5");
                        }
                    }
                    AlarmChange();
                    // Sends (ScaleWeightChecking, 0, 5, flag, A045, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 秤重检查
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.ScaleWeightChecking, 0, 5, value, "A045",null);
                    }

                    _WeightCheckingOverproof_NO_5 = value;
                    OnPropertyChanged("WeightCheckingOverproof_NO_5");                  
                }
            }
        }

        private bool _WeightCheckingOverproof_NO_6 = false;
        /// <summary>
        /// Weight-check number 6: A046, ScaleNo 6. If A046 has no resource, the message gains no
        /// text, yet a comma is still added for it when another piece precedes it.
        /// </summary>
        public bool WeightCheckingOverproof_NO_6
        {
            get
            {
                return _WeightCheckingOverproof_NO_6;
            }
            set
            {
                if (_WeightCheckingOverproof_NO_6 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("WeightCheckingOverproof_NO_6"))
                        {
                            ImportantAlarm.Add("WeightCheckingOverproof_NO_6", "A046");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("WeightCheckingOverproof_NO_6"))
                        {
                            ImportantAlarm.Remove("WeightCheckingOverproof_NO_6");
                        }
                    }
                    AlarmChange();
                    // Sends (ScaleWeightChecking, 0, 6, flag, A046, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 秤重检查
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.ScaleWeightChecking, 0, 6, value, "A046",null);
                    }

                    _WeightCheckingOverproof_NO_6 = value;
                    OnPropertyChanged("WeightCheckingOverproof_NO_6");                  
                }
            }
        }

        private bool _WeightCheckingOverproof_NO_7 = false;
        /// <summary>
        /// Weight-check number 7: A047 and ScaleNo 7. The getter is one step behind the event,
        /// because the field is written after the event.
        /// </summary>
        public bool WeightCheckingOverproof_NO_7
        {
            get
            {
                return _WeightCheckingOverproof_NO_7;
            }
            set
            {
                if (_WeightCheckingOverproof_NO_7 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("WeightCheckingOverproof_NO_7"))
                        {
                            ImportantAlarm.Add("WeightCheckingOverproof_NO_7", "A047");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("WeightCheckingOverproof_NO_7"))
                        {
                            ImportantAlarm.Remove("WeightCheckingOverproof_NO_7");
                        }
                    }
                    AlarmChange();
                    // Sends (ScaleWeightChecking, 0, 7, flag, A047, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 秤重检查
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.ScaleWeightChecking, 0, 7, value, "A047",null);
                    }

                    _WeightCheckingOverproof_NO_7 = value;
                    OnPropertyChanged("WeightCheckingOverproof_NO_7");                  
                }
            }
        }

        private bool _WeightCheckingOverproof_NO_8 = false;
        /// <summary>
        /// Weight-check number 8: A048, ScaleNo 8. Both dictionary branches use the same literal
        /// key, which keeps raise and clear paired.
        /// </summary>
        public bool WeightCheckingOverproof_NO_8
        {
            get
            {
                return _WeightCheckingOverproof_NO_8;
            }
            set
            {
                if (_WeightCheckingOverproof_NO_8 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("WeightCheckingOverproof_NO_8"))
                        {
                            ImportantAlarm.Add("WeightCheckingOverproof_NO_8", "A048");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("WeightCheckingOverproof_NO_8"))
                        {
                            ImportantAlarm.Remove("WeightCheckingOverproof_NO_8");
                        }
                    }
                    AlarmChange();
                    // Sends (ScaleWeightChecking, 0, 8, flag, A048, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 秤重检查
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.ScaleWeightChecking, 0, 8, value, "A048",null);
                    }

                    _WeightCheckingOverproof_NO_8 = value;
                    OnPropertyChanged("WeightCheckingOverproof_NO_8");                  
                }
            }
        }

        private bool _WeightCheckingOverproof_NO_9 = false;
        /// <summary>
        /// Weight-check number 9: A049 and ScaleNo 9. With 8 and 9 on, clearing 8 rebuilds the
        /// message to the A049 text alone.
        /// </summary>
        public bool WeightCheckingOverproof_NO_9
        {
            get
            {
                return _WeightCheckingOverproof_NO_9;
            }
            set
            {
                if (_WeightCheckingOverproof_NO_9 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("WeightCheckingOverproof_NO_9"))
                        {
                            ImportantAlarm.Add("WeightCheckingOverproof_NO_9", "A049");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("WeightCheckingOverproof_NO_9"))
                        {
                            ImportantAlarm.Remove("WeightCheckingOverproof_NO_9");
                        }
                    }
                    AlarmChange();
                    // Sends (ScaleWeightChecking, 0, 9, flag, A049, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 秤重检查
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.ScaleWeightChecking, 0, 9, value, "A049",null);
                    }

                    _WeightCheckingOverproof_NO_9 = value;
                    OnPropertyChanged("WeightCheckingOverproof_NO_9");                  
                }
            }
        }

        private bool _WeightCheckingOverproof_NO_10 = false;
        /// <summary>
        /// Weight-check number 10: A050 with ScaleNo 10, the last weight-check flag in
        /// ImportantAlarm.
        /// </summary>
        public bool WeightCheckingOverproof_NO_10
        {
            get
            {
                return _WeightCheckingOverproof_NO_10;
            }
            set
            {
                if (_WeightCheckingOverproof_NO_10 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("WeightCheckingOverproof_NO_10"))
                        {
                            ImportantAlarm.Add("WeightCheckingOverproof_NO_10", "A050");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("WeightCheckingOverproof_NO_10"))
                        {
                            ImportantAlarm.Remove("WeightCheckingOverproof_NO_10");
                        }
                    }
                    AlarmChange();
                    // Sends (ScaleWeightChecking, 0, 10, flag, A050, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 秤重检查
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.ScaleWeightChecking, 0, 10, value, "A050",null);
                    }

                    _WeightCheckingOverproof_NO_10 = value;
                    OnPropertyChanged("WeightCheckingOverproof_NO_10");                  
                }
            }
        }

        private bool _WeightCheckingOverproof_NO_11 = false;
        /// <summary>
        /// Weight-check number 11 switches to ImportantAlarmValue, with prefix NO.11 and message
        /// key AD000, while the event sends AD011 with ScaleNo 11. Its piece comes after every
        /// plain code.
        /// </summary>
        public bool WeightCheckingOverproof_NO_11
        {
            get
            {
                return _WeightCheckingOverproof_NO_11;
            }
            set
            {
                if (_WeightCheckingOverproof_NO_11 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarmValue.ContainsKey("WeightCheckingOverproof_NO_11"))
                        {   
                            ImportantAlarmValue.Add("WeightCheckingOverproof_NO_11", new AlarmValue() { FixedText = "NO.11 ", LanguageCode = "AD000" });
                        }
                    }
                    else
                    {
                        if (ImportantAlarmValue.ContainsKey("WeightCheckingOverproof_NO_11"))
                        {
                            ImportantAlarmValue.Remove("WeightCheckingOverproof_NO_11");
                        }
                    }
                    AlarmChange();
                    // Sends (ScaleWeightChecking, 0, 11, flag, AD011, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 秤重检查
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.ScaleWeightChecking, 0, 11, value, "AD011",null);
                    }

                    _WeightCheckingOverproof_NO_11 = value;
                    OnPropertyChanged("WeightCheckingOverproof_NO_11");                  
                }
            }
        }
        private bool _WeightCheckingOverproof_NO_12 = false;
        /// <summary>
        /// Weight-check number 12: prefix NO.12 and AD000 for the text, AD012 with ScaleNo 12 for
        /// the event. Worked example: if AD000 resolves to T, the piece is NO.12, two spaces, T.
        /// </summary>
        public bool WeightCheckingOverproof_NO_12
        {
            get
            {
                return _WeightCheckingOverproof_NO_12;
            }
            set
            {
                if (_WeightCheckingOverproof_NO_12 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarmValue.ContainsKey("WeightCheckingOverproof_NO_12"))
                        {   
                            ImportantAlarmValue.Add("WeightCheckingOverproof_NO_12", new AlarmValue() { FixedText = "NO.12 ", LanguageCode = "AD000" });
                        }
                    }
                    else
                    {
                        if (ImportantAlarmValue.ContainsKey("WeightCheckingOverproof_NO_12"))
                        {
                            ImportantAlarmValue.Remove("WeightCheckingOverproof_NO_12");
                        }
                    }
                    AlarmChange();
                    // Sends (ScaleWeightChecking, 0, 12, flag, AD012, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 秤重检查
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.ScaleWeightChecking, 0, 12, value, "AD012",null);
                    }

                    _WeightCheckingOverproof_NO_12 = value;
                    OnPropertyChanged("WeightCheckingOverproof_NO_12");                  
                }
            }
        }
        #endregion

        #region 称重料斗电机超载
        private bool _MotorOverload_NO_1 = false;
        /// <summary>
        /// Motor-overload number 1 uses the MotorOverload category, with its number in ScaleNo and
        /// code A051. Its key is separate from the single MotorOverload flag further down, which
        /// reports OtherAlarm.
        /// </summary>
        public bool MotorOverload_NO_1
        {
            get
            {
                return _MotorOverload_NO_1;
            }
            set
            {
                if (_MotorOverload_NO_1 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MotorOverload_NO_1"))
                        {
                            // The key MotorOverload_NO_1 cannot collide with the plain key
                            // MotorOverload, so the two flags can be on at once.
                            ImportantAlarm.Add("MotorOverload_NO_1", "A051");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MotorOverload_NO_1"))
                        {
                            ImportantAlarm.Remove("MotorOverload_NO_1");
                        }
                    }
                    AlarmChange();
                    // Sends (MotorOverload, 0, 1, flag, A051, null). Handlers that filter on this
                    // category see this group but not the single MotorOverload flag.
                    if (ScaleAlarmEvent != null)
                    {
						// 电机超载
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.MotorOverload, 0, 1, value, "A051",null);
                    }

                    _MotorOverload_NO_1 = value;
                    OnPropertyChanged("MotorOverload_NO_1");                  
                }
            }
        }

        private bool _MotorOverload_NO_2 = false;
        /// <summary>
        /// Motor-overload number 2: A052 and ScaleNo 2. Codes in this group run A050 plus the
        /// number, up to 10.
        /// </summary>
        public bool MotorOverload_NO_2
        {
            get
            {
                return _MotorOverload_NO_2;
            }
            set
            {
                if (_MotorOverload_NO_2 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MotorOverload_NO_2"))
                        {
                            ImportantAlarm.Add("MotorOverload_NO_2", "A052");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MotorOverload_NO_2"))
                        {
                            ImportantAlarm.Remove("MotorOverload_NO_2");
                        }
                    }
                    AlarmChange();
                    // Sends (MotorOverload, 0, 2, flag, A052, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 电机超载
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.MotorOverload, 0, 2, value, "A052",null);
                    }

                    _MotorOverload_NO_2 = value;
                    OnPropertyChanged("MotorOverload_NO_2");                  
                }
            }
        }

        private bool _MotorOverload_NO_3 = false;
        /// <summary>
        /// Motor-overload number 3: A053, ScaleNo 3. Turning it on while weight-check 3 is on adds
        /// a second, independent piece to the message.
        /// </summary>
        public bool MotorOverload_NO_3
        {
            get
            {
                return _MotorOverload_NO_3;
            }
            set
            {
                if (_MotorOverload_NO_3 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MotorOverload_NO_3"))
                        {
                            ImportantAlarm.Add("MotorOverload_NO_3", "A053");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MotorOverload_NO_3"))
                        {
                            ImportantAlarm.Remove("MotorOverload_NO_3");
                        }
                    }
                    AlarmChange();
                    // Sends (MotorOverload, 0, 3, flag, A053, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 电机超载
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.MotorOverload, 0, 3, value, "A053",null);
                    }

                    _MotorOverload_NO_3 = value;
                    OnPropertyChanged("MotorOverload_NO_3");                  
                }
            }
        }

        private bool _MotorOverload_NO_4 = false;
        /// <summary>
        /// Motor-overload number 4: A054 with ScaleNo 4. Clearing it rebuilds the message from the
        /// remaining entries only.
        /// </summary>
        public bool MotorOverload_NO_4
        {
            get
            {
                return _MotorOverload_NO_4;
            }
            set
            {
                if (_MotorOverload_NO_4 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MotorOverload_NO_4"))
                        {
                            ImportantAlarm.Add("MotorOverload_NO_4", "A054");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MotorOverload_NO_4"))
                        {
                            ImportantAlarm.Remove("MotorOverload_NO_4");
                        }
                    }
                    AlarmChange();
                    // Sends (MotorOverload, 0, 4, flag, A054, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 电机超载
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.MotorOverload, 0, 4, value, "A054",null);
                    }

                    _MotorOverload_NO_4 = value;
                    OnPropertyChanged("MotorOverload_NO_4");                  
                }
            }
        }

        private bool _MotorOverload_NO_5 = false;
        /// <summary>
        /// Motor-overload number 5: A055, ScaleNo 5. BucketNo stays 0 for the whole group.
        /// </summary>
        public bool MotorOverload_NO_5
        {
            get
            {
                return _MotorOverload_NO_5;
            }
            set
            {
                if (_MotorOverload_NO_5 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MotorOverload_NO_5"))
                        {
                            ImportantAlarm.Add("MotorOverload_NO_5", "A055");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MotorOverload_NO_5"))
                        {
                            ImportantAlarm.Remove("MotorOverload_NO_5");
                        }
                    }
                    AlarmChange();
                    // Sends (MotorOverload, 0, 5, flag, A055, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 电机超载
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.MotorOverload, 0, 5, value, "A055",null);
                    }

                    _MotorOverload_NO_5 = value;
                    OnPropertyChanged("MotorOverload_NO_5");                  
                }
            }
        }

        private bool _MotorOverload_NO_6 = false;
        /// <summary>
        /// Motor-overload number 6: A056 and ScaleNo 6. A ScaleAlarmEvent handler sees ErrorMassage
        /// already updated but MotorOverload_NO_6 not yet.
        /// </summary>
        public bool MotorOverload_NO_6
        {
            get
            {
                return _MotorOverload_NO_6;
            }
            set
            {
                if (_MotorOverload_NO_6 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MotorOverload_NO_6"))
                        {
                            ImportantAlarm.Add("MotorOverload_NO_6", "A056");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MotorOverload_NO_6"))
                        {
                            ImportantAlarm.Remove("MotorOverload_NO_6");
                        }
                    }
                    AlarmChange();
                    // Sends (MotorOverload, 0, 6, flag, A056, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 电机超载
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.MotorOverload, 0, 6, value, "A056",null);
                    }

                    _MotorOverload_NO_6 = value;
                    OnPropertyChanged("MotorOverload_NO_6");                  
                }
            }
        }

        private bool _MotorOverload_NO_7 = false;
        /// <summary>
        /// Motor-overload number 7: A057, ScaleNo 7. The guard filters out repeated writes.
        /// </summary>
        public bool MotorOverload_NO_7
        {
            get
            {
                return _MotorOverload_NO_7;
            }
            set
            {
                if (_MotorOverload_NO_7 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MotorOverload_NO_7"))
                        {
                            ImportantAlarm.Add("MotorOverload_NO_7", "A057");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MotorOverload_NO_7"))
                        {
                            ImportantAlarm.Remove("MotorOverload_NO_7");
                        }
                    }
                    AlarmChange();
                    // Sends (MotorOverload, 0, 7, flag, A057, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 电机超载
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.MotorOverload, 0, 7, value, "A057",null);
                    }

                    _MotorOverload_NO_7 = value;
                    OnPropertyChanged("MotorOverload_NO_7");                  
                }
            }
        }

        private bool _MotorOverload_NO_8 = false;
        /// <summary>
        /// Motor-overload number 8: A058 and ScaleNo 8, with the same sequence as number 1.
        /// </summary>
        public bool MotorOverload_NO_8
        {
            get
            {
                return _MotorOverload_NO_8;
            }
            set
            {
                if (_MotorOverload_NO_8 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MotorOverload_NO_8"))
                        {
                            ImportantAlarm.Add("MotorOverload_NO_8", "A058");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MotorOverload_NO_8"))
                        {
                            ImportantAlarm.Remove("MotorOverload_NO_8");
                        }
                    }
                    AlarmChange();
                    // Sends (MotorOverload, 0, 8, flag, A058, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 电机超载
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.MotorOverload, 0, 8, value, "A058",null);
                    }

                    _MotorOverload_NO_8 = value;
                    OnPropertyChanged("MotorOverload_NO_8");                  
                }
            }
        }

        private bool _MotorOverload_NO_9 = false;
        /// <summary>
        /// Motor-overload number 9: A059, ScaleNo 9. An exception from a handler leaves the key in
        /// the dictionary but the field unchanged.
        /// </summary>
        public bool MotorOverload_NO_9
        {
            get
            {
                return _MotorOverload_NO_9;
            }
            set
            {
                if (_MotorOverload_NO_9 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MotorOverload_NO_9"))
                        {
                            ImportantAlarm.Add("MotorOverload_NO_9", "A059");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MotorOverload_NO_9"))
                        {
                            ImportantAlarm.Remove("MotorOverload_NO_9");
                        }
                    }
                    AlarmChange();
                    // Sends (MotorOverload, 0, 9, flag, A059, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 电机超载
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.MotorOverload, 0, 9, value, "A059",null);
                    }

                    _MotorOverload_NO_9 = value;
                    OnPropertyChanged("MotorOverload_NO_9");                  
                }
            }
        }

        private bool _MotorOverload_NO_10 = false;
        /// <summary>
        /// Motor-overload number 10: A060 with ScaleNo 10, the last one in ImportantAlarm.
        /// </summary>
        public bool MotorOverload_NO_10
        {
            get
            {
                return _MotorOverload_NO_10;
            }
            set
            {
                if (_MotorOverload_NO_10 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MotorOverload_NO_10"))
                        {
                            ImportantAlarm.Add("MotorOverload_NO_10", "A060");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MotorOverload_NO_10"))
                        {
                            ImportantAlarm.Remove("MotorOverload_NO_10");
                        }
                    }
                    AlarmChange();
                    // Sends (MotorOverload, 0, 10, flag, A060, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 电机超载
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.MotorOverload, 0, 10, value, "A060",null);
                    }

                    _MotorOverload_NO_10 = value;
                    OnPropertyChanged("MotorOverload_NO_10");                  
                }
            }
        }

        private bool _MotorOverload_NO_11 = false;
        /// <summary>
        /// Motor-overload number 11 goes into ImportantAlarmValue, with prefix NO.11 and message
        /// key AC000. The event sends AC011 with ScaleNo 11.
        /// </summary>
        public bool MotorOverload_NO_11
        {
            get
            {
                return _MotorOverload_NO_11;
            }
            set
            {
                if (_MotorOverload_NO_11 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarmValue.ContainsKey("MotorOverload_NO_11"))
                        {   
                            ImportantAlarmValue.Add("MotorOverload_NO_11", new AlarmValue() { FixedText = "NO.11 ", LanguageCode = "AC000" });
                        }
                    }
                    else
                    {
                        if (ImportantAlarmValue.ContainsKey("MotorOverload_NO_11"))
                        {
                            ImportantAlarmValue.Remove("MotorOverload_NO_11");
                        }
                    }
                    AlarmChange();
                    // Sends (MotorOverload, 0, 11, flag, AC011, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 电机超载
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.MotorOverload, 0, 11, value, "AC011",null);
                    }

                    _MotorOverload_NO_11 = value;
                    OnPropertyChanged("MotorOverload_NO_11");                  
                }
            }
        }
        private bool _MotorOverload_NO_12 = false;
        /// <summary>
        /// Motor-overload number 12: prefix NO.12 and AC000 for display, AC012 with ScaleNo 12 in
        /// the event. With 11 and 12 both on, the message gets two pieces with the same AC000 text,
        /// told apart only by the prefix.
        /// </summary>
        public bool MotorOverload_NO_12
        {
            get
            {
                return _MotorOverload_NO_12;
            }
            set
            {
                if (_MotorOverload_NO_12 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarmValue.ContainsKey("MotorOverload_NO_12"))
                        {   
                            ImportantAlarmValue.Add("MotorOverload_NO_12", new AlarmValue() { FixedText = "NO.12 ", LanguageCode = "AC000" });
                        }
                    }
                    else
                    {
                        if (ImportantAlarmValue.ContainsKey("MotorOverload_NO_12"))
                        {
                            ImportantAlarmValue.Remove("MotorOverload_NO_12");
                        }
                    }
                    AlarmChange();
                    // Sends (MotorOverload, 0, 12, flag, AC012, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 电机超载
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.MotorOverload, 0, 12, value, "AC012",null);
                    }

                    _MotorOverload_NO_12 = value;
                    OnPropertyChanged("MotorOverload_NO_12");                  
                }
            }
        }
        #endregion   

        #region 电机异常
        private bool _Abnormal_NO_1 = false;
        /// <summary>
        /// Abnormal number 1 reports the Abnormal category, with its number in ScaleNo and code
        /// A061. Codes run A060 plus the number for 1 to 10.
        /// </summary>
        public bool Abnormal_NO_1
        {
            get
            {
                return _Abnormal_NO_1;
            }
            set
            {
                if (_Abnormal_NO_1 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("Abnormal_NO_1"))
                        {
                            // Key Abnormal_NO_1 maps to A061, and this pair is what AlarmChange
                            // renders.
                            ImportantAlarm.Add("Abnormal_NO_1", "A061");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("Abnormal_NO_1"))
                        {
                            ImportantAlarm.Remove("Abnormal_NO_1");
                        }
                    }
                    AlarmChange();
                    // Sends (Abnormal, 0, 1, flag, A061, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 电机异常
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.Abnormal, 0, 1, value, "A061",null);
                    }

                    _Abnormal_NO_1 = value;
                    OnPropertyChanged("Abnormal_NO_1");                  
                }
            }
        }

        private bool _Abnormal_NO_2 = false;
        /// <summary>
        /// Abnormal number 2: A062 and ScaleNo 2. Raising it while motor-overload 2 is on gives two
        /// pieces, one per flag.
        /// </summary>
        public bool Abnormal_NO_2
        {
            get
            {
                return _Abnormal_NO_2;
            }
            set
            {
                if (_Abnormal_NO_2 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("Abnormal_NO_2"))
                        {
                            ImportantAlarm.Add("Abnormal_NO_2", "A062");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("Abnormal_NO_2"))
                        {
                            ImportantAlarm.Remove("Abnormal_NO_2");
                        }
                    }
                    AlarmChange();
                    // Sends (Abnormal, 0, 2, flag, A062, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 电机异常
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.Abnormal, 0, 2, value, "A062",null);
                    }

                    _Abnormal_NO_2 = value;
                    OnPropertyChanged("Abnormal_NO_2");                  
                }
            }
        }

        private bool _Abnormal_NO_3 = false;
        /// <summary>
        /// Abnormal number 3: A063, ScaleNo 3. A clear before any raise is ignored, since the field
        /// starts false.
        /// </summary>
        public bool Abnormal_NO_3
        {
            get
            {
                return _Abnormal_NO_3;
            }
            set
            {
                if (_Abnormal_NO_3 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("Abnormal_NO_3"))
                        {
                            ImportantAlarm.Add("Abnormal_NO_3", "A063");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("Abnormal_NO_3"))
                        {
                            ImportantAlarm.Remove("Abnormal_NO_3");
                        }
                    }
                    AlarmChange();
                    // Sends (Abnormal, 0, 3, flag, A063, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 电机异常
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.Abnormal, 0, 3, value, "A063",null);
                    }

                    _Abnormal_NO_3 = value;
                    OnPropertyChanged("Abnormal_NO_3");                  
                }
            }
        }

        private bool _Abnormal_NO_4 = false;
        /// <summary>
        /// Abnormal number 4: A064 with ScaleNo 4. The message is rebuilt before the event.
        /// </summary>
        public bool Abnormal_NO_4
        {
            get
            {
                return _Abnormal_NO_4;
            }
            set
            {
                if (_Abnormal_NO_4 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("Abnormal_NO_4"))
                        {
                            ImportantAlarm.Add("Abnormal_NO_4", "A064");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("Abnormal_NO_4"))
                        {
                            ImportantAlarm.Remove("Abnormal_NO_4");
                        }
                    }
                    AlarmChange();
                    // Sends (Abnormal, 0, 4, flag, A064, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 电机异常
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.Abnormal, 0, 4, value, "A064",null);
                    }

                    _Abnormal_NO_4 = value;
                    OnPropertyChanged("Abnormal_NO_4");                  
                }
            }
        }

        private bool _Abnormal_NO_5 = false;
        /// <summary>
        /// Abnormal number 5: A065 and ScaleNo 5. Only the literals differ from number 1.
        /// </summary>
        public bool Abnormal_NO_5
        {
            get
            {
                return _Abnormal_NO_5;
            }
            set
            {
                if (_Abnormal_NO_5 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("Abnormal_NO_5"))
                        {
                            ImportantAlarm.Add("Abnormal_NO_5", "A065");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("Abnormal_NO_5"))
                        {
                            ImportantAlarm.Remove("Abnormal_NO_5");
                        }
                    }
                    AlarmChange();
                    // Sends (Abnormal, 0, 5, flag, A065, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 电机异常
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.Abnormal, 0, 5, value, "A065",null);
                    }

                    _Abnormal_NO_5 = value;
                    OnPropertyChanged("Abnormal_NO_5");                  
                }
            }
        }

        private bool _Abnormal_NO_6 = false;
        /// <summary>
        /// Abnormal number 6: A066, ScaleNo 6. A repeated true is dropped by the guard.
        /// </summary>
        public bool Abnormal_NO_6
        {
            get
            {
                return _Abnormal_NO_6;
            }
            set
            {
                if (_Abnormal_NO_6 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("Abnormal_NO_6"))
                        {
                            ImportantAlarm.Add("Abnormal_NO_6", "A066");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("Abnormal_NO_6"))
                        {
                            ImportantAlarm.Remove("Abnormal_NO_6");
                        }
                    }
                    AlarmChange();
                    // Sends (Abnormal, 0, 6, flag, A066, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 电机异常
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.Abnormal, 0, 6, value, "A066",null);
                    }

                    _Abnormal_NO_6 = value;
                    OnPropertyChanged("Abnormal_NO_6");                  
                }
            }
        }

        private bool _Abnormal_NO_7 = false;
        /// <summary>
        /// Abnormal number 7: A067 and ScaleNo 7. The getter still returns the old value while
        /// handlers run.
        /// </summary>
        public bool Abnormal_NO_7
        {
            get
            {
                return _Abnormal_NO_7;
            }
            set
            {
                if (_Abnormal_NO_7 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("Abnormal_NO_7"))
                        {
                            ImportantAlarm.Add("Abnormal_NO_7", "A067");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("Abnormal_NO_7"))
                        {
                            ImportantAlarm.Remove("Abnormal_NO_7");
                        }
                    }
                    AlarmChange();
                    // Sends (Abnormal, 0, 7, flag, A067, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 电机异常
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.Abnormal, 0, 7, value, "A067",null);
                    }

                    _Abnormal_NO_7 = value;
                    OnPropertyChanged("Abnormal_NO_7");                  
                }
            }
        }

        private bool _Abnormal_NO_8 = false;
        /// <summary>
        /// Abnormal number 8: A068 with ScaleNo 8. The key literal must match in both branches and
        /// in the notification.
        /// </summary>
        public bool Abnormal_NO_8
        {
            get
            {
                return _Abnormal_NO_8;
            }
            set
            {
                if (_Abnormal_NO_8 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("Abnormal_NO_8"))
                        {
                            ImportantAlarm.Add("Abnormal_NO_8", "A068");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("Abnormal_NO_8"))
                        {
                            ImportantAlarm.Remove("Abnormal_NO_8");
                        }
                    }
                    AlarmChange();
                    // Sends (Abnormal, 0, 8, flag, A068, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 电机异常
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.Abnormal, 0, 8, value, "A068",null);
                    }

                    _Abnormal_NO_8 = value;
                    OnPropertyChanged("Abnormal_NO_8");                  
                }
            }
        }

        private bool _Abnormal_NO_9 = false;
        /// <summary>
        /// Abnormal number 9: A069, ScaleNo 9. With only this alarm on, ErrorMassage is the A069
        /// text alone.
        /// </summary>
        public bool Abnormal_NO_9
        {
            get
            {
                return _Abnormal_NO_9;
            }
            set
            {
                if (_Abnormal_NO_9 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("Abnormal_NO_9"))
                        {
                            ImportantAlarm.Add("Abnormal_NO_9", "A069");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("Abnormal_NO_9"))
                        {
                            ImportantAlarm.Remove("Abnormal_NO_9");
                        }
                    }
                    AlarmChange();
                    // Sends (Abnormal, 0, 9, flag, A069, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 电机异常
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.Abnormal, 0, 9, value, "A069",null);
                    }

                    _Abnormal_NO_9 = value;
                    OnPropertyChanged("Abnormal_NO_9");                  
                }
            }
        }

        private bool _Abnormal_NO_10 = false;
        /// <summary>
        /// Abnormal number 10: A070 and ScaleNo 10, the last abnormal flag in ImportantAlarm.
        /// </summary>
        public bool Abnormal_NO_10
        {
            get
            {
                return _Abnormal_NO_10;
            }
            set
            {
                if (_Abnormal_NO_10 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("Abnormal_NO_10"))
                        {
                            ImportantAlarm.Add("Abnormal_NO_10", "A070");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("Abnormal_NO_10"))
                        {
                            ImportantAlarm.Remove("Abnormal_NO_10");
                        }
                    }
                    AlarmChange();
                    // Sends (Abnormal, 0, 10, flag, A070, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 电机异常
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.Abnormal, 0, 10, value, "A070",null);
                    }

                    _Abnormal_NO_10 = value;
                    OnPropertyChanged("Abnormal_NO_10");                  
                }
            }
        }

        private bool _Abnormal_NO_11 = false;
        /// <summary>
        /// Abnormal number 11 goes into ImportantAlarmValue with prefix NO.11 and message key
        /// AE000. The event sends AE011 with ScaleNo 11.
        /// </summary>
        public bool Abnormal_NO_11
        {
            get
            {
                return _Abnormal_NO_11;
            }
            set
            {
                if (_Abnormal_NO_11 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarmValue.ContainsKey("Abnormal_NO_11"))
                        {   
                            ImportantAlarmValue.Add("Abnormal_NO_11", new AlarmValue() { FixedText = "NO.11 ", LanguageCode = "AE000" });
                        }
                    }
                    else
                    {
                        if (ImportantAlarmValue.ContainsKey("Abnormal_NO_11"))
                        {
                            ImportantAlarmValue.Remove("Abnormal_NO_11");
                        }
                    }
                    AlarmChange();
                    // Sends (Abnormal, 0, 11, flag, AE011, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 电机异常
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.Abnormal, 0, 11, value, "AE011",null);
                    }

                    _Abnormal_NO_11 = value;
                    OnPropertyChanged("Abnormal_NO_11");                  
                }
            }
        }
        private bool _Abnormal_NO_12 = false;
        /// <summary>
        /// Abnormal number 12: prefix NO.12 and AE000 for the text, AE012 with ScaleNo 12 for the
        /// event. Its piece comes after every plain code.
        /// </summary>
        public bool Abnormal_NO_12
        {
            get
            {
                return _Abnormal_NO_12;
            }
            set
            {
                if (_Abnormal_NO_12 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarmValue.ContainsKey("Abnormal_NO_12"))
                        {   
                            ImportantAlarmValue.Add("Abnormal_NO_12", new AlarmValue() { FixedText = "NO.12 ", LanguageCode = "AE000" });
                        }
                    }
                    else
                    {
                        if (ImportantAlarmValue.ContainsKey("Abnormal_NO_12"))
                        {
                            ImportantAlarmValue.Remove("Abnormal_NO_12");
                        }
                    }
                    AlarmChange();
                    // Sends (Abnormal, 0, 12, flag, AE012, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 电机异常
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.Abnormal, 0, 12, value, "AE012",null);
                    }

                    _Abnormal_NO_12 = value;
                    OnPropertyChanged("Abnormal_NO_12");                  
                }
            }
        }
        #endregion   
                  
        #region 急刹车
        private bool _EmergencyStop = false;
        /// <summary>
        /// A single flag: A072 in the message. The event passes OtherAlarm with both numbers 0, so
        /// handlers can tell it apart only by the code.
        /// </summary>
        public bool EmergencyStop
        {
            get
            {
                return _EmergencyStop;
            }
            set
            {
                if (_EmergencyStop != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("EmergencyStop"))
                        {
                            ImportantAlarm.Add("EmergencyStop", "A072");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("EmergencyStop"))
                        {
                            ImportantAlarm.Remove("EmergencyStop");
                        }
                    }
                    AlarmChange();
                    // Sends (OtherAlarm, 0, 0, flag, A072, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 其他报警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 0, value, "A072",null);
                    }

                    _EmergencyStop = value;
                    OnPropertyChanged("EmergencyStop");                 
                }
            }
        }
        #endregion   

        #region 升降机异常
        private bool _AbnormalLifting = false;
        /// <summary>
        /// A single flag mapped to A073. It follows the OtherAlarm pattern with no extra
        /// notification.
        /// </summary>
        public bool AbnormalLifting
        {
            get
            {
                return _AbnormalLifting;
            }
            set
            {
                if (_AbnormalLifting != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("AbnormalLifting"))
                        {
                            ImportantAlarm.Add("AbnormalLifting", "A073");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("AbnormalLifting"))
                        {
                            ImportantAlarm.Remove("AbnormalLifting");
                        }
                    }
                    AlarmChange();
                    // Sends (OtherAlarm, 0, 0, flag, A073, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 其他报警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 0, value, "A073",null);
                    }

                    _AbnormalLifting = value;
                    OnPropertyChanged("AbnormalLifting");     
                }
            }
        }
        #endregion   
        
        #region PLC 通讯异常
        private bool _PLC_Communication_PLC = false;
        /// <summary>
        /// A single flag mapped to A074, reported as OtherAlarm. Writing the same state again on
        /// every poll produces nothing.
        /// </summary>
        public bool PLC_Communication_PLC
        {
            get
            {
                return _PLC_Communication_PLC;
            }
            set
            {
                if (_PLC_Communication_PLC != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("PLC_Communication_PLC"))
                        {
                            ImportantAlarm.Add("PLC_Communication_PLC", "A074");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("PLC_Communication_PLC"))
                        {
                            ImportantAlarm.Remove("PLC_Communication_PLC");
                        }
                    }
                    AlarmChange();
                    // Sends (OtherAlarm, 0, 0, flag, A074, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 其他报警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 0, value, "A074",null);
                    }

                    _PLC_Communication_PLC = value;
                    OnPropertyChanged("PLC_Communication_PLC");     
                }
            }
        }
        #endregion   

        #region 升降电机过载
        private bool _MotorOverload = false;
        /// <summary>
        /// A single flag with key MotorOverload and code A075. It reports OtherAlarm, not the
        /// MotorOverload category used by the numbered motor flags, and its key is separate from
        /// theirs.
        /// </summary>
        public bool MotorOverload
        {
            get
            {
                return _MotorOverload;
            }
            set
            {
                if (_MotorOverload != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MotorOverload"))
                        {
                            ImportantAlarm.Add("MotorOverload", "A075");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MotorOverload"))
                        {
                            ImportantAlarm.Remove("MotorOverload");
                        }
                    }
                    AlarmChange();
                    // Sends (OtherAlarm, 0, 0, flag, A075, null). A handler filtering on the
                    // MotorOverload category does not receive it.
                    if (ScaleAlarmEvent != null)
                    {
						// 其他报警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 0, value, "A075",null);
                    }

                    _MotorOverload = value;
                    OnPropertyChanged("MotorOverload");     
                }
            }
        }
        #endregion   

        #region 料斗内物料不足，异常
        private bool _BarrelInsufficient = false;
        /// <summary>
        /// A single flag mapped to A076 and reported as OtherAlarm.
        /// </summary>
        public bool BarrelInsufficient
        {
            get
            {
                return _BarrelInsufficient;
            }
            set
            {
                if (_BarrelInsufficient != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("BarrelInsufficient"))
                        {
                            ImportantAlarm.Add("BarrelInsufficient", "A076");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("BarrelInsufficient"))
                        {
                            ImportantAlarm.Remove("BarrelInsufficient");
                        }
                    }
                    AlarmChange();
                    // Sends (OtherAlarm, 0, 0, flag, A076, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 其他报警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 0, value, "A076",null);
                    }

                    _BarrelInsufficient = value;
                    OnPropertyChanged("BarrelInsufficient");     
                }
            }
        }
        #endregion   
                  
        #region 出料斗开关异常
        private bool _BarrelDischarge = false;
        /// <summary>
        /// A single flag mapped to A077 and reported as OtherAlarm.
        /// </summary>
        public bool BarrelDischarge
        {
            get
            {
                return _BarrelDischarge;
            }
            set
            {
                if (_BarrelDischarge != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("BarrelDischarge"))
                        {
                            ImportantAlarm.Add("BarrelDischarge", "A077");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("BarrelDischarge"))
                        {
                            ImportantAlarm.Remove("BarrelDischarge");
                        }
                    }
                    AlarmChange();
                    // Sends (OtherAlarm, 0, 0, flag, A077, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 其他报警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 0, value, "A077",null);
                    }

                    _BarrelDischarge = value;
                    OnPropertyChanged("BarrelDischarge");     
                }
            }
        }
        #endregion   

        #region 投料位置检测开关异常
        private bool _DeliveryLocation = false;
        /// <summary>
        /// A single flag mapped to A078 and reported as OtherAlarm.
        /// </summary>
        public bool DeliveryLocation
        {
            get
            {
                return _DeliveryLocation;
            }
            set
            {
                if (_DeliveryLocation != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("DeliveryLocation"))
                        {
                            ImportantAlarm.Add("DeliveryLocation", "A078");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("DeliveryLocation"))
                        {
                            ImportantAlarm.Remove("DeliveryLocation");
                        }
                    }
                    AlarmChange();
                    // Sends (OtherAlarm, 0, 0, flag, A078, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 其他报警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 0, value, "A078",null);
                    }

                    _DeliveryLocation = value;
                    OnPropertyChanged("DeliveryLocation");     
                }
            }
        }
        #endregion   

        #region 手动投料检测开关异常
        private bool _ManualIllegal = false;
        /// <summary>
        /// A single flag mapped to A079 and reported as OtherAlarm.
        /// </summary>
        public bool ManualIllegal
        {
            get
            {
                return _ManualIllegal;
            }
            set
            {
                if (_ManualIllegal != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("ManualIllegal"))
                        {
                            ImportantAlarm.Add("ManualIllegal", "A079");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("ManualIllegal"))
                        {
                            ImportantAlarm.Remove("ManualIllegal");
                        }
                    }
                    AlarmChange();
                    // Sends (OtherAlarm, 0, 0, flag, A079, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 其他报警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 0, value, "A079",null);
                    }

                    _ManualIllegal = value;
                    OnPropertyChanged("ManualIllegal");     
                }
            }
        }
        #endregion   

        #region 皮带输送机过载
        private bool _ConveyorOverload = false;
        /// <summary>
        /// A single flag mapped to A085 and reported as OtherAlarm. The codes of the single flags
        /// are literals with no numeric sequence to rely on.
        /// </summary>
        public bool ConveyorOverload
        {
            get
            {
                return _ConveyorOverload;
            }
            set
            {
                if (_ConveyorOverload != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("ConveyorOverload"))
                        {
                            ImportantAlarm.Add("ConveyorOverload", "A085");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("ConveyorOverload"))
                        {
                            ImportantAlarm.Remove("ConveyorOverload");
                        }
                    }
                    AlarmChange();
                    // Sends (OtherAlarm, 0, 0, flag, A085, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 其他报警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 0, value, "A085",null);
                    }

                    _ConveyorOverload = value;
                    OnPropertyChanged("ConveyorOverload");     
                }
            }
        }
        #endregion   

        #region 辊道输送机过载
        private bool _RollerConveyorOverload = false;
        /// <summary>
        /// A single flag mapped to A086 and reported as OtherAlarm.
        /// </summary>
        public bool RollerConveyorOverload
        {
            get
            {
                return _RollerConveyorOverload;
            }
            set
            {
                if (_RollerConveyorOverload != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("RollerConveyorOverload"))
                        {
                            ImportantAlarm.Add("RollerConveyorOverload", "A086");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("RollerConveyorOverload"))
                        {
                            ImportantAlarm.Remove("RollerConveyorOverload");
                        }
                    }
                    AlarmChange();
                    // Sends (OtherAlarm, 0, 0, flag, A086, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 其他报警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 0, value, "A086",null);
                    }

                    _RollerConveyorOverload = value;
                    OnPropertyChanged("RollerConveyorOverload");     
                }
            }
        }
        #endregion   

        #region 辊道输送机电机异常
        private bool _AbnormalRollerConveyorOverload = false;
        /// <summary>
        /// A single flag mapped to A087, with a key distinct from RollerConveyorOverload, so both
        /// can be active together.
        /// </summary>
        public bool AbnormalRollerConveyorOverload
        {
            get
            {
                return _AbnormalRollerConveyorOverload;
            }
            set
            {
                if (_AbnormalRollerConveyorOverload != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("AbnormalRollerConveyorOverload"))
                        {
                            ImportantAlarm.Add("AbnormalRollerConveyorOverload", "A087");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("AbnormalRollerConveyorOverload"))
                        {
                            ImportantAlarm.Remove("AbnormalRollerConveyorOverload");
                        }
                    }
                    AlarmChange();
                    // Sends (OtherAlarm, 0, 0, flag, A087, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 其他报警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 0, value, "A087",null);
                    }

                    _AbnormalRollerConveyorOverload = value;
                    OnPropertyChanged("AbnormalRollerConveyorOverload");     
                }
            }
        }
        #endregion 

        #region 配料总重超差
        private bool _TotalWeightOverproof = false;
        /// <summary>
        /// A single flag mapped to A088 and reported as OtherAlarm.
        /// </summary>
        public bool TotalWeightOverproof
        {
            get
            {
                return _TotalWeightOverproof;
            }
            set
            {
                if (_TotalWeightOverproof != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("TotalWeightOverproof"))
                        {
                            ImportantAlarm.Add("TotalWeightOverproof", "A088");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("TotalWeightOverproof"))
                        {
                            ImportantAlarm.Remove("TotalWeightOverproof");
                        }
                    }
                    AlarmChange();
                    // Sends (OtherAlarm, 0, 0, flag, A088, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 其他报警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 0, value, "A088",null);
                    }

                    _TotalWeightOverproof = value;
                    OnPropertyChanged("TotalWeightOverproof");     
                }
            }
        }
        #endregion   

        #region PC警报
        private bool _PCAlarm = false;
        /// <summary>
        /// Only stored and notified. It has no dictionary entry and no ScaleAlarmEvent, so setting
        /// it never changes ErrorMassage.
        /// </summary>
        public bool PCAlarm
        {
            get
            {
                return _PCAlarm;
            }
            set
            {
                if (_PCAlarm != value)
                {     
                    _PCAlarm = value;
                    OnPropertyChanged("PCAlarm");     
                }
            }
        }
        #endregion  

        #region 料垛定位超时
        private bool _StackingTimeout = false;
        /// <summary>
        /// A single flag mapped to AG217 and reported as OtherAlarm.
        /// </summary>
        public bool StackingTimeout
        {
            get
            {
                return _StackingTimeout;
            }
            set
            {
                if (_StackingTimeout != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("StackingTimeout"))
                        {
                            ImportantAlarm.Add("StackingTimeout", "AG217");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("StackingTimeout"))
                        {
                            ImportantAlarm.Remove("StackingTimeout");
                        }
                    }
                    AlarmChange();
                    // Sends (OtherAlarm, 0, 0, flag, AG217, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 其他报警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 0, value, "AG217",null);
                    }

                    _StackingTimeout = value;
                    OnPropertyChanged("StackingTimeout");     
                }
            }
        }
        #endregion 

        #region 故障推杆气缸
        private bool _TroubleshootingPushRodCylinder = false;
        /// <summary>
        /// A single flag mapped to A228 and reported as OtherAlarm.
        /// </summary>
        public bool TroubleshootingPushRodCylinder
        {
            get
            {
                return _TroubleshootingPushRodCylinder;
            }
            set
            {
                if (_TroubleshootingPushRodCylinder != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("TroubleshootingPushRodCylinder"))
                        {
                            ImportantAlarm.Add("TroubleshootingPushRodCylinder", "A228");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("TroubleshootingPushRodCylinder"))
                        {
                            ImportantAlarm.Remove("TroubleshootingPushRodCylinder");
                        }
                    }
                    AlarmChange();
                    // Sends (OtherAlarm, 0, 0, flag, A228, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 其他报警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 0, value, "A228",null);
                    }

                    _TroubleshootingPushRodCylinder = value;
                    OnPropertyChanged("TroubleshootingPushRodCylinder");     
                }
            }
        }
        #endregion

        #region 称量趋稳超时

        private bool _StableTimeOut_1 = false;
        /// <summary>
        /// Stable-timeout number 1 reports the StableTimeOut category, with its number in ScaleNo
        /// and code A229. Codes run A228 plus the number, so 10 gives A238.
        /// </summary>
        public bool StableTimeOut_1
        {
            get
            {
                return _StableTimeOut_1;
            }
            set
            {
                if (_StableTimeOut_1 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("StableTimeOut_1"))
                        {
                            // Key StableTimeOut_1 maps to A229. The names in this group have no
                            // NO_ part.
                            ImportantAlarm.Add("StableTimeOut_1", "A229");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("StableTimeOut_1"))
                        {
                            ImportantAlarm.Remove("StableTimeOut_1");
                        }
                    }
                    AlarmChange();
                    // Sends (StableTimeOut, 0, 1, flag, A229, null). OPCConnectionState sends the
                    // same category, numbers and code through the other event.
                    if (ScaleAlarmEvent != null)
                    {
						// 称量超时
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.StableTimeOut, 0, 1, value, "A229",null);
                    }

                    _StableTimeOut_1 = value;
                    OnPropertyChanged("StableTimeOut_1");                  
                }
            }
        }

        private bool _StableTimeOut_2 = false;
        /// <summary>
        /// Stable-timeout number 2: A230 and ScaleNo 2.
        /// </summary>
        public bool StableTimeOut_2
        {
            get
            {
                return _StableTimeOut_2;
            }
            set
            {
                if (_StableTimeOut_2 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("StableTimeOut_2"))
                        {
                            ImportantAlarm.Add("StableTimeOut_2", "A230");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("StableTimeOut_2"))
                        {
                            ImportantAlarm.Remove("StableTimeOut_2");
                        }
                    }
                    AlarmChange();
                    // Sends (StableTimeOut, 0, 2, flag, A230, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 称量超时
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.StableTimeOut, 0, 2, value, "A230",null);
                    }

                    _StableTimeOut_2 = value;
                    OnPropertyChanged("StableTimeOut_2");                  
                }
            }
        }

        private bool _StableTimeOut_3 = false;
        /// <summary>
        /// Stable-timeout number 3: A231, ScaleNo 3. A repeated write of the same value is ignored.
        /// </summary>
        public bool StableTimeOut_3
        {
            get
            {
                return _StableTimeOut_3;
            }
            set
            {
                if (_StableTimeOut_3 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("StableTimeOut_3"))
                        {
                            ImportantAlarm.Add("StableTimeOut_3", "A231");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("StableTimeOut_3"))
                        {
                            ImportantAlarm.Remove("StableTimeOut_3");
                        }
                    }
                    AlarmChange();
                    // Sends (StableTimeOut, 0, 3, flag, A231, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 称量超时
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.StableTimeOut, 0, 3, value, "A231",null);
                    }

                    _StableTimeOut_3 = value;
                    OnPropertyChanged("StableTimeOut_3");                  
                }
            }
        }

        private bool _StableTimeOut_4 = false;
        /// <summary>
        /// Stable-timeout number 4: A232 with ScaleNo 4. The message is rebuilt before handlers
        /// run.
        /// </summary>
        public bool StableTimeOut_4
        {
            get
            {
                return _StableTimeOut_4;
            }
            set
            {
                if (_StableTimeOut_4 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("StableTimeOut_4"))
                        {
                            ImportantAlarm.Add("StableTimeOut_4", "A232");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("StableTimeOut_4"))
                        {
                            ImportantAlarm.Remove("StableTimeOut_4");
                        }
                    }
                    AlarmChange();
                    // Sends (StableTimeOut, 0, 4, flag, A232, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 称量超时
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.StableTimeOut, 0, 4, value, "A232",null);
                    }

                    _StableTimeOut_4 = value;
                    OnPropertyChanged("StableTimeOut_4");                  
                }
            }
        }

        private bool _StableTimeOut_5 = false;
        /// <summary>
        /// Stable-timeout number 5: A233 and ScaleNo 5.
        /// </summary>
        public bool StableTimeOut_5
        {
            get
            {
                return _StableTimeOut_5;
            }
            set
            {
                if (_StableTimeOut_5 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("StableTimeOut_5"))
                        {
                            ImportantAlarm.Add("StableTimeOut_5", "A233");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("StableTimeOut_5"))
                        {
                            ImportantAlarm.Remove("StableTimeOut_5");
                        }
                    }
                    AlarmChange();
                    // Sends (StableTimeOut, 0, 5, flag, A233, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 称量超时
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.StableTimeOut, 0, 5, value, "A233",null);
                    }

                    _StableTimeOut_5 = value;
                    OnPropertyChanged("StableTimeOut_5");                  
                }
            }
        }

        private bool _StableTimeOut_6 = false;
        /// <summary>
        /// Stable-timeout number 6: A234, ScaleNo 6. Clearing it removes only its own piece from
        /// the message.
        /// </summary>
        public bool StableTimeOut_6
        {
            get
            {
                return _StableTimeOut_6;
            }
            set
            {
                if (_StableTimeOut_6 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("StableTimeOut_6"))
                        {
                            ImportantAlarm.Add("StableTimeOut_6", "A234");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("StableTimeOut_6"))
                        {
                            ImportantAlarm.Remove("StableTimeOut_6");
                        }
                    }
                    AlarmChange();
                    // Sends (StableTimeOut, 0, 6, flag, A234, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 称量超时
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.StableTimeOut, 0, 6, value, "A234",null);
                    }

                    _StableTimeOut_6 = value;
                    OnPropertyChanged("StableTimeOut_6");                  
                }
            }
        }

        private bool _StableTimeOut_7 = false;
        /// <summary>
        /// Stable-timeout number 7: A235 and ScaleNo 7.
        /// </summary>
        public bool StableTimeOut_7
        {
            get
            {
                return _StableTimeOut_7;
            }
            set
            {
                if (_StableTimeOut_7 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("StableTimeOut_7"))
                        {
                            ImportantAlarm.Add("StableTimeOut_7", "A235");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("StableTimeOut_7"))
                        {
                            ImportantAlarm.Remove("StableTimeOut_7");
                        }
                    }
                    AlarmChange();
                    // Sends (StableTimeOut, 0, 7, flag, A235, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 称量超时
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.StableTimeOut, 0, 7, value, "A235",null);
                    }

                    _StableTimeOut_7 = value;
                    OnPropertyChanged("StableTimeOut_7");                  
                }
            }
        }

        private bool _StableTimeOut_8 = false;
        /// <summary>
        /// Stable-timeout number 8: A236 with ScaleNo 8. The field is stored after the event.
        /// </summary>
        public bool StableTimeOut_8
        {
            get
            {
                return _StableTimeOut_8;
            }
            set
            {
                if (_StableTimeOut_8 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("StableTimeOut_8"))
                        {
                            ImportantAlarm.Add("StableTimeOut_8", "A236");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("StableTimeOut_8"))
                        {
                            ImportantAlarm.Remove("StableTimeOut_8");
                        }
                    }
                    AlarmChange();
                    // Sends (StableTimeOut, 0, 8, flag, A236, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 称量超时
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.StableTimeOut, 0, 8, value, "A236",null);
                    }

                    _StableTimeOut_8 = value;
                    OnPropertyChanged("StableTimeOut_8");                  
                }
            }
        }

        private bool _StableTimeOut_9 = false;
        /// <summary>
        /// Stable-timeout number 9: A237, ScaleNo 9.
        /// </summary>
        public bool StableTimeOut_9
        {
            get
            {
                return _StableTimeOut_9;
            }
            set
            {
                if (_StableTimeOut_9 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("StableTimeOut_9"))
                        {
                            ImportantAlarm.Add("StableTimeOut_9", "A237");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("StableTimeOut_9"))
                        {
                            ImportantAlarm.Remove("StableTimeOut_9");
                        }
                    }
                    AlarmChange();
                    // Sends (StableTimeOut, 0, 9, flag, A237, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 称量超时
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.StableTimeOut, 0, 9, value, "A237",null);
                    }

                    _StableTimeOut_9 = value;
                    OnPropertyChanged("StableTimeOut_9");                  
                }
            }
        }

        private bool _StableTimeOut_10 = false;
        /// <summary>
        /// Stable-timeout number 10: A238 and ScaleNo 10, the last one in ImportantAlarm.
        /// </summary>
        public bool StableTimeOut_10
        {
            get
            {
                return _StableTimeOut_10;
            }
            set
            {
                if (_StableTimeOut_10 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("StableTimeOut_10"))
                        {
                            ImportantAlarm.Add("StableTimeOut_10", "A238");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("StableTimeOut_10"))
                        {
                            ImportantAlarm.Remove("StableTimeOut_10");
                        }
                    }
                    AlarmChange();
                    // Sends (StableTimeOut, 0, 10, flag, A238, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 称量超时
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.StableTimeOut, 0, 10, value, "A238",null);
                    }

                    _StableTimeOut_10 = value;
                    OnPropertyChanged("StableTimeOut_10");                  
                }
            }
        }

        private bool _StableTimeOut_11 = false;
        /// <summary>
        /// Stable-timeout number 11 goes into ImportantAlarmValue with prefix NO.11 and message key
        /// AF000. The event sends AF011 with ScaleNo 11.
        /// </summary>
        public bool StableTimeOut_11
        {
            get
            {
                return _StableTimeOut_11;
            }
            set
            {
                if (_StableTimeOut_11 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarmValue.ContainsKey("StableTimeOut_11"))
                        {   
                            ImportantAlarmValue.Add("StableTimeOut_11", new AlarmValue() { FixedText = "NO.11 ", LanguageCode = "AF000" });
                        }
                    }
                    else
                    {
                        if (ImportantAlarmValue.ContainsKey("StableTimeOut_11"))
                        {
                            ImportantAlarmValue.Remove("StableTimeOut_11");
                        }
                    }
                    AlarmChange();
                    // Sends (StableTimeOut, 0, 11, flag, AF011, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 称量超时
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.StableTimeOut, 0, 11, value, "AF011",null);
                    }

                    _StableTimeOut_11 = value;
                    OnPropertyChanged("StableTimeOut_11");                  
                }
            }
        }
        private bool _StableTimeOut_12 = false;
        /// <summary>
        /// Stable-timeout number 12: prefix NO.12 and AF000 for the text, AF012 with ScaleNo 12 for
        /// the event.
        /// </summary>
        public bool StableTimeOut_12
        {
            get
            {
                return _StableTimeOut_12;
            }
            set
            {
                if (_StableTimeOut_12 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarmValue.ContainsKey("StableTimeOut_12"))
                        {   
                            ImportantAlarmValue.Add("StableTimeOut_12", new AlarmValue() { FixedText = "NO.12 ", LanguageCode = "AF000" });
                        }
                    }
                    else
                    {
                        if (ImportantAlarmValue.ContainsKey("StableTimeOut_12"))
                        {
                            ImportantAlarmValue.Remove("StableTimeOut_12");
                        }
                    }
                    AlarmChange();
                    // Sends (StableTimeOut, 0, 12, flag, AF012, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 称量超时
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.StableTimeOut, 0, 12, value, "AF012",null);
                    }

                    _StableTimeOut_12 = value;
                    OnPropertyChanged("StableTimeOut_12");                  
                }
            }
        }
        #endregion 

        #region 当前配料低料位报警 

        private bool _Low_Level_NO_01 = false;
        /// <summary>
        /// Low-level number 01 reports Low_Level, with its number in ScaleNo and code AI001. Unlike
        /// the other numbered groups, all 24 flags stay in ImportantAlarm with their own codes
        /// AI001 to AI024, and the names use two-digit numbers.
        /// </summary>
        public bool Low_Level_NO_01
        {
            get
            {
                return _Low_Level_NO_01;
            }
            set
            {
                if (_Low_Level_NO_01 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("Low_Level_NO_01"))
                        {
                            // Key Low_Level_NO_01 keeps its leading zero. A key spelled
                            // Low_Level_NO_1 would never match this entry.
                            ImportantAlarm.Add("Low_Level_NO_01", "AI001");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("Low_Level_NO_01"))
                        {
                            ImportantAlarm.Remove("Low_Level_NO_01");
                        }
                    }
                    AlarmChange();
                    // Sends (Low_Level, 0, 1, flag, AI001, null). The ScaleNo argument is the
                    // plain integer 1, without the padding in the name.
                    if (ScaleAlarmEvent != null)
                    {
						// 低料位报警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.Low_Level, 0, 1, value, "AI001",null);
                    }

                    _Low_Level_NO_01 = value;
                    OnPropertyChanged("Low_Level_NO_01");                  
                }
            }
        }

        private bool _Low_Level_NO_02 = false;
        /// <summary>
        /// Low-level number 02: AI002 and ScaleNo 2.
        /// </summary>
        public bool Low_Level_NO_02
        {
            get
            {
                return _Low_Level_NO_02;
            }
            set
            {
                if (_Low_Level_NO_02 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("Low_Level_NO_02"))
                        {
                            ImportantAlarm.Add("Low_Level_NO_02", "AI002");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("Low_Level_NO_02"))
                        {
                            ImportantAlarm.Remove("Low_Level_NO_02");
                        }
                    }
                    AlarmChange();
                    // Sends (Low_Level, 0, 2, flag, AI002, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 低料位报警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.Low_Level, 0, 2, value, "AI002",null);
                    }

                    _Low_Level_NO_02 = value;
                    OnPropertyChanged("Low_Level_NO_02");                  
                }
            }
        }

        private bool _Low_Level_NO_03 = false;
        /// <summary>
        /// Low-level number 03: AI003, ScaleNo 3. A repeated write of the same value is dropped.
        /// </summary>
        public bool Low_Level_NO_03
        {
            get
            {
                return _Low_Level_NO_03;
            }
            set
            {
                if (_Low_Level_NO_03 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("Low_Level_NO_03"))
                        {
                            ImportantAlarm.Add("Low_Level_NO_03", "AI003");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("Low_Level_NO_03"))
                        {
                            ImportantAlarm.Remove("Low_Level_NO_03");
                        }
                    }
                    AlarmChange();
                    // Sends (Low_Level, 0, 3, flag, AI003, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 低料位报警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.Low_Level, 0, 3, value, "AI003",null);
                    }

                    _Low_Level_NO_03 = value;
                    OnPropertyChanged("Low_Level_NO_03");                  
                }
            }
        }

        private bool _Low_Level_NO_04 = false;
        /// <summary>
        /// Low-level number 04: AI004 with ScaleNo 4.
        /// </summary>
        public bool Low_Level_NO_04
        {
            get
            {
                return _Low_Level_NO_04;
            }
            set
            {
                if (_Low_Level_NO_04 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("Low_Level_NO_04"))
                        {
                            ImportantAlarm.Add("Low_Level_NO_04", "AI004");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("Low_Level_NO_04"))
                        {
                            ImportantAlarm.Remove("Low_Level_NO_04");
                        }
                    }
                    AlarmChange();
                    // Sends (Low_Level, 0, 4, flag, AI004, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 低料位报警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.Low_Level, 0, 4, value, "AI004",null);
                    }

                    _Low_Level_NO_04 = value;
                    OnPropertyChanged("Low_Level_NO_04");                  
                }
            }
        }

        private bool _Low_Level_NO_05 = false;
        /// <summary>
        /// Low-level number 05: AI005 and ScaleNo 5. With 04 and 05 on, the message holds both
        /// texts joined by a comma.
        /// </summary>
        public bool Low_Level_NO_05
        {
            get
            {
                return _Low_Level_NO_05;
            }
            set
            {
                if (_Low_Level_NO_05 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("Low_Level_NO_05"))
                        {
                            ImportantAlarm.Add("Low_Level_NO_05", "AI005");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("Low_Level_NO_05"))
                        {
                            ImportantAlarm.Remove("Low_Level_NO_05");
                        }
                    }
                    AlarmChange();
                    // Sends (Low_Level, 0, 5, flag, AI005, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 低料位报警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.Low_Level, 0, 5, value, "AI005",null);
                    }

                    _Low_Level_NO_05 = value;
                    OnPropertyChanged("Low_Level_NO_05");                  
                }
            }
        }

        private bool _Low_Level_NO_06 = false;
        /// <summary>
        /// Low-level number 06: AI006, ScaleNo 6.
        /// </summary>
        public bool Low_Level_NO_06
        {
            get
            {
                return _Low_Level_NO_06;
            }
            set
            {
                if (_Low_Level_NO_06 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("Low_Level_NO_06"))
                        {
                            ImportantAlarm.Add("Low_Level_NO_06", "AI006");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("Low_Level_NO_06"))
                        {
                            ImportantAlarm.Remove("Low_Level_NO_06");
                        }
                    }
                    AlarmChange();
                    // Sends (Low_Level, 0, 6, flag, AI006, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 低料位报警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.Low_Level, 0, 6, value, "AI006",null);
                    }

                    _Low_Level_NO_06 = value;
                    OnPropertyChanged("Low_Level_NO_06");                  
                }
            }
        }

        private bool _Low_Level_NO_07 = false;
        /// <summary>
        /// Low-level number 07: AI007 and ScaleNo 7. Handlers see the old value from the getter.
        /// </summary>
        public bool Low_Level_NO_07
        {
            get
            {
                return _Low_Level_NO_07;
            }
            set
            {
                if (_Low_Level_NO_07 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("Low_Level_NO_07"))
                        {
                            ImportantAlarm.Add("Low_Level_NO_07", "AI007");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("Low_Level_NO_07"))
                        {
                            ImportantAlarm.Remove("Low_Level_NO_07");
                        }
                    }
                    AlarmChange();
                    // Sends (Low_Level, 0, 7, flag, AI007, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 低料位报警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.Low_Level, 0, 7, value, "AI007",null);
                    }

                    _Low_Level_NO_07 = value;
                    OnPropertyChanged("Low_Level_NO_07");                  
                }
            }
        }

        private bool _Low_Level_NO_08 = false;
        /// <summary>
        /// Low-level number 08: AI008 with ScaleNo 8.
        /// </summary>
        public bool Low_Level_NO_08
        {
            get
            {
                return _Low_Level_NO_08;
            }
            set
            {
                if (_Low_Level_NO_08 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("Low_Level_NO_08"))
                        {
                            ImportantAlarm.Add("Low_Level_NO_08", "AI008");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("Low_Level_NO_08"))
                        {
                            ImportantAlarm.Remove("Low_Level_NO_08");
                        }
                    }
                    AlarmChange();
                    // Sends (Low_Level, 0, 8, flag, AI008, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 低料位报警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.Low_Level, 0, 8, value, "AI008",null);
                    }

                    _Low_Level_NO_08 = value;
                    OnPropertyChanged("Low_Level_NO_08");                  
                }
            }
        }

        private bool _Low_Level_NO_09 = false;
        /// <summary>
        /// Low-level number 09: AI009, ScaleNo 9.
        /// </summary>
        public bool Low_Level_NO_09
        {
            get
            {
                return _Low_Level_NO_09;
            }
            set
            {
                if (_Low_Level_NO_09 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("Low_Level_NO_09"))
                        {
                            ImportantAlarm.Add("Low_Level_NO_09", "AI009");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("Low_Level_NO_09"))
                        {
                            ImportantAlarm.Remove("Low_Level_NO_09");
                        }
                    }
                    AlarmChange();
                    // Sends (Low_Level, 0, 9, flag, AI009, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 低料位报警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.Low_Level, 0, 9, value, "AI009",null);
                    }

                    _Low_Level_NO_09 = value;
                    OnPropertyChanged("Low_Level_NO_09");                  
                }
            }
        }

        private bool _Low_Level_NO_10 = false;
        /// <summary>
        /// Low-level number 10: AI010 and ScaleNo 10. From here on the two-digit names need no
        /// padding.
        /// </summary>
        public bool Low_Level_NO_10
        {
            get
            {
                return _Low_Level_NO_10;
            }
            set
            {
                if (_Low_Level_NO_10 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("Low_Level_NO_10"))
                        {
                            ImportantAlarm.Add("Low_Level_NO_10", "AI010");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("Low_Level_NO_10"))
                        {
                            ImportantAlarm.Remove("Low_Level_NO_10");
                        }
                    }
                    AlarmChange();
                    // Sends (Low_Level, 0, 10, flag, AI010, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 低料位报警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.Low_Level, 0, 10, value, "AI010",null);
                    }

                    _Low_Level_NO_10 = value;
                    OnPropertyChanged("Low_Level_NO_10");                  
                }
            }
        }

        private bool _Low_Level_NO_11 = false;
        /// <summary>
        /// Low-level number 11: AI011, ScaleNo 11. This group stays in ImportantAlarm beyond number
        /// 10, where other groups switch dictionaries.
        /// </summary>
        public bool Low_Level_NO_11
        {
            get
            {
                return _Low_Level_NO_11;
            }
            set
            {
                if (_Low_Level_NO_11 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("Low_Level_NO_11"))
                        {
                            ImportantAlarm.Add("Low_Level_NO_11", "AI011");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("Low_Level_NO_11"))
                        {
                            ImportantAlarm.Remove("Low_Level_NO_11");
                        }
                    }
                    AlarmChange();
                    // Sends (Low_Level, 0, 11, flag, AI011, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 低料位报警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.Low_Level, 0, 11, value, "AI011",null);
                    }

                    _Low_Level_NO_11 = value;
                    OnPropertyChanged("Low_Level_NO_11");                  
                }
            }
        }

        private bool _Low_Level_NO_12 = false;
        /// <summary>
        /// Low-level number 12: AI012 with ScaleNo 12.
        /// </summary>
        public bool Low_Level_NO_12
        {
            get
            {
                return _Low_Level_NO_12;
            }
            set
            {
                if (_Low_Level_NO_12 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("Low_Level_NO_12"))
                        {
                            ImportantAlarm.Add("Low_Level_NO_12", "AI012");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("Low_Level_NO_12"))
                        {
                            ImportantAlarm.Remove("Low_Level_NO_12");
                        }
                    }
                    AlarmChange();
                    // Sends (Low_Level, 0, 12, flag, AI012, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 低料位报警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.Low_Level, 0, 12, value, "AI012",null);
                    }

                    _Low_Level_NO_12 = value;
                    OnPropertyChanged("Low_Level_NO_12");                  
                }
            }
        }

        private bool _Low_Level_NO_13 = false;
        /// <summary>
        /// Low-level number 13: AI013 and ScaleNo 13.
        /// </summary>
        public bool Low_Level_NO_13
        {
            get
            {
                return _Low_Level_NO_13;
            }
            set
            {
                if (_Low_Level_NO_13 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("Low_Level_NO_13"))
                        {
                            ImportantAlarm.Add("Low_Level_NO_13", "AI013");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("Low_Level_NO_13"))
                        {
                            ImportantAlarm.Remove("Low_Level_NO_13");
                        }
                    }
                    AlarmChange();
                    // Sends (Low_Level, 0, 13, flag, AI013, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 低料位报警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.Low_Level, 0, 13, value, "AI013",null);
                    }

                    _Low_Level_NO_13 = value;
                    OnPropertyChanged("Low_Level_NO_13");                  
                }
            }
        }

        private bool _Low_Level_NO_14 = false;
        /// <summary>
        /// Low-level number 14: AI014, ScaleNo 14.
        /// </summary>
        public bool Low_Level_NO_14
        {
            get
            {
                return _Low_Level_NO_14;
            }
            set
            {
                if (_Low_Level_NO_14 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("Low_Level_NO_14"))
                        {
                            ImportantAlarm.Add("Low_Level_NO_14", "AI014");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("Low_Level_NO_14"))
                        {
                            ImportantAlarm.Remove("Low_Level_NO_14");
                        }
                    }
                    AlarmChange();
                    // Sends (Low_Level, 0, 14, flag, AI014, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 低料位报警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.Low_Level, 0, 14, value, "AI014",null);
                    }

                    _Low_Level_NO_14 = value;
                    OnPropertyChanged("Low_Level_NO_14");                  
                }
            }
        }

        private bool _Low_Level_NO_15 = false;
        /// <summary>
        /// Low-level number 15: AI015 and ScaleNo 15.
        /// </summary>
        public bool Low_Level_NO_15
        {
            get
            {
                return _Low_Level_NO_15;
            }
            set
            {
                if (_Low_Level_NO_15 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("Low_Level_NO_15"))
                        {
                            ImportantAlarm.Add("Low_Level_NO_15", "AI015");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("Low_Level_NO_15"))
                        {
                            ImportantAlarm.Remove("Low_Level_NO_15");
                        }
                    }
                    AlarmChange();
                    // Sends (Low_Level, 0, 15, flag, AI015, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 低料位报警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.Low_Level, 0, 15, value, "AI015",null);
                    }

                    _Low_Level_NO_15 = value;
                    OnPropertyChanged("Low_Level_NO_15");                  
                }
            }
        }

        private bool _Low_Level_NO_16 = false;
        /// <summary>
        /// Low-level number 16: AI016 with ScaleNo 16.
        /// </summary>
        public bool Low_Level_NO_16
        {
            get
            {
                return _Low_Level_NO_16;
            }
            set
            {
                if (_Low_Level_NO_16 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("Low_Level_NO_16"))
                        {
                            ImportantAlarm.Add("Low_Level_NO_16", "AI016");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("Low_Level_NO_16"))
                        {
                            ImportantAlarm.Remove("Low_Level_NO_16");
                        }
                    }
                    AlarmChange();
                    // Sends (Low_Level, 0, 16, flag, AI016, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 低料位报警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.Low_Level, 0, 16, value, "AI016",null);
                    }

                    _Low_Level_NO_16 = value;
                    OnPropertyChanged("Low_Level_NO_16");                  
                }
            }
        }

        private bool _Low_Level_NO_17 = false;
        /// <summary>
        /// Low-level number 17: AI017, ScaleNo 17.
        /// </summary>
        public bool Low_Level_NO_17
        {
            get
            {
                return _Low_Level_NO_17;
            }
            set
            {
                if (_Low_Level_NO_17 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("Low_Level_NO_17"))
                        {
                            ImportantAlarm.Add("Low_Level_NO_17", "AI017");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("Low_Level_NO_17"))
                        {
                            ImportantAlarm.Remove("Low_Level_NO_17");
                        }
                    }
                    AlarmChange();
                    // Sends (Low_Level, 0, 17, flag, AI017, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 低料位报警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.Low_Level, 0, 17, value, "AI017",null);
                    }

                    _Low_Level_NO_17 = value;
                    OnPropertyChanged("Low_Level_NO_17");                  
                }
            }
        }

        private bool _Low_Level_NO_18 = false;
        /// <summary>
        /// Low-level number 18: AI018 and ScaleNo 18.
        /// </summary>
        public bool Low_Level_NO_18
        {
            get
            {
                return _Low_Level_NO_18;
            }
            set
            {
                if (_Low_Level_NO_18 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("Low_Level_NO_18"))
                        {
                            ImportantAlarm.Add("Low_Level_NO_18", "AI018");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("Low_Level_NO_18"))
                        {
                            ImportantAlarm.Remove("Low_Level_NO_18");
                        }
                    }
                    AlarmChange();
                    // Sends (Low_Level, 0, 18, flag, AI018, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 低料位报警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.Low_Level, 0, 18, value, "AI018",null);
                    }

                    _Low_Level_NO_18 = value;
                    OnPropertyChanged("Low_Level_NO_18");                  
                }
            }
        }

        private bool _Low_Level_NO_19 = false;
        /// <summary>
        /// Low-level number 19: AI019, ScaleNo 19.
        /// </summary>
        public bool Low_Level_NO_19
        {
            get
            {
                return _Low_Level_NO_19;
            }
            set
            {
                if (_Low_Level_NO_19 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("Low_Level_NO_19"))
                        {
                            ImportantAlarm.Add("Low_Level_NO_19", "AI019");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("Low_Level_NO_19"))
                        {
                            ImportantAlarm.Remove("Low_Level_NO_19");
                        }
                    }
                    AlarmChange();
                    // Sends (Low_Level, 0, 19, flag, AI019, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 低料位报警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.Low_Level, 0, 19, value, "AI019",null);
                    }

                    _Low_Level_NO_19 = value;
                    OnPropertyChanged("Low_Level_NO_19");                  
                }
            }
        }

        private bool _Low_Level_NO_20 = false;
        /// <summary>
        /// Low-level number 20: AI020 with ScaleNo 20.
        /// </summary>
        public bool Low_Level_NO_20
        {
            get
            {
                return _Low_Level_NO_20;
            }
            set
            {
                if (_Low_Level_NO_20 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("Low_Level_NO_20"))
                        {
                            ImportantAlarm.Add("Low_Level_NO_20", "AI020");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("Low_Level_NO_20"))
                        {
                            ImportantAlarm.Remove("Low_Level_NO_20");
                        }
                    }
                    AlarmChange();
                    // Sends (Low_Level, 0, 20, flag, AI020, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 低料位报警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.Low_Level, 0, 20, value, "AI020",null);
                    }

                    _Low_Level_NO_20 = value;
                    OnPropertyChanged("Low_Level_NO_20");                  
                }
            }
        }

        private bool _Low_Level_NO_21 = false;
        /// <summary>
        /// Low-level number 21: AI021 and ScaleNo 21. Its text is a normal ImportantAlarm piece,
        /// not a prefixed one.
        /// </summary>
        public bool Low_Level_NO_21
        {
            get
            {
                return _Low_Level_NO_21;
            }
            set
            {
                if (_Low_Level_NO_21 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("Low_Level_NO_21"))
                        {
                            ImportantAlarm.Add("Low_Level_NO_21", "AI021");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("Low_Level_NO_21"))
                        {
                            ImportantAlarm.Remove("Low_Level_NO_21");
                        }
                    }
                    AlarmChange();
                    // Sends (Low_Level, 0, 21, flag, AI021, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 低料位报警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.Low_Level, 0, 21, value, "AI021",null);
                    }

                    _Low_Level_NO_21 = value;
                    OnPropertyChanged("Low_Level_NO_21");                  
                }
            }
        }

        private bool _Low_Level_NO_22 = false;
        /// <summary>
        /// Low-level number 22: AI022, ScaleNo 22.
        /// </summary>
        public bool Low_Level_NO_22
        {
            get
            {
                return _Low_Level_NO_22;
            }
            set
            {
                if (_Low_Level_NO_22 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("Low_Level_NO_22"))
                        {
                            ImportantAlarm.Add("Low_Level_NO_22", "AI022");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("Low_Level_NO_22"))
                        {
                            ImportantAlarm.Remove("Low_Level_NO_22");
                        }
                    }
                    AlarmChange();
                    // Sends (Low_Level, 0, 22, flag, AI022, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 低料位报警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.Low_Level, 0, 22, value, "AI022",null);
                    }

                    _Low_Level_NO_22 = value;
                    OnPropertyChanged("Low_Level_NO_22");                  
                }
            }
        }

        private bool _Low_Level_NO_23 = false;
        /// <summary>
        /// Low-level number 23: AI023 and ScaleNo 23.
        /// </summary>
        public bool Low_Level_NO_23
        {
            get
            {
                return _Low_Level_NO_23;
            }
            set
            {
                if (_Low_Level_NO_23 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("Low_Level_NO_23"))
                        {
                            ImportantAlarm.Add("Low_Level_NO_23", "AI023");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("Low_Level_NO_23"))
                        {
                            ImportantAlarm.Remove("Low_Level_NO_23");
                        }
                    }
                    AlarmChange();
                    // Sends (Low_Level, 0, 23, flag, AI023, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 低料位报警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.Low_Level, 0, 23, value, "AI023",null);
                    }

                    _Low_Level_NO_23 = value;
                    OnPropertyChanged("Low_Level_NO_23");                  
                }
            }
        }

        private bool _Low_Level_NO_24 = false;
        /// <summary>
        /// Low-level number 24: AI024 with ScaleNo 24, the last flag in the group.
        /// </summary>
        public bool Low_Level_NO_24
        {
            get
            {
                return _Low_Level_NO_24;
            }
            set
            {
                if (_Low_Level_NO_24 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("Low_Level_NO_24"))
                        {
                            ImportantAlarm.Add("Low_Level_NO_24", "AI024");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("Low_Level_NO_24"))
                        {
                            ImportantAlarm.Remove("Low_Level_NO_24");
                        }
                    }
                    AlarmChange();
                    // Sends (Low_Level, 0, 24, flag, AI024, null).
                    if (ScaleAlarmEvent != null)
                    {
						// 低料位报警
						   ScaleAlarmEvent(SystemEnum.AlarmEnum.Low_Level, 0, 24, value, "AI024",null);
                    }

                    _Low_Level_NO_24 = value;
                    OnPropertyChanged("Low_Level_NO_24");                  
                }
            }
        }
        #endregion 


        private void AlarmMassage(int AlarmType,string AlarmCode,int indexScale,string strChannelNo,int ChannelNoSort)
        {
            try{
            
            
            
            }
            catch(Exception ex){
            
                Log.GetIns().WriteErrorLog(ex,Log.LogType.Warn);             
            }                     
        }            
        /// <summary>
        /// 原始料斗故障
        /// </summary>        
        private void FristBarrelWeightCheckingOverproof()
        {
            try
            {
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Warn);
            }
        }

        /// <summary>
        /// 通讯状态
        /// </summary>
        private int _OPCConnectionState = 0;
        /// <summary>
        /// Unlike the boolean flags, this value touches neither dictionary and raises no
        /// PropertyChanged, so a change reaches listeners only through ScaleStateEvent.
        /// </summary>
        public int OPCConnectionState
        {
            get
            {
                return _OPCConnectionState;
            }
            set
            {
                // Only a different integer counts as a change, so writing the same state again
                // raises nothing.
                if (_OPCConnectionState != value)
                {
                    // The new integer goes out as AlarmFlag, while the other arguments are fixed
                    // constants, so handlers must read the state from AlarmFlag. The field still
                    // holds the old state during the call.
                    if (ScaleStateEvent != null)
                    {
                        ScaleStateEvent(SystemEnum.AlarmEnum.StableTimeOut, 0, 1, value, "A229",null);
                    }
                    _OPCConnectionState = value;
                }
            }
        }
        #region 限时特性
        private bool _TimeLimitedFeatures = false;
        /// <summary>
        /// Adds A0075 to the message like the other flags, but raises neither ScaleAlarmEvent nor
        /// PropertyChanged for itself. Only the ErrorMassage notifications from AlarmChange reach
        /// listeners.
        /// </summary>
        public bool TimeLimitedFeatures
        {
            get
            {
                return _TimeLimitedFeatures;
            }
            set
            {
                if (_TimeLimitedFeatures != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("TimeLimitedFeatures"))
                        {
                            // A0075 is a different string from the A075 that MotorOverload uses,
                            // so the two look up different resources.
                            ImportantAlarm.Add("TimeLimitedFeatures", "A0075");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("TimeLimitedFeatures"))
                        {
                            ImportantAlarm.Remove("TimeLimitedFeatures");
                        }
                    }
                    // The rebuild happens before the field is stored, as in the other setters.
                    AlarmChange();
                    _TimeLimitedFeatures = value;
                }
            }
        }
        #endregion
        /// <summary>
        /// Rebuilds ErrorMassage from scratch on each call instead of patching it, so the message
        /// always matches the dictionaries' current contents. Every flag setter calls it after
        /// updating its dictionary. It is public, and since lookups happen at call time, calling it
        /// again picks up changed resources.
        /// </summary>
        public void AlarmChange()
        {
             // With at least one entry, a null Application.Current throws, for example outside a
             // running WPF application. Any exception is caught and logged as a warning, leaving
             // ErrorMassage with whatever had been built before the failure.
             try
                {
                    // Resetting through the property raises PropertyChanged with an empty message
                    // first. With no active alarms, this is the final value.
                    ErrorMassage = "";
                   // Plain codes go first, in the dictionary's enumeration order.
                   foreach(string alarmCode in ImportantAlarm.Values)
                   {
                       // A comma is added only once something has been written. A resource that is
                       // not found appends nothing, but a later entry still adds its comma: A001
                       // found, A002 missing and A003 found gives text1,,text3, while a missing
                       // first entry adds no leading comma.
                       if(ErrorMassage!="")
                       {
                           ErrorMassage +=",";
                       }
                       // TryFindResource returns null instead of throwing when the key is not
                       // among the application's resources. The lookup runs twice, once to test
                       // and once to read, and ToString turns the found object into text.
                       ErrorMassage += System.Windows.Application.Current.TryFindResource(alarmCode)==null?"":System.Windows.Application.Current.TryFindResource(alarmCode).ToString();
                   }
                   // The prefixed entries come after all plain codes, so they always sit at the
                   // end of the message.
                   foreach (AlarmValue alarmValue in ImportantAlarmValue.Values)
                   {
                       
                       // Same comma rule as the first loop, so a prefixed piece gets a comma only
                       // when something precedes it.
                       if (ErrorMassage != "")
                       {
                           ErrorMassage += ",";
                       }
                       // Each piece is FixedText, one space, then the resource for LanguageCode; a
                       // null FixedText, a null LanguageCode or a missing resource each adds empty
                       // text. Worked example: FixedText NO.21 already ends in a space, so the
                       // piece reads NO.21, two spaces, then the AA000 text. The resource object
                       // is turned into text by string concatenation.
                       ErrorMassage += (alarmValue.FixedText==null?"":alarmValue.FixedText)+" " + (alarmValue.LanguageCode==null?"":System.Windows.Application.Current.TryFindResource(alarmValue.LanguageCode)==null?"":System.Windows.Application.Current.TryFindResource(alarmValue.LanguageCode));
                   }
                }
                catch (Exception ex)
                {
                    // Logged as a warning and not rethrown, so the setter that called AlarmChange
                    // goes on to raise its event as normal.
                    Log.GetIns().WriteErrorLog(ex, Log.LogType.Warn);
                }
        }

        /// <summary>
        /// Nothing to set up here: both dictionaries and every flag get their starting values from
        /// field initializers, so a new instance reports no alarms and an empty ErrorMassage.
        /// </summary>
        public AlarmNotify()
        {
        }

        #region IDisposable 成员

        public void Dispose()
        {
        }

        #endregion
         
    }
}
