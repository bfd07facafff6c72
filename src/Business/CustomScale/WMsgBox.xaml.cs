/*
 * Shows a message window with a caller-supplied title and text, in red when built as an alarm,
 * that closes itself after a countdown unless the user closes it first. On Loaded, a background
 * task relabels the Close button every second and then closes the window on the UI thread. The
 * isClose flag links the button and the task.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace OPC.FendaFen.Business.CustomScale
{
    /// <summary>
    /// WMsgBox.xaml 的交互逻辑
    /// </summary>
    public partial class WMsgBox : Window
    {
        private string MsgTitle = string.Empty;
        private string MsgContent = string.Empty;
        private bool isAlarm = false;
        /// <summary>
        /// Starts true and becomes false only when the countdown begins; setting it true again
        /// stops the task.
        /// </summary>
        private bool isClose = true;
        public WMsgBox(string msgTitle, string msgContent)
        {
            InitializeComponent();
            this.MsgTitle = msgTitle;
            this.MsgContent = msgContent;
        }
        public WMsgBox(string msgTitle, string msgContent, bool isAlarm)
        {
            InitializeComponent();
            this.MsgTitle = msgTitle;
            this.MsgContent = msgContent;
            this.isAlarm = isAlarm;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Title = this.MsgTitle;
                this.tbMsg.Text = this.MsgContent;
                if (isAlarm)
                {
                    this.tbMsg.Foreground = new SolidColorBrush(Colors.Red);
                }
                FunctionClose();
            }
            catch (Exception)
            {
            }
        }
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                isClose = true;
                this.Close();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// 5秒後自動Close當前窗口
        /// </summary>
        private void FunctionClose()
        {
            try
            {
                isClose = false;
                Task task = new Task(() =>
                {
                    int Time = 5;
                    // The loop runs while Time >= 0, so the label goes from Close(5) to Close(0):
                    // six one-second steps.
                    while (Time * 1000 >= 0)
                    {
                        // If the button has already closed the window, the task returns without
                        // calling Close.
                        if (this.isClose)
                        {
                            return;
                        }
                        // Controls belong to the UI thread; Invoke blocks, so the label shows Time
                        // before it is decremented.
                        btnClose.Dispatcher.Invoke(new Action(() =>
                        {
                            try
                            {
                                btnClose.Content = "Close(" + Time.ToString() + ")";
                            }
                            catch (Exception)
                            {
                            }
                        }));
                        System.Threading.Thread.Sleep(1000);
                        Time--;
                    }
                    // Closing is marshalled through the Dispatcher because the task runs off the
                    // UI thread.
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        try
                        {
                            this.Close();
                        }
                        catch (Exception)
                        {
                        }
                    }));
                });
                task.Start();
            }
            catch (Exception)
            {

            }

        }


    }
}
