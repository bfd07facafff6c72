using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using Common;
using AutoScale.Model;
using OPC.FendaFen.Business.Common.SystemManage.SystemClass;
using OPC.FendaFen.Business.CustomScale;
using OPC.FendaFen.Business.CustomModel;
using OPC.FendaFen.Business.Common.SystemManage.SystemEnum;
using System.Data;
using OPC.FendaFen.Business.PropertyUI.DProperty;
using DeviceServiceEx.Device;
using OPC.FendaFen.Business.SystemConfig;


namespace OPC.FendaFen.Business.CustomMachine
{
	public class ASFAB : OnLineScale
	{
        /// <summary>
        /// 磅秤1
        /// </summary>
        private Scale OScale;
        private Channel<Group<Item>> IDeviceChannel;
		/// <summary>
		/// OScale is assigned only in ONS_InitLoadScale, not here. Until that override runs, OScale
		/// is null, which is why most methods below test it before use.
		/// </summary>
		public ASFAB(SystemSetting systemSetting)
			: base(systemSetting)
		{
			try
			{
               
				
			}
			catch (Exception ex)
			{
				Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
			}
		}

		#region 自定义方法
        /// <summary>
        /// Serialises OnS_DataUpLoad, so the completion check and the queue rotation it guards run
        /// for one upload at a time.
        /// </summary>
        protected object lockDataUpLoad = new object();
		/// <summary>
		/// PLC初始化
		/// </summary>
		protected override void ONS_InitLoadScale()
		{
			try
			{
                if (listResets == null)
                    listResets = new List<ResetInitLoadCompleteModel>();
                listResets.Add(new ResetInitLoadCompleteModel()
                {
                    LineNo = 1,
                    IsComplete = false
                });
                // LineNo is compared as the string "1". If no channel matches, FirstOrDefault
                // yields null, and that null is what the Scale constructor and the settings-group
                // builders receive.
                IDeviceChannel = OPCSystemSetting.IDeviceService.ListItems.Where(line => line.LineNo == "1").FirstOrDefault();
                // The last argument 1 is the same line number used in every log message and
                // listResets entry in this class.
                OScale = new Scale(systemSetting, IDeviceChannel, 1);
                // Every handler is attached before base.ONS_InitLoadScale and OScale.InitLoad run,
                // so any event raised during initialisation already has its handler in place. Each
                // handler here is private and each is wired exactly once, in this method.
                OScale.EPCFormulaHandShakeOnComplete += new Scale.DeviceActionEventArgs(OScale_EPCFormulaHandShakeOnComplete);
                OScale.EPCFormulaWriteComplete += new Scale.DeviceActionEventArgs(OScale_EPCFormulaWriteComplete);
                OScale.EPCFormulaHandShakeOffComplete += new Scale.DeviceActionEventArgs(OScale_EPCFormulaHandShakeOffComplete);
                OScale.EPCDataUploadHandShakeOnComplete += new Scale.DeviceActionEventArgs(OScale_EPCDataUploadHandShakeOnComplete);
                OScale.EPCDataUploadComplete += new Scale.DicDoubleEventArgs(OScale_EPCDataUploadComplete);
                OScale.EPCDataUploadHandShakeOffComplete += new Scale.DeviceActionEventArgs(OScale_EPCDataUploadHandShakeOffComplete);
                OScale.ESystemRunCompete += new Scale.DeviceActionEventArgs(OScale_ESystemRunCompete);
                OScale.EWriteNextFlagCompete += new Scale.DeviceActionEventArgs(OScale_EWriteNextFlagCompete);
                OScale.EMeasuringSignalsRealTime += new Scale.RealTimeValueEventArgs(OScale_EMeasuringSignalsRealTime);
                OScale.ETankMeasuringComplete += new Scale.DicDoubleEventArgs(OScale_ETankMeasuringComplete);
                OScale.EAlarmRealTime += new Scale.RealTimeValueEventArgs(OScale_EAlarmRealTime);
                OScale.EScaleRealValue += new Scale.DicDoubleEventArgs(OScale_EScaleRealValue);
                OScale.EControlRealValue += new Scale.RealTimeValueEventArgs(OScale_EControlRealValue);
                OScale.EConnectionRealTime += new Scale.RealTimeValueEventArgs(OScale_EConnectionRealTime);
                OScale.EControlResetCompete += new Scale.DeviceActionEventArgs(OScale_EControlResetCompete);
                OScale.ESystemRestartCompete += new Scale.DeviceActionEventArgs(OScale_ESystemRestartCompete);
                OScale.EResetInLoadComplete += new Scale.DeviceActionEventArgs(OScale_EResetInLoadComplete);
                OScale.ESaveParameterComplete += new Scale.SaveParameterActionEventArgs(OScale_ESaveParameterComplete);
                OScale.EGetBoolenParameterComplete += new Scale.GetBoolenValueEventArgs(OScale_EGetBoolenParameterComplete);
                OScale.EGetDoubleParameterComplete += new Scale.GetDoubleValueEventArgs(OScale_EGetDoubleParameterComplete);
                OScale.EManualSignalComplete += new Scale.ManualSignalEventArgs(OScale_EManualSignalComplete);
                OScale.EPCCheckScaleHandShakeOnComplete += new Scale.DeviceActionEventArgs(OScale_EPCCheckScaleHandShakeOnComplete);
                OScale.EPCCheckScaleComplete += new Scale.CheckScaleEventArgs(OScale_EPCCheckScaleComplete);
                OScale.EPCCheckScaleHandShakeOffComplete += new Scale.DeviceActionEventArgs(OScale_EPCCheckScaleHandShakeOffComplete);
                // The base initialisation runs first, and OScale.InitLoad runs last, after all
                // subscriptions are done.
                base.ONS_InitLoadScale();
                OScale.InitLoad();
            }
			catch (Exception ex)
			{
				Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
			}
		}

