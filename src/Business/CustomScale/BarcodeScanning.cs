/*
 * Listens on a serial barcode reader, works out which bucket each scanned code may go to, books it
 * through the business layer and reports the outcome through dialogs, alarm records and two
 * events. One constructor reads bucket lock flags from a BucketRealValueNotify and the other reads
 * TankNotify entries from a TanksNotify; both open the port from the same setting and send
 * received text to netBarcode_DataReceived. That handler counts locked buckets, gets the barcode's
 * state code, merges the two into one result code and passes it to ShowALARM and
 * ScanBarcodeComplete; AddBarcodeComplete fires only when the barcode is booked.
 */
using System;
using System.Linq;
using OPC.FendaFen.Business.PropertyUI;
using OPC.FendaFen.Business.Common.SystemManage.SystemClass;
using NetRsDevice;
using System.Collections;
using Common;
using System.Windows;
using System.ComponentModel;
using OPC.FendaFen.Business.Common.SystemManage.SystemEnum;
using OPC.FendaFen.Business.PropertyUI.DProperty;

namespace OPC.FendaFen.Business.CustomScale
{
    /// <summary>
    /// 条码扫描
    /// </summary>
    public class BarcodeScanning
    {
        /// <summary>
        /// Shared signature of both events: the first argument is a bucket number or result code,
        /// and the second is a boxed bool or null, depending on the event.
        /// </summary>
        public delegate void ScanBarcodeCompleteEventArgs(int BucketNO, object obj);
        /// <summary>
        /// Raised at the end of each scan that runs to completion. The first argument is the result
        /// code, with 100 taken off booked codes so that it becomes the bucket number again. The
        /// second is a boxed bool that is true only when no bucket was locked and the state code
        /// was 48 or lower.
        /// </summary>
        public event ScanBarcodeCompleteEventArgs ScanBarcodeComplete;
        /// <summary>
        /// Raised only after AddBarcodeToBucket succeeds, with 100 plus the bucket number and a
        /// null object; for bucket 5 the first argument is 105.
        /// </summary>
        public event ScanBarcodeCompleteEventArgs AddBarcodeComplete;

        BucketRealValueNotify bucketRealValueNotify;
        private TanksNotify TanksRealTime;
        /// <summary>
        /// 系统设置
        /// </summary>
        SystemSetting systemSetting;
        
        /// <summary>
        /// Business-layer object used for the barcode state lookup, for booking barcodes and for
        /// writing alarm records.
        /// </summary>
        AutoScale.BLL.B_MainForm bm = new AutoScale.BLL.B_MainForm();

        NetRs232 netBarcode;

        ArrayList arrLog;

        /// <summary>
        /// 单机扫描
        /// </summary>
        bool isSingleMachine = true;

        /// <summary>
        /// Single-machine variant: bucket selection uses the BucketNoLock_NO_xx flags of
        /// bucketRealValueNotify, and TanksRealTime stays null.
        /// </summary>
        public BarcodeScanning(BucketRealValueNotify bucketRealValueNotify, SystemSetting systemSetting)
        {

            this.bucketRealValueNotify = bucketRealValueNotify;
            this.systemSetting = systemSetting;
            this.isSingleMachine = true;

            // Any failure while parsing the setting or opening the port is logged and swallowed,
            // so construction succeeds even though no scans will arrive.
            try
            {
                // The setting must hold exactly five comma-separated fields. The first is passed
                // as a string and the rest are parsed as integers, with the third cast to Parity
                // and the fifth to StopBits. With any other count the port is never created,
                // netBarcode stays null and no data arrives.
                string[] strconfig = this.systemSetting.ScanBarcodeCOM.Split(',');

                if (strconfig.Count() == 5)
                {
                    this.netBarcode = new NetRs232(strconfig[0], int.Parse(strconfig[1]),
                        (System.IO.Ports.Parity)int.Parse(strconfig[2]), int.Parse(strconfig[3]),
                        (System.IO.Ports.StopBits)int.Parse(strconfig[4]));

                    this.netBarcode.DataReceived += new NetRsDevice.NetWork.ReceiveEvent.StringDataReceivedHandler(netBarcode_DataReceived);

                    this.netBarcode.Open();
                }
            }
            catch (Exception ex)
            { Log.GetIns().WriteErrorLog(ex, Log.LogType.OPC); }
        }

