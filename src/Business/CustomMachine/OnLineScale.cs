/*
 * Drives an online scale on an automatic line as a WPF control built on LogicALay. Its
 * scheduling-model step is overridden to do nothing. Batch completion passes straight to the base
 * class, with any failure logged rather than thrown.
 */
using System;
using System.Windows;                           //系统方法
using System.Windows.Controls;                  //控件属性
using System.Windows.Data;                      //数据处理
using System.Windows.Documents;                 //文档 
using System.Windows.Input;                     //输入设备
using System.Windows.Media;                     //媒体
using System.Windows.Media.Imaging;             //图像媒体
using System.Windows.Navigation;                //窗体
using System.Windows.Shapes;                    //窗体图形
using System.Collections;                       //集合
using System.Data;                              //数据
using System.Windows.Threading;                 //Gui界面说明
using OPC.FendaFen.Business.CustomModel;      //称量模型
using AutoScale.Model;                          //称量模型
using Common;                                 //Function
using OPC.FendaFen.Business.Common.SystemManage.SystemClass;    //功能类
namespace OPC.FendaFen.Business.CustomMachine
{
    /// <summary>
    /// 自动线在线称量控制器
    /// </summary>
    public class OnLineScale : LogicALay
    {
        static OnLineScale()
        {
            // Makes WPF look up a theme style keyed to OnLineScale itself instead of reusing the
            // base class's style; it runs once, before any instance exists.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(OnLineScale), new FrameworkPropertyMetadata(typeof(OnLineScale)));
        }

        /// <summary>
        /// The base constructor runs before the try block, so exceptions it raises are not caught
        /// or logged here.
        /// </summary>
        public OnLineScale(SystemSetting systemSetting)
            : base(systemSetting)
        {
            try
            { 
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.APP);
            }
        }

        /// <summary>
        /// 添加ONO的调度信息
        /// </summary>
        protected override void ONO_AddMSScaleSchedulingModelsIn()
        {
        }

        /// <summary>
        /// 当完成一个批次的称量时
        /// </summary>
        /// <param name="workOrderCompletionBarcodeModel">工单完成条码信息</param>
        /// <param name="QueueWorkBatch">完成称量的批次</param>
        protected override void ONO_AutoSacleBatchComplete(WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel, WorkBatch QueueWorkBatch)
        {
            try
            { 
                // All completion work is done by the base class; an exception is written to the
                // APP log and swallowed, so the caller continues.
                base.ONO_AutoSacleBatchComplete(workOrderCompletionBarcodeModel, QueueWorkBatch);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.APP);
            } 
        }
    }
}
