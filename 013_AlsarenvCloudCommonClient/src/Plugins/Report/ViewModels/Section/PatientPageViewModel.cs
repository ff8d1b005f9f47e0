/*
 * Loads the exam data of one exam record asynchronously and turns it into display rows for a
 * patient page. It first adds one row per patient property, taken from the first exam only, then
 * one row per pair of exams showing two images side by side. The rows are collected in _datas and
 * copied into DatasViewModel, which is replaced as a whole and announced once loading ends. A
 * missing or empty result sets IsNoPatientInfo instead of adding rows.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.Report.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Report.ViewModels.Section
{
    public class PatientPageViewModel : BasePageViewModel, IPatientPageViewModel
    {
        bool _isNoPatientInfo;

        /// <summary>
        /// Rows are appended here in display order while converting; nothing clears it, so it holds
        /// only the rows of the single load started by the constructor.
        /// </summary>
        IList<IShowDataContainer> _datas = new List<IShowDataContainer>();

        public ObservableCollection<IShowDataContainer> DatasViewModel { get; private set; }

        private readonly IExamDataManager _dataManager;

        #region 绑定属性
        public bool IsNoPatientInfo
        {
            get { return _isNoPatientInfo; }
            set
            {
                _isNoPatientInfo = value;
                OnPropertyChanged("IsNoPatientInfo");
            }
        }
        #endregion

        #region 构造函数
        /// <summary>
        /// Loading starts from the constructor without being awaited, so the instance is returned
        /// while data is still being fetched, and DatasViewModel stays an empty collection until
        /// the load finishes.
        /// </summary>
        public PatientPageViewModel(string examRecordId)
        {
            DatasViewModel = new ObservableCollection<IShowDataContainer>();
            _dataManager = AppManager.Instance.GetManager<IExamDataManager>();
            IsVisible = true;

            //获取影像数据
            InitializeDatas(examRecordId);
        }

        /// <summary>
        /// Declared async void so the constructor can start it; any exception is logged here rather
        /// than thrown, and IsBusy is reset in every case.
        /// </summary>
        private async void InitializeDatas(string examRecordId)
        {
            try
            {
                Logger.WriteLineInfo("Start Initialize");
                IsBusy = true;
                var results = await _dataManager.GetExamDatasByExamRecordIdAsync(examRecordId);
                ConvertExamDataToColumns(results?.ToList());
                // A new collection is assigned rather than filling the existing one, so the change
                // has to be announced explicitly for bindings to pick it up.
                DatasViewModel = new ObservableCollection<IShowDataContainer>(_datas);
                OnPropertyChanged(() => DatasViewModel);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"PatientPageViewModel InitializeDatas - {e}");
            }
            finally
            {
                IsBusy = false;
            }
        }
        #endregion
        private void ConvertExamDataToColumns(IList<ExamData> examDatas)
        {
            // A null result and an empty list are treated the same way: the page shows that there
            // is no patient information.
            if (examDatas == null || examDatas.Count <= 0)
            {
                IsVisible = false;
                IsNoPatientInfo = true;
                return;
            }
            IsVisible = false;
            IsNoPatientInfo = false;
            //添加病人名字
            InitializePatient(examDatas[0]);
            //添加Image
            Logger.WriteLineInfo("Start Add Image");

            // Exams are taken two at a time: with 5 exams the loop visits indices 0, 2 and 4,
            // giving three rows, and the second cell of the last row is null.
            for (int index = 0; index <= examDatas.Count - 1; index += 2)
            {
                var exam1 = new ExamDataViewModel(examDatas[index], true);
                var exam2 = (index + 1 < examDatas.Count) ? new ExamDataViewModel(examDatas[index + 1], true) : null;
                _datas.Add(new ImageTwoColumnsViewModel<ExamDataViewModel>(exam1, exam2));
            }

            Logger.WriteLineInfo("End Add Image");
        }

        /// <summary>
        /// Adds one text row per patient property of the given exam, ahead of the image rows; if
        /// the exam has no properties nothing is added here and the image rows still follow.
        /// </summary>
        private void InitializePatient(ExamData examData)
        {
            Logger.WriteLineInfo("Start Add Patient info");

            var patientProperties = new ExamDataViewModel(examData, true)?.PatienInfoProperties;

            if (patientProperties == null || patientProperties.ToList().Count <= 0)
            {
                return;
            }
            Logger.WriteLineInfo("Start Add Patient foreach");
            foreach (PatienInfoProperty p in patientProperties)
            {
                AddPatientInfos(p.Name,p.Value);
            }
            Logger.WriteLineInfo("Stop Add Patient info");
        }

        private void AddPatientInfos(string name, string value)
        {
            _datas.Add(new PatientInfoViewModel<string>(name) { Value = value });
        }

    }
}
