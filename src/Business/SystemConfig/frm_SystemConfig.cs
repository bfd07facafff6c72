using System.Windows;

namespace OPC.FendaFen.Business.SystemConfig
{
    /// <summary>
    /// 系统设置窗体
    /// </summary>
    public class frm_SystemConfig : Window
    {
    }
}
