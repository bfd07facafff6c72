/*
 * Subscribes to PLC data through the device service and copies the boolean values it reports into
 * the control's shared notification objects: measuring flags and bucket-type flags in
 * bucketRealValueNotify, and alarm flags in Alarm. InitLoadDataChangeBlankingWay and
 * InitLoadOPCAlarm create their subscription groups on a BackgroundWorker through
 * IOPCServer.CreateGroup, handing over a handler delegate that the device service calls later with
 * an Item array. The two switch-based handlers pick the target flag by each item's ClientHandle,
 * while AlarmDataChangeHandler finds the flag by the item's Name through reflection. Every handler
 * writes a value only when the read succeeded and its quality reads "good", so a flag keeps its
 * last good value otherwise. IOPCServer and IDeviceChannel are read inside the workers, so they
 * must be assigned before the Init methods run; if they are not, the failure is only logged.
 */
using DeviceServiceEx.Device;
using System;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows;

namespace OPC.FendaFen.Business.CustomMachine
{
    /// <summary>
    /// 新型自定义高速皮带秤模板
    /// </summary>
    public partial class CustomTemplate : Control
    {
        /// <summary>
        /// 给料信号变量数据订阅变化后的事件处理
        /// </summary>
        /// <param name="subscriptionHandle"></param>
        /// <param name="requestHandle"></param>
        /// <param name="values"></param>
        public void MeasuringSignalsDataChangeHandler(object subscriptionHandle, object requestHandle, Item[] values)
        {
            // The try covers the whole batch, so an exception on one item (for example a null
            // Quality, where ToLower throws) ends the loop for the remaining items; flags already
            // written earlier in the same batch keep their new values.
            try
            {
                // A null array means there is nothing to apply; an empty array simply runs the
                // loop zero times.
                if (values != null)
                {
                    // Items are applied in array order, so if the same handle appears twice in one
                    // batch, the later good reading wins.
                    foreach (var tempItem in values)
                    {
                        // ClientHandle is matched against the hopper-signal offsets cast to int;
                        // offset 000 through 023 feed MeasuringFlag_NO_01 through NO_24, that is
                        // offset n sets flag n+1, and a handle matching no case is ignored.
                        switch (tempItem.ClientHandle)
                        {
                            // Example: an item whose ClientHandle equals the 000 offset updates
                            // MeasuringFlag_NO_01.
                            case (int)Param_Config.CustomTemplateHoppersignalsOffSet.DB206_DBDIntX00_000_Bit03_RV:
                                // Both conditions must hold: ResultID true for a successful read
                                // and a quality that lowercases to "good", so "Good" or "GOOD"
                                // also pass; any other item leaves the flag at its previous value.
                                if (tempItem.ResultID && tempItem.Quality.ToLower() == "good")
                                {
                                    // Only BooleanValue is used, so the item is treated as a
                                    // single bit regardless of any other value it carries.
                                    bucketRealValueNotify.MeasuringFlagStateNotify.MeasuringFlag_NO_01 = tempItem.BooleanValue;
                                }
                                break;
                            // Offset 001 drives flag NO_02; this case and every following one
                            // apply the same good-quality guard.
                            case (int)Param_Config.CustomTemplateHoppersignalsOffSet.DB206_DBDIntX00_001_Bit03_RV:
                                if (tempItem.ResultID && tempItem.Quality.ToLower() == "good")
                                {
                                    bucketRealValueNotify.MeasuringFlagStateNotify.MeasuringFlag_NO_02 = tempItem.BooleanValue;
                                }
                                break;
                            case (int)Param_Config.CustomTemplateHoppersignalsOffSet.DB206_DBDIntX00_002_Bit03_RV:
                                if (tempItem.ResultID && tempItem.Quality.ToLower() == "good")
                                {
                                    bucketRealValueNotify.MeasuringFlagStateNotify.MeasuringFlag_NO_03 = tempItem.BooleanValue;
                                }
                                break;
                            case (int)Param_Config.CustomTemplateHoppersignalsOffSet.DB206_DBDIntX00_003_Bit03_RV:
                                if (tempItem.ResultID && tempItem.Quality.ToLower() == "good")
                                {
                                    bucketRealValueNotify.MeasuringFlagStateNotify.MeasuringFlag_NO_04 = tempItem.BooleanValue;
                                }
                                break;
                            // Offset 004 sets MeasuringFlag_NO_05, continuing the n to n+1
                            // pattern.
                            case (int)Param_Config.CustomTemplateHoppersignalsOffSet.DB206_DBDIntX00_004_Bit03_RV:
                                if (tempItem.ResultID && tempItem.Quality.ToLower() == "good")
                                {
                                    bucketRealValueNotify.MeasuringFlagStateNotify.MeasuringFlag_NO_05 = tempItem.BooleanValue;
                                }
                                break;
                            case (int)Param_Config.CustomTemplateHoppersignalsOffSet.DB206_DBDIntX00_005_Bit03_RV:
                                if (tempItem.ResultID && tempItem.Quality.ToLower() == "good")
                                {
                                    bucketRealValueNotify.MeasuringFlagStateNotify.MeasuringFlag_NO_06 = tempItem.BooleanValue;
                                }
                                break;
                            case (int)Param_Config.CustomTemplateHoppersignalsOffSet.DB206_DBDIntX00_006_Bit03_RV:
                                if (tempItem.ResultID && tempItem.Quality.ToLower() == "good")
                                {
                                    bucketRealValueNotify.MeasuringFlagStateNotify.MeasuringFlag_NO_07 = tempItem.BooleanValue;
                                }
                                break;
                            case (int)Param_Config.CustomTemplateHoppersignalsOffSet.DB206_DBDIntX00_007_Bit03_RV:
                                if (tempItem.ResultID && tempItem.Quality.ToLower() == "good")
                                {
                                    bucketRealValueNotify.MeasuringFlagStateNotify.MeasuringFlag_NO_08 = tempItem.BooleanValue;
                                }
                                break;
                            // Offset 008 maps to MeasuringFlag_NO_09.
                            case (int)Param_Config.CustomTemplateHoppersignalsOffSet.DB206_DBDIntX00_008_Bit03_RV:
                                if (tempItem.ResultID && tempItem.Quality.ToLower() == "good")
                                {
                                    bucketRealValueNotify.MeasuringFlagStateNotify.MeasuringFlag_NO_09 = tempItem.BooleanValue;
                                }
                                break;
                            case (int)Param_Config.CustomTemplateHoppersignalsOffSet.DB206_DBDIntX00_009_Bit03_RV:
                                if (tempItem.ResultID && tempItem.Quality.ToLower() == "good")
                                {
                                    bucketRealValueNotify.MeasuringFlagStateNotify.MeasuringFlag_NO_10 = tempItem.BooleanValue;
                                }
                                break;
                            case (int)Param_Config.CustomTemplateHoppersignalsOffSet.DB206_DBDIntX00_010_Bit03_RV:
                                if (tempItem.ResultID && tempItem.Quality.ToLower() == "good")
                                {
                                    bucketRealValueNotify.MeasuringFlagStateNotify.MeasuringFlag_NO_11 = tempItem.BooleanValue;
                                }
                                break;
                            case (int)Param_Config.CustomTemplateHoppersignalsOffSet.DB206_DBDIntX00_011_Bit03_RV:
                                if (tempItem.ResultID && tempItem.Quality.ToLower() == "good")
                                {
                                    bucketRealValueNotify.MeasuringFlagStateNotify.MeasuringFlag_NO_12 = tempItem.BooleanValue;
                                }
                                break;
                            // Offset 012 maps to MeasuringFlag_NO_13.
                            case (int)Param_Config.CustomTemplateHoppersignalsOffSet.DB206_DBDIntX00_012_Bit03_RV:
                                if (tempItem.ResultID && tempItem.Quality.ToLower() == "good")
                                {
                                    bucketRealValueNotify.MeasuringFlagStateNotify.MeasuringFlag_NO_13 = tempItem.BooleanValue;
                                }
                                break;
                            case (int)Param_Config.CustomTemplateHoppersignalsOffSet.DB206_DBDIntX00_013_Bit03_RV:
                                if (tempItem.ResultID && tempItem.Quality.ToLower() == "good")
                                {
                                    bucketRealValueNotify.MeasuringFlagStateNotify.MeasuringFlag_NO_14 = tempItem.BooleanValue;
                                }
                                break;
                            case (int)Param_Config.CustomTemplateHoppersignalsOffSet.DB206_DBDIntX00_014_Bit03_RV:
                                if (tempItem.ResultID && tempItem.Quality.ToLower() == "good")
                                {
                                    bucketRealValueNotify.MeasuringFlagStateNotify.MeasuringFlag_NO_15 = tempItem.BooleanValue;
                                }
                                break;
                            case (int)Param_Config.CustomTemplateHoppersignalsOffSet.DB206_DBDIntX00_015_Bit03_RV:
                                if (tempItem.ResultID && tempItem.Quality.ToLower() == "good")
                                {
                                    bucketRealValueNotify.MeasuringFlagStateNotify.MeasuringFlag_NO_16 = tempItem.BooleanValue;
                                }
                                break;
                            // Offset 016 maps to MeasuringFlag_NO_17.
                            case (int)Param_Config.CustomTemplateHoppersignalsOffSet.DB206_DBDIntX00_016_Bit03_RV:
                                if (tempItem.ResultID && tempItem.Quality.ToLower() == "good")
                                {
                                    bucketRealValueNotify.MeasuringFlagStateNotify.MeasuringFlag_NO_17 = tempItem.BooleanValue;
                                }
                                break;
                            case (int)Param_Config.CustomTemplateHoppersignalsOffSet.DB206_DBDIntX00_017_Bit03_RV:
                                if (tempItem.ResultID && tempItem.Quality.ToLower() == "good")
                                {
                                    bucketRealValueNotify.MeasuringFlagStateNotify.MeasuringFlag_NO_18 = tempItem.BooleanValue;
                                }
                                break;
                            case (int)Param_Config.CustomTemplateHoppersignalsOffSet.DB206_DBDIntX00_018_Bit03_RV:
                                if (tempItem.ResultID && tempItem.Quality.ToLower() == "good")
                                {
                                    bucketRealValueNotify.MeasuringFlagStateNotify.MeasuringFlag_NO_19 = tempItem.BooleanValue;
                                }
                                break;
                            case (int)Param_Config.CustomTemplateHoppersignalsOffSet.DB206_DBDIntX00_019_Bit03_RV:
                                if (tempItem.ResultID && tempItem.Quality.ToLower() == "good")
                                {
                                    bucketRealValueNotify.MeasuringFlagStateNotify.MeasuringFlag_NO_20 = tempItem.BooleanValue;
                                }
                                break;
                            // Offset 020 maps to MeasuringFlag_NO_21.
                            case (int)Param_Config.CustomTemplateHoppersignalsOffSet.DB206_DBDIntX00_020_Bit03_RV:
                                if (tempItem.ResultID && tempItem.Quality.ToLower() == "good")
                                {
                                    bucketRealValueNotify.MeasuringFlagStateNotify.MeasuringFlag_NO_21 = tempItem.BooleanValue;
                                }
                                break;
                            case (int)Param_Config.CustomTemplateHoppersignalsOffSet.DB206_DBDIntX00_021_Bit03_RV:
                                if (tempItem.ResultID && tempItem.Quality.ToLower() == "good")
                                {
                                    bucketRealValueNotify.MeasuringFlagStateNotify.MeasuringFlag_NO_22 = tempItem.BooleanValue;
                                }
                                break;
                            case (int)Param_Config.CustomTemplateHoppersignalsOffSet.DB206_DBDIntX00_022_Bit03_RV:
                                if (tempItem.ResultID && tempItem.Quality.ToLower() == "good")
                                {
                                    bucketRealValueNotify.MeasuringFlagStateNotify.MeasuringFlag_NO_23 = tempItem.BooleanValue;
                                }
                                break;
                            // Offset 023 is the last handled handle and sets MeasuringFlag_NO_24;
                            // higher handles fall through the switch unchanged.
                            case (int)Param_Config.CustomTemplateHoppersignalsOffSet.DB206_DBDIntX00_023_Bit03_RV:
                                if (tempItem.ResultID && tempItem.Quality.ToLower() == "good")
                                {
                                    bucketRealValueNotify.MeasuringFlagStateNotify.MeasuringFlag_NO_24 = tempItem.BooleanValue;
                                }
                                break;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // The exception is logged under the Notify log type and not rethrown, so the
                // callback always returns normally to the device service.
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Notify);
            }
        }

        /// <summary>
        /// 加载卸料方式信号
        /// </summary>
        private void InitLoadDataChangeBlankingWay()
        {
            // This outer try only sees failures while building or starting the worker; exceptions
            // thrown inside DoWork happen on a thread-pool thread and are handled by the inner try
            // instead.
            try
            {
                // The using block disposes the worker as soon as RunWorkerAsync returns, which is
                // usually before DoWork has finished; disposing a BackgroundWorker does not stop
                // work it has already started.
                using (BackgroundWorker m_Worker = new BackgroundWorker())
                {
                    // DoWork runs off the calling thread, so the possibly slow group creation does
                    // not block the thread that called this method.
                    m_Worker.DoWork += delegate (object send, DoWorkEventArgs args)
                    {
                        try
                        {
                            // Creates a group named "DataChangeBlankingWay" on the current device
                            // channel and registers BlankingWayDataChangeHandler as its callback;
                            // if CreateGroup throws, the assignment is skipped and
                            // IOPCGroupBlankingWay keeps whatever it held before.
                            IOPCGroupBlankingWay = IOPCServer.CreateGroup(IDeviceChannel, "DataChangeBlankingWay", new DeviceServiceEx.NetWork.ReceiveEvent.DataChangeEventHandler(BlankingWayDataChangeHandler));
                        }
                        catch (Exception ex)
                        {
                            // A failed group creation is only logged, so no bucket-type updates
                            // will arrive for this group and the caller is not told.
                            global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Notify);
                        }

                    };
                    // The completion handler is empty, so nothing runs once the group exists and
                    // callers get no signal of success or failure.
                    m_Worker.RunWorkerCompleted += delegate (object send, RunWorkerCompletedEventArgs args)
                    {

                    };
                    // RunWorkerAsync returns at once, so this method finishes before the group is
                    // created and before any callback can fire.
                    m_Worker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                // Logged with the same Notify type as the worker's own failures.
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Notify);
            }
        }

        /// <summary>
        /// 判断卸料方式变化
        /// </summary>
        /// <param name="subscriptionHandle"></param>
        /// <param name="requestHandle"></param>
        /// <param name="values"></param>
        public void BlankingWayDataChangeHandler(object subscriptionHandle, object requestHandle, Item[] values)
        {
            // As in the measuring handler, one throwing item aborts the rest of the batch, but
            // earlier writes stand.
            try
            {
                // A null array is skipped; an empty one does nothing.
                if (values != null)
                {
                    foreach (var tempItem in values)
                    {
                        // Each offset names a byte 000 to 002 and a bit 00 to 07, and the flag
                        // index is byte * 8 + bit + 1; for example DBDIntX001_03_BL gives 1 * 8 +
                        // 3 + 1 = 12, so it sets BucketType_NO_12.
                        switch (tempItem.ClientHandle)
                        {
                            case (int)Param_Config.CustomTemplateBlankingWayOffSet.DBDIntX000_00_BL:
                                // Only successful reads with quality "good" in any letter case
                                // update a bucket type; other items leave the stored value as it
                                // was.
                                if (tempItem.ResultID && tempItem.Quality.ToLower() == "good")
                                {
                                    // Byte 000, bit 00 gives index 0 * 8 + 0 + 1 = 1, stored in
                                    // BucketParameterNotify rather than in the measuring-flag
                                    // object.
                                    bucketRealValueNotify.BucketParameterNotify.BucketType_NO_01 = tempItem.BooleanValue;
                                }                                
                                break;
                            case (int)Param_Config.CustomTemplateBlankingWayOffSet.DBDIntX000_01_BL:
                                if (tempItem.ResultID && tempItem.Quality.ToLower() == "good")
                                {
                                    bucketRealValueNotify.BucketParameterNotify.BucketType_NO_02 = tempItem.BooleanValue;
                                }
                                break;
                            case (int)Param_Config.CustomTemplateBlankingWayOffSet.DBDIntX000_02_BL:
                                if (tempItem.ResultID && tempItem.Quality.ToLower() == "good")
                                {
                                    bucketRealValueNotify.BucketParameterNotify.BucketType_NO_03 = tempItem.BooleanValue;
                                }
                                break;
                            case (int)Param_Config.CustomTemplateBlankingWayOffSet.DBDIntX000_03_BL:
                                if (tempItem.ResultID && tempItem.Quality.ToLower() == "good")
                                {
                                    bucketRealValueNotify.BucketParameterNotify.BucketType_NO_04 = tempItem.BooleanValue;
                                }
                                break;
                            // Byte 000, bit 04 gives 0 * 8 + 4 + 1 = 5, hence BucketType_NO_05.
                            case (int)Param_Config.CustomTemplateBlankingWayOffSet.DBDIntX000_04_BL:
                                if (tempItem.ResultID && tempItem.Quality.ToLower() == "good")
                                {
                                    bucketRealValueNotify.BucketParameterNotify.BucketType_NO_05 = tempItem.BooleanValue;
                                }
                                break;
                            case (int)Param_Config.CustomTemplateBlankingWayOffSet.DBDIntX000_05_BL:
                                if (tempItem.ResultID && tempItem.Quality.ToLower() == "good")
                                {
                                    bucketRealValueNotify.BucketParameterNotify.BucketType_NO_06 = tempItem.BooleanValue;
                                }
                                break;
                            case (int)Param_Config.CustomTemplateBlankingWayOffSet.DBDIntX000_06_BL:
                                if (tempItem.ResultID && tempItem.Quality.ToLower() == "good")
                                {
                                    bucketRealValueNotify.BucketParameterNotify.BucketType_NO_07 = tempItem.BooleanValue;
                                }
                                break;
                            // Bit 07 of byte 000 is the last bit of the first byte and gives
                            // BucketType_NO_08.
                            case (int)Param_Config.CustomTemplateBlankingWayOffSet.DBDIntX000_07_BL:
                                if (tempItem.ResultID && tempItem.Quality.ToLower() == "good")
                                {
                                    bucketRealValueNotify.BucketParameterNotify.BucketType_NO_08 = tempItem.BooleanValue;
                                }
                                break;
                            // The second byte starts here: 1 * 8 + 0 + 1 = 9, so bit 00 of byte
                            // 001 sets BucketType_NO_09.
                            case (int)Param_Config.CustomTemplateBlankingWayOffSet.DBDIntX001_00_BL:
                                if (tempItem.ResultID && tempItem.Quality.ToLower() == "good")
                                {
                                    bucketRealValueNotify.BucketParameterNotify.BucketType_NO_09 = tempItem.BooleanValue;
                                }
                                break;
                            case (int)Param_Config.CustomTemplateBlankingWayOffSet.DBDIntX001_01_BL:
                                if (tempItem.ResultID && tempItem.Quality.ToLower() == "good")
                                {
                                    bucketRealValueNotify.BucketParameterNotify.BucketType_NO_10 = tempItem.BooleanValue;
                                }
                                break;
                            case (int)Param_Config.CustomTemplateBlankingWayOffSet.DBDIntX001_02_BL:
                                if (tempItem.ResultID && tempItem.Quality.ToLower() == "good")
                                {
                                    bucketRealValueNotify.BucketParameterNotify.BucketType_NO_11 = tempItem.BooleanValue;
                                }
                                break;
                            case (int)Param_Config.CustomTemplateBlankingWayOffSet.DBDIntX001_03_BL:
                                if (tempItem.ResultID && tempItem.Quality.ToLower() == "good")
                                {
                                    bucketRealValueNotify.BucketParameterNotify.BucketType_NO_12 = tempItem.BooleanValue;
                                }
                                break;
                            // Byte 001, bit 04 gives 1 * 8 + 4 + 1 = 13.
                            case (int)Param_Config.CustomTemplateBlankingWayOffSet.DBDIntX001_04_BL:
                                if (tempItem.ResultID && tempItem.Quality.ToLower() == "good")
                                {
                                    bucketRealValueNotify.BucketParameterNotify.BucketType_NO_13 = tempItem.BooleanValue;
                                }
                                break;
                            case (int)Param_Config.CustomTemplateBlankingWayOffSet.DBDIntX001_05_BL:
                                if (tempItem.ResultID && tempItem.Quality.ToLower() == "good")
                                {
                                    bucketRealValueNotify.BucketParameterNotify.BucketType_NO_14 = tempItem.BooleanValue;
                                }
                                break;
                            case (int)Param_Config.CustomTemplateBlankingWayOffSet.DBDIntX001_06_BL:
                                if (tempItem.ResultID && tempItem.Quality.ToLower() == "good")
                                {
                                    bucketRealValueNotify.BucketParameterNotify.BucketType_NO_15 = tempItem.BooleanValue;
                                }
                                break;
                            case (int)Param_Config.CustomTemplateBlankingWayOffSet.DBDIntX001_07_BL:
                                if (tempItem.ResultID && tempItem.Quality.ToLower() == "good")
                                {
                                    bucketRealValueNotify.BucketParameterNotify.BucketType_NO_16 = tempItem.BooleanValue;
                                }
                                break;
                            // The third byte starts here: 2 * 8 + 0 + 1 = 17, so BucketType_NO_17.
                            case (int)Param_Config.CustomTemplateBlankingWayOffSet.DBDIntX002_00_BL:
                                if (tempItem.ResultID && tempItem.Quality.ToLower() == "good")
                                {
                                    bucketRealValueNotify.BucketParameterNotify.BucketType_NO_17 = tempItem.BooleanValue;
                                }
                                break;
                            case (int)Param_Config.CustomTemplateBlankingWayOffSet.DBDIntX002_01_BL:
                                if (tempItem.ResultID && tempItem.Quality.ToLower() == "good")
                                {
                                    bucketRealValueNotify.BucketParameterNotify.BucketType_NO_18 = tempItem.BooleanValue;
                                }
                                break;
                            case (int)Param_Config.CustomTemplateBlankingWayOffSet.DBDIntX002_02_BL:
                                if (tempItem.ResultID && tempItem.Quality.ToLower() == "good")
                                {
                                    bucketRealValueNotify.BucketParameterNotify.BucketType_NO_19 = tempItem.BooleanValue;
                                }
                                break;
                            case (int)Param_Config.CustomTemplateBlankingWayOffSet.DBDIntX002_03_BL:
                                if (tempItem.ResultID && tempItem.Quality.ToLower() == "good")
                                {
                                    bucketRealValueNotify.BucketParameterNotify.BucketType_NO_20 = tempItem.BooleanValue;
                                }
                                break;
                            // Byte 002, bit 04 gives 2 * 8 + 4 + 1 = 21.
                            case (int)Param_Config.CustomTemplateBlankingWayOffSet.DBDIntX002_04_BL:
                                if (tempItem.ResultID && tempItem.Quality.ToLower() == "good")
                                {
                                    bucketRealValueNotify.BucketParameterNotify.BucketType_NO_21 = tempItem.BooleanValue;
                                }
                                break;
                            case (int)Param_Config.CustomTemplateBlankingWayOffSet.DBDIntX002_05_BL:
                                if (tempItem.ResultID && tempItem.Quality.ToLower() == "good")
                                {
                                    bucketRealValueNotify.BucketParameterNotify.BucketType_NO_22 = tempItem.BooleanValue;
                                }
                                break;
                            case (int)Param_Config.CustomTemplateBlankingWayOffSet.DBDIntX002_06_BL:
                                if (tempItem.ResultID && tempItem.Quality.ToLower() == "good")
                                {
                                    bucketRealValueNotify.BucketParameterNotify.BucketType_NO_23 = tempItem.BooleanValue;
                                }
                                break;
                            // Byte 002, bit 07 gives 2 * 8 + 7 + 1 = 24, the highest index
                            // handled; handles beyond it match no case.
                            case (int)Param_Config.CustomTemplateBlankingWayOffSet.DBDIntX002_07_BL:
                                if (tempItem.ResultID && tempItem.Quality.ToLower() == "good")
                                {
                                    bucketRealValueNotify.BucketParameterNotify.BucketType_NO_24 = tempItem.BooleanValue;
                                }
                                break;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Logged and swallowed, so the service's callback never sees the exception.
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Notify);
            }
        }

        /// <summary>
        /// 加载报警信号
        /// </summary>
        private void InitLoadOPCAlarm()
        {
            // Same pattern as the blanking-way loader: the outer try guards only the worker's
            // setup and start.
            try
            {
                // The worker is disposed right after starting; the group creation in DoWork still
                // runs to completion.
                using (BackgroundWorker m_Worker = new BackgroundWorker())
                {
                    // Group creation happens on a thread-pool thread, away from the caller.
                    m_Worker.DoWork += delegate (object send, DoWorkEventArgs args)
                    {
                        try
                        {
                            // Creates the group named "Alarm" with AlarmDataChangeHandler as its
                            // callback and keeps it in IOPCGroupAlarm; on failure the field is not
                            // assigned.
                            IOPCGroupAlarm = IOPCServer.CreateGroup(IDeviceChannel, "Alarm", new DeviceServiceEx.NetWork.ReceiveEvent.DataChangeEventHandler(AlarmDataChangeHandler));
                        }
                        catch (Exception ex)
                        {
                            // A failure here means alarm flags stop being updated from this group,
                            // with only this log entry to show it.
                            global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Notify);
                        }

                    };
                    // Nothing is done on completion, so callers cannot wait for or check the alarm
                    // group.
                    m_Worker.RunWorkerCompleted += delegate (object send, RunWorkerCompletedEventArgs args)
                    {

                    };
                    // Returns immediately; the group is created asynchronously.
                    m_Worker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                // Covers only exceptions raised before or while starting the worker.
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Notify);
            }
        }

        /// <summary>
        /// 报警信号变化，写入同名的报警标识
        /// </summary>
        public void AlarmDataChangeHandler(object subscriptionHandle, object requestHandle, Item[] values)
        {
            // An exception from any item, such as a null Alarm or a property that cannot be set,
            // aborts the remaining items in this batch.
            try
            {
                // Null arrays are ignored; an empty array does nothing.
                if (values != null)
                {
                    foreach (var tempItem in values)
                    {
                        // Each item carries the name of the Alarm flag it drives, for example
                        // MeteringTimeout_NO_1 or EmergencyStop. Items with no such bool flag, a
                        // failed read or a quality other than "good" are skipped.
                        System.Reflection.PropertyInfo pi = Alarm.GetType().GetProperty(tempItem.Name);
                        // The pi != null check comes first so unknown names are skipped without
                        // error; GetProperty matches names case-sensitively, looks only at public
                        // members, and searches the runtime type of Alarm, so properties of a
                        // derived type are found too.
                        if (pi != null && pi.PropertyType == typeof(bool) && tempItem.ResultID && tempItem.Quality.ToLower() == "good")
                        {
                            // The bool type check ensures BooleanValue fits the property; a
                            // matching bool property without a public setter would throw here and
                            // end the batch through the catch below.
                            pi.SetValue(Alarm, tempItem.BooleanValue, null);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged under Notify and not rethrown, so the callback returns normally even
                // after a failed item.
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Notify);
            }
        }
    }
}
