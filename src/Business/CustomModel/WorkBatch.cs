/*
 * Holds the live state of the batch being produced for one work order (order, product and formula
 * codes, batch counters, status flags, bucket formula lists and weighing records) and raises
 * PropertyChanged from each notifying setter so bound views refresh. The formula lists, weighing
 * records, NextFlag and AlarmType have no change notification, so a view only sees new values for
 * them when it reads them again. Dispose releases nothing; it writes starting values back so one
 * instance can be reused for the next order.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using OPC.FendaFen.Business.Common.SystemManage.SystemEnum;
using System.ComponentModel;
using AutoScale.Model;

namespace OPC.FendaFen.Business.CustomModel
{
    public class WorkBatch : INotifyPropertyChanged, IDisposable
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with the given name; the null check is needed because the event
        /// field stays null until a handler subscribes.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }


        private string _WorkOrderNo = "";
        /// <summary>
        /// 等待生产工单号码
        /// </summary>
        public string WorkOrderNo
        {
            get { return _WorkOrderNo; }
            set
            {
                _WorkOrderNo = value;
                OnPropertyChanged("WorkOrderNo");
            }
        }

        private string _ProductNo = "";
        /// <summary>
        /// 等待生产产品编码
        /// </summary>
        public string ProductNo
        {
            get { return _ProductNo; }
            set
            {
                _ProductNo = value;
                OnPropertyChanged("ProductNo");
            }
        }

        private string _FormulaNo = "";
        /// <summary>
        /// 等待生产配方编码
        /// </summary>
        public string FormulaNo
        {
            get { return _FormulaNo; }
            set
            {
                _FormulaNo = value;
                OnPropertyChanged("FormulaNo");
            }
        }

        private int _CurrentBatch = 0;
        /// <summary>
        /// 当前缸次
        /// </summary>
        public int CurrentBatch
        {
            get { return _CurrentBatch; }
            set
            {
                _CurrentBatch = value;
                OnPropertyChanged("CurrentBatch");
            }
        }

        private int _FinishBatch = 0;
        /// <summary>
        /// 已完成缸次
        /// </summary>
        public int FinishBatch
        {
            get { return _FinishBatch; }
            set
            {
                _FinishBatch = value;
                OnPropertyChanged("FinishBatch");
            }
        }
        private int _Batch = 0;
        /// <summary>
        /// 工单待生产缸数
        /// </summary>
        public int Batch
        {
            get { return _Batch; }
            set
            {
                _Batch = value;
                OnPropertyChanged("Batch");
            }
        }

        private bool _isWeighing = false;
        /// <summary>
        /// 当前工单配方正在投料中
        /// </summary>
        public bool isWeighing
        {
            get
            {
                return _isWeighing;
            }
            set
            {
                _isWeighing = value;
                OnPropertyChanged("isWeighing");
            }
        }

        private bool _isEmptyBarrel = false;
        /// <summary>
        /// 表示工单全部配方的油桶是否已经倒空
        /// </summary>
        public bool isEmptyBarrel
        {
            get
            {
                return _isEmptyBarrel;
            }
            set
            {
                _isEmptyBarrel = value;
                OnPropertyChanged("isEmptyBarrel");
            }

        }

        /// <summary>
        /// Starts as true, so a new instance reads as having no order in progress until a caller
        /// sets it to false; Dispose restores the same value.
        /// </summary>
        private bool _isComplete = true;
        /// <summary>
        /// 判断当前工单是否已经完成
        /// </summary>
        public bool isComplete
        {
            get
            {
                return _isComplete;
            }
            set
            {
                _isComplete = value;
                OnPropertyChanged("isComplete");
            }
        }


        /// <summary>
        /// Left null by construction; it only holds a list after a caller assigns one or Dispose
        /// runs, so readers must handle null.
        /// </summary>
        public List<FormulaDetailModel> listBucketFormulas
        {
            get;
            set;
        }

        public List<FormulaDetailModel> listOutBucketFormulas
        {
            get;
            set;
        }

        private decimal _SetValue = 0m;
        public decimal SetValue
        {
            get
            {
                return _SetValue;
                
            }
            // The comparison guards only the store: PropertyChanged is raised on every assignment,
            // even when the value is unchanged, so subscribers can see repeated notifications for
            // one value.
            set
            {
                if (_SetValue != value)
                {
                    _SetValue = value;
                }
                OnPropertyChanged("SetValue");
            }
        }

        private bool _BatchAlarm = false;
        public bool BatchAlarm
        {
            get
            {
                return _BatchAlarm;
            }
            // Same pattern as SetValue: the event fires on every set, including setting false when
            // it is already false.
            set
            {
                if (_BatchAlarm != value)
                {
                    _BatchAlarm = value;
                }
                OnPropertyChanged("BatchAlarm");
            }
        }

        /// <summary>
        /// 本缸次各管道称量记录
        /// </summary>
        public List<WeighingRecordModel> listWeighingRecords { get; set; } = new List<WeighingRecordModel>();

        /// <summary>
        /// 本缸次托盘（手工）称量记录
        /// </summary>
        public WeighingRecordModel listWeighingRecordsTH { get; set; }

        public NextMeasuringEnum NextFlag { get; set; }

        /// <summary>
        /// Null on a new instance until assigned or until Dispose puts an empty list here.
        /// </summary>
        public List<AlarmEnum> AlarmType { get; set; }

        /// <summary>
        /// Resets the batch to its starting state. Each assignment goes through the property
        /// setters, so subscribers receive one PropertyChanged per notifying field. SetValue,
        /// listWeighingRecords and listWeighingRecordsTH keep their current values.
        /// </summary>
        public void Dispose()
        {
            AlarmType = new List<AlarmEnum>();
            NextFlag = NextMeasuringEnum.MeasuringDefault;
            CurrentBatch = 0;
            FormulaNo = "";
            isComplete = true;
            isEmptyBarrel = false;
            isWeighing = false;
            BatchAlarm = false;
            FinishBatch = 0;
            Batch = 0;
            // A new empty list replaces the old one, so code still holding the previous list
            // reference keeps the old contents.
            listBucketFormulas = new List<FormulaDetailModel>();
            ProductNo = "";
            WorkOrderNo = "";
            listOutBucketFormulas = new List<FormulaDetailModel>();
        }
    }
}
