/*
 * Holds machine status flags and feature text, which ManualMode binds as the status panel's
 * DataContext. Each setter stores the value and raises PropertyChanged with its own name, even
 * when the value is unchanged.
 */
using System;
using System.ComponentModel;

namespace OPC.FendaFen.Business.PropertyUI
{
    /// <summary>
    /// 机台参数通知
    /// </summary>
    public class MachineParametersNotify : INotifyPropertyChanged
    {
        #region 通知
        /// <summary>
        /// PropertyChanged is raised on whichever thread sets the property.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        /// <summary>
        /// The strings passed to OnPropertyChanged must match the property names exactly or
        /// bindings will not refresh, so renaming a property needs its string changed too.
        /// </summary>
        private Boolean _isConnection;
        /// <summary>
        /// PLC 连接状态
        /// </summary>
        public Boolean isConnection { get { return _isConnection; } set { _isConnection = value; OnPropertyChanged("isConnection"); } }

        /// <summary>
        /// Auto and Manual are separate flags; nothing here keeps them exclusive, so both can be
        /// true if both are set.
        /// </summary>
        private Boolean _Auto;
        /// <summary>
        /// 模拟自动
        /// </summary>
        public Boolean Auto { get { return _Auto; } set { _Auto = value; OnPropertyChanged("Auto"); } }

        private Boolean _Manual;
        /// <summary>
        /// 模拟手动
        /// </summary>
        public Boolean Manual { get { return _Manual; } set { _Manual = value; OnPropertyChanged("Manual"); } }

        private Boolean _ManualMeasurement;
        /// <summary>
        /// 手动测量
        /// </summary>
        public Boolean ManualMeasurement { get { return _ManualMeasurement; } set { _ManualMeasurement = value; OnPropertyChanged("ManualMeasurement"); } }

        /// <summary>
        /// PlatformUp and PlatformDn are likewise independent flags, each bound on its own.
        /// </summary>
        private Boolean _PlatformUp;
        /// <summary>
        /// 机台上升
        /// </summary>
        public Boolean PlatformUp { get { return _PlatformUp; } set { _PlatformUp = value; OnPropertyChanged("PlatformUp"); } }

        private Boolean _PlatformDn;
        /// <summary>
        /// 机台下降
        /// </summary>
        public Boolean PlatformDn { get { return _PlatformDn; } set { _PlatformDn = value; OnPropertyChanged("PlatformDn"); } }

        private Boolean _ConveyorJogLight;
        /// <summary>
        /// 手动进输送带
        /// </summary>
        public Boolean ConveyorJogLight { get { return _ConveyorJogLight; } set { _ConveyorJogLight = value; OnPropertyChanged("ConveyorJogLight"); } }

        /// <summary>
        /// The three feature strings start as null until assigned.
        /// </summary>
        private String _LicensedFeatures;
        /// <summary>
        /// 已授权功能
        /// </summary>
        public String LicensedFeatures { get { return _LicensedFeatures; } set { _LicensedFeatures = value; OnPropertyChanged("LicensedFeatures"); } }

        private String _ExpiredFeatures;
        /// <summary>
        /// 已过期功能
        /// </summary>
        public String ExpiredFeatures { get { return _ExpiredFeatures; } set { _ExpiredFeatures = value; OnPropertyChanged("ExpiredFeatures"); } }

        private String _TimeLimitedFeatures;
        /// <summary>
        /// 限时功能
        /// </summary>
        public String TimeLimitedFeatures { get { return _TimeLimitedFeatures; } set { _TimeLimitedFeatures = value; OnPropertyChanged("TimeLimitedFeatures"); } }
    }
}
