/*
 * Presents an editable view of a consultation record filter: the dates, keyword and time-type flag
 * are read from and written to the shared filter object, so changes here land in the filter
 * directly. The hospital option lists are rebuilt from the filter's hospital lists at construction
 * and again on each DataUpdated, with collection changes run on the main dispatcher. Each option's
 * IsSelected change recomputes a joined summary string and the matching select-all flag.
 * _raiseOptionPropertyChanged turns that recomputation off while a select-all setter changes every
 * option at once. Dispose unhooks the filter and option handlers.
 */
using Alsaren.vCloud.Common.Client.Common.Commands;
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Linq;
using System.Windows.Input;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Models;
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.RemoteConsultation;
using Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.ViewModels
{

    /// <summary>
    ///     过滤查询条件ViewModel
    /// </summary>
    public class ConsultationFilterViewModel : ViewModel, IConsultationFilterViewModel
    {
        #region Fields
        /// <summary>
        ///     平台管理器
        /// </summary>
        private readonly IPlatformManager _platformManager;

        /// <summary>
        ///     预约过滤器
        /// </summary>
        private IClientConsultationRecordFilter _appointmentFilter;

        /// <summary>
        ///     是否响应选项属性变更
        /// </summary>
        private bool _raiseOptionPropertyChanged;
        #endregion

        #region Propertys
        /// <summary>
        ///     筛选勾选变更 (as 007S's copy declares it; the taken RemoteDiagnosisPageViewModel listens to it)
        /// </summary>
        public event EventHandler CheckedChanged;

        /// <summary>
        ///     获取重置命令
        /// </summary>
        public ButtonCommand ResetCommand { get; }

        /// <summary>
        ///     获取关闭过滤栏命令
        /// </summary>
        public ICommand CloseFilterCommand { get; }
        /// <summary>
        ///     请求开始时间
        /// </summary>
        public DateTime StartTime
        {
            // Nothing is cached here, so any change the filter makes itself (for example in Reset)
            // shows up on the next read, once a notification is raised.
            get { return _appointmentFilter.StartDateTime; }
            set
            {
                if (_appointmentFilter.StartDateTime != value)
                {
                    _appointmentFilter.StartDateTime = value;
                    OnPropertyChanged(() => StartTime);
                }
            }
        }

        /// <summary>
        ///     请求结束时间
        /// </summary>
        public DateTime EndTime
        {
            get { return _appointmentFilter.EndDateTime; }
            set
            {
                if (_appointmentFilter.EndDateTime != value)
                {
                    // For a midnight date, adding 23 h 59 min 59 s moves the end to the last
                    // second of that day, so the whole chosen day falls inside the range. Any time
                    // part already in value is kept and added to. Because the getter returns this
                    // extended value, the check above compares the incoming value against it.
                    _appointmentFilter.EndDateTime = value.AddHours(23).AddMinutes(59).AddSeconds(59);
                    OnPropertyChanged(() => EndTime);
                }
            }
        }
        /// <summary>
        ///     请求医院列表
        /// </summary>
        public ObservableCollection<OrganizationOptionViewModel> SuperiorHospitals { get; private set; }
        /// <summary>
        ///     响应医院列表
        /// </summary>
        public ObservableCollection<OrganizationOptionViewModel> LowerHospitals { get; private set; }
        /// <summary>
        ///     请求时间类型列表
        /// </summary>
        public IEnumerable<ConsultationTimeType> QueryTimeType { get; private set; }

        private ConsultationTimeType _selectedTimeType;
        /// <summary>
        ///     选择查询时间类型
        /// </summary>
        public ConsultationTimeType SelectedTimeType
        {
            get { return _selectedTimeType; }
            set
            {
                if (_selectedTimeType != value)
                {
                    _selectedTimeType = value;
                    // The filter gets only the chosen entry's flag. The display text stays in the
                    // ConsultationTimeType object.
                    _appointmentFilter.IsCreateTime = value.IsCreateTime;
                    OnPropertyChanged(() => SelectedTimeType);
                }
            }
        }
        /// <summary>
        ///     忙碌状态
        /// </summary>
        public bool IsBusy { get; set; }
        /// <summary>
        ///     过滤关键字串（病患相关、请求医师、响应医师）
        /// </summary>
        public string Keyword
        {
            get { return _appointmentFilter.Keyword; }
            set
            {
                if (_appointmentFilter.Keyword != value)
                {
                    _appointmentFilter.Keyword = value;
                    OnPropertyChanged(() => Keyword);
                }
            }
        }

        private bool _selectAllSuperiorHospitals;
        /// <summary>
        ///     全选或全不选上级医院字段
        /// </summary>
        public bool SelectAllSuperiorHospitals
        {
            get { return _selectAllSuperiorHospitals; }
            set
            {
                if (_selectAllSuperiorHospitals != value)
                {
                    // With recomputation off, the per-option IsSelected handlers skip their work
                    // during the loop. Without this, each step would overwrite
                    // _selectAllSuperiorHospitals with a partial All() result and rebuild the
                    // summary once per hospital.
                    _raiseOptionPropertyChanged = false;
                    _selectAllSuperiorHospitals = value;
                    foreach (var hospital in SuperiorHospitals)
                    {
                        hospital.IsSelected = value;
                    }
                    OnPropertyChanged(() => SelectAllSuperiorHospitals);
                    _raiseOptionPropertyChanged = true;
                    // One recompute after the loop rebuilds the summary text. With a non-empty
                    // list, All() now equals value, so the flag stays as set.
                    SetSelectedSuperiorHospitals();
                }
            }
        }

        private bool _selectAllLowerHospitals;
        /// <summary>
        ///     全选或全不选下级医院字段
        /// </summary>
        public bool SelectAllLowerHospitals
        {
            get { return _selectAllLowerHospitals; }
            set
            {
                if (_selectAllLowerHospitals != value)
                {
                    // Same suppression as for the superior list, so the bulk loop does not
                    // recompute the lower summary and flag for every option.
                    _raiseOptionPropertyChanged = false;
                    _selectAllLowerHospitals = value;
                    foreach (var hospital in LowerHospitals)
                    {
                        hospital.IsSelected = value;
                    }
                    OnPropertyChanged(() => SelectAllLowerHospitals);
                    _raiseOptionPropertyChanged = true;
                    SetSelectedLowerHospitals();
                }
            }
        }

        private string _selectedSuperiorHospitals;
        /// <summary>
        ///     显示被选取过属项目
        /// </summary>
        public string SelectedSuperiorHospitals
        {
            get { return _selectedSuperiorHospitals; }
            private set
            {
                // There is no equality check, so every call raises a notification, even when the
                // text is unchanged.
                _selectedSuperiorHospitals = value;
                OnPropertyChanged(() => SelectedSuperiorHospitals);
            }
        }

        private string _selectedLowerHospitals;
        /// <summary>
        ///     显示被选取过属项目
        /// </summary>
        public string SelectedLowerHospitals
        {
            get { return _selectedLowerHospitals; }
            private set
            {
                _selectedLowerHospitals = value;
                OnPropertyChanged(() => SelectedLowerHospitals);
            }
        }
        /// <summary>
        ///     随访状态列表
        /// </summary>

        public List<string> FollowUpStatus { get; }
        /// <summary>
        ///     选择随访状态
        /// </summary>

        public int SelectedFollowUpStatus { get; set; }
        /// <summary>
        ///     评价种类列表
        /// </summary>

        public List<string> EvaluationTypes { get; set; }
        /// <summary>
        ///     选择评价种类
        /// </summary>

        public int SelectedEvaluationType { get; set; }
        #endregion

        /// <summary>
        ///     构造函数
        /// </summary>
        /// <param name="appointmentFilter">预约过滤器</param>
        public ConsultationFilterViewModel(IClientConsultationRecordFilter appointmentFilter)
        {
            // The platform manager is used only for MainDispatcher, so hospital collection changes
            // run on the UI thread.
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            // Recomputation is on and both select-all flags start true before the first hospital
            // load reads them.
            _raiseOptionPropertyChanged = true;
            _selectAllSuperiorHospitals = true;
            _selectAllLowerHospitals = true;
            _appointmentFilter = appointmentFilter;
            // The hospital lists refresh whenever the filter reports new data. Dispose removes
            // this subscription.
            _appointmentFilter.DataUpdated += OnDataUpdated;
            ResetCommand = new ButtonCommand(OnResetCommand, "Reset");
            CloseFilterCommand = new RelayCommand(() => IsVisible = false);
            SuperiorHospitals = new ObservableCollection<OrganizationOptionViewModel>();
            LowerHospitals = new ObservableCollection<OrganizationOptionViewModel>();
            QueryTimeType = new List<ConsultationTimeType>
            {
                new ConsultationTimeType(false, TranslateHelper.Translate("ConsultationTime")),
                new ConsultationTimeType(true, TranslateHelper.Translate("ApplicationTime"))
            };
            // This must come after _appointmentFilter is assigned, because the setter writes
            // IsCreateTime into the filter. Entry 0 carries the false flag.
            SelectedTimeType = QueryTimeType.First();
            UpdateHospitalData();

            // SelectedFollowUpStatus is an index into this list. Index 0 is the "All" entry.
            FollowUpStatus = new List<string>() { TranslateHelper.Translate("All"), TranslateHelper.Translate("HaveBeenFollowedUp"), TranslateHelper.Translate("WaitingForFollowUp") };
            SelectedFollowUpStatus = 0;

            // SelectedEvaluationType is an index into this list, with 0 as "All".
            EvaluationTypes = new List<string>() { TranslateHelper.Translate("All"), TranslateHelper.Translate("Satisfied"), TranslateHelper.Translate("General2"), TranslateHelper.Translate("Poor") };
            SelectedEvaluationType = 0;
        }

        /// <summary>
        ///     数据修改事件处理
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="e">事件参数</param>
        private void OnDataUpdated(object sender, EventArgs e)
        {
            UpdateHospitalData();
        }

        /// <summary>
        ///     更新医院数据
        /// </summary>
        private void UpdateHospitalData()
        {
            // Select is lazy, so the option objects are created during the foreach below. Each
            // instance that gets a handler is the same one added to the collection.
            var superiorHospitals = _appointmentFilter.SuperiorHospitals.Select(h => new OrganizationOptionViewModel(h));
            var lowerHospitals = _appointmentFilter.LowerHospitals.Select(h => new OrganizationOptionViewModel(h));
            // Invoke is synchronous, so the clear finishes before any add, and bound views see the
            // changes on the main dispatcher thread.
            _platformManager.MainDispatcher.Invoke(() =>
            {
                SuperiorHospitals.Clear();
                LowerHospitals.Clear();
            });
            foreach (var hospital in superiorHospitals)
            {
                // The handler is attached before the option is added, so later IsSelected changes
                // on it update the summary.
                hospital.PropertyChanged += OnSuperiorHospitalPropertyChanged;
                _platformManager.MainDispatcher.Invoke(() => SuperiorHospitals.Add(hospital));
            }
            foreach (var hospital in lowerHospitals)
            {
                hospital.PropertyChanged += OnLowerHospitalPropertyChanged;
                _platformManager.MainDispatcher.Invoke(() => LowerHospitals.Add(hospital));
            }
            // Both summaries and select-all flags are rebuilt once, after every option is in
            // place.
            SetSelectedLowerHospitals();
            SetSelectedSuperiorHospitals();
        }
        /// <summary>
        ///     请求医院选择项事件处理
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="e">事件参数</param>
        private void OnSuperiorHospitalPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only IsSelected changes matter. Any other property change on an option is ignored.
            if (e.PropertyName == "IsSelected")
            {
                SetSelectedSuperiorHospitals();
            }
        }
        /// <summary>
        ///     响应医院选择项事件处理
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="e">事件参数</param>
        private void OnLowerHospitalPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsSelected")
            {
                SetSelectedLowerHospitals();
            }
        }

        /// <summary>
        ///     重置事件处理
        /// </summary>
        /// <param name="obj"></param>
        private void OnResetCommand(object obj)
        {
            // The filter's own Reset restores the values that Keyword, StartTime and EndTime read
            // through. Only notifications are needed here so the view rereads them.
            _appointmentFilter.Reset();
            OnPropertyChanged(() => Keyword);
            OnPropertyChanged(() => StartTime);
            OnPropertyChanged(() => EndTime);
            // If entry 0 is already selected, the setter's equality check skips it, so the
            // filter's IsCreateTime stays at whatever Reset left.
            SelectedTimeType = QueryTimeType.First();
            // Recomputation stays on here, so each IsSelected = true runs the option handler.
            // After the last option, the summary and the select-all flag match the list.
            foreach (var hospital in SuperiorHospitals)
            {
                hospital.IsSelected = true;
            }
            foreach (var hospital in LowerHospitals)
            {
                hospital.IsSelected = true;
            }

            // These are auto-properties with no notification of their own, hence the explicit
            // OnPropertyChanged calls.
            SelectedFollowUpStatus = 0;
            OnPropertyChanged(() => SelectedFollowUpStatus);

            SelectedEvaluationType = 0;
            OnPropertyChanged(() => SelectedEvaluationType);
        }

        /// <summary>
        ///     设置被选取过属请求医院项目
        /// </summary>
        private void SetSelectedSuperiorHospitals()
        {
            if (_raiseOptionPropertyChanged)
            {
                // The selected descriptions are joined in list order. For example, if A and C are
                // selected and B is not, the result is "A；C". If none are selected, the result is
                // an empty string.
                var selectedOptions = SuperiorHospitals.Where(o => o.IsSelected).Select(o => o.Description);
                SelectedSuperiorHospitals = string.Join("；", selectedOptions);
                // All() on an empty list returns true. The guard keeps the previous flag when
                // there are no hospitals. The flag is written to the backing field so the setter's
                // bulk loop does not run.
                if (SuperiorHospitals.Count > 0)
                {
                    _selectAllSuperiorHospitals = SuperiorHospitals.All(o => o.IsSelected);
                    OnPropertyChanged(() => SelectAllSuperiorHospitals);
                }
            }
        }

        /// <summary>
        ///     设置被选取过属响应医院项目
        /// </summary>
        private void SetSelectedLowerHospitals()
        {
            if (_raiseOptionPropertyChanged)
            {
                var selectedOptions = LowerHospitals.Where(o => o.IsSelected).Select(o => o.Description);
                SelectedLowerHospitals = string.Join("；", selectedOptions);
                // Same empty-list guard as for the superior list. The backing field is written
                // directly to bypass the bulk select loop.
                if (LowerHospitals.Count > 0)
                {
                    _selectAllLowerHospitals = LowerHospitals.All(o => o.IsSelected);
                    OnPropertyChanged(() => SelectAllLowerHospitals);
                }
            }
        }

        #region IPageViewModel Members

        #region Events
        /// <summary>
        ///     关闭请求事件
        /// </summary>
        public event EventHandler ClosedRequest;
        #endregion

        #region Methods
        /// <summary>
        ///     检查是否可以离开当前页面
        /// </summary>
        /// <returns>能否离开当前页面的检查结果</returns>
        public bool CanLeave()
        {
            // This page never blocks navigation away.
            return true;
        }
        #endregion
        #endregion
        #region IDisposable Members
        /// <summary>
        /// 释放对象。
        /// </summary>
        public void Dispose()
        {
            // Removing these handlers lets the filter and the current options stop holding
            // references to this view model.
            _appointmentFilter.DataUpdated -= OnDataUpdated;
            foreach (var hospital in SuperiorHospitals)
            {
                hospital.PropertyChanged -= OnSuperiorHospitalPropertyChanged;
            }
            foreach (var hospital in LowerHospitals)
            {
                hospital.PropertyChanged -= OnLowerHospitalPropertyChanged;
            }
        }
        #endregion
    }
}
