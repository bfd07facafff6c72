/*
 * Holds a run button's title, background and foreground brushes, enabled state and font size for
 * binding. Each setter stores the value and raises PropertyChanged with its name on every write.
 */
using System;
using System.ComponentModel;
using System.Windows.Media;

namespace OPC.FendaFen.Business.PropertyUI
{
    /// <summary>
    /// 启动按钮属性通知
    /// </summary>
    public class RunButtonAttributeNotify : INotifyPropertyChanged
    {
        #region 通知
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        /// <summary>
        /// TitleName and both brushes start null until set. Enable starts false.
        /// </summary>
        private String _TitleName;
        /// <summary>
        /// 按钮标题
        /// </summary>
        public String TitleName { get { return _TitleName; } set { _TitleName = value; OnPropertyChanged("TitleName"); } }

        private Brush _Background;
        /// <summary>
        /// 背景色
        /// </summary>
        public Brush Background { get { return _Background; } set { _Background = value; OnPropertyChanged("Background"); } }

        private Brush _Foreground;
        /// <summary>
        /// 前景色
        /// </summary>
        public Brush Foreground { get { return _Foreground; } set { _Foreground = value; OnPropertyChanged("Foreground"); } }

        private Boolean _Enable;
        /// <summary>
        /// 是否可用
        /// </summary>
        public Boolean Enable { get { return _Enable; } set { _Enable = value; OnPropertyChanged("Enable"); } }

        /// <summary>
        /// The only field with a non-default starting value: 12 is used until something assigns
        /// another size.
        /// </summary>
        private Double _FontSize = 12;
        /// <summary>
        /// 字体大小
        /// </summary>
        public Double FontSize { get { return _FontSize; } set { _FontSize = value; OnPropertyChanged("FontSize"); } }
    }
}