		#region 初始化自定义控件
		/// <summary>
		/// WPF style hook: overriding DefaultStyleKeyProperty makes the control look up the default
		/// style keyed by the ASFAB type, not by its base class.
		/// </summary>
		static ASFAB()
		{
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ASFAB),
				 new FrameworkPropertyMetadata(typeof(ASFAB)));
		}
		#endregion
        /// <summary>
        /// 报警
        /// </summary>
        /// <param name="AlarmType"></param>
        /// <param name="BucketNo"></param>
        /// <param name="ScaleNo"></param>
        /// <param name="AlarmFlag"></param>
        /// <param name="AlarmNo"></param>
        /// <param name="obj"></param>
        protected override void OnS_Alarm_ScaleAlarmEvent(AlarmEnum AlarmType, int BucketNo, int ScaleNo, bool AlarmFlag, string AlarmNo, object obj)
        {
            try
            {
                WorkBatch CurrentWorkBatch = null;
                int ScaleNumber = 0;
                // CurrentWorkBatch stays null for None, OtherAlarm and out-of-range numbers.
                // AddAlarm at the end is still called in every case, only without a batch
                // attached.
                switch (AlarmType)
                {
                    case AlarmEnum.None:
                        break;
                    case AlarmEnum.TimeOut:
                    case AlarmEnum.MeasuringSurplus:
                        // Bucket-level alarms are mapped to a scale by ceiling division. For
                        // example, with EachScaleBucketNum 4, bucket 6 gives ceil(6/4) = 2, and
                        // bucket 8 also gives 2. Buckets above ScaleNum × EachScaleBucketNum are
                        // skipped.
                        if (BucketNo <= systemSetting.ScaleNum * systemSetting.EachScaleBucketNum)
                        {
                            ScaleNumber = (int)Math.Ceiling((double)BucketNo / (double)systemSetting.EachScaleBucketNum);
                            CurrentWorkBatch = OnL_GetScaleWoBatch(ScaleNumber);
                            WoBatchNotify CurrentWoBatch = OnL_GetWoBatchRealTime(ScaleNumber);
                            // The alarm flag is stored on the real-time batch display only while
                            // that scale has a work order number.
                            if (CurrentWoBatch != null && !String.IsNullOrWhiteSpace(CurrentWoBatch.WorkOrderNo))
                                CurrentWoBatch.ScaleAlarm = AlarmFlag;
                            OnL_MeasuringAlarm(AlarmType, BucketNo, ScaleNo, CurrentWorkBatch, CurrentWoBatch);
                        }
                        break;
                    case AlarmEnum.ScaleWeightChecking:
                    case AlarmEnum.MotorOverload:
                    case AlarmEnum.Abnormal:
                    case AlarmEnum.StableTimeOut:
                        // These alarm types already carry a scale number, so no bucket conversion
                        // is needed; only the upper bound ScaleNum is checked.
                        if (ScaleNo <= systemSetting.ScaleNum)
                        {
                            ScaleNumber = ScaleNo;
                            CurrentWorkBatch = OnL_GetScaleWoBatch(ScaleNumber);
                            WoBatchNotify CurrentWoBatch = OnL_GetWoBatchRealTime(ScaleNumber);
                            if (CurrentWoBatch != null && !String.IsNullOrWhiteSpace(CurrentWoBatch.WorkOrderNo))
                                CurrentWoBatch.ScaleAlarm = AlarmFlag;
                            OnL_MeasuringAlarm(AlarmType, BucketNo, ScaleNo, CurrentWorkBatch, CurrentWoBatch);
                        }
                        break;
                    case AlarmEnum.OtherAlarm:
                        break;

                }
                // Runs after the switch for every alarm type, so the alarm is recorded even when
                // no scale or batch could be resolved.
                AddAlarm(AlarmType, BucketNo, ScaleNo, AlarmFlag, AlarmNo, CurrentWorkBatch);
			}
			catch (Exception ex)
			{
				Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
			}
		}

		protected override void OnS_RefreshWoBatchs()
		{
			try
			{
				// Copies the work-batch queue onto the WoBatchNotify_NO_xx display properties,
				// found by reflection on WoBatchsRealTime.
				Type type = WoBatchsRealTime.GetType();

				int QueueWorkBatchsCount = QueueWorkBatchs.Count;
                WorkBatch Worker;
                int tankNo = 1;
				for (int i = 0; i < QueueWorkBatchs.Count; i++)
				{
                    PropertyInfo Property = null;
                    Worker = QueueWorkBatchs.ElementAt(i);
                    // The queue index is reversed. With 3 batches queued, i = 0 (the head,
                    // dequeued next) goes to WoBatchNotify_NO_03, and i = 2 (the most recently
                    // enqueued) goes to WoBatchNotify_NO_01.
                    tankNo = QueueWorkBatchsCount - i; 
					PropertyInfo[] infos = type.GetProperties();
                    // {0:00} pads to two digits, so tankNo 3 looks up the property named
                    // WoBatchNotify_NO_03. If no property has that name, the batch is skipped.
                    Property = infos.FirstOrDefault(x => x.Name == String.Format("WoBatchNotify_NO_{0:00}", tankNo)); 
					if (Property != null)
					{
						var dd = Property.GetValue(WoBatchsRealTime, null);
						WoBatchNotify oDProperty = (WoBatchNotify)dd;

						oDProperty.WorkOrderNo = Worker.WorkOrderNo;
						oDProperty.Batch = Worker.CurrentBatch;
                        oDProperty.BatchAlarm = Worker.BatchAlarm;


						// SetValue is reset on every refresh. OnS_UpdateWoBatchSetValue fills it
						// again when a bucket's measuring flag turns on.
						oDProperty.SetValue = 0;
						if (Worker.listBucketFormulas != null && Worker.listBucketFormulas.Count > 0)
						{
                            // Totals are recomputed only for positions within ScaleNum; otherwise
                            // the existing totals on that display are left untouched.
                            if (tankNo <= systemSetting.ScaleNum)
                            {
                                // Only position 1 writes this formula-download log line, and only
                                // when its batch's NextFlag is DifferentFormulaIntoBarrel.
                                if (Worker.NextFlag == NextMeasuringEnum.DifferentFormulaIntoBarrel && tankNo == 1)
                                {
                                    ArrayList aryList = new ArrayList();
                                    aryList.Add(String.Format("机台1===需要===配方下载,工单号:{0},批次号:{1}", oDProperty.WorkOrderNo, oDProperty.Batch));
                                    Log.GetIns().WriteReadmeLog(aryList, Log.LogType.ReadmeLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.FormulaDownload));
                                }

                                // The total covers every formula line whose ConduitSerialNo is at
                                // most tankNo, scaled by 1000. For example, with tankNo 2,
                                // ActualValues 0.5 and 0.25 on conduits 1 and 2, and 0.3 on
                                // conduit 3, the total is (0.5 + 0.25) × 1000 = 750.
                                oDProperty.ActualTotalValue = (decimal)((from s in Worker.listBucketFormulas
                                                                         where s.ConduitSerialNo <= tankNo
                                                                         select s).Sum(s => s.ActualValue * 1000));

                                oDProperty.SetTotalValue = (decimal)((from s in Worker.listBucketFormulas
                                                                      where s.ConduitSerialNo <= tankNo
                                                                      select s).Sum(s => s.SetValue * 1000)); 
                            }
						}
						else
						{
							// A batch with no formula lines shows zero totals.
							oDProperty.ActualTotalValue = 0;
							oDProperty.SetTotalValue = 0;
						}
					}
				}
			}
			catch (Exception ex)
			{
				Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
			}
		}

		#region PLC方法
		/// <summary>
		/// 
		/// 系统启动
		/// </summary>
		protected override void OnS_SystemRun()
		{
			try
			{
                ArrayList aryList = new ArrayList();
                aryList.Add("系统启动");
                Log.GetIns().WriteReadmeLog(aryList, Log.LogType.ReadmeLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.ButtonAction));

                // CurrentMeasuringFlag is set to DifferentFormulaIntoBarrel before the run command
                // is sent, and only when OScale exists. Without a scale, neither the flag nor the
                // command changes.
                if (OScale != null)
                {
                    CurrentMeasuringFlag = NextMeasuringEnum.DifferentFormulaIntoBarrel;
                    OScale.MSystemRun();
                }


			}
			catch (Exception ex)
			{
				Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
			}
		}
        private void OScale_ESystemRunCompete()
        {
            try
            {
                ArrayList aryList = new ArrayList();
                aryList.Add("系统启动完成");
                Log.GetIns().WriteReadmeLog(aryList, Log.LogType.ReadmeLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.ButtonAction));

                // Raised by OScale when the run command finishes; passes completion to the base
                // class.
                OnL_SystemRunComplete();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
            }
        }

		/// <summary>
		/// 配方写入
		/// </summary>


        private void OScale_EPCFormulaHandShakeOnComplete()
        {
            try
            {
                ArrayList aryList = new ArrayList();
                aryList.Add("机台1配方交握点ON 成功,开始写配方====================================================================");
                if (CurrentWorkOrder != null)
                    aryList.Add(String.Format("工单号{0},目标批次{1},当前批次{2}", CurrentWorkOrder.WorkOrderNo, CurrentWorkOrder.FinishBatch, CurrentWorkOrder.CurrentBatch));
                Log.GetIns().WriteReadmeLog(aryList, Log.LogType.ReadmeLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.FormulaDownload));

                // A formula is written only when there is a current work order whose number is not
                // "" and which has a formula list. Only line-1 formula lines are sent. The second
                // argument 0 is used here for automatic downloads; the manual path passes a
                // conduit serial number instead.
                if (CurrentWorkOrder != null && CurrentWorkOrder.WorkOrderNo != "" && CurrentWorkOrder.listBucketFormulas != null)
                {
                    if (OScale != null)
                    {
                        OScale.MFormulaWrite(CurrentWorkOrder.listBucketFormulas.Where(s => s.LineNo == 1).ToList(), 0);
                    }



                }
                else
                {
                    // With no usable work order, the formula request handshake is switched OFF
                    // directly, so the request does not stay on with nothing written.
                    aryList = new ArrayList();
                    aryList.Add("机台1配方下载逻辑错误,乱要配方");
                    Log.GetIns().WriteReadmeLog(aryList, Log.LogType.ReadmeLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.FormulaDownload));
                    if (OScale != null)
                    {
                        OScale.MGetPLCRepuestHandshakeFormulaRequestOFF();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
            }
        }

        private void OScale_EPCFormulaWriteComplete()
        {
            try
            {
                // MachineRealTime.Auto is the control bit set by OScale_EControlRealValue (key
                // 35), and it decides how a finished formula write is acknowledged.
                if (MachineRealTime.Auto)
                {
                    ArrayList aryList = new ArrayList();
                    aryList.Add("机台1配方写入成功--自动");
                    Log.GetIns().WriteReadmeLog(aryList, Log.LogType.ReadmeLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.FormulaDownload));
                    if (OScale != null)
                    {
                        // Automatic mode closes the formula handshake by turning the request OFF.
                        OScale.MGetPLCRepuestHandshakeFormulaRequestOFF();
                    }
                }
                else
                {
                    ArrayList aryList = new ArrayList();
                    aryList.Add("机台1配方写入成功--手动");
                    Log.GetIns().WriteReadmeLog(aryList, Log.LogType.ReadmeLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.ManualMeasuring));
                    ONS_ManualSignalWrite(1, true, ManualMeasuringSignal.DownloadManualFormulaSignal);

                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
            }
        }

        private void OScale_EPCFormulaHandShakeOffComplete()
        {
            try
            {
                ArrayList aryList = new ArrayList();
                aryList.Add("机台1配方交握点OFF 成功");
                Log.GetIns().WriteReadmeLog(aryList, Log.LogType.ReadmeLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.FormulaDownload));
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
            }
        }

        private void OScale_EPCDataUploadHandShakeOnComplete()
        {
            try
            {
                ArrayList aryList = new ArrayList();
                aryList.Add("数据交握点ON 成功,开始获取数据====================================================================");
                Log.GetIns().WriteReadmeLog(aryList, Log.LogType.ReadmeLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.DataUpload));
                listDataUpLoads.Clear();
                ONS_GetWeighting();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
            }
        }

        private void OScale_EPCDataUploadComplete(DicDoubleFlagEnum DicDoubleFlag, Dictionary<int, double> dicValue)
        {
            try
            {
                ArrayList aryList = new ArrayList();
                aryList.Add("机台1获取数据成功");
                Log.GetIns().WriteReadmeLog(aryList, Log.LogType.ReadmeLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.DataUpload));
                OnS_DataUpLoad(1, dicValue);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
            }
        }

        private void OScale_EPCDataUploadHandShakeOffComplete()
        {
            try
            {
                ArrayList aryList = new ArrayList();
                aryList.Add("数据交握点OFF 成功");
                Log.GetIns().WriteReadmeLog(aryList, Log.LogType.ReadmeLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.DataUpload));
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
            }
        }

        /// <summary>
        /// 获取信息
        /// </summary>
        protected override void ONS_GetWeighting()
        {
            try
            {
                // The entry's Title is the line number as text; OnS_DataUpLoad matches it against
                // LineNo.ToString(). The entry is added even when OScale is null, in which case it
                // stays incomplete because no read is issued.
                listDataUpLoads.Add(new GetDataCompleteModel()
                {
                    Title = "1",
                    isSetComplete = false
                });
                
                if (OScale != null)
                {
                    ArrayList aryList = new ArrayList();
                    aryList.Add("开始获取磅秤1计量数据数据");
                    Log.GetIns().WriteReadmeLog(aryList, Log.LogType.ReadmeLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.DataUpload));
                    OScale.MGetWeighing();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
            }
        }

        /// <summary>
        /// 数据上传
        /// </summary>
        /// <param name="LineNo"></param>
        /// <param name="dicValue"></param>
        protected override void OnS_DataUpLoad(int LineNo, Dictionary<int, double> dicValue)
        {
            try
            {
                // The lock covers marking the line complete, applying the weights and rotating the
                // queue, so two uploads cannot both see "all complete" and rotate twice.
                lock (lockDataUpLoad)
                {
                    var DataUpLoadCompleteModel = (from ports in listDataUpLoads
                                                   where ports.Title == LineNo.ToString()
                                                   select ports).FirstOrDefault();
                    if (DataUpLoadCompleteModel != null)
                    {
                        DataUpLoadCompleteModel.isSetComplete = true;
                    }
                    foreach (var itemKey in dicValue.Keys)
                    {
                        if (LineNo == 1)
                        {
                            if (itemKey <= systemSetting.ScaleNum * systemSetting.EachScaleBucketNum)
                            {
                                OnL_UpdateQueueBucketWeighing(itemKey, itemKey, dicValue[itemKey]);
                            }
                        }
                    }
                    // The batch is finished only when no upload entry is still incomplete. An
                    // empty list also passes this test.
                    if ((from iw in listDataUpLoads
                         where !iw.isSetComplete
                         select iw).Count() == 0)
                    {
                        //完成称重

                        WorkBatch CurrentWorkBatch = new WorkBatch();
                        // Takes the batch at the head of the queue, which OnS_RefreshWoBatchs
                        // shows at the highest-numbered position, and hands it to OnBatchRecord.
                        // Dequeue on an empty queue throws, and the catch below logs it.
                        CurrentWorkBatch = QueueWorkBatchs.Dequeue();
                        OnBatchRecord(CurrentWorkBatch);


                        WorkBatch NextWorkBatch = new WorkBatch();
                        NextWorkBatch.isWeighing = false;
                        // An empty batch replaces the one removed, so the queue length stays at
                        // ScaleNum, as set in OnS_InitLoadTanksWoBatch. The new batch is then
                        // passed to ONL_JudgeNextMeasuringFlag.
                        QueueWorkBatchs.Enqueue(NextWorkBatch);
                        ONL_JudgeNextMeasuringFlag(NextWorkBatch);

                    }
                }


            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
            }
        }

        /// <summary>
        /// 下一次计量旗标写入
        /// </summary>
        /// <param name="nextMeasuringEnum"></param>
        protected override void ONS_WriteNextMeasuringFlag(NextMeasuringEnum nextMeasuringEnum)
        {
            try
            {
                ArrayList aryList = new ArrayList();
                aryList.Add(String.Format("开始写入计量旗标{0}", TypeHelper.GetIns().GetDescription(nextMeasuringEnum)));
                Log.GetIns().WriteReadmeLog(aryList, Log.LogType.ReadmeLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.NextMeasurementFlag));

                // Sends the flag only when the scale exists; the log line is written either way.
                if (OScale != null)
                {
                    OScale.MNextMeasuringFlagWrite(nextMeasuringEnum);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
            }
        }

        private void OScale_EWriteNextFlagCompete()
        {
            try
            {
                ArrayList aryList = new ArrayList();
                aryList.Add("下一次计量旗标写入完成");
                Log.GetIns().WriteReadmeLog(aryList, Log.LogType.ReadmeLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.NextMeasurementFlag));
                // The data-upload request is switched OFF here, after the next-measuring flag
                // write completes, not in the upload handler itself.
                if (OScale != null)
                {
                    ArrayList aryList1 = new ArrayList();
                    aryList1.Add("获取数据上传RequestOFF");
                    Log.GetIns().WriteReadmeLog(aryList1, Log.LogType.ReadmeLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.DataUpload));
                    OScale.MGetPLCRepuestHandshakeDataUploadRequestOFF();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
            }
        }  

        protected override void ONS_TanksRealTime_MeasuringFlagChangeEvent(bool MeasuringFlag, int BucketNo, object obj)
        {
            // Measuring-flag changes on a tank are forwarded to OnS_UpdateWoBatchSetValue, with
            // BucketNo as the tank number.
            OnS_UpdateWoBatchSetValue(MeasuringFlag, BucketNo);
        }
        /// <summary>
        /// 计量旗标实时变化事件
        /// </summary>
        private void OScale_EMeasuringSignalsRealTime(RealTimeFlagEnum RealTimeFlag, Dictionary<int, bool> dicValue)
        {
            try
            {
                Type type = TanksRealTime.GetType();
                PropertyInfo Property = null;
                foreach (var itemKey in dicValue.Keys)
                {
                    // Keys 1–24 are bucket numbers. Any other key falls through the switch and is
                    // ignored.
                    switch (itemKey)
                    {

                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                        case 6:
                        case 7:
                        case 8:
                        case 9:
                        case 10:
                        case 11:
                        case 12:
                        case 13:
                        case 14:
                        case 15:
                        case 16:
                        case 17:
                        case 18:
                        case 19:
                        case 20:
                        case 21:
                        case 22:
                        case 23:
                        case 24:
                            // Buckets beyond ScaleNum × EachScaleBucketNum leave Property null, so
                            // nothing is written for them.
                            if (itemKey <= systemSetting.ScaleNum * systemSetting.EachScaleBucketNum)
                            {
                                PropertyInfo[] infos = type.GetProperties();
                                Property = infos.FirstOrDefault(x => x.Name == String.Format("TankNotify_NO_{0:00}", itemKey));
                            }
                            if (Property != null)
                            {
                                var dd = Property.GetValue(TanksRealTime, null);
                                if (dd != null)
                                {
                                    TankNotify oDProperty = (TankNotify)dd;
                                    oDProperty.MeasuringFlag = dicValue[itemKey];
                                }
                            }
                            // Property is cleared after each key so that a bucket that fails the
                            // range check cannot reuse the property found for the previous key.
                            Property = null;
                            break;
                    }

                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
            }
        }


        protected virtual void OnS_UpdateTankState(string WorkOrderNo, int TankNo, bool Flag)
        {
            try
            {
                TankNotify CurrentTankNotify = OnS_GetTankRealTime(TankNo);
                if (CurrentTankNotify != null)
                {
                    // When the flag is on, the tank shows the work order number; when it is off,
                    // the field is cleared to "".
                    CurrentTankNotify.WorkOrderNO = Flag ? WorkOrderNo : "";
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
            }
        }

        protected virtual void OnS_UpdateWoBatchSetValue(bool MeasuringFlag, int TankNo)
        {
            try
            {
                // Automatic mode updates the scale's batch display from the formula. Manual mode
                // only tracks the manual scale's own tank.
                if (MachineRealTime.Auto)
                {
                    // The tank is mapped to a scale by ceiling division. For example, with
                    // EachScaleBucketNum 2, tank 3 gives ceil(3/2) = 2.
                    int ScaleNumber = (int)Math.Ceiling((double)TankNo / (double)systemSetting.EachScaleBucketNum);
                    WorkBatch CurrentWorkBatch = OnL_GetScaleWoBatch(ScaleNumber);
                    WoBatchNotify CurrentWoBatch = OnL_GetWoBatchRealTime(ScaleNumber);
                    if (CurrentWoBatch != null && CurrentWorkBatch != null && CurrentWorkBatch.listBucketFormulas != null)
                    {
                        // Tank state is updated before the work order check, so a batch with an
                        // empty order number clears or sets the tank's order text to that empty
                        // value.
                        OnS_UpdateTankState(CurrentWorkBatch.WorkOrderNo, TankNo, MeasuringFlag);
                        if (!String.IsNullOrWhiteSpace(CurrentWorkBatch.WorkOrderNo))
                        {
                            if (MeasuringFlag)
                            {

                                // Finds the line-1 formula entry whose ScaleConduitSerialNo equals
                                // this tank. If none is found, SetValue is left as it was.
                                FormulaDetailModel ODetailModel = (from c in CurrentWorkBatch.listBucketFormulas
                                                                   where c.LineNo == 1 && c.ScaleConduitSerialNo == TankNo
                                                                   select c).FirstOrDefault();
                                if (ODetailModel != null)
                                {
                                    // The formula SetValue is shown ×1000. For example, 0.25 is
                                    // shown as 250.
                                    CurrentWoBatch.SetValue = (double)(ODetailModel.SetValue * 1000);

                                }
                            }
                            else
                            {
                                // When measuring ends, the display SetValue is cleared and the
                                // tank's actual weight is requested.
                                CurrentWoBatch.SetValue = 0;
                                OnS_GetTankActualValue(1, TankNo);

                            }
                        }
                    }
                }
                else
                {
                    // In manual mode, the tank's work order text is always cleared.
                    OnS_UpdateTankState("", TankNo, MeasuringFlag);
                    if (!MeasuringFlag)
                    {
                        if (ManualScale != null)
                        {
                            // Only the tank selected in ManualScale reacts when its flag goes off:
                            // the start-manual-measurement signal is dropped and the tank weight
                            // is requested.
                            if (TankNo == ManualScale.ScaleConduitSerialNo)
                            {
                                ONS_ManualSignalWrite(1, false, ManualMeasuringSignal.StartTheManualMeasurement);
                                OnS_GetTankActualValue(1, TankNo);
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
            }
        }

        protected virtual void OnS_GetTankActualValue(int LineNo, int TankNo)
        {
            try
            {
                if (OScale != null)
                {
                    // Only TankNo is sent to the scale; the line number is not used in this call.
                    OScale.MMeasuringBucketWeighingRead(TankNo);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
            }

        }


        private void OScale_ETankMeasuringComplete(DicDoubleFlagEnum DicDoubleFlag, Dictionary<int, double> dicValue)
        {
            try
            {
                foreach (var itemKey in dicValue.Keys)
                {
                    // Keys are bucket numbers. Out-of-range keys fall to the log line in the else
                    // branch.
                    if (itemKey <= systemSetting.ScaleNum * systemSetting.EachScaleBucketNum)
                    {
                        if (MachineRealTime.Auto)
                        {
                            int ScaleNumber = (int)Math.Ceiling((double)itemKey / (double)systemSetting.EachScaleBucketNum);
                            WorkBatch CurrentWorkBatch = OnL_GetScaleWoBatch(ScaleNumber);
                            WoBatchNotify CurrentWoBatch = OnL_GetWoBatchRealTime(ScaleNumber);
                            if (CurrentWoBatch != null && CurrentWorkBatch != null && CurrentWorkBatch.listBucketFormulas != null)
                            {
                                FormulaDetailModel ODetailModel = (from c in CurrentWorkBatch.listBucketFormulas
                                                                   where c.LineNo == 1 && c.ScaleConduitSerialNo == itemKey
                                                                   select c).FirstOrDefault();

                                // Only formula lines with a positive SetValue take a weight.
                                // Buckets not in the formula, or with zero set weight, produce no
                                // record.
                                if (ODetailModel != null && ODetailModel.SetValue > 0)
                                {
                                    // ActualValue keeps the raw reading from the scale. The
                                    // running total below is scaled ×1000 and sums every line-1
                                    // bucket up to this one. For example, with bucket 1 at 0.5 and
                                    // bucket 2 at 0.25, a reading on bucket 2 shows 750.
                                    ODetailModel.ActualValue = (decimal)dicValue[itemKey];
                                    CurrentWoBatch.ActualTotalValue = (decimal)((from s in CurrentWorkBatch.listBucketFormulas
                                                                                 where s.LineNo == 1 && s.ScaleConduitSerialNo <= itemKey
                                                                                 select s).Sum(s => s.ActualValue * 1000));

                                    // The real-time record carries the raw reading, not the ×1000
                                    // value, tagged with the batch's work order, batch number,
                                    // conduit and material.
                                    WeighingRecordModel OWeighingRecordModel = new WeighingRecordModel();
                                    OWeighingRecordModel.WorkOrderNo = CurrentWorkBatch.WorkOrderNo;
                                    OWeighingRecordModel.Batch = CurrentWorkBatch.CurrentBatch;
                                    OWeighingRecordModel.ChannelNo = ODetailModel.ConduitNo;
                                    OWeighingRecordModel.MaterialNo = ODetailModel.MaterialNo;
                                    OWeighingRecordModel.WeighingValue = (decimal)dicValue[itemKey];
                                    AddRealTimeWeighingRecord(OWeighingRecordModel);
                                }
                            }

                        }
                        else
                        {
                            // Manual weighing is recorded only for the bucket currently selected
                            // in ManualScale.
                            if (ManualScale != null)
                            {
                                if (itemKey == ManualScale.ScaleConduitSerialNo)
                                {
                                    // ManualScale receives the reading ×1000. The records below
                                    // store the raw reading.
                                    ManualScale.WeighingComplete(dicValue[itemKey] * 1000);

                                    // Manual weighings are stored as a one-record completion with
                                    // work order "ManualWeighed", batch 1, an empty barcode and
                                    // the configured operator. Each weighing is added both as a
                                    // real-time record and as a completed weighing record.
                                    WorkOrderCompletionBarcodeModel OWorkOrderCompletionBarcodeModel = new WorkOrderCompletionBarcodeModel();

                                    OWorkOrderCompletionBarcodeModel.listWeighingRecordModels = new List<WeighingRecordModel>();
                                    OWorkOrderCompletionBarcodeModel.ProductNo = ManualScale.FormulaNo;
                                    OWorkOrderCompletionBarcodeModel.WorkOrderNo = "ManualWeighed";
                                    OWorkOrderCompletionBarcodeModel.Barcode = "";
                                    OWorkOrderCompletionBarcodeModel.Batch = 1;
                                    OWorkOrderCompletionBarcodeModel.OperatorID = systemSetting.OperatorID;



                                    WeighingRecordModel OWeighingRecordModel = new WeighingRecordModel();
                                    OWeighingRecordModel.WorkOrderNo = "ManualWeighed";
                                    OWeighingRecordModel.Batch = 1;
                                    OWeighingRecordModel.ChannelNo = ManualScale.ConduitNo;

                                    OWeighingRecordModel.MaterialNo = ManualScale.MaterialNo;
                                    OWeighingRecordModel.WeighingValue = (decimal)dicValue[itemKey];
                                    OWorkOrderCompletionBarcodeModel.listWeighingRecordModels.Add(OWeighingRecordModel);
                                    AddRealTimeWeighingRecord(OWeighingRecordModel);

                                    AddWeighingRecord(OWorkOrderCompletionBarcodeModel, null);
                                }
                            }

                        }



                    }
                    else
                    {
                        // Logs weights reported for bucket numbers that the configured scale does
                        // not have.
                        ArrayList aryList = new ArrayList();
                        aryList.Add(String.Format("机台1计量旗标逻辑错误,当前磅秤没有该桶{0}", itemKey));
                        Log.GetIns().WriteReadmeLog(aryList, Log.LogType.ReadmeLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.Other));
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
            }
        }

        private void OScale_EAlarmRealTime(RealTimeFlagEnum RealTimeFlag, Dictionary<int, bool> dicValue)
        {
            try
            {
                // The key range selects the alarm kind. Keys 1–24 set bucket metering timeout;
                // 101–124 set bucket metering overproof; 201–212 set scale weight-check overproof;
                // 301–312 set scale motor overload; 401–412 set scale abnormal; 501–512 set scale
                // stable timeout; 1001–1014 set named fields on machine alarm 1. Any other key is
                // ignored.
                Type type = Alarm.GetType();
                PropertyInfo Property = null;
                foreach (var itemKey in dicValue.Keys)
                {
                    switch (itemKey)
                    {
                        case 201:
                        case 202:
                        case 203:
                        case 204:
                        case 205:
                        case 206:
                        case 207:
                        case 208:
                        case 209:
                        case 210:
                        case 211:
                        case 212:
                            // Subtracting the base gives the scale number. For example, key 203
                            // maps to ScaleAlarm_NO_03, but only when ScaleNum is at least 3.
                            if ((itemKey - 200) <= systemSetting.ScaleNum)
                            {
                                PropertyInfo[] infos = type.GetProperties();
                                Property = infos.FirstOrDefault(x => x.Name == String.Format("ScaleAlarm_NO_{0:00}", itemKey - 200));
                            }
                            if (Property != null)
                            {
                                var dd = Property.GetValue(Alarm, null);
                                if (dd != null)
                                {
                                    ScaleAlarm oDProperty = (ScaleAlarm)dd;
                                    oDProperty.WeightCheckingOverproof = dicValue[itemKey];
                                }
                            }
                            // Each case clears Property after use, so an out-of-range key never
                            // writes through a property found for an earlier key.
                            Property = null;
                            break;
                        case 101:
                        case 102:
                        case 103:
                        case 104:
                        case 105:
                        case 106:
                        case 107:
                        case 108:
                        case 109:
                        case 110:
                        case 111:
                        case 112:
                        case 113:
                        case 114:
                        case 115:
                        case 116:
                        case 117:
                        case 118:
                        case 119:
                        case 120:
                        case 121:
                        case 122:
                        case 123:
                        case 124:
                            // Overproof keys are offset by 100 from the bucket number. For
                            // example, key 106 sets MeteringOverproof on BucketAlarm_NO_06.
                            if ((itemKey - 100) <= systemSetting.ScaleNum * systemSetting.EachScaleBucketNum)
                            {
                                PropertyInfo[] infos = type.GetProperties();
                                Property = infos.FirstOrDefault(x => x.Name == String.Format("BucketAlarm_NO_{0:00}", itemKey - 100));
                            }
                            if (Property != null)
                            {
                                var dd = Property.GetValue(Alarm, null);
                                if (dd != null)
                                {
                                    BucketAlarm oDProperty = (BucketAlarm)dd;
                                    oDProperty.MeteringOverproof = dicValue[itemKey];
                                }
                            }
                            Property = null;
                            break;
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                        case 6:
                        case 7:
                        case 8:
                        case 9:
                        case 10:
                        case 11:
                        case 12:
                        case 13:
                        case 14:
                        case 15:
                        case 16:
                        case 17:
                        case 18:
                        case 19:
                        case 20:
                        case 21:
                        case 22:
                        case 23:
                        case 24:
                            // Unoffset keys 1–24 write the timeout bit on the same
                            // BucketAlarm_NO_xx objects that the 101–124 range uses for overproof.
                            if (itemKey <= systemSetting.ScaleNum * systemSetting.EachScaleBucketNum)
                            {
                                PropertyInfo[] infos = type.GetProperties();
                                Property = infos.FirstOrDefault(x => x.Name == String.Format("BucketAlarm_NO_{0:00}", itemKey));
                            }
                            if (Property != null)
                            {
                                var dd = Property.GetValue(Alarm, null);
                                if (dd != null)
                                {
                                    BucketAlarm oDProperty = (BucketAlarm)dd;
                                    oDProperty.MeteringTimeout = dicValue[itemKey];
                                }
                            }
                            Property = null;
                            break;
                        case 301:
                        case 302:
                        case 303:
                        case 304:
                        case 305:
                        case 306:
                        case 307:
                        case 308:
                        case 309:
                        case 310:
                        case 311:
                        case 312:
                            // Motor overload uses the 300 base and is bounded by ScaleNum, like
                            // the other scale-level ranges.
                            if ((itemKey - 300) <= systemSetting.ScaleNum)
                            {
                                PropertyInfo[] infos = type.GetProperties();
                                Property = infos.FirstOrDefault(x => x.Name == String.Format("ScaleAlarm_NO_{0:00}", itemKey - 300));
                            }
                            if (Property != null)
                            {
                                var dd = Property.GetValue(Alarm, null);
                                if (dd != null)
                                {
                                    ScaleAlarm oDProperty = (ScaleAlarm)dd;
                                    oDProperty.MotorOverload = dicValue[itemKey];
                                }
                            }
                            Property = null;
                            break;
                        case 401:
                        case 402:
                        case 403:
                        case 404:
                        case 405:
                        case 406:
                        case 407:
                        case 408:
                        case 409:
                        case 410:
                        case 411:
                        case 412:
                            // The 400 range sets the Abnormal bit on the scale alarm; key 401 maps
                            // to scale 1.
                            if ((itemKey - 400) <= systemSetting.ScaleNum)
                            {
                                PropertyInfo[] infos = type.GetProperties();
                                Property = infos.FirstOrDefault(x => x.Name == String.Format("ScaleAlarm_NO_{0:00}", itemKey - 400));
                            }
                            if (Property != null)
                            {
                                var dd = Property.GetValue(Alarm, null);
                                if (dd != null)
                                {
                                    ScaleAlarm oDProperty = (ScaleAlarm)dd;
                                    oDProperty.Abnormal = dicValue[itemKey];

                                }
                            }
                            Property = null;
                            break;

                        case 501:
                        case 502:
                        case 503:
                        case 504:
                        case 505:
                        case 506:
                        case 507:
                        case 508:
                        case 509:
                        case 510:
                        case 511:
                        case 512:
                            // The 500 range sets the StableTimeOut bit; key 512 maps to
                            // ScaleAlarm_NO_12.
                            if ((itemKey - 500) <= systemSetting.ScaleNum)
                            {
                                PropertyInfo[] infos = type.GetProperties();
                                Property = infos.FirstOrDefault(x => x.Name == String.Format("ScaleAlarm_NO_{0:00}", itemKey - 500));
                            }
                            if (Property != null)
                            {
                                var dd = Property.GetValue(Alarm, null);
                                if (dd != null)
                                {
                                    ScaleAlarm oDProperty = (ScaleAlarm)dd;
                                    oDProperty.StableTimeOut = dicValue[itemKey];

                                }
                            }
                            Property = null;
                            break;
                            #region 机上报警

                        case 1001:
                            // Machine-level alarms are not range-checked. Each key from 1001 to
                            // 1014 writes one named field directly on MachineAlarm_NO_01.
                            Alarm.MachineAlarm_NO_01.EmergencyStop = dicValue[itemKey];
                            break;
                        case 1002:
                            Alarm.MachineAlarm_NO_01.AbnormalLifting = dicValue[itemKey];
                            break;
                        case 1003:
                            Alarm.MachineAlarm_NO_01.TotalWeightOverproof = dicValue[itemKey];
                            break;
                        case 1004:
                            Alarm.MachineAlarm_NO_01.PLC_Communication_PLC = dicValue[itemKey];
                            break;
                        case 1005:
                            Alarm.MachineAlarm_NO_01.MotorOverload = dicValue[itemKey];
                            break;
                        case 1006:
                            Alarm.MachineAlarm_NO_01.BarrelInsufficient = dicValue[itemKey];
                            break;
                        case 1007:
                            Alarm.MachineAlarm_NO_01.BarrelDischarge = dicValue[itemKey];
                            break;
                        case 1008:
                            Alarm.MachineAlarm_NO_01.DeliveryLocation = dicValue[itemKey];
                            break;
                        case 1009:
                            Alarm.MachineAlarm_NO_01.ManualIllegal = dicValue[itemKey];
                            break;
                        case 1010:
                            Alarm.MachineAlarm_NO_01.FailureBarrel = dicValue[itemKey];
                            break;
                        case 1011:
                            Alarm.MachineAlarm_NO_01.ConveyorOverload = dicValue[itemKey];
                            break;
                        case 1012:
                            Alarm.MachineAlarm_NO_01.RollerConveyorOverload = dicValue[itemKey];
                            break;
                        case 1013:
                            Alarm.MachineAlarm_NO_01.AbnormalRollerConveyorOverload = dicValue[itemKey];
                            break;
                        case 1014:
                            Alarm.MachineAlarm_NO_01.TroubleshootingPushRodCylinder = dicValue[itemKey];
                            break;
                            #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
            }
        }


        private void OScale_EScaleRealValue(DicDoubleFlagEnum DicDoubleFlag, Dictionary<int, double> dicValue)
        {
            try
            {

                WoBatchNotify WoBatchNotify = null;
                foreach (var itemKey in dicValue.Keys)
                {
                    // Keys here are scale numbers, not buckets; scales above ScaleNum are skipped.
                    if (itemKey > systemSetting.ScaleNum)
                        continue;
                    WoBatchNotify = OnL_GetWoBatchRealTime(itemKey);
                    if (WoBatchNotify != null)
                    {
                        // The live scale reading is stored unscaled. ONS_CheckScaleNo later reads
                        // this value for calibration.
                        WoBatchNotify.ScaleRealValue = (decimal)dicValue[itemKey];
                    }


                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
            }
        }

        private void OScale_EControlRealValue(RealTimeFlagEnum RealTimeFlag, Dictionary<int, bool> dicValue)
        {
            try
            {
                foreach (var itemKey in dicValue.Keys)
                {
                    switch (itemKey)
                    {

                        #region 地对PLC
                        // Keys 1/2, 11/12 and 21/22 mirror the Start and Request bits of the
                        // formula, data-upload and check-scale handshakes back onto OScale's
                        // handshake objects.
                        case 1:
                            OScale.IPLCRepuestHandshakeFormula.Start = dicValue[itemKey];
                            break;
                        case 2:
                            OScale.IPLCRepuestHandshakeFormula.Request = dicValue[itemKey];
                            break;
                        case 11:
                            OScale.IPLCRepuestHandshakeDataUpload.Start = dicValue[itemKey];
                            break;
                        case 12:
                            OScale.IPLCRepuestHandshakeDataUpload.Request = dicValue[itemKey];
                            break;
                        case 21:
                            OScale.IPLCRepuestHandshakeCheckScale.Start = dicValue[itemKey];
                            break;
                        case 22:
                            OScale.IPLCRepuestHandshakeCheckScale.Request = dicValue[itemKey];
                            break;

                        #endregion

                        // Keys 31 and 34–37 update the machine's mode bits. Auto (key 35) is the
                        // value that every Auto test in this class reads.
                        case 31:
                            MachineRealTime.Pause = dicValue[itemKey];
                            break;
                        case 35:
                            MachineRealTime.Auto = dicValue[itemKey];
                            break;
                        case 36:
                            MachineRealTime.Manual = dicValue[itemKey];
                            break;
                        case 37:
                            MachineRealTime.ManualMeasurement = dicValue[itemKey];
                            break;
                        case 34:
                            MachineRealTime.Measurement = dicValue[itemKey];
                            break;
                        case 81:
                            MachineRealTime.PlatformUp = dicValue[itemKey];
                            break;
                        case 82:
                            MachineRealTime.PlatformDn = dicValue[itemKey];
                            break;
                        case 83:
                            MachineRealTime.ConveyorJogLight = dicValue[itemKey];
                            break;
                        case 1001:
                        case 1002:
                        case 1003:
                        case 1004:
                        case 1005:
                        case 1006:
                        case 1007:
                        case 1008:
                        case 1009:
                        case 1010:
                        case 1011:
                        case 1012:
                        case 1013:
                        case 1014:
                        case 1015:
                        case 1016:
                        case 1017:
                        case 1018:
                        case 1019:
                        case 1020:
                        case 1021:
                        case 1022:
                        case 1023:
                        case 1024:
                            // Keys 1001–1024 carry a lock bit per bucket (bucket = key − 1000),
                            // applied only to configured buckets.
                            if ((itemKey - 1000) <= systemSetting.ScaleNum * systemSetting.EachScaleBucketNum)
                            {
                                TankNotify CurrentTankNotify = OnS_GetTankRealTime(itemKey - 1000);
                                if (CurrentTankNotify != null)
                                {
                                    CurrentTankNotify.BucketNoLock = dicValue[itemKey];
                                }
                            }
                            break;
                        #region 未使用
                        // Keys 32 and 33 are accepted but change nothing.
                        case 32:
                        case 33:
                            break;
                        #endregion

                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
            }
        }


        /// <summary>
        /// PC连接状态
        /// </summary>
        /// <param name="RealTimeFlag"></param>
        /// <param name="dicValue"></param>
        private void OScale_EConnectionRealTime(RealTimeFlagEnum RealTimeFlag, Dictionary<int, bool> dicValue)
        {
            try
            {
                switch (RealTimeFlag)
                {
                    case RealTimeFlagEnum.PCConnection:
                        foreach (var itemKey in dicValue.Keys)
                        {
                            switch (itemKey)
                            {
                                case 1:
                                    // For PC connection, key 1 is stored inverted as PCError, and
                                    // the uninverted value is passed on to ONS_DeviceSystemState.
                                    MachineRealTime.PCError = !dicValue[itemKey];
                                       ONS_DeviceSystemState(dicValue[itemKey]);
                                    break;
                                case 4:
                                    // Key 4 is also inverted, into the machine's
                                    // TimeLimitedFeatures alarm.
                                    Alarm.MachineAlarm_NO_01.TimeLimitedFeatures = !dicValue[itemKey];
                                    break;

                            }
                        }
                        break;
                    case RealTimeFlagEnum.PLCConnection:
                        // For PLC connection, only the first entry's value is used, uninverted. An
                        // empty dictionary yields the default pair, whose Value is false.
                        MachineRealTime.PLCError = dicValue.FirstOrDefault().Value;
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
            }
        }
		#endregion

        protected override void ONS_DeviceSystemState(bool isState)
        {
            try
            {
                // OScale is not null-checked here. If this runs before ONS_InitLoadScale, the
                // exception is caught and logged, and nothing is written.
                OScale.IMonitorDeviceSystemState.DeviceValue = isState;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
            }
        }
		public override void ONS_SystemAM(bool AM)
		{
			try
			{
                if (OScale != null)
                {
                    // The auto/manual choice is sent to the scale. MachineRealTime.Auto changes
                    // only when the control bit comes back through OScale_EControlRealValue.
                    OScale.MAuto_Maunal(AM);
                    
                }

                
			}
			catch (Exception ex)
			{
				Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
			}
		}

        public override void ONS_Pause(bool Pause)
        {
            try
            {
                if (OScale != null)
                {
                    // Pause is sent to the scale; MachineRealTime.Pause follows from control key
                    // 31.
                    OScale.MPause(Pause);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
            }
        }

        private void OScale_EResetInLoadComplete()
        {

            ONS_ResetInLoadComplete(1); 
        }

        public override void OnS_SystemRestart()
        {
            try
            {
                // Clearing the list first means OScale_ESystemRestartCompete re-adds exactly one
                // line-1 entry. Without the clear, a second entry with LineNo 1 would stay
                // incomplete, because only the first match is marked, and the reset would never
                // complete.
                listResets.Clear();
                if (OScale != null)
                {
                    OScale.MSystemRestart();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
            }
        }

        protected override void OnS_SystemRestartComplete()
        {

        }
        #region 系统复位
        private void OScale_ESystemRestartCompete()
        {
            try
            {
                listResets.Add(new ResetInitLoadCompleteModel()
                {
                    LineNo = 1,
                    IsComplete = false
                });
                // OnS_SystemRestartComplete is empty in this class, so this call currently does
                // nothing before the control reset.
                OnS_SystemRestartComplete();
                if (OScale != null)
                {
                    OScale.MControlReset();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
            }
        }



        private void OScale_EControlResetCompete()
        {
            try
            {
                ONS_LineControlResetComplete(1);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
            }
        }

        /// <summary>
        /// Serialises ONS_LineControlResetComplete, so marking a line and checking for all-complete
        /// happen together.
        /// </summary>
        protected object LockLineControlReset = new object();

        /// <param name="LineNO"></param>
        protected virtual void ONS_LineControlResetComplete(int LineNO)
        {
            try
            {
                lock (LockLineControlReset)
                {
                    // If no entry exists for LineNO, nothing is marked, but the all-complete check
                    // below still runs. With an empty list, that check passes immediately.
                    var ResetInitLoadCompleteModel = (from ports in listResets
                                                      where ports.LineNo == LineNO
                                                      select ports).FirstOrDefault();
                    if (ResetInitLoadCompleteModel != null)
                    {
                        ResetInitLoadCompleteModel.IsComplete = true;
                    }
                    if ((from iw in listResets
                         where !iw.IsComplete
                         select iw).Count() == 0)
                    {
                        ONS_ControlResetComplete();

                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
            }
        }

        protected override void ONS_ControlResetComplete()
        {
            try
            {

                // The base reset runs first, then the scale is reset. OScale is not null-checked
                // here; an exception is logged.
                base.ONS_ControlResetComplete();
                OScale.MScaleReset();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
            }
        }
        #endregion

        protected override void ONS_WriteAlarm(bool Alarm)
        {
            try
            {
                if (OScale != null)
                {
                    // Sends the PC alarm bit to the scale. ONS_GetMaterialStock uses this method
                    // to raise or clear the low-stock alarm.
                    OScale.MPCAlarmWrite(Alarm);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
            }
        }


        #region 系统设定
        /// <summary>
        /// 进入工厂设定画面
        /// </summary>
        /// <param name="Lanaguage"></param>
        /// <param name="listWordCodeGroupModels"></param>
        public override void ONS_ShowFactoryConfig(String Lanaguage, List<AutoScale.Model.XML.WordCodeGroupModel> listWordCodeGroupModels)
        {
            try
            {
                // A new dialog is built each time, from the factory groups read off
                // IDeviceChannel, and its save and tab events are routed to the ONS_SF_ methods.
                // The handle is kept in factoryConfigBase so that
                // OScale_EGetBoolenParameterComplete can refresh it.
                factoryConfigBase = new FactoryConfigBase(ONS_GetFactorySettingGroups(), Lanaguage, systemSetting, listWordCodeGroupModels);
                factoryConfigBase.SaveBoolenValue += new FactoryConfigBase.SaveBoolenValueEventArgs(factoryConfigBase_SaveBoolenValue);
                factoryConfigBase.SaveDoubleValue += new FactoryConfigBase.SaveDoubleValueEventArgs(factoryConfigBase_SaveDoubleValue);
                factoryConfigBase.TagSelected += new FactoryConfigBase.TagSelectedEventArgs(factoryConfigBase_TagSelected);

                // ShowDialog is modal, so this call returns only after the dialog closes. Values
                // arrive back through the handlers above while it is open.
                factoryConfigBase.ShowDialog();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
            }
        }

        void factoryConfigBase_SaveDoubleValue(int LineNo, SystemSettingTypeEnum SystemSettingType, Dictionary<int, double> dicValue)
        {
            try
            {
                // Saving from the factory dialog uses the same path as the system dialog.
                ONS_SF_SaveDoubleValue(LineNo, SystemSettingType, dicValue);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
            }

        }

        void factoryConfigBase_SaveBoolenValue(int LineNo, SystemSettingTypeEnum SystemSettingType, Dictionary<int, bool> dicValue)
        {
            try
            {
                ONS_SF_SaveBoolenValue(LineNo, SystemSettingType, dicValue);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
            }

        }

        void factoryConfigBase_TagSelected(int LineNo, SystemSettingTypeEnum SystemSettingType)
        {
            try
            {
                ONS_SF_TagSelected(LineNo, SystemSettingType);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
            }

        }
        /// <summary>
        /// 进入系统设定画面
        /// </summary>
        /// <param name="Lanaguage"></param>
        /// <param name="listWordCodeGroupModels"></param>
        public override void ONS_ShowSystemConfig(String Lanaguage, List<AutoScale.Model.XML.WordCodeGroupModel> listWordCodeGroupModels)
        {
            try
            {
                // Same pattern as the factory dialog, using the system groups. The handle in
                // systemConfigBase is what OScale_EGetDoubleParameterComplete refreshes.
                systemConfigBase = new SystemConfigBase(ONS_GetSystemSettingGroups(), Lanaguage, systemSetting, listWordCodeGroupModels);
                systemConfigBase.SaveBoolenValue += new SystemConfigBase.SaveBoolenValueEventArgs(systemConfigBase_SaveBoolenValue);
                systemConfigBase.SaveDoubleValue += new SystemConfigBase.SaveDoubleValueEventArgs(systemConfigBase_SaveDoubleValue);
                systemConfigBase.TagSelected += new SystemConfigBase.TagSelectedEventArgs(systemConfigBase_TagSelected);

                systemConfigBase.ShowDialog();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
            }

        }

        void systemConfigBase_SaveDoubleValue(int LineNo, SystemSettingTypeEnum SystemSettingType, Dictionary<int, double> dicValue)
        {
            try
            {
                // Double-valued system settings are saved through the shared
                // ONS_SF_SaveDoubleValue.
                ONS_SF_SaveDoubleValue(LineNo, SystemSettingType, dicValue);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
            }

        }

        void systemConfigBase_SaveBoolenValue(int LineNo, SystemSettingTypeEnum SystemSettingType, Dictionary<int, bool> dicValue)
        {
            try
            {
                ONS_SF_SaveBoolenValue(LineNo, SystemSettingType, dicValue);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
            }

        }

        void systemConfigBase_TagSelected(int LineNo, SystemSettingTypeEnum SystemSettingType)
        {
            try
            {
                // Selecting a tab asks the scale for that group's current parameters.
                ONS_SF_TagSelected(LineNo, SystemSettingType);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
            }

        }
        protected override List<SystemSettingGroup> ONS_GetFactorySettingGroups()
        {

            // The list is created outside the try, so the method always returns a list. After an
            // exception, for example when IDeviceChannel is null, it holds only the groups added
            // before the failure.
            List<SystemSettingGroup> listSystemSettingGroup = new List<SystemSettingGroup>();
            try
            {
                
                SystemSettingGroup OSystemSettingGroup;
                SystemSettingItem OSystemSettingItem;
                foreach (var item in IDeviceChannel.ListItems)
                {
                    switch (item.Name)
                    {
                        // Only the BlankingWay, MachineType and EmptyMachine groups of the channel
                        // become factory settings. Each child item becomes one setting, using its
                        // own name as both WordCode and Name and keeping its DecimalDigit and
                        // ClientHandle.
                        case "BlankingWay":
                        case "MachineType":
                        case "EmptyMachine":
                            OSystemSettingGroup = new SystemSettingGroup();
                            OSystemSettingGroup.LineNo = 1;
                            OSystemSettingGroup.Name = item.Name;
                            OSystemSettingGroup.ListItems = new List<SystemSettingItem>();
                            foreach (var property in item.ListItems)
                            {
                                OSystemSettingItem = new SystemSettingItem();
                                OSystemSettingItem.WordCode = property.Name;
                                OSystemSettingItem.Name = property.Name;
                                OSystemSettingItem.DecimalDigit = property.DecimalDigit;
                                OSystemSettingItem.ClientHandle = property.ClientHandle;
                                OSystemSettingGroup.ListItems.Add(OSystemSettingItem);
                            }
                            listSystemSettingGroup.Add(OSystemSettingGroup);
                            break;
                    }

                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
            }
            return listSystemSettingGroup;
        }
        protected override List<SystemSettingGroup> ONS_GetSystemSettingGroups()
        {
            List<SystemSettingGroup> listSystemSettingGroup = new List<SystemSettingGroup>();
            try
            {

                SystemSettingGroup OSystemSettingGroup;
                SystemSettingItem OSystemSettingItem;
                foreach (var item in IDeviceChannel.ListItems)
                {
                    switch (item.Name)
                    {
                        // The system dialog takes the vibration open/close, measuring timeout and
                        // other-parameter groups, built the same way as the factory groups.
                        case "VibrationOpen":
                        case "VibrationClose":
                        case "MeasuringTimeout":
                        case "OtherSystemParameter":
                            OSystemSettingGroup = new SystemSettingGroup();
                            OSystemSettingGroup.LineNo = 1;
                            OSystemSettingGroup.Name = item.Name;
                            OSystemSettingGroup.ListItems = new List<SystemSettingItem>();
                            foreach (var property in item.ListItems)
                            {
                                OSystemSettingItem = new SystemSettingItem();
                                OSystemSettingItem.WordCode = property.Name;
                                OSystemSettingItem.Name = property.Name;
                                OSystemSettingItem.DecimalDigit = property.DecimalDigit;
                                OSystemSettingItem.ClientHandle = property.ClientHandle;

                                OSystemSettingGroup.ListItems.Add(OSystemSettingItem);
                            }
                            listSystemSettingGroup.Add(OSystemSettingGroup);
                            break;
                    }

                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
            }
            return listSystemSettingGroup;
        }
        protected override void ONS_SF_SaveDoubleValue(int LineNo, SystemSettingTypeEnum SystemSettingType, Dictionary<int, double> dicValue)
        {
            try
            {

                // The write to the scale runs on a thread-pool task, so the dialog's event returns
                // at once. Errors inside the task are logged there, because the outer catch cannot
                // see them.
                Task task = new Task(() =>
                {
                    try
                    {
                        if (OScale != null)
                        {
                            OScale.MSaveDoubleParameter(SystemSettingType, dicValue);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
                    }
                });
                task.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
            }
        }


        protected override void ONS_SF_SaveBoolenValue(int LineNo, SystemSettingTypeEnum SystemSettingType, Dictionary<int, bool> dicValue)
        {
            try
            {

                // Boolean settings follow the same task pattern as the double-valued ones.
                Task task = new Task(() =>
                {
                    try
                    {
                        if (OScale != null)
                        {
                            OScale.MSaveBoolenParameter(SystemSettingType, dicValue);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
                    }
                });
                task.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
            }
        }

        protected override void ONS_SF_TagSelected(int LineNo, SystemSettingTypeEnum SystemSettingType)
        {
            try
            {
                // Parameter reads also run on a task. Their results return through the
                // EGet…ParameterComplete handlers.
                Task task = new Task(() =>
                {
                    try
                    {
                        if (OScale != null)
                        {
                            OScale.MGetParameter(SystemSettingType);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
                    }
                });
                task.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
            }
        }

        private void OScale_EGetDoubleParameterComplete(SystemSettingTypeEnum systemSettingType, Dictionary<int, double> dicValue)
        {
            try
            {

                // Double-valued results refresh only the system dialog, for the four system
                // groups, and only if that dialog has been created. Other setting types are
                // ignored.
                switch (systemSettingType)
                {
                    case SystemSettingTypeEnum.defualt:
                        break;
                    case SystemSettingTypeEnum.VibrationOpen:
                    case SystemSettingTypeEnum.VibrationClose:
                    case SystemSettingTypeEnum.MeasuringTimeout:
                    case SystemSettingTypeEnum.OtherSystemParameter:
                       if (systemConfigBase != null)
                       {
                           systemConfigBase.RefreshDoubleValue(1,systemSettingType, dicValue);

                       }
                        break;
                    case SystemSettingTypeEnum.MachineType:
                    case SystemSettingTypeEnum.BucketType:
                    case SystemSettingTypeEnum.EmptyMachine:
                        break;
                }


            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
            }
        }

        private void OScale_EGetBoolenParameterComplete(SystemSettingTypeEnum systemSettingType, Dictionary<int, bool> dicValue)
        {
            try
            {

                // Boolean results refresh only the factory dialog, for MachineType, BucketType and
                // EmptyMachine. Boolean results for the system groups are dropped.
                switch (systemSettingType)
                {
                    case SystemSettingTypeEnum.defualt:
                        break;
                    case SystemSettingTypeEnum.VibrationOpen:
                    case SystemSettingTypeEnum.VibrationClose:
                    case SystemSettingTypeEnum.MeasuringTimeout:
                    case SystemSettingTypeEnum.OtherSystemParameter:
 
                        break;
                    case SystemSettingTypeEnum.MachineType:
                    case SystemSettingTypeEnum.BucketType:
                    case SystemSettingTypeEnum.EmptyMachine:
                        if (factoryConfigBase != null)
                        {
                            factoryConfigBase.RefreshBoolenValue(1,systemSettingType, dicValue);
                        }
                        break;
                }


            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
            }
        }


        private void OScale_ESaveParameterComplete(SystemSettingTypeEnum systemSettingType)
        {
            try
            {
                // After a save completes, the same setting group is read back on a task, so the
                // open dialog is refreshed with the values now held by the scale.
                Task task = new Task(() =>
                {
                    try
                    {

                        if (OScale != null)
                        {
                            OScale.MGetParameter(systemSettingType);

                        }
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
                    }
                });
                task.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
            }
        }


        #region 控制按钮

        private void OScale_EManualSignalComplete(bool WB, int[] ClientHandle)
        {
            try
            {
                if (WB)
                {
                    switch ((Int32)ClientHandle[0])
                    {
                        case 1:
                            ManualMeasuringSignalCountdown(1, 1500, ManualMeasuringSignal.DownloadManualFormulaSignal);
                            break;
                        case 2:
                            ManualMeasuringSignalCountdown(1, 1500, ManualMeasuringSignal.MachineUpAndDown);
                            break;
                        case 3:
                            ManualMeasuringSignalCountdown(1, 1500, ManualMeasuringSignal.ManualMobileChainConveyor);
                            break;
                        // Code 4 starts no countdown; it only turns the manual scale's weighing
                        // button on.
                        case 4:
                            if (ManualScale != null)
                            {
                                ManualScale.WeighingButtonState(true); 
                            }
                            break;
                        case 5:
                            ManualMeasuringSignalCountdown(1, 1500, ManualMeasuringSignal.ManualStopWeighing);
                            break;
                        case 6:
                            ManualMeasuringSignalCountdown(1, 1500, ManualMeasuringSignal.ScaleCheckStart);
                            break;
                    }
                }
                else
                {
                    // With WB cleared, only code 1 (formula-write button off) and code 5 do
                    // anything; codes 2–4 and other values are ignored.
                    switch ((Int32)ClientHandle[0])
                    {
                        case 1:
                            if (ManualScale != null)
                            {
                                ManualScale.FormulaWriteButtonState(false); 
                            }
                            break;
                        case 2:
                            break;
                        case 3:
                            break;
                        case 4:
                            break;
                        // Code 5 turns the weighing button off and also drops the
                        // start-manual-measurement signal on the scale.
                        case 5:
                            if (ManualScale != null)
                            {
                                ManualScale.WeighingButtonState(false);
                            }
                            //取消信号
                            if (OScale != null)
                            {
                                OScale.MManualMeasuringSignalWrite(false,ManualMeasuringSignal.StartTheManualMeasurement);
                            }
                            break;
                    }
                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
            }
 
        }
        #endregion


        protected override void ONS_ManualSignalWrite(int LineNo, bool State, ManualMeasuringSignal ManualMeasuringSignal)
        {
            try
            {
                if (OScale != null)
                {
                    OScale.MManualMeasuringSignalWrite(State, ManualMeasuringSignal);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
            }
        }

        protected override void ONS_ManualSignalTimeOutWrite(int LineNo, ManualMeasuringSignal ManualMeasuringSignal)
        {
            try
            {
                if (OScale != null)
                {
                    // Each listed signal is written back to false. Signals not listed are left
                    // unchanged.
                    switch (ManualMeasuringSignal)
                    {
                        case ManualMeasuringSignal.DownloadManualFormulaSignal:
                            OScale.MManualMeasuringSignalWrite(false, ManualMeasuringSignal.DownloadManualFormulaSignal);
                            break;
                        case ManualMeasuringSignal.MachineUpAndDown:
                            OScale.MManualMeasuringSignalWrite(false, ManualMeasuringSignal.MachineUpAndDown);
                            break;
                        case ManualMeasuringSignal.ManualMobileChainConveyor:
                            OScale.MManualMeasuringSignalWrite(false, ManualMeasuringSignal.ManualMobileChainConveyor);
                            break;
                        case ManualMeasuringSignal.StartTheManualMeasurement:
                             OScale.MManualMeasuringSignalWrite(false, ManualMeasuringSignal.StartTheManualMeasurement);
                            break;
                        case ManualMeasuringSignal.ManualStopWeighing:
                            OScale.MManualMeasuringSignalWrite(false, ManualMeasuringSignal.ManualStopWeighing);
                            break;
                        case ManualMeasuringSignal.ScaleCheckStart:
                            OScale.MManualMeasuringSignalWrite(false, ManualMeasuringSignal.ScaleCheckStart);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
            }
        }

        /// <summary>
        /// 重写配方
        /// </summary>
        public override void ONS_ManualFormulaWrite(FormulaDetailModel FormulaDetailModel)
        {
            try
            {
                // Conduit details are looked up only when each scale has one bucket. Then the
                // matching conduit supplies LineNo and its scale serial numbers, and ScaleNo =
                // ceil(serial / 1) equals the serial itself. Otherwise the caller's values are
                // used as given.
                if (systemSetting.EachScaleBucketNum == 1)
                {
                    foreach (var item in listConduitModels)
                    {
                        if (item.ConduitNo == FormulaDetailModel.ConduitNo)
                        {
                            FormulaDetailModel.LineNo = item.LineNo;
                            FormulaDetailModel.ScaleConduitNo = item.ScaleConduitNo;
                            FormulaDetailModel.ScaleConduitSerialNo = item.ScaleConduitSerialNo;
                            Int32 ScaleNumber = (int)Math.Ceiling((double)item.ScaleConduitSerialNo / (double)systemSetting.EachScaleBucketNum);
                            FormulaDetailModel.ScaleNo = ScaleNumber;
                            break;
                        }
                    }
                }

                if (FormulaDetailModel.LineNo == 1)
                {
                    List<FormulaDetailModel> listFormulaDetailModels = ON_ManualFormulaDetail(FormulaDetailModel);
                    if (OScale != null)
                    {
                        OScale.MFormulaWrite(listFormulaDetailModels.Where(s => s.LineNo == 1).ToList(), FormulaDetailModel.ScaleConduitSerialNo);
                    }
                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
            }
        }
        #endregion

        protected override void ONS_ScanBarcodeComplete(int BucketNO, bool ScanOK)
        {
            try
            {
                ArrayList aryList = new ArrayList();
                aryList.Add(String.Format("机台1->桶号{0},扫描完成信号{1}", BucketNO, ScanOK));
                Log.GetIns().WriteReadmeLog(aryList, Log.LogType.ReadmeLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.Barcode));
                if (OScale != null)
                {
                    // The bucket number and scan result are passed to the scale unchanged, after
                    // logging.
                    OScale.MScanBarcodeComplete(BucketNO, ScanOK);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
            }
        }

        #region 称重设备校准
        private void OScale_EPCCheckScaleHandShakeOnComplete()
        {
            try
            {
                ArrayList aryList = new ArrayList();
                aryList.Add("机台1校准交握点ON 成功,开始获取工位号");
                Log.GetIns().WriteReadmeLog(aryList, Log.LogType.ReadmeLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.Other));

                if (OScale != null)
                {
                    // Once the calibration handshake is on, the scale number to check is
                    // requested; it comes back through OScale_EPCCheckScaleComplete.
                    OScale.MGetCheckScaleNo();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
            }
        }

        private void OScale_EPCCheckScaleComplete(int ScaleNo)
        {
            try
            {
                ArrayList aryList = new ArrayList();
                aryList.Add(String.Format("机台1 获取校准工位号成功，工位号{0}", ScaleNo));
                Log.GetIns().WriteReadmeLog(aryList, Log.LogType.ReadmeLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.Other));
                // The scale number is processed before the check-scale request is switched OFF, so
                // the calibration reading is taken while the handshake is still on.
                ONS_CheckScaleNo(ScaleNo);
                
                if (OScale != null)
                {
                    OScale.MGetPLCRepuestHandshakeCheckScaleRequestOFF();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
            }
        }

        protected virtual void ONS_CheckScaleNo(Int32 ScaleNo)
        {
            try
            {
                ArrayList aryList;
                // Valid scale numbers run from 1 to ScaleNum. Zero, negative and larger values
                // only log an invalid-position message.
                if (ScaleNo <= 0)
                {
                    aryList = new ArrayList();
                    aryList.Add("无效称位");

                    Log.GetIns().WriteReadmeLog(aryList, Log.LogType.ReadmeLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.Other)); 
                }
                else if (ScaleNo <= systemSetting.ScaleNum)
                {
                    WoBatchNotify oWoBatchNotify = null;
                    // The number is cast to byte for the lookup. The range check above keeps it
                    // positive.
                    oWoBatchNotify = OnL_GetWoBatchRealTime((byte)ScaleNo);
                    if (oWoBatchNotify != null)
                    {
                         aryList = new ArrayList();
                      aryList.Add(String.Format("当前称位磅秤重量{0}", oWoBatchNotify.ScaleRealValue));

                      Log.GetIns().WriteReadmeLog(aryList, Log.LogType.ReadmeLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.Other)); 

                        // Calibration uses the last live reading stored by OScale_EScaleRealValue.
                        // If that scale has no batch display, nothing is sent.
                        GetCheckRealScaleValue(ScaleNo, oWoBatchNotify.ScaleRealValue);
                    }
                }
                else
                {
                    aryList = new ArrayList();
                    aryList.Add("无效称位");

                    Log.GetIns().WriteReadmeLog(aryList, Log.LogType.ReadmeLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.Other));
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
            }
        }

        private void OScale_EPCCheckScaleHandShakeOffComplete()
        {
            try
            {
                ArrayList aryList = new ArrayList();
                aryList.Add("机台1校准交握点OFF 成功");
                Log.GetIns().WriteReadmeLog(aryList, Log.LogType.ReadmeLog, TypeHelper.GetIns().GetDescription(LogTypeEnum.Other));
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
            }
        }
        #endregion
        /// <summary>
        /// 桶秤绑定配置
        /// </summary>
        protected override void OnS_InitLoadTanksWoBatch()
        {
            try
            {
                listConduitModels = new List<ConduitModel>();
                ConduitModel OConduitModel;
                //筒仓集合
                Int32 iConduitNum = systemSetting.ScaleNum * systemSetting.EachScaleBucketNum;
                for (int i = 0; i < iConduitNum; i++)
                {
                    OConduitModel = new ConduitModel();
                    // "00" pads the number, so bucket 7 is named NO.07. ONS_GetMaterialStock
                    // relies on this form when it turns a bucket name into a TankNotify property
                    // name.
                    OConduitModel.ConduitNo = "NO." + (i + 1).ToString("00");
                    OConduitModel.BucketNo = "NO." + (i + 1).ToString("00");
                    OConduitModel.ConduitSerialNo = i + 1;
                    OConduitModel.LineNo = 1;
                    OConduitModel.ScaleConduitNo = "NO." + (i + 1).ToString("00");
                    OConduitModel.ScaleConduitSerialNo = i + 1;
                    listConduitModels.Add(OConduitModel);
                }
                //工单批次
                QueueWorkBatchs = new Queue<WorkBatch>();
                // The queue starts with one empty batch per scale. OnS_DataUpLoad keeps this
                // length by enqueueing a new batch for each one it dequeues.
                for (int i = 0; i < systemSetting.ScaleNum; i++)
                {
                    WorkBatch ownWorkBatch = new WorkBatch();
                    ownWorkBatch.isWeighing = false;
                    QueueWorkBatchs.Enqueue(ownWorkBatch);
                }
                // The displays are refreshed right away, so every position shows the empty batches
                // and zero totals.
                OnS_RefreshWoBatchs();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
            }
        }
        public override void ONS_GetMaterialStock(bool isInitLoad = false)
        {
            try
            {
                using (BackgroundWorker BucketNoStockBack = new BackgroundWorker())
                {
                    BucketNoStockBack.DoWork += new DoWorkEventHandler(delegate(object send, DoWorkEventArgs args)
                    {
                        try
                        {

                            // Stock quantities are read inside DoWork, so the database call runs
                            // on the worker's background thread.
                            DataSet dsResult = bmb.GetBucketsQty();
                        
                                        bool Alarm = false; 
                                        foreach (DataRow row in dsResult.Tables[0].Rows)
                                        {
                                            Type type = TanksRealTime.GetType();

                                            // A row's BucketNo such as NO.03 becomes the property
                                            // name TankNotify_NO_03. Rows with no matching
                                            // property are skipped.
                                            PropertyInfo Property = type.GetProperties().FirstOrDefault(x => x.Name == String.Format("TankNotify_{0}", row["BucketNo"].ToString().Replace('.', '_')));
                                            if (Property != null)
                                            {
                                                var dd = Property.GetValue(TanksRealTime, null);
                                                TankNotify oDProperty = (TankNotify)dd;
                                                // The quantity is shown with the N0 format: grouped
                                                // digits and no decimals.
                                                oDProperty.BucketNoStock = (String.Format("{0:N0}", Double.Parse(row["Qty"].ToString())));
                                                // Low level is flagged only when FoolProofing is on
                                                // and the quantity is below BucketLowGaugeValue.
                                                oDProperty.LowLevel = systemSetting.FoolProofing ? (systemSetting.BucketLowGaugeValue > Double.Parse(row["Qty"].ToString())) : false;
                                                // Only buckets within the configured count can raise
                                                // the combined alarm; a low level on any of them
                                                // sets it.
                                                if (oDProperty.BucketNo <= systemSetting.ScaleNum * systemSetting.EachScaleBucketNum)
                                                {
                                                    Alarm = Alarm || oDProperty.LowLevel;
                                                }
                                            }
                                        }
                                        // On initial load, the alarm bit is always written. Later
                                        // refreshes write it only when it differs from
                                        // Alarm.PCAlarm, to avoid repeated writes. With
                                        // FoolProofing off, the bit is forced to false, written on
                                        // load or whenever it is currently on.
                                        if (systemSetting.FoolProofing)
                                        {
                                            if (isInitLoad)
                                            {
                                                ONS_WriteAlarm(Alarm);
                                            }
                                            else
                                            {
                                                if (Alarm != this.Alarm.PCAlarm)
                                                {
                                                    ONS_WriteAlarm(Alarm);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (isInitLoad)
                                            {
                                                ONS_WriteAlarm(false);
                                            }
                                            else
                                            {
                                                if (this.Alarm.PCAlarm)
                                                {
                                                    ONS_WriteAlarm(false);
                                                }
                                            }
                                        }
                        
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.BLLInterface);
                        }
                    });
                    // The worker is disposed again once its work completes.
                    BucketNoStockBack.RunWorkerCompleted += new RunWorkerCompletedEventHandler(delegate(object send, RunWorkerCompletedEventArgs args)
                    {
                        BucketNoStockBack.Dispose();
                    });
                    BucketNoStockBack.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.CustomMachine);
            }
        }
		#endregion
	}
}
