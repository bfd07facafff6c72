/*
 * Drives a weighing machine's controller through OPC groups and handshake objects. It writes a
 * pause or resume flag and an auto/manual flag, starts the system, copies live scale readings into
 * MeasuringRealValue, and downloads a formula covering conduit serials 1 to 12. Each write runs on
 * a Task. A busy flag (isPause, isAuto_Manual, isFormulaWrite) is cleared when the write starts
 * and set back by the matching AsyncWriteComplete handler or a failure path. The formula download
 * follows the PLC's handshake: both signals ON, then ReceiveON, then either FormulaWrite or
 * GetRequestOFF, then ReceiveOFF. A failed write or an expired DountdownFormula leads to another
 * FormulaWrite with the same list and flag.
 */
using AutoScale.Model;
using Common;
using DeviceServiceEx;
using DeviceServiceEx.Device;
using DeviceServiceEx.Handshake;
using DeviceServiceEx.NetWork.ReceiveEvent;
using OPC.FendaFen.Business.Common.SystemManage;
using OPC.FendaFen.Business.CustomModel;
using OPC.FendaFen.Business.PropertyUI;
using OPC.FendaFen.Business.SystemConfig;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Timer = System.Timers.Timer;

namespace OPC.FendaFen.Business.CustomMachine
{
    using SystemEnum = OPC.FendaFen.Business.Common.SystemManage.SystemEnum;

   public partial class CustomTemplate : Control
    {
        #region 暂停 手自动参数

