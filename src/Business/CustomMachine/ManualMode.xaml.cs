/*
 * Window for manual operation: it binds the machine status panel and the scale real values, and
 * turns each button press into an event for its owner. The owner calls the public methods back to
 * update buttons and text. Button handlers disable their button before raising the event;
 * ActionCountdown, WeighingButtonState or PCRest enable it again. Every control change from a
 * callback is queued through the dispatcher, so the callbacks can run on a device thread, while
 * the conduit properties are set at once on the calling thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using AutoScale.Model;
using OPC.FendaFen.Business.Common.SystemManage.SystemEnum;
using OPC.FendaFen.Business.CustomModel;
using OPC.FendaFen.Business.PropertyUI;
using Log = global::Common.Log;

namespace OPC.FendaFen.Business.CustomMachine
{
    /// <summary>
    /// 手动模式界面：显示机台状态与各秤实时值，按钮把手动动作交给 CustomTemplate 写入 PLC
    /// </summary>
    public partial class ManualMode : Window
    {
        /// <summary>
        /// Each event is raised only when a handler is attached; with no subscriber a press does
        /// nothing beyond the button state change in its handler.
        /// </summary>
        public delegate void ButtonActionEventArgs(object obj);
        public delegate void ParameterSaveActionEventArgs(FormulaDetailModel FormulaDetailModel, object obj);
        public delegate void SaveScaleCheckDataToDBEventArgs(ScaleCheckModel scm, bool IsUpdateEndTime);

        public event ButtonActionEventArgs FormulaToChoose;
        public event ButtonActionEventArgs MeasurementStart;
        public event ButtonActionEventArgs StopWeighing;
        public event ButtonActionEventArgs PlatformUpDown;
        public event ButtonActionEventArgs ConveyorJog;
        public event ButtonActionEventArgs ScaleCheckStart;
        public event ParameterSaveActionEventArgs ParameterSave;
        public event SaveScaleCheckDataToDBEventArgs SaveScaleCheckDataToDB;

        /// <summary>
        /// 当前下载配方的管道序号、管道编号、配方、物料
        /// </summary>
        public int ConduitSerialNo { get; private set; }
        /// <summary>
        /// Set only by ShowFormula; until then ConduitSerialNo is 0 and the strings are null, and
        /// ManualMeasuringFlag and WeighingComplete read them as they are.
        /// </summary>
        public string ConduitNo { get; private set; }
        public string FormulaNo { get; private set; }
        public string MaterialNo { get; private set; }

        /// <summary>
        /// 脉冲信号按钮：按下后禁用，信号复位倒计时结束后恢复
        /// </summary>
        private Dictionary<ManualMeasuringSignal, Button> pulseButtons;

        public ManualMode(MachineParametersNotify machineParametersNotify, MeasuringRealValueNotify measuringRealValue)
        {
            InitializeComponent();
            panelStatus.DataContext = machineParametersNotify;
            // The list is a snapshot taken once from every public property value of
            // measuringRealValue, in the order reflection returns them, which .NET does not
            // promise to be declaration order.
            lstRealValue.ItemsSource = measuringRealValue.GetType().GetProperties().Select(p => p.GetValue(measuringRealValue, null)).ToList();
            // Only these three signals are pulses whose buttons ActionCountdown re-enables; the
            // stop button is driven by WeighingButtonState instead.
            pulseButtons = new Dictionary<ManualMeasuringSignal, Button>
            {
                { ManualMeasuringSignal.MachineUpAndDown, btnPlatformUpDown },
                { ManualMeasuringSignal.ManualMobileChainConveyor, btnConveyorJog },
                { ManualMeasuringSignal.ScaleCheckStart, btnScaleCheckStart },
            };
        }

        /// <summary>
        /// 设备线程调用的方法经此回到界面线程
        /// </summary>
        private void UI(Action action)
        {
            // BeginInvoke queues the action and returns at once, so callers never wait on the UI
            // thread.
            Dispatcher.BeginInvoke(action);
        }

        private static decimal ToDecimal(TextBox textBox)
        {
            decimal value;
            // A failed parse is ignored and leaves 0, so an empty or non-numeric box such as "abc"
            // becomes 0; parsing follows the current culture.
            decimal.TryParse(textBox.Text, out value);
            return value;
        }

        #region 按钮
        private void btnFormulaToChoose_Click(object sender, RoutedEventArgs e)
        {
            if (FormulaToChoose != null) FormulaToChoose(null);
        }

        /// <summary>
        /// 以输入值（g）生成单管道配方并下载
        /// </summary>
        private void btnParameterSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                FormulaDetailModel formulaDetailModel = new FormulaDetailModel();
                // The decimal is cast to int, dropping any fraction: 3.7 becomes 3.
                formulaDetailModel.ConduitSerialNo = (int)ToDecimal(txtConduitSerialNo);
                // Two-digit padding builds the conduit number, so 3 gives "NO.03" and 123 gives
                // "NO.123".
                formulaDetailModel.ConduitNo = "NO." + formulaDetailModel.ConduitSerialNo.ToString("00");
                formulaDetailModel.FormulaNo = txtFormulaNo.Text;
                formulaDetailModel.MaterialNo = txtMaterialNo.Text;
                formulaDetailModel.SetValue = ToDecimal(txtSetValue);
                formulaDetailModel.Speed1 = ToDecimal(txtSpeed1);
                formulaDetailModel.Speed2 = ToDecimal(txtSpeed2);
                formulaDetailModel.Speed3 = ToDecimal(txtSpeed3);
                formulaDetailModel.Drop = ToDecimal(txtDrop);
                formulaDetailModel.Inch = ToDecimal(txtInch);
                formulaDetailModel.Tolerance = ToDecimal(txtTolerance);
                // Only the model goes out; ConduitSerialNo and the other properties stay unchanged
                // until the owner calls ShowFormula.
                if (ParameterSave != null) ParameterSave(formulaDetailModel, null);
            }
            catch (Exception ex)
            {
                // Any exception from building the model or from the ParameterSave handler is
                // logged and the window stays open.
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        private void btnMeasurementStart_Click(object sender, RoutedEventArgs e)
        {
            if (MeasurementStart != null) MeasurementStart(null);
        }

        private void btnStopWeighing_Click(object sender, RoutedEventArgs e)
        {
            // Disabled before the event so a second press cannot resend; WeighingButtonState or
            // PCRest enables it again.
            btnStopWeighing.IsEnabled = false;
            if (StopWeighing != null) StopWeighing(null);
        }

        private void btnPlatformUpDown_Click(object sender, RoutedEventArgs e)
        {
            btnPlatformUpDown.IsEnabled = false;
            if (PlatformUpDown != null) PlatformUpDown(null);
        }

        private void btnConveyorJog_Click(object sender, RoutedEventArgs e)
        {
            btnConveyorJog.IsEnabled = false;
            if (ConveyorJog != null) ConveyorJog(null);
        }

        private void btnScaleCheckStart_Click(object sender, RoutedEventArgs e)
        {
            btnScaleCheckStart.IsEnabled = false;
            if (ScaleCheckStart != null) ScaleCheckStart(null);
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        #endregion

        #region CustomTemplate 调用
        /// <summary>
        /// 显示下载中的配方并记下其管道
        /// </summary>
        public void ShowFormula(FormulaDetailModel formulaDetailModel)
        {
            // Set on the calling thread at once, so ManualMeasuringFlag sees the new conduit
            // before the text boxes are updated.
            ConduitSerialNo = formulaDetailModel.ConduitSerialNo;
            ConduitNo = formulaDetailModel.ConduitNo;
            FormulaNo = formulaDetailModel.FormulaNo;
            MaterialNo = formulaDetailModel.MaterialNo;
            UI(() =>
            {
                txtConduitSerialNo.Text = formulaDetailModel.ConduitSerialNo.ToString();
                txtFormulaNo.Text = formulaDetailModel.FormulaNo;
                txtMaterialNo.Text = formulaDetailModel.MaterialNo;
                txtSetValue.Text = formulaDetailModel.SetValue.ToString();
                txtSpeed1.Text = formulaDetailModel.Speed1.ToString();
                txtSpeed2.Text = formulaDetailModel.Speed2.ToString();
                txtSpeed3.Text = formulaDetailModel.Speed3.ToString();
                txtDrop.Text = formulaDetailModel.Drop.ToString();
                txtInch.Text = formulaDetailModel.Inch.ToString();
                txtTolerance.Text = formulaDetailModel.Tolerance.ToString();
            });
        }

        /// <summary>
        /// 配方写入中（true）禁用下载按钮，完成（false）后恢复
        /// </summary>
        public void FormulaWriteButtonState(bool isWriting)
        {
            UI(() => btnParameterSave.IsEnabled = !isWriting);
        }

        /// <summary>
        /// 计量中（true）只能停止，计量结束（false）可再开始
        /// </summary>
        public void WeighingButtonState(bool isWeighing)
        {
            UI(() =>
            {
                btnMeasurementStart.IsEnabled = !isWeighing;
                btnStopWeighing.IsEnabled = isWeighing;
            });
        }

        /// <summary>
        /// 脉冲信号复位后恢复其按钮
        /// </summary>
        public void ActionCountdown(ManualMeasuringSignal manualMeasuringSignal)
        {
            Button button;
            // Signals without a pulse button, such as DownloadManualFormulaSignal, are ignored
            // here.
            if (pulseButtons.TryGetValue(manualMeasuringSignal, out button))
            {
                UI(() => button.IsEnabled = true);
            }
        }

        /// <summary>
        /// 手动计量结束：显示本管道的称量值（kg → g）
        /// </summary>
        public void ManualMeasuringFlag(Dictionary<int, double> dItemValues)
        {
            double value;
            // Results are keyed by conduit serial number, and a null dictionary or a missing key
            // shows nothing; with ConduitSerialNo 3 and entry 3 = 0.25 kg, 250 g is shown.
            if (dItemValues != null && dItemValues.TryGetValue(ConduitSerialNo, out value))
            {
                WeighingComplete(value * 1000.0);
            }
        }

        /// <summary>
        /// 显示称量结果(g)
        /// </summary>
        public void WeighingComplete(double value)
        {
            // Before ShowFormula has run, ConduitNo is null and string.Format prints it as empty
            // text.
            UI(() => txtResult.Text = string.Format("{0} 称量完成：{1} g", ConduitNo, value));
        }

        /// <summary>
        /// PLC 空桶复秤数据已上报：记录并保存
        /// </summary>
        public void RecordData()
        {
            UI(() => txtResult.Text = "空桶复秤数据已记录");
            // The label change is only queued, so the save event runs first on the calling thread;
            // it receives a new ScaleCheckModel with the end-time flag set.
            if (SaveScaleCheckDataToDB != null) SaveScaleCheckDataToDB(new ScaleCheckModel(), true);
        }

        /// <summary>
        /// PC 复归后所有按钮恢复初始状态
        /// </summary>
        public void PCRest()
        {
            UI(() =>
            {
                // Pulse and download buttons on, start on, stop off, and the result text cleared.
                foreach (Button button in pulseButtons.Values) button.IsEnabled = true;
                btnParameterSave.IsEnabled = true;
                btnMeasurementStart.IsEnabled = true;
                btnStopWeighing.IsEnabled = false;
                txtResult.Text = "";
            });
        }
        #endregion
    }
}
