/*
 * Builds a test window that adds six HCC controls to the panel bodysp. All six share one device
 * channel, and each gets its own key string and two text properties ending in ON and OFF.
 */
using DeviceServiceEx.Device;
using OPC.FendaFen.Business.CustomMachine;
using System.Windows;
using System.Windows.Controls;

namespace OPC.FendaFen
{
    /// <summary>
    /// Interaction logic for Window1.xaml
    /// </summary>
    public partial class Window1 : Window
    {
        public Window1(Channel<Group<Item>> IDeviceChannel)
        {
            // Must run first because it creates the XAML elements and assigns bodysp, which every
            // Add below uses.
            InitializeComponent();

            HCC hCC_SystemRun00Test = new HCC(IDeviceChannel, "SystemRun00Test") { HCCText = "启动SON", HCCCText = "启动SOFF" };
            // Children are appended in creation order, so the on-screen order follows the order of
            // these blocks.
            bodysp.Children.Add(hCC_SystemRun00Test);


            HCC hCC_SystemRunTest = new HCC(IDeviceChannel, "SystemRunTest") { HCCText = "启动ON", HCCCText = "启动OFF" };
            bodysp.Children.Add(hCC_SystemRunTest);

            HCC hCC_SystemResetTest = new HCC(IDeviceChannel, "SystemResetTest") { HCCText = "复归ON", HCCCText = "复归OFF" };
            bodysp.Children.Add(hCC_SystemResetTest);

            HCC hCC_FormulaTest = new HCC(IDeviceChannel, "FormulaTest") { HCCText = "配方ON", HCCCText = "配方OFF" };
            bodysp.Children.Add(hCC_FormulaTest);

            HCC hCC_DataUploadTest = new HCC(IDeviceChannel, "DataUploadTest") { HCCText = "数据ON", HCCCText = "数据OFF" };
            bodysp.Children.Add(hCC_DataUploadTest);

            HCC hCC_CheckScaleTest = new HCC(IDeviceChannel, "CheckScaleTest") { HCCText = "校准ON", HCCCText = "校准OFF" };
            bodysp.Children.Add(hCC_CheckScaleTest);

        }
    }
}
