/*
 * A WPF templated control with two buttons that drive a PLC request handshake: the first button
 * calls ReceiveON and the second calls ReceiveOFF. The handshake is created through the OPC server
 * held in the shared system settings, for the channel and group name given to the constructor.
 * Creation is tried once at construction and again on each click while the handshake is still
 * null, so a failed start can recover later.
 */
using DeviceServiceEx;
using DeviceServiceEx.Device;
using DeviceServiceEx.Handshake;
using OPC.FendaFen.Business.Common.SystemManage;
using System;
using System.Windows;
using System.Windows.Controls;
using SystemClass = OPC.FendaFen.Business.Common.SystemManage.SystemClass;

namespace OPC.FendaFen.Business.CustomMachine {

    /// <summary>
    /// The template must name its buttons exactly like this; OnApplyTemplate looks them up by these
    /// names, and a missing part is simply left without a handler.
    /// </summary>
    [TemplatePart(Name = "PART_HCC", Type = typeof(Button))]
    [TemplatePart(Name = "PART_HCCC", Type = typeof(Button))]
    public class HCC : System.Windows.Controls.Control {

        /// <summary>
        /// Plain string property, empty by default, with no change callback; nothing in this class
        /// reads it or HCCCText.
        /// </summary>
        public static readonly DependencyProperty HCCTextProperty = DependencyProperty.Register("HCCText", typeof(string), typeof(HCC), new UIPropertyMetadata(""));

        public string HCCText {
            get { return (string)GetValue(HCCTextProperty); }
            set { SetValue(HCCTextProperty, value); }
        }
        public static readonly DependencyProperty HCCCTextProperty = DependencyProperty.Register("HCCCText", typeof(string), typeof(HCC), new UIPropertyMetadata(""));

        public string HCCCText {
            get { return (string)GetValue(HCCCTextProperty); }
            set { SetValue(HCCCTextProperty, value); }
        }

        private IOPCServer IOPCServer;
        private bool state = false;
        private IPLCRepuestHandshake IPLCRequestHandshake;
        private Channel<Group<Item>> IDeviceChannel;
        private string groupName = "";

        /// <summary>
        /// Channel and group are stored before InitLoadSystemRun runs, because creating the
        /// handshake passes both.
        /// </summary>
        public HCC(Channel<Group<Item>> IDeviceChannel, string groupName) {
            this.IDeviceChannel = IDeviceChannel;
            this.groupName = groupName;
            this.IOPCServer = SystemClass.OPCSystemSetting.IOPCServer;
            InitLoadSystemRun();
        }
        /// <summary>
        /// Points the default style key at this type so WPF finds the theme style and template that
        /// supply both buttons.
        /// </summary>
        static HCC() {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(HCC), new FrameworkPropertyMetadata(typeof(HCC)));
        }

        private Button btnHCC;
        private Button btnHCCC;

        /// <summary>
        /// GetTemplateChild returns null for an absent part; a part that is not a Button makes the
        /// cast throw, which is caught here.
        /// </summary>
        public override void OnApplyTemplate() {
            base.OnApplyTemplate();
            try {
                btnHCC = (Button)GetTemplateChild("PART_HCC");
                btnHCCC = (Button)GetTemplateChild("PART_HCCC");
                if (btnHCC != null) {
                    btnHCC.Click += btnHCC_Click;
                }
                if (btnHCCC != null) {
                    btnHCCC.Click += btnHCCC_Click;
                }
            } catch (Exception) {

            }
        }

        private void btnHCCC_Click(object sender, RoutedEventArgs e) {
            if (IPLCRequestHandshake == null) {
                InitLoadSystemRun();
            }
            if (IPLCRequestHandshake != null) {
                IPLCRequestHandshake.ReceiveOFF();
            }
        }

        /// <summary>
        /// Unlike the ReceiveOFF handler, any exception from ReceiveON is caught here.
        /// </summary>
        private void btnHCC_Click(object sender, RoutedEventArgs e) {
            try {
                if (IPLCRequestHandshake == null) {
                    InitLoadSystemRun();
                }
                if (IPLCRequestHandshake != null) {
                    IPLCRequestHandshake.ReceiveON();
                }
            } catch (Exception ex) {

            }
        }

        /// <summary>
        /// Runs from the constructor, and again from a button click while the handshake is null.
        /// If creating the handshake throws, the field stays null and that click does nothing.
        /// </summary>
        private void InitLoadSystemRun() {
            try {
                IPLCRequestHandshake = IOPCServer.CreatePLCRepuestHandshake(IDeviceChannel, this.groupName);
            } catch (Exception ex) {
            }
        }

        private void IPCRequestHandshake_DeviceActionComplete(object ActionEventArgs) {
        }

    }
}