        /// <summary>
        /// Multi-tank variant: bucket selection walks the TankNotify properties of TanksRealTime,
        /// and bucketRealValueNotify stays null. The port set-up below matches the other
        /// constructor.
        /// </summary>
        public BarcodeScanning(TanksNotify TanksRealTime, SystemSetting systemSetting)
        {

            this.TanksRealTime = TanksRealTime;
            this.systemSetting = systemSetting;

            this.isSingleMachine = false;

            try
            {
                string[] strconfig = this.systemSetting.ScanBarcodeCOM.Split(',');

                if (strconfig.Count() == 5)
                {
                    this.netBarcode = new NetRs232(strconfig[0], int.Parse(strconfig[1]),
                                  (System.IO.Ports.Parity)int.Parse(strconfig[2]), int.Parse(strconfig[3]),
                                  (System.IO.Ports.StopBits)int.Parse(strconfig[4]));

                    this.netBarcode.DataReceived += new NetRsDevice.NetWork.ReceiveEvent.StringDataReceivedHandler(netBarcode_DataReceived);

                    this.netBarcode.Open();
                }
            }
            catch (Exception ex)
            { Log.GetIns().WriteErrorLog(ex, Log.LogType.OPC); }

        }

        /// <summary>
        /// Busy flag: false while a scan is being processed, so a second scan arriving in that time
        /// is only logged and dropped.
        /// </summary>
        bool isScanComplete = true;

        /// <summary>
        /// Turns one scanned string into a result code. Bucket selection gives 0 when no bucket is
        /// locked, the bucket number when exactly one is locked, and 100 when several are locked.
        /// The state code from the lookup is then adjusted: several locked becomes 96; a match with
        /// the locked bucket is booked and becomes 100 plus the bucket number; a mismatch becomes
        /// 95 unless the state is 91 to 94.
        /// </summary>
        public void netBarcode_DataReceived(object sender, string data)
        {
            try
            {
                if (!isScanComplete)
                {
                    arrLog = new ArrayList();
                    arrLog.Add(string.Format("正在扫描验证中...{0}", data));
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Barcode, "Barcode");
                    return;
                }

                isScanComplete = false;

                int bucketno = 0;

                #region 判定打开的桶数量,如果只打开一个桶则通过桶序号判断，大于1或0不通过
                if (isSingleMachine)
                {
                    bucketno = this.OpenBucketJudge();
                }
                else
                {

                    ArrayList arrBarcodeLog = new ArrayList();
                    arrBarcodeLog.Add(string.Format("条码{0}=====================================================================", data));
                    Log.GetIns().WriteReadmeLog(arrBarcodeLog, Log.LogType.Barcode, TypeHelper.GetIns().GetDescription(LogTypeEnum.Barcode));

                    bucketno = this.OpenDoubleBucketJudge();
                }
                #endregion

                int barcodestate = 0;

                barcodestate = this.IsValidBarcode(data);

                bool isAdd = false;

                // No bucket locked: the state code is kept and only decides isAdd. For example,
                // state 30 gives isAdd true and no dialog, while state 92 gives isAdd false and
                // the 92 alarm.
                if (bucketno == 0)
                {
                    isAdd = barcodestate <= 48;
                }
                else if (bucketno == 100)
                {
                    barcodestate = 96;
                }
                else
                {
                    // The state code equals the locked bucket number, for example state 7 with
                    // only bucket 7 locked. An exception from booking skips everything after this
                    // point, including ShowALARM and ScanBarcodeComplete.
                    if (barcodestate == bucketno)
                    {
                        this.AddBarcodeToBucket(data);
                        barcodestate = 100 + bucketno;
                        isAdd = false;

                        if (AddBarcodeComplete != null)
                        {
                            AddBarcodeComplete(barcodestate, null);
                        }
                    }
                    else if (barcodestate <= 90 || barcodestate >= 95)
                    {
                        barcodestate = 95;
                    }
                }

                // Booked results above 100 are shown as 100, the success dialog; codes below 90
                // show nothing.
                this.ShowALARM(barcodestate>100?100:barcodestate, data);

                if (ScanBarcodeComplete != null)
                {
                    // Takes 100 off booked results, so the listener gets 7 for 107 rather than the
                    // raw code.
                    ScanBarcodeComplete(barcodestate < 100 ? barcodestate : barcodestate - 100, isAdd);
                }               

                isScanComplete = true;

            }
            catch (Exception ex)
            {
                isScanComplete = true;

                Log.GetIns().WriteErrorLog(ex, Log.LogType.OPC);
            }
            finally
            {
                // Clears the busy flag however the handler leaves, so one failed scan cannot block
                // later ones.
                isScanComplete = true;
            }
        }

