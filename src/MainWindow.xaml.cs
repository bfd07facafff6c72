using System;
using System.Windows;

using System.Windows.Controls;
using MessageBox = System.Windows.MessageBox;
using System.Windows.Threading;

using OPC.FendaFen.Business.CustomMachine;
using OPC.FendaFen.Business.SystemConfig;
using OPC.FendaFen.Business.Common.SystemManage;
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
        /// Reset is only sent once a CustomTemplate panel exists; while the field is null the click
        /// does nothing.
        /// </summary>
        CustomTemplate ct = null;
        frm_SystemConfig sss = null;
        frm_FactoryConfig fff = null;
        public MainWindow()
        {
            InitializeComponent();
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {

        }
        private void Window_Closed(object sender, EventArgs e)
        {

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

        }

        private void btnlangauge_Click(object sender, RoutedEventArgs e)
        {
            string source = String.Format("Resources/Resources.{0}.xaml", "zh-CN");
            // Each click adds one more dictionary. WPF looks a key up in the last merged
            // dictionary first, so the zh-CN strings take over from earlier entries.
            Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri(source, UriKind.RelativeOrAbsolute) });
        }
    }
}
