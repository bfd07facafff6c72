/*
 * Builds a window listing every public property of the given SystemSetting as a name beside an
 * editable text box. On save, it writes each box back into the executable's appSettings. The
 * constructor stores each property's PropertyInfo in its box's Tag, and btnSave_Click reads the
 * rows back on the assumption that the box is each row's second child. Values use the invariant
 * culture in both directions.
 */
using Common;
using OPC.FendaFen.Business.Common.SystemManage.SystemClass;
using System;
using System.Configuration;
using System.Globalization;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace OPC.FendaFen.Business.SystemConfig
{
    /// <summary>
    /// 厂商设置：显示机台的 SystemSetting，保存到启动时读取的 App.config appSettings
    /// </summary>
    public partial class frm_FactoryConfig : Window
    {
        public frm_FactoryConfig(SystemSetting systemSetting)
        {
            InitializeComponent();
            // 每个属性一行：名称 + 当前值
            foreach (PropertyInfo p in typeof(SystemSetting).GetProperties())
            {
                object value = p.GetValue(systemSetting, null);
                StackPanel row = new StackPanel() { Orientation = Orientation.Horizontal };
                row.Children.Add(new TextBlock() { Text = p.Name, Width = 220, Margin = new Thickness(2) });
                // A null value shows as empty. The invariant culture writes a decimal as 1.5
                // rather than a locale's 1,5, so the text converts back the same way on save.
                row.Children.Add(new TextBox() { Text = value == null ? "" : Convert.ToString(value, CultureInfo.InvariantCulture), Tag = p, Width = 180, Margin = new Thickness(2) });
                spSettings.Children.Add(row);
            }
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                foreach (StackPanel row in spSettings.Children)
                {
                    // The cast assumes every child of spSettings is a row built by the constructor
                    // with the TextBox at index 1. Any other child throws InvalidCastException
                    // into the catch.
                    TextBox textBox = (TextBox)row.Children[1];
                    PropertyInfo p = (PropertyInfo)textBox.Tag;
                    // 值须能转换为属性类型，否则不保存
                    string value = Convert.ToString(Convert.ChangeType(textBox.Text, p.PropertyType, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                    // The conversion runs before this, so text that cannot convert, such as "abc"
                    // for an Int32 property or "" for a Decimal, throws first. Config.Save is then
                    // skipped, and nothing is written.
                    if (config.AppSettings.Settings[p.Name] == null)
                    {
                        config.AppSettings.Settings.Add(p.Name, value);
                    }
                    else
                    {
                        config.AppSettings.Settings[p.Name].Value = value;
                    }
                }
                config.Save(ConfigurationSaveMode.Modified);
                // Drops the cached section so later ConfigurationManager.AppSettings reads in this
                // process see the saved values.
                ConfigurationManager.RefreshSection("appSettings");
                this.Close();
            }
            catch (Exception ex)
            {
                // On any failure the window stays open with the message shown, so the user can
                // correct the text and save again.
                Log.GetIns().WriteErrorLog(ex);
                MessageBox.Show(ex.Message);
            }
        }
    }
}