        #region 判定打开的桶数量

        /// <summary>
        /// Reflects over the public properties of BucketNoLockNotify and counts the true bool ones
        /// named BucketNoLock_NO_01 to BucketNoLock_NO_24, remembering the last number seen. It
        /// returns that number when exactly one is true, 0 when none are and 100 when two or more
        /// are; with NO_03 and NO_07 both true it returns 100. Other true bool properties are
        /// ignored, and an exception returns 0.
        /// </summary>
        private int OpenBucketJudge()
        {
            int bucketno = 0;
            try
            {
                int booleanCount = 0;
                int bucketnocount = 0;
                foreach (System.Reflection.PropertyInfo pi in bucketRealValueNotify.BucketNoLockNotify.GetType().GetProperties())
                {
                    // Compares the CLR type name, so only properties declared as bool are read;
                    // nullable bools have a different type name and are skipped.
                    if (pi.PropertyType.Name.ToUpper() == "BOOLEAN")
                    {
                        bool value = (bool)pi.GetValue(bucketRealValueNotify.BucketNoLockNotify, null);
                        if (value)
                        {
                            switch (pi.Name)
                            {
                                case "BucketNoLock_NO_01":
                                    booleanCount++;
                                    bucketnocount = 1;
                                    break;

                                case "BucketNoLock_NO_02":
                                    booleanCount++;
                                    bucketnocount = 2;
                                    break;

                                case "BucketNoLock_NO_03":
                                    booleanCount++;
                                    bucketnocount = 3;
                                    break;

                                case "BucketNoLock_NO_04":
                                    booleanCount++;
                                    bucketnocount = 4;
                                    break;

                                case "BucketNoLock_NO_05":
                                    booleanCount++;
                                    bucketnocount = 5;
                                    break;


                                case "BucketNoLock_NO_06":
                                    booleanCount++;
                                    bucketnocount = 6;
                                    break;


                                case "BucketNoLock_NO_07":
                                    booleanCount++;
                                    bucketnocount = 7;
                                    break;


                                case "BucketNoLock_NO_08":
                                    booleanCount++;
                                    bucketnocount = 8;
                                    break;


                                case "BucketNoLock_NO_09":
                                    booleanCount++;
                                    bucketnocount = 9;
                                    break;


                                case "BucketNoLock_NO_10":
                                    booleanCount++;
                                    bucketnocount = 10;
                                    break;


                                case "BucketNoLock_NO_11":
                                    booleanCount++;
                                    bucketnocount = 11;
                                    break;


                                case "BucketNoLock_NO_12":
                                    booleanCount++;
                                    bucketnocount = 12;
                                    break;


                                case "BucketNoLock_NO_13":
                                    booleanCount++;
                                    bucketnocount = 13;
                                    break;


                                case "BucketNoLock_NO_14":
                                    booleanCount++;
                                    bucketnocount = 14;
                                    break;


                                case "BucketNoLock_NO_15":
                                    booleanCount++;
                                    bucketnocount = 15;
                                    break;


                                case "BucketNoLock_NO_16":
                                    booleanCount++;
                                    bucketnocount = 16;
                                    break;

                                case "BucketNoLock_NO_17":
                                    booleanCount++;
                                    bucketnocount = 17;
                                    break;


                                case "BucketNoLock_NO_18":
                                    booleanCount++;
                                    bucketnocount = 18;
                                    break;


                                case "BucketNoLock_NO_19":
                                    booleanCount++;
                                    bucketnocount = 19;
                                    break;


                                case "BucketNoLock_NO_20":
                                    booleanCount++;
                                    bucketnocount = 20;
                                    break;


                                case "BucketNoLock_NO_21":
                                    booleanCount++;
                                    bucketnocount = 21;
                                    break;


                                case "BucketNoLock_NO_22":
                                    booleanCount++;
                                    bucketnocount = 22;
                                    break;

                                case "BucketNoLock_NO_23":
                                    booleanCount++;
                                    bucketnocount = 23;
                                    break;

                                case "BucketNoLock_NO_24":
                                    booleanCount++;
                                    bucketnocount = 24;
                                    break;
                            }
                        }
                    }
                }

                if (booleanCount == 1)
                {
                    bucketno = bucketnocount;
                }
                else if (booleanCount == 0)
                {
                    bucketno = 0;
                }
                else
                {
                    bucketno = 100;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.OPC);
            }
            return bucketno;
        }