       /// <summary>
       /// OPC暂停
       /// </summary>
       /// <param name="value"></param>
       public void Pause(bool value)
       {
           try
           {
               // isPause true means no pause write is in flight. While one is pending, further
               // calls are logged and dropped. The flag is cleared inside the task and set back by
               // a failed AsyncWrite, the completion handler, a faulted task or the catch below.
               if (!isPause)
               {
                   // Builds a fresh one-line ArrayList, since WriteReadmeLog takes its lines in
                   // that form; the call then returns without queuing the requested value.
                   arrLog = new ArrayList();
                   arrLog.Add("写入暂停值过程中........");
                   Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FENDAFEN);
                   return;
               }
                // The write runs on its own Task, so Pause returns before AsyncWrite is issued;
                // the outcome is known only when the completion handler runs.
                Task t=new Task(() =>
                {
                    // From here until a completion or failure path sets it back, every further
                    // Pause call takes the early-return branch above.
                    this.isPause = false;
                   // The item with ClientHandle 1 carries the pause value. If the group has no
                   // such item, FirstOrDefault returns null and the assignment throws, which
                   // faults the task and lets the continuation below restore the flag.
                   IOPCGroupPause.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 1).Value = value;
                   // The request handle is the group's TransactionID for a pause and TransactionID + 1
                   // for a resume; the completion handler compares against it to choose the new state.
                   ResultInfo resultInfo = this.IOPCGroupPause.AsyncWrite(this.IOPCGroupPause.DeviceGroup.TransactionID + (value ? 0 : 1));
                   // When AsyncWrite reports failure, the flag is restored right away so that a
                   // later Pause call can try again.
                   if (!resultInfo.suceess)
                   {
                       this.isPause = true;
                   }
                });
               // OnlyOnFaulted means this runs only when the task body threw; it unblocks Pause
               // and logs the task's AggregateException.
               t.ContinueWith(f => { this.isPause = true; Log.GetIns().WriteErrorLog(f.Exception, Log.LogType.SYSTEM); }, TaskContinuationOptions.OnlyOnFaulted);
               // Exceptions thrown inside the task do not reach the catch below; that catch sees
               // only errors from building or starting the task.
               t.Start();
           }
           catch (Exception ex)
           {
               // Restores the flag so that a failure to start the task does not leave Pause
               // blocked.
               this.isPause = true;
               Log.GetIns().WriteErrorLog(ex, Log.LogType.SYSTEM);
           }
       }

       /// <summary>
       /// Turns the pause group's write result into a new MState, choosing pause or running by
       /// comparing the returned handle with the group's current TransactionID.
       /// </summary>
       private void IOPCGroupPause_AsyncWriteComplete(DeviceServiceEx.Device.Item[] ItemValues, object requestHandle)
       {
           try
           {
               // The flag is restored first, so any outcome, including an exception further down,
               // unblocks Pause again.
               this.isPause = true;
               int transactionID = 0;
               // If requestHandle does not parse, transactionID stays 0, and the branch below
               // treats the write as a resume unless TransactionID is also 0; a null requestHandle
               // throws on ToString and is only logged.
               int.TryParse(requestHandle.ToString(), out transactionID);
               // Success requires a non-null array whose items all have ResultID true; an empty
               // array also counts as success, and any failure leaves MState unchanged.
               if (ItemValues != null &&
                   ItemValues.Where(v => !v.ResultID).Count() == 0)
               {
                   // Example: a write sent with handle 100 while TransactionID is still 100 is
                   // taken as a pause; handle 101 falls to the else branch and is taken as a
                   // resume.
                   if (transactionID == this.IOPCGroupPause.DeviceGroup.TransactionID)
                   {
                       arrLog = new ArrayList();
                       arrLog.Add("PC 暂停 True 成功");
                       Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FENDAFEN);
                       // The state becomes Pause only after the controller acknowledged the pause
                       // write with the pause handle.
                       MState = SystemEnum.RunningState.Pause;
                   }
                   else
                   {
                       arrLog = new ArrayList();
                       arrLog.Add("PC 暂停 False 成功");
                       Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FENDAFEN);
                       // Any handle that does not equal the current TransactionID lands here, so
                       // the state is set to RUNNING.
                       MState = SystemEnum.RunningState.RUNNING;
                   }
               }
               else
               {
               }
           }
           catch (Exception ex)
           {
               // Exceptions are logged and swallowed; isPause was already restored at the top of
               // the try.
               Log.GetIns().WriteErrorLog(ex, Log.LogType.SYSTEM);
           }

       }

       /// <summary>
       /// 初始化加载
       /// </summary>
       private void InitLoadAuto_Maual()
       {
           // Creates the auto/manual group on a BackgroundWorker thread, so this method returns
           // before IOPCGroupAuto_Manual is assigned; if Auto_Maunal runs before then, its task
           // dereferences the field while it is still unset.
           try
           {
               // The using block ends right after RunWorkerAsync has queued the DoWork delegate.
               using (BackgroundWorker worker = new BackgroundWorker())
               {
                   worker.DoWork += delegate(object send, DoWorkEventArgs args)
                   {
                       try
                       {
                           // The group is looked up by the string form of the enum member, and its
                           // completion handler is attached only after creation succeeds.
                           IOPCGroupAuto_Manual = IOPCServer.CreateGroup(IDeviceChannel, SystemEnum.DataBlockPointNameChinese.PCControlAuto_Manual.ToString());
                           IOPCGroupAuto_Manual.AsyncWriteComplete += new AsyncWriteCompleteEventHandler(IOPCGroupAuto_Manual_AsyncWriteComplete);
                       }
                       catch (Exception ex)
                       {
                           // If creation fails, the error is logged and the group field keeps its
                           // previous value.
                           Log.GetIns().WriteErrorLog(ex, Log.LogType.SYSTEM);
                       }
                   };
                   // Nothing is done on completion, because DoWork catches and logs its own
                   // exceptions.
                   worker.RunWorkerCompleted += delegate(object send, RunWorkerCompletedEventArgs args)
                   {
                   };
                   // Starts DoWork on a thread-pool thread.
                   worker.RunWorkerAsync();
               }
           }
           catch (Exception ex)
           {
               Log.GetIns().WriteErrorLog(ex, Log.LogType.SYSTEM);
           }
       }

       /// <summary>
       /// Writes the auto/manual value to item 1 of its group without a request handle. It only
       /// clears isAuto_Manual and never reads it, so each call issues a write even while an
       /// earlier write is pending.
       /// </summary>
       private void Auto_Maunal(bool value)
       {
           try
           {
               // Unlike Pause and FormulaWrite, this task has no faulted continuation, so an
               // exception inside it is not logged and the flag stays false until a completion
               // arrives.
               Task t = new Task(() =>
               {
                   this.isAuto_Manual = false;
                   // ClientHandle 1 is the auto/manual point; a missing item makes FirstOrDefault
                   // return null and the assignment throw inside the task.
                   IOPCGroupAuto_Manual.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 1).Value = value;
                   // The returned ResultInfo is not checked, so a rejected write leaves
                   // isAuto_Manual false.
                   ResultInfo resultInfo = this.IOPCGroupAuto_Manual.AsyncWrite();
               });
               // Starts the write on the default scheduler and returns at once.
               t.Start();
           }
           catch (Exception ex)
           {
               // Reached only if creating or starting the task throws; the flag is restored and
               // the error logged.
               this.isAuto_Manual = true;
               Log.GetIns().WriteErrorLog(ex, Log.LogType.SYSTEM);
           }
       }

       /// <summary>
       /// Completion of an auto/manual write: it unblocks the flag and logs success when every item
       /// reports ResultID true.
       /// </summary>
       private void IOPCGroupAuto_Manual_AsyncWriteComplete(DeviceServiceEx.Device.Item[] ItemValues, object requestHandle)
       {
           try
           {
               // The flag is restored before anything that might throw.
               this.isAuto_Manual = true;
               int transactionID = 0;
               int.TryParse(requestHandle.ToString(), out transactionID);
               // A null array or any item with ResultID false skips the success log; nothing else
               // changes.
               if (ItemValues != null &&
                   ItemValues.Where(v => !v.ResultID).Count() == 0)
               {
                   // The success message is the only effect; no state field is changed here.
                   arrLog = new ArrayList();
                   arrLog.Add("PC手自动切换 成功");
                   Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FENDAFEN);
               }
               else
               {
               }
           }
           catch (Exception ex)
           {
               // Exceptions here are logged only.
               Log.GetIns().WriteErrorLog(ex, Log.LogType.SYSTEM);
           }

       }



       #endregion

        /// <summary>
       /// 初始化加载OPCScaleRealValue
        /// </summary>
       /// 获取公斤秤实时计量的值
       private void InitLoadOPCScaleRealValue()
       {
           // Creates the real-value group on a BackgroundWorker, passing
           // ScaleRealValueDataChangeHandler at creation, so readings start flowing only once
           // DoWork finishes.
           try
           {
               using (BackgroundWorker worker = new BackgroundWorker())
               {
                   worker.DoWork += delegate(object send, DoWorkEventArgs args)
                   {
                       try
                       {
                           // The data-change handler is supplied to CreateGroup itself rather than
                           // attached afterwards.
                           IOPCGroupScaleRealValue = IOPCServer.CreateGroup(IDeviceChannel, SystemEnum.DataBlockPointNameChinese.ScaleRealValue.ToString(), new DataChangeEventHandler(ScaleRealValueDataChangeHandler));
                       }
                       catch (Exception ex)
                       {
                           // If creation fails, no data-change handler is registered and scale
                           // values are never updated.
                           Log.GetIns().WriteErrorLog(ex, Log.LogType.SYSTEM);
                       }
                   };
                   worker.RunWorkerCompleted += delegate(object send, RunWorkerCompletedEventArgs args)
                   {
                   };
                   worker.RunWorkerAsync();
               }
           }
           catch (Exception ex)
           {
               Log.GetIns().WriteErrorLog(ex, Log.LogType.SYSTEM);
           }
       }

       /// <summary>
       /// Copies live scale readings into the MeasuringRealValue object. For each item,
       /// ClientHandle 1 to 12 picks a property by name, and a good reading is stored scaled by its
       /// DecimalDigit. Example: ClientHandle 3, DecimalValue 12345 and DecimalDigit 2 set
       /// ScaleRealValue on the property named for MeasuringScaleRealValue_NO_03 to 123.45.
       /// </summary>
       public void ScaleRealValueDataChangeHandler(object subscriptionHandle, object requestHandle, DeviceServiceEx.Device.Item[] values)
       {
           try
           {
               // A null batch is ignored; an empty array simply runs the loop zero times.
               if (values != null)
               {
                   // Reflection uses the runtime type of MeasuringRealValue; if it is null,
                   // GetType throws and the whole batch is only logged.
                   Type t = MeasuringRealValue.GetType();
                   PropertyInfo property;
                   foreach (DeviceServiceEx.Device.Item item in values)
                   {
                       // Reset for each item, so that a ClientHandle outside 1 to 12 leaves
                       // property null and the item is skipped.
                       property = null;
                       // Handles map one to one onto the twelve numbered property names; there is
                       // no default case.
                       switch (item.ClientHandle)
                       {
                           case 1:
                               // Each case scans every public property of the type for one whose
                               // name equals the enum member's string, so a renamed property or
                               // enum member silently turns that scale off.
                               property = t.GetProperties().FirstOrDefault(x => x.Name == SystemEnum.SetPropertyNamePLCPointNoChinese.MeasuringScaleRealValue_NO_01.ToString());
                               break;
                           case 2:
                               property = t.GetProperties().FirstOrDefault(x => x.Name == SystemEnum.SetPropertyNamePLCPointNoChinese.MeasuringScaleRealValue_NO_02.ToString());
                               break;
                           case 3:
                               property = t.GetProperties().FirstOrDefault(x => x.Name == SystemEnum.SetPropertyNamePLCPointNoChinese.MeasuringScaleRealValue_NO_03.ToString());
                               break;
                           case 4:
                               property = t.GetProperties().FirstOrDefault(x => x.Name == SystemEnum.SetPropertyNamePLCPointNoChinese.MeasuringScaleRealValue_NO_04.ToString());
                               break;
                           case 5:
                               property = t.GetProperties().FirstOrDefault(x => x.Name == SystemEnum.SetPropertyNamePLCPointNoChinese.MeasuringScaleRealValue_NO_05.ToString());
                               break;
                           case 6:
                               property = t.GetProperties().FirstOrDefault(x => x.Name == SystemEnum.SetPropertyNamePLCPointNoChinese.MeasuringScaleRealValue_NO_06.ToString());
                               break;
                           case 7:
                               property = t.GetProperties().FirstOrDefault(x => x.Name == SystemEnum.SetPropertyNamePLCPointNoChinese.MeasuringScaleRealValue_NO_07.ToString());
                               break;
                           case 8:
                               property = t.GetProperties().FirstOrDefault(x => x.Name == SystemEnum.SetPropertyNamePLCPointNoChinese.MeasuringScaleRealValue_NO_08.ToString());
                               break;
                           case 9:
                               property = t.GetProperties().FirstOrDefault(x => x.Name == SystemEnum.SetPropertyNamePLCPointNoChinese.MeasuringScaleRealValue_NO_09.ToString());
                               break;
                           case 10:
                               property = t.GetProperties().FirstOrDefault(x => x.Name == SystemEnum.SetPropertyNamePLCPointNoChinese.MeasuringScaleRealValue_NO_10.ToString());
                               break;
                           case 11:
                               property = t.GetProperties().FirstOrDefault(x => x.Name == SystemEnum.SetPropertyNamePLCPointNoChinese.MeasuringScaleRealValue_NO_11.ToString());
                               break;
                           case 12:
                               property = t.GetProperties().FirstOrDefault(x => x.Name == SystemEnum.SetPropertyNamePLCPointNoChinese.MeasuringScaleRealValue_NO_12.ToString());
                               break;
                       }
                       // A handle whose property was not found is skipped without logging.
                       if (property != null)
                       {
                           // The property must hold a MeasuringScaleRealValueNotify; any other
                           // type fails the cast, and a null value throws when assigned below.
                           // Either exception ends processing of the remaining items in this
                           // batch.
                           MeasuringScaleRealValueNotify objMeasuringScaleRealValue = (MeasuringScaleRealValueNotify)(property.GetValue(MeasuringRealValue, null));
                           // Only items with ResultID true and Quality equal to "good", ignoring
                           // case, update the value; a null Quality throws and aborts the batch.
                           if (item.ResultID && item.Quality.ToLower() == "good")
                           {
                               // The division is done in double and converted to decimal through
                               // its string form. A result that ToString renders in exponent
                               // notation, such as 0.00001 shown as 1E-05, makes decimal.Parse
                               // throw and ends the batch.
                               objMeasuringScaleRealValue.ScaleRealValue =
                                    decimal.Parse((item.DecimalValue / Math.Pow(10, item.DecimalDigit)).ToString());//小数位数可以在应用程序中进行更改
                           }
                       }
                   }
               }
           }
           catch (Exception ex)
           {
               // Any exception from the loop is logged, and items after the failing one in the
               // same batch are not applied.
               Log.GetIns().WriteErrorLog(ex, Log.LogType.SYSTEM);
           }
       }
       #region 系统启动
        /// <summary>
        ///初始化加载SystemRun
        /// </summary>
       private void InitLoadSystemRun()
       {
           // Builds the PC-initiated SystemRun handshake on a BackgroundWorker; SystemRun checks
           // the field for null because this may not have finished yet.
           try
           {
               using (BackgroundWorker worker = new BackgroundWorker())
               {
                   worker.DoWork += delegate(object send, DoWorkEventArgs args)
                   {
                       try
                       {
                           // Creation goes through the server with the channel and the enum
                           // member's string as the block name.
                           IPCRequestHandshakeSystemRun = IOPCServer.CreatePCRequestHandshake(IDeviceChannel, SystemEnum.HandShareDataBlockNameChinese.SystemRun.ToString());
                           // Completion is routed to
                           // IPCRequestHandshakeSystemRun_DeviceActionComplete, which moves the
                           // machine to RUNNING.
                           IPCRequestHandshakeSystemRun.DeviceActionComplete += new DeviceActionEventArgs(IPCRequestHandshakeSystemRun_DeviceActionComplete);
                       }
                       catch(Exception ex)
                       {
                           Log.GetIns().WriteErrorLog(ex, Log.LogType.SYSTEM);
                       }
                   };
                   // Nothing is done on completion, because DoWork catches and logs its own
                   // exceptions.
                   worker.RunWorkerCompleted += delegate(object send, RunWorkerCompletedEventArgs args)
                   {
                   };
                   worker.RunWorkerAsync();
               }
           }
           catch (Exception ex)
           {
               Log.GetIns().WriteErrorLog(ex, Log.LogType.SYSTEM);
           }
       }
       /// <summary>
        /// 系统启动
       /// </summary>
        private void SystemRun()
       {
           // Asks the device to start by firing the SystemRun handshake; the state change happens
           // later, in the completion handler.
           try
           {
               // If the handshake has not been created, because initialisation is still running or
               // failed, the call does nothing and logs nothing.
               if (IPCRequestHandshakeSystemRun != null)
               {
                   // The task body catches its own exceptions, so the task does not fault and no
                   // continuation is needed.
                   Task t = new Task(() =>
                   {
                       try
                       {
                           arrLog = new ArrayList();
                           arrLog.Add("PC 启动设备");
                           Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FENDAFEN);
                           // DeviceAction starts the handshake; its completion arrives through
                           // DeviceActionComplete, not through a return value.
                           IPCRequestHandshakeSystemRun.DeviceAction();
                       }
                       catch (Exception ex)
                       {
                           Log.GetIns().WriteErrorLog(ex, Log.LogType.SYSTEM);
                       }
                   });
                   t.Start();
               }
           }
           catch (Exception ex)
           {
               Log.GetIns().WriteErrorLog(ex, Log.LogType.SYSTEM);
           }
       }

       /// <summary>
       /// Runs once the start handshake completes: it resets the measuring flag, closes out the
       /// last queued batch, refills the scheduling models, and only then reports RUNNING.
       /// </summary>
       void IPCRequestHandshakeSystemRun_DeviceActionComplete(object ActionEventArgs)
       {
           try
           {
               arrLog = new ArrayList();
               arrLog.Add("PC 启动设备 Complete");
               Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FENDAFEN);
               // Measuring restarts from MeasuringDefault before the queue is touched.
               CurrentMeasuringFlag = SystemEnum.NextMeasuringEnum.MeasuringDefault;
               // LastOrDefault gives null when QueueWorkBatchs is empty, and that null is passed
               // on to UpdateEndQueue.
               UpdateEndQueue(QueueWorkBatchs.LastOrDefault(),true);
               // Called after the end-queue update, so it works on the queue as just updated.
               AddMSScaleSchedulingModelsIn();    
               // MState changes only if every earlier step succeeded; if one throws, the catch
               // logs and the previous state stays.
               MState = SystemEnum.RunningState.RUNNING;
           }
           catch (Exception ex)
           {
               Log.GetIns().WriteErrorLog(ex, Log.LogType.SYSTEM);
           }
       }
       #endregion

       #region 配方下载

      /// <summary>
      ///  初始化加载OPCALDataChange
      /// </summary>
       private void InitLoadOPCFormula()
       {
           // Unlike the other init methods, this runs synchronously on the caller's thread and
           // wires the whole formula download: the PLC request handshake, the formula group and
           // the retry countdown.
           try
           {
               //PLC to PC配方交握校验 信号OFF
               IPLCRepuestHandshakeFormula = IOPCServer.CreatePLCRepuestHandshake(IDeviceChannel, SystemEnum.HandShareDataBlockNameChinese.PCHandShakeFormula.ToString());
               // Both PLC signals ON starts the exchange; the handler answers with ReceiveON.
               IPLCRepuestHandshakeFormula.DeviceActionComplete += new DeviceActionEventArgs(IPLCRepuestHandshakeFormula_DeviceActionComplete);
               // Last step of the exchange, after the PC signal has been written OFF.
               IPLCRepuestHandshakeFormula.ReceiveOFFComplete += new DeviceActionEventArgs(IPLCRepuestHandshakeFormula_ReceiveOFFComplete);
               // After the PC signal is ON, this handler decides whether to write the formula or
               // to go straight to waiting for request OFF.
               IPLCRepuestHandshakeFormula.ReceiveONComplete += new DeviceActionEventArgs(IPLCRepuestHandshakeFormula_ReceiveONComplete);
               // Once the PLC drops its request, this handler writes the PC signal OFF.
               IPLCRepuestHandshakeFormula.RequestOFFComplete += new DeviceActionEventArgs(IPLCRepuestHandshakeFormula_RequestOFFComplete);
               // The attached handler is empty, so this event has no effect.
               IPLCRepuestHandshakeFormula.StartOFFComplete += new DeviceActionEventArgs(IPLCRepuestHandshakeFormula_StartOFFComplete);
               //下载PLC计量值OPC组
               IOPCGroupFormula = IOPCServer.CreateGroup(IDeviceChannel, SystemEnum.DataBlockPointNameChinese.Formula.ToString());
               // Write results, including the failure branch that retries, go through
               // IOPCGroupFormula_AsyncWriteComplete.
               IOPCGroupFormula.AsyncWriteComplete += new AsyncWriteCompleteEventHandler(IOPCGroupFormula_AsyncWriteComplete);
               //初始化加载下载超时
               //PLC Request信号获取不正常 定时
               DountdownFormula = new Dountdown(90);
               // Started after each accepted formula write and stopped by its completion; if it
               // expires first, its handler issues the same write again.
               DountdownFormula.TimeElapsedComplete += new DountdownEventArgs(DountdownFormula_TimeElapsedComplete);
           }
           catch (Exception ex)
           {
               Log.GetIns().WriteErrorLog(ex, Log.LogType.SYSTEM);
           }
       }

       //PLC to PC配方交握校验 信号同时ON Complete
       void IPLCRepuestHandshakeFormula_DeviceActionComplete(object ActionEventArgs)
       {
           // First step of the PLC-initiated exchange: it logs and answers by setting the PC
           // receive signal ON, and the flow continues in ReceiveONComplete.
           try
           {
               arrLog = new ArrayList();
               arrLog.Add("PLC 配方下载点位同时ON");
               Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FENDAFEN);
               arrLog = new ArrayList();
               arrLog.Add("开始写入PC 配方交握 TRUE");
               Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FENDAFEN);
               // Only starts the write; nothing more happens here until ReceiveONComplete fires.
               IPLCRepuestHandshakeFormula.ReceiveON();
           }
           catch (Exception ex)
           {
               Log.GetIns().WriteErrorLog(ex, Log.LogType.SYSTEM);
           }
       }

       //PLC to PC配方交握校验 信号ON Complete
       void IPLCRepuestHandshakeFormula_ReceiveONComplete(object ActionEventArgs)
       {
           // Chooses the next step of the exchange: write the formula if the current work order is
           // waiting for one, or otherwise move straight on to waiting for the PLC request to
           // drop.
           try
           {
               arrLog = new ArrayList();
               arrLog.Add("PC 配方下载信号开始写入 True 成功");
               Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FENDAFEN);
               // Having no current work order is treated the same as having nothing to download.
               if (CurrentWorkOrder != null)
               {
                   // Only orders in the WaitDownLoadFormula state get a formula written; any other
                   // state skips to request OFF.
                   if (CurrentWorkOrder.WorkOrderMeasuring == SystemEnum.WorkOrderMeasuring.WaitDownLoadFormula)
                   {
                       arrLog = new ArrayList();
                       arrLog.Add("当前需要下载配方，开始写入配方");
                       Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FENDAFEN);
                       // Called with the default flag 0, meaning automatic. If listBucketFormulas
                       // is null, FormulaWrite returns without writing and GetRequestOFF is not
                       // called, so the exchange does not advance from here.
                       FormulaWrite(CurrentWorkOrder.listBucketFormulas);  
                   }
                   else
                   {
                       arrLog = new ArrayList();
                       arrLog.Add("当前不需要下载配方,开始获取配方下载 PLC Request OFF");
                       Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FENDAFEN);
                       // With no download needed, the PC waits for the PLC request to go OFF and
                       // continues in RequestOFFComplete.
                       IPLCRepuestHandshakeFormula.GetRequestOFF();
                   }
               }
               else
               {
                   arrLog = new ArrayList();
                   arrLog.Add("当前不需要下载配方,开始获取配方下载 PLC Request OFF");
                   Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FENDAFEN);
                   IPLCRepuestHandshakeFormula.GetRequestOFF();
               }
              
           }
           catch (Exception ex)
           {
               Log.GetIns().WriteErrorLog(ex, Log.LogType.SYSTEM);
           }

       }
       //PLC to PC 配方交握校验 PLC Request OFF Complete
       void IPLCRepuestHandshakeFormula_RequestOFFComplete(object ActionEventArgs)
       {
           // Third step: the PLC's request is OFF, so the PC answers by writing its receive signal
           // OFF.
           try
           {
               arrLog = new ArrayList();
               arrLog.Add("获取PLC 配方下载 Requst OFF Complete,开始写入PC 配方交握OFF");
               Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FENDAFEN);
               // The result arrives in ReceiveOFFComplete.
               IPLCRepuestHandshakeFormula.ReceiveOFF();
           }
           catch (Exception ex)
           {
               Log.GetIns().WriteErrorLog(ex, Log.LogType.SYSTEM);
           }
       }
       //PLC to PC配方交握校验 信号OFF Complete
       void IPLCRepuestHandshakeFormula_ReceiveOFFComplete(object ActionEventArgs)
       {
           // Final step of the exchange; it only logs, and no work-order state changes here.
           try
           {
               arrLog = new ArrayList();
               arrLog.Add("PC 配方下载信号开始写入 False 成功");
               Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FENDAFEN);
           }
           catch (Exception ex)
           {
               Log.GetIns().WriteErrorLog(ex, Log.LogType.SYSTEM);
           }

       }

       /// <summary>
       /// 配方下载关闭
       /// </summary>
       /// <param name="ActionEventArgs"></param>
       void IPLCRepuestHandshakeFormula_StartOFFComplete(object ActionEventArgs)
       {
       }
      
       /// <summary>
       /// 工单配方写入 当ManualMeasuringFlag为0时候为自动运行,其它是手动指定
       /// </summary>
       /// <param name="listBucketFormulas"></param>
       private void FormulaWrite(List<FormulaDetailModel> listBucketFormulas, int ManualMeasuringFlag = 0)
       {
           // Packs the formula into the group items and writes it. Handle 1 holds the flag and
           // handles 2 to 6 hold identifiers from the first entry. Handles 7 to 90 hold seven
           // values for each conduit serial 1 to 12, at 7 + (serial − 1) × 7 upward: SetValue,
           // UpperLimit, Speed1, Speed2, Speed3, Drop and Inch, each multiplied by 1000 and
           // converted to int.
           try
           {
               // isFormulaWrite true means no formula write is in flight. A call made while one is
               // pending is only logged and dropped, not queued. The flag is cleared inside the
               // task. It is set back by the write completion, the countdown expiry, a rejected
               // AsyncWrite, a faulted task or the catch below.
               if (this.isFormulaWrite == false)
               {
                   // A request made while a write is pending is dropped, so after the pending
                   // write completes the caller must ask again.
                   arrLog = new ArrayList();
                   arrLog.Add("写入配方信息过程中........");
                   Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FENDAFEN);
                   return;
               }
               // The list is stored in a field because the failure branch of the completion
               // handler retries with this field, not with the argument.
               this.listBucketFormulas = listBucketFormulas;
               // A null list restores the flag and writes nothing; no timeout is armed and no
               // handshake step follows.
               if (this.listBucketFormulas == null)
               {
                    this.isFormulaWrite=true;
                   return;
               }
               // Any exception while packing the values, such as a missing conduit serial, faults
               // this task, and the continuation restores the flag; nothing is sent in that case.
               Task t = new Task(() =>
               {
                   // Marks the write as pending before any item is touched.
                   this.isFormulaWrite = false;
                   // 0 means automatic; ONFormulaWrite passes the chosen conduit's serial number
                   // instead.
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 1).Value = ManualMeasuringFlag;
                   // The work order number has every "U" removed and is parsed as int, so "U123"
                   // becomes 123; an empty list or any other non-digit text makes this line throw
                   // and faults the task.
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 2).Value = int.Parse(this.listBucketFormulas.FirstOrDefault().WorkOrderNo.Replace("U", ""));
                   // Handles 3 to 6 all come from the first list entry, whichever conduit that is.
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 3).Value = this.listBucketFormulas.FirstOrDefault().FormulaNo;
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 4).Value = this.listBucketFormulas.FirstOrDefault().ProductNo;
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 5).Value = this.listBucketFormulas.FirstOrDefault().ConduitNo;
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 6).Value = this.listBucketFormulas.FirstOrDefault().ConduitSerialNo;
                   // Conduit serial 1 fills handles 7 to 13. Every serial 1 to 12 must appear in
                   // the list, or FirstOrDefault returns null here and the task faults. Example:
                   // SetValue 2.5 becomes 2500; Convert.ToInt32 rounds to the nearest integer,
                   // with halves going to the even one.
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 7).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 1).SetValue * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 8).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 1).UpperLimit * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 9).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 1).Speed1 * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 10).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 1).Speed2 * 1000);
                   // A Speed3 of zero is replaced by Speed2. Example: Speed2 1.2 with Speed3 0
                   // writes 1200 to handle 11.
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 11).Value = Convert.ToInt32((this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 1).Speed3 == 0 ? this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 1).Speed2 : this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 1).Speed3) * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 12).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 1).Drop * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 13).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 1).Inch * 1000);
                   // Conduit serial 2 fills handles 14 to 20 in the same seven-value order.
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 14).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 2).SetValue * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 15).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 2).UpperLimit * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 16).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 2).Speed1 * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 17).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 2).Speed2 * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 18).Value = Convert.ToInt32((this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 2).Speed3 == 0 ? this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 2).Speed2 : this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 2).Speed3) * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 19).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 2).Drop * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 20).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 2).Inch * 1000);
                   // Conduit serial 3 fills handles 21 to 27.
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 21).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 3).SetValue * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 22).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 3).UpperLimit * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 23).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 3).Speed1 * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 24).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 3).Speed2 * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 25).Value = Convert.ToInt32((this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 3).Speed3 == 0 ? this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 3).Speed2 : this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 3).Speed3) * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 26).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 3).Drop * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 27).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 3).Inch * 1000);
                   // Conduit serial 4 fills handles 28 to 34.
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 28).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 4).SetValue * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 29).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 4).UpperLimit * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 30).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 4).Speed1 * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 31).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 4).Speed2 * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 32).Value = Convert.ToInt32((this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 4).Speed3 == 0 ? this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 4).Speed2 : this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 4).Speed3) * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 33).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 4).Drop * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 34).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 4).Inch * 1000);
                   // Conduit serial 5 fills handles 35 to 41.
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 35).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 5).SetValue * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 36).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 5).UpperLimit * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 37).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 5).Speed1 * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 38).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 5).Speed2 * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 39).Value = Convert.ToInt32((this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 5).Speed3 == 0 ? this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 5).Speed2 : this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 5).Speed3) * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 40).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 5).Drop * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 41).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 5).Inch * 1000);
                   // Conduit serial 6 fills handles 42 to 48.
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 42).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 6).SetValue * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 43).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 6).UpperLimit * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 44).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 6).Speed1 * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 45).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 6).Speed2 * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 46).Value = Convert.ToInt32((this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 6).Speed3 == 0 ? this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 6).Speed2 : this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 6).Speed3) * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 47).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 6).Drop * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 48).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 6).Inch * 1000);
                   // Conduit serial 7 fills handles 49 to 55.
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 49).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 7).SetValue * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 50).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 7).UpperLimit * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 51).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 7).Speed1 * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 52).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 7).Speed2 * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 53).Value = Convert.ToInt32((this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 7).Speed3 == 0 ? this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 7).Speed2 : this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 7).Speed3) * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 54).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 7).Drop * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 55).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 7).Inch * 1000);
                   // Conduit serial 8 fills handles 56 to 62.
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 56).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 8).SetValue * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 57).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 8).UpperLimit * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 58).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 8).Speed1 * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 59).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 8).Speed2 * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 60).Value = Convert.ToInt32((this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 8).Speed3 == 0 ? this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 8).Speed2 : this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 8).Speed3) * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 61).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 8).Drop * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 62).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 8).Inch * 1000);
                   // Conduit serial 9 fills handles 63 to 69.
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 63).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 9).SetValue * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 64).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 9).UpperLimit * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 65).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 9).Speed1 * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 66).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 9).Speed2 * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 67).Value = Convert.ToInt32((this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 9).Speed3 == 0 ? this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 9).Speed2 : this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 9).Speed3) * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 68).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 9).Drop * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 69).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 9).Inch * 1000);
                   // Conduit serial 10 fills handles 70 to 76.
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 70).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 10).SetValue * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 71).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 10).UpperLimit * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 72).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 10).Speed1 * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 73).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 10).Speed2 * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 74).Value = Convert.ToInt32((this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 10).Speed3 == 0 ? this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 10).Speed2 : this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 10).Speed3) * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 75).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 10).Drop * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 76).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 10).Inch * 1000);
                   // Conduit serial 11 fills handles 77 to 83.
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 77).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 11).SetValue * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 78).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 11).UpperLimit * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 79).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 11).Speed1 * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 80).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 11).Speed2 * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 81).Value = Convert.ToInt32((this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 11).Speed3 == 0 ? this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 11).Speed2 : this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 11).Speed3) * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 82).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 11).Drop * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 83).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 11).Inch * 1000);
                   // Conduit serial 12 fills handles 84 to 90, the last item written.
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 84).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 12).SetValue * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 85).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 12).UpperLimit * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 86).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 12).Speed1 * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 87).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 12).Speed2 * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 88).Value = Convert.ToInt32((this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 12).Speed3 == 0 ? this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 12).Speed2 : this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 12).Speed3) * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 89).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 12).Drop * 1000);
                   IOPCGroupFormula.GroupItemValues.FirstOrDefault(x => x.ClientHandle == 90).Value = Convert.ToInt32(this.listBucketFormulas.FirstOrDefault(x => x.ConduitSerialNo == 12).Inch * 1000);
                   // The group's TransactionID plus the flag is passed as the request handle, and the
                   // completion handler derives the retry flag from it.
                   ResultInfo resultInfo = IOPCGroupFormula.AsyncWrite(IOPCGroupFormula.DeviceGroup.TransactionID + ManualMeasuringFlag);
                   // The timeout is armed only for an accepted write; a rejected write restores
                   // the flag and starts no retry.
                   if (resultInfo.suceess)
                   {
                       //计量配方启动超时
                       DountdownFormula.ClearActionEventArgs();
                       // The expiry handler expects exactly this two-element array, list first and
                       // then flag, and uses it to repeat the same write.
                       DountdownFormula.ActionEventArgs = new object[] { this.listBucketFormulas, ManualMeasuringFlag };
                       // Stopped in IOPCGroupFormula_AsyncWriteComplete; if no completion arrives
                       // before expiry, FormulaWrite runs again.
                       DountdownFormula.Start();
                   }
                   else
                   {
                       // A rejected AsyncWrite unblocks FormulaWrite immediately, with no retry
                       // from this path.
                       this.isFormulaWrite = true;
                   }
               });
               // Runs only when the task body threw, for example on a missing conduit serial or an
               // unparsable work order number; it unblocks FormulaWrite and logs the exception.
               t.ContinueWith(f => { this.isFormulaWrite = true; Log.GetIns().WriteErrorLog(f.Exception, Log.LogType.SYSTEM); }, TaskContinuationOptions.OnlyOnFaulted);
               // Starts the task; exceptions inside it are handled by the continuation, not by the
               // catch below.
               t.Start();
           }
           catch (Exception ex)
           {
               // Reached only if building or starting the task throws.
               this.isFormulaWrite = true;
               Log.GetIns().WriteErrorLog(ex, Log.LogType.SYSTEM);
           }
       }

       /// <summary>
       /// Handles a formula write result. On success, a manual write raises the manual download
       /// signal, and an automatic write marks the order as measuring and moves on to waiting for
       /// request OFF. On failure the same list is written again.
       /// </summary>
       void IOPCGroupFormula_AsyncWriteComplete(DeviceServiceEx.Device.Item[] ItemValues, object requestHandle)
       {
           try
           {
               // The countdown is stopped before anything else, so a completed write is not
               // repeated by the timeout.
               DountdownFormula.Stop();
               // Restored before any retry below, because FormulaWrite would otherwise drop the
               // retry as a write still in progress.
               this.isFormulaWrite = true;
               int transactionID = 0;
               int.TryParse(requestHandle.ToString(), out transactionID);
               // Any item with ResultID false, or a null array, sends the write down the retry
               // branch.
               if (ItemValues != null &&
                   ItemValues.Where(v => !v.ResultID).Count() == 0)
               {
                   // The branch depends on MState at completion time, not on the flag the write
                   // was sent with.
                   if (MState == SystemEnum.RunningState.MANUAL)
                   {
                       arrLog = new ArrayList();
                       arrLog.Add("手动配方写入成功");
                       Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FENDAFEN);
                       // A successful manual write is followed by setting the manual download
                       // signal, not by the handshake step.
                       ManualMeasuringSignalWrite(true, SystemEnum.ManualMeasuringSignal.DownloadManualFormulaSignal);
                   }
                   else
                   {
                       // The two assignments run back to back and leave the order in Measuring. If
                       // CurrentWorkOrder is null, this throws, the error is logged, and
                       // GetRequestOFF is not called.
                       CurrentWorkOrder.WorkOrderMeasuring = SystemEnum.WorkOrderMeasuring.DownLoadFormulaComplete;
                       CurrentWorkOrder.WorkOrderMeasuring = SystemEnum.WorkOrderMeasuring.Measuring;
                       arrLog = new ArrayList();
                       arrLog.Add("配方写入成功,开始获取配方下载 PLC Request OFF");
                       Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FENDAFEN);
                       // Continues the exchange at RequestOFFComplete.
                       IPLCRepuestHandshakeFormula.GetRequestOFF();
                   }
               }
               else
               {
                   arrLog = new ArrayList();
                   arrLog.Add("配方写入失败");
                   Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FENDAFEN);
                   // The flag is recovered from the handle. Example: TransactionID 200 and flag 5
                   // sent handle 205, and 205 − 200 gives 5. An unparsable handle gives 0 −
                   // TransactionID. The retry uses the listBucketFormulas field and has no attempt
                   // limit.
                   FormulaWrite(listBucketFormulas, transactionID - IOPCGroupFormula.DeviceGroup.TransactionID);
               }
           }
           catch (Exception ex)
           {
               Log.GetIns().WriteErrorLog(ex, Log.LogType.SYSTEM);
           }

       }
       /// <summary>
       /// Runs when DountdownFormula expires before a write completion: it unblocks FormulaWrite
       /// and repeats the write with the list and flag stored when the write was accepted.
       /// </summary>
       void DountdownFormula_TimeElapsedComplete(object[] ActionEventArgs)
       {
           try
           {
               // Restored first so the retry below is not dropped as a write still in progress.
               this.isFormulaWrite = true;
               // Only the two-element array set in FormulaWrite triggers a retry; a null or
               // differently sized array just unblocks the flag.
               if (ActionEventArgs != null && ActionEventArgs.Count() == 2)
               {
                   arrLog = new ArrayList();
                   arrLog.Add("配方写入失败,超时");
                   Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FENDAFEN);
                   // The casts assume the order [list, flag]; a different element type throws and
                   // is only logged, with no retry.
                   List<FormulaDetailModel> listBucketFormulas = (List<FormulaDetailModel>)ActionEventArgs[0];
                   int ManualMeasuringFlag = (int)ActionEventArgs[1];
                   // Retries with the saved list, which also replaces the listBucketFormulas
                   // field.
                   FormulaWrite(listBucketFormulas, ManualMeasuringFlag);
               }
           }
           catch (Exception ex)
           {
               Log.GetIns().WriteErrorLog(ex, Log.LogType.SYSTEM);
           }
       }
        #endregion
       #region 手动配方下达
       /// <summary>
       /// Builds a manual formula for a single conduit and writes it. Every conduit in
       /// listConduitModels gets an entry, but only the one whose ConduitNo matches gets values;
       /// the rest are zeroed. Values are divided by 1000 here and multiplied by 1000 again in
       /// FormulaWrite.
       /// </summary>
       public virtual void ONFormulaWrite(FormulaDetailModel FormulaDetailModel)
       {
           try
           {
               // With no manual-mode window open, nothing is shown or written.
               if (winManualMode != null)
               {
                   // The window is updated before the list is built, so it shows the new formula
                   // even if a later step throws.
                   winManualMode.FormulaWriteButtonState(true);
                   // Displays the formula as passed in, before any conversion.
                   winManualMode.ShowFormula(FormulaDetailModel);
                    //重构实时值
                   List<FormulaDetailModel> RealTimeValue = new List<FormulaDetailModel>();
                   FormulaDetailModel objFormulaDetailModel;
                   // FormulaWrite needs every conduit serial 1 to 12, so listConduitModels must
                   // cover them all, or the write task faults and nothing is sent.
                   foreach (ConduitModel item in listConduitModels)
                   {
                       objFormulaDetailModel = new FormulaDetailModel();
                       // A null CurrentWorkOrder throws here; the error is logged and nothing is
                       // written, though the window has already been updated.
                       objFormulaDetailModel.WorkOrderNo = CurrentWorkOrder.WorkOrderNo;
                       objFormulaDetailModel.FormulaNo = CurrentWorkOrder.FormulaNo;
                       objFormulaDetailModel.ProductNo = CurrentWorkOrder.ProductNo;
                       objFormulaDetailModel.ConduitNo = item.ConduitNo;
                       objFormulaDetailModel.ConduitSerialNo = item.ConduitSerialNo;
                       // Matches on ConduitNo, not on serial number, to pick the conduit that
                       // receives the values.
                       if (item.ConduitNo == FormulaDetailModel.ConduitNo)
                       {
                           // 设定值为公斤
                           objFormulaDetailModel.SetValue = FormulaDetailModel.SetValue / 1000;
                           // 速度
                           objFormulaDetailModel.Speed1 = FormulaDetailModel.Speed1 / 1000;
                           // Speed2, Speed3, Drop and Inch are stored as SetValue minus the input,
                           // never below 0. Example: SetValue 5000 and Speed2 4000 give 1, which
                           // FormulaWrite writes as 1000. An input equal to SetValue gives 0, and
                           // for Speed3 that makes FormulaWrite send Speed2 instead.
                           objFormulaDetailModel.Speed2 = (FormulaDetailModel.SetValue - FormulaDetailModel.Speed2) > 0 ? (FormulaDetailModel.SetValue - FormulaDetailModel.Speed2) / 1000 : 000;
                           objFormulaDetailModel.Speed3 = (FormulaDetailModel.SetValue - FormulaDetailModel.Speed3) > 0 ? (FormulaDetailModel.SetValue - FormulaDetailModel.Speed3) / 1000 : 000;
                           objFormulaDetailModel.Drop = (FormulaDetailModel.SetValue - FormulaDetailModel.Drop) > 0 ? (FormulaDetailModel.SetValue - FormulaDetailModel.Drop) / 1000 : 000;
                           objFormulaDetailModel.Inch = (FormulaDetailModel.SetValue - FormulaDetailModel.Inch) > 0 ? (FormulaDetailModel.SetValue - FormulaDetailModel.Inch) / 1000 : 000;
                           objFormulaDetailModel.Tolerance = FormulaDetailModel.Tolerance;
                           // The upper limit is SetValue plus Tolerance, so SetValue 5000 with
                           // Tolerance 1000 gives 6 and is written as 6000. Tolerance itself is
                           // copied unscaled.
                           objFormulaDetailModel.UpperLimit = (FormulaDetailModel.SetValue + FormulaDetailModel.Tolerance) / 1000;
                       }
                       else
                       {
                           // Every conduit other than the chosen one is sent with all values at
                           // zero.
                           objFormulaDetailModel.SetValue = 0; //g 实时值
                           objFormulaDetailModel.Speed1 = 0;
                           objFormulaDetailModel.Speed2 = 0;
                           objFormulaDetailModel.Speed3 = 0;
                           objFormulaDetailModel.Drop = 0;
                           objFormulaDetailModel.Inch = 0;
                           objFormulaDetailModel.Tolerance = 0;
                           objFormulaDetailModel.UpperLimit = 0;
                       }
                       // The list keeps the order of listConduitModels; FormulaWrite looks entries
                       // up by serial, so the order does not matter there.
                       RealTimeValue.Add(objFormulaDetailModel);
                   }
                   // The chosen conduit's serial is passed as the flag, which FormulaWrite writes
                   // to handle 1; a serial of 0 would make this write look automatic.
                   FormulaWrite(RealTimeValue, FormulaDetailModel.ConduitSerialNo);
               }
           }
           catch (Exception ex)
           {
               // Errors from building the list are logged; errors inside the write task are
               // handled by FormulaWrite's own continuation.
               Log.GetIns().WriteErrorLog(ex, Log.LogType.SYSTEM);
           }
       }

       #endregion
        
    }
}
