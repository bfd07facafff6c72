/*
 * Builds the main window around one machine-control element. The constructor switches to en-US,
 * copies matching appSettings into a SystemSetting, and loads the OPC channel file and the barcode
 * templates. It then creates AScaleForTwoBarrels or AScaleForABarrels, binds that control's alarm
 * text and places it beneath the buttons. Any failure is logged and leaves ct null, so the reset
 * and language handlers check for null before they use it.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Xml.Serialization;
using Common;

using System.Windows.Controls;
using MessageBox = System.Windows.MessageBox;
using System.Windows.Threading;

using OPC.FendaFen.Business.CustomMachine;
using OPC.FendaFen.Business.SystemConfig;
using OPC.FendaFen.Business.Common.SystemManage;
using OPC.FendaFen.Business.Common.SystemManage.SystemClass;
using OPC.FendaFen.Business.Common;
using System.Windows.Media.Animation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;

namespace OPC.FendaFen
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {

        /// <summary>
        /// Stays null if the constructor throws before it is assigned, so each handler that uses it
        /// tests for null first.
        /// </summary>
        CustomTemplate ct = null;
        frm_SystemConfig systemConfigForm = null;
        frm_FactoryConfig factoryConfigForm = null;
        /// <summary> 系统设置（App.config appSettings） </summary>
        SystemSetting systemSetting = new SystemSetting();
        public MainWindow()
        {
            InitializeComponent();
            try
            {
                // 语言：控件构造时即查找 W0514
                App.ChangeLanguage("en-US");

                // 系统设置：每个 appSettings 键对应 SystemSetting 的同名属性
                foreach (PropertyInfo p in typeof(SystemSetting).GetProperties())
                {
                    // A property with no matching key keeps its default. Values are converted with
                    // the invariant culture, so "3.5" parses as 3.5 on any machine. A value that
                    // can't be converted throws and skips all later setup.
                    string value = ConfigurationManager.AppSettings[p.Name];
                    if (value != null)
                    {
                        p.SetValue(systemSetting, Convert.ChangeType(value, p.PropertyType, CultureInfo.InvariantCulture), null);
                    }
                }

                // OPC 通道配置须在任何控件创建之前载入
                OPCSystemSetting.IDeviceService = OPCSystemSetting.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "OPCChannel.xml"));

                // 条码模板：第一个为完工条码，第二个为报错条码
                List<PrintBarcode> printBarcodes;
                using (StreamReader reader = new StreamReader(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "PrintBarcode.xml")))
                {
                    // The file must hold at least two templates, because printBarcodes[1] throws
                    // if there are fewer, and then ct is never created.
                    printBarcodes = (List<PrintBarcode>)new XmlSerializer(typeof(List<PrintBarcode>)).Deserialize(reader);
                }

                // 每台秤两个料桶用 AScaleForTwoBarrels，否则 AScaleForABarrels
                if (systemSetting.EachScaleBucketNum == 2)
                {
                    // Only an EachScaleBucketNum of 2 takes this branch; 1, 0 or 3 all go to
                    // AScaleForABarrels.
                    ct = new AScaleForTwoBarrels(printBarcodes[0], printBarcodes[1], systemSetting);
                }
                else
                {
                    ct = new AScaleForABarrels(printBarcodes[0], printBarcodes[1], systemSetting);
                }
                ct.MSWorkOrderBatchChangeEvent += ct_MSWorkOrderBatchChangeEvent;
                // PLC 报警文本
                txtAlarm.SetBinding(TextBlock.TextProperty, new System.Windows.Data.Binding("ErrorMassage") { Source = ct.Alarm });
                // 插在按钮之前，按钮留在上层
                PLCGrid.Children.Insert(0, ct);
                // 启动按钮须在复位握手完成设置状态之前就位
                ct.ApplyTemplate();
            }
            catch (Exception ex)
            {
                // The exception is not rethrown, so the window still opens, possibly with no
                // control in PLCGrid.
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 手工磅批次完成时引发（无空判断），主窗体没有需要关闭的 EmptyPanel
        /// </summary>
        private void ct_MSWorkOrderBatchChangeEvent()
        {
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        private void Window_Closed(object sender, EventArgs e)
        {
            // Environment.Exit(0) ends the process even while foreground threads are still
            // running.
            Environment.Exit(0);
        }

        private void btnReset_Click(object sender, RoutedEventArgs e)
        {
            if (this.ct != null)
            {
                this.ct.PCControlReset();
            }
        }

        private void btnFactory_Click(object sender, RoutedEventArgs e)
        {
            // A new form is built on each click, and ShowDialog blocks this handler until the form
            // closes.
            factoryConfigForm = new frm_FactoryConfig(systemSetting);
            factoryConfigForm.Owner = this;
            factoryConfigForm.ShowDialog();
        }

        private void btnlangauge_Click(object sender, RoutedEventArgs e)
        {
            string source = String.Format("Resources/Resources.{0}.xaml", "zh-CN");
            // Dictionaries merged later win key lookups, so the zh-CN strings override the ones
            // already loaded; zh-CN is the only language selected here.
            Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri(source, UriKind.RelativeOrAbsolute) });
            if (this.ct != null)
            {
                this.ct.ChangeLanguage("zh-CN");
            }
        }
    }
}