        /// <summary>
        /// Same counting as OpenBucketJudge, but over tank entries: every public property of
        /// TanksRealTime is read as a TankNotify, and each entry with BucketNoLock set adds one and
        /// supplies its BucketNo. A property that is not a TankNotify, or a null entry, throws; the
        /// exception is logged and 0 is returned, the same as no locked bucket.
        /// </summary>
        private int OpenDoubleBucketJudge()
        {
            int bucketno = 0;
            try
            {
                int booleanCount = 0;
                int bucketnocount = 0;

                Type type = TanksRealTime.GetType();

                System.Reflection.PropertyInfo[] props = type.GetProperties();

                if (props != null && props.Count() > 0)
                {
                    foreach (System.Reflection.PropertyInfo prop in props)
                    {
                        if (prop != null)
                        {
                            object stjc = prop.GetValue(TanksRealTime, null);
                            TankNotify data = (TankNotify)stjc;
                            if (data.BucketNoLock)
                            {
                                booleanCount++;
                                bucketnocount = data.BucketNo;
                            }
                        }
                    }
                }

                if (booleanCount == 1)
                {
                    bucketno = bucketnocount;
                }
                else if (booleanCount == 0)
                {
                    bucketno = 0;
                }
                else
                {
                    bucketno = 100;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.OPC);
            }
            return bucketno;
        }
        #endregion

        #region 调用SQL判断条码是否合法

        /// <summary>
        /// Wraps the business-layer lookup. Any exception is logged and turned into state 0, which
        /// the caller treats as an ordinary code: isAdd is true when no bucket is locked, and the
        /// result is 95 when a single bucket with a non-zero number is locked.
        /// </summary>
        private int IsValidBarcode(string data)
        {
            int barcodestate = 0;
            try
            {
                barcodestate = bm.IsValidBarcode(data);
            }
            catch (Exception ex)
            {
                barcodestate = 0;

                Log.GetIns().WriteErrorLog(ex, Log.LogType.OPC);
            }
            return barcodestate;
        }

        /// <summary>
        /// Books the barcode under the current operator. Failures are logged and rethrown, so the
        /// caller does not report the scan as added.
        /// </summary>
        private void AddBarcodeToBucket(string data)
        {
            try
            {
                AutoScale.Model.MaterialBarcodeModel model = new AutoScale.Model.MaterialBarcodeModel();
                model.Barcode = data;
                // The booking is stamped with the operator read from the shared SystemSetting at
                // scan time, so an operator change takes effect from the next scan.
                model.op1 = systemSetting.OperatorID;
                bm.AddBarcodeToBucket(model);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Weighing);
                throw;
            }
        }


        #endregion

        #region 报警
        /// <summary>
        /// Shows the dialog for a result code and records it as an alarm on a background thread.
        /// Codes 91 to 96 each show an ALARM dialog with their own resource text and are logged in
        /// group E3 with that resource key as AlarmMsg. Code 100 shows the W004 dialog with the
        /// barcode and is not logged. Codes 90 and 97 to 99 show nothing but are still logged
        /// without an AlarmMsg.
        /// </summary>
        private void ShowALARM(int AlarmCode, string data)
        {
            try
            {
                if (AlarmCode < 90) return;

                System.ComponentModel.RunWorkerCompletedEventHandler Bgw_RunWorkerCompleted = null;

                // DoWork runs on a thread-pool thread, so ScanBarcodeComplete fires and the busy
                // flag clears while a dialog may still be open.
                using (BackgroundWorker b = new BackgroundWorker())
                {
                    b.DoWork += (send, args) =>
                        {
                            AutoScale.Model.AlarmModel model = new AutoScale.Model.AlarmModel();
                            model.AlarmNote = data;
                            model.AlarmGroup = "E3";
                            model.AlarmCode = AlarmCode.ToString();

                            switch (AlarmCode)
                            {
                                case 91:
                                    // Dispatcher.Invoke blocks the worker until the modal dialog
                                    // closes, so the alarm record below is written only after the
                                    // operator dismisses it.
                                    Application.Current.Dispatcher.Invoke(new Action(() =>
                                    {
                                        WMsgBox wm = new WMsgBox("ALARM", "91: " + Application.Current.FindResource("A080").ToString(), true);
                                        wm.ShowDialog();
                                    }));
                                    model.AlarmMsg = "A080";
                                    break;
                                case 92:


                                    Application.Current.Dispatcher.Invoke(new Action(() =>
                                        {
                                            new WMsgBox("ALARM", "92: " + Application.Current.FindResource("A081").ToString(), true).ShowDialog();
                                        }));
                                    model.AlarmMsg = "A081";
                                    break;
                                case 93:


                                    Application.Current.Dispatcher.Invoke(new Action(() =>
                                    {
                                        new WMsgBox("ALARM", "93: " + Application.Current.FindResource("A082").ToString(), true).ShowDialog();
                                    }));

                                    model.AlarmMsg = "A082";
                                    break;
                                case 94:


                                    Application.Current.Dispatcher.Invoke(new Action(() =>
                                        {
                                            new WMsgBox("ALARM", "94: " + Application.Current.FindResource("A083").ToString(), true).ShowDialog();
                                        }));

                                    model.AlarmMsg = "A083";
                                    break;
                                case 95:

                                    Application.Current.Dispatcher.Invoke(new Action(() =>
                                        {
                                            new WMsgBox("ALARM", "95: " + Application.Current.FindResource("A084").ToString(), true).ShowDialog();
                                        }));

                                    model.AlarmMsg = "A084";
                                    break;

                                case 96:

                                    Application.Current.Dispatcher.Invoke(new Action(() =>
                                        {
                                            new WMsgBox("ALARM", "96: " + Application.Current.FindResource("A089").ToString(), true).ShowDialog();
                                        }));

                                    model.AlarmMsg = "A089";
                                    break;
                                case 100:

                                    Application.Current.Dispatcher.Invoke(new Action(() =>
                                    {
                                        new WMsgBox(Application.Current.FindResource("W004").ToString(), data).ShowDialog();
                                    }));
                                    break;
                            }
                            // Code 100 is a success message rather than an alarm, so it is not
                            // written to the alarm log.
                            if (AlarmCode < 100)
                                bm.AddAlarmLog(model);
                        };

                    Bgw_RunWorkerCompleted = (send, args) =>
                    {
                        b.Dispose();
                    };
                    b.RunWorkerCompleted += Bgw_RunWorkerCompleted;
                    b.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.OPC);
            }
        }
        #endregion
    }
}
