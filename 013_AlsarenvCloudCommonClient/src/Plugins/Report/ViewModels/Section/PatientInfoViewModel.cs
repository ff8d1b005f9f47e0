/*
 * Holds one named patient field of type T for a report section. GetValue exposes the value untyped
 * for callers that work through IPatientInfoViewModel.
 */
using System.Linq.Expressions;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Report.Interfaces;
using Alsaren.vCloud.ReportTemplate.ViewModel.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Report.ViewModels.Section
{
    public class PatientInfoViewModel<T> : ViewModel, IPatientInfoViewModel, IShowDataContainer
    {
        private T _value;
        private string _name;

        public string Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    this.OnPropertyChanged(() => this.Name);
                }
            }
        }

        public T Value
        {
            get { return _value; }
            // Raises PropertyChanged on every assignment, even of an equal value, whereas Name
            // notifies only on a change.
            set
            {
                _value = value;
                this.OnPropertyChanged<T>(() => this.Value);
            }
        }

        /// <summary>
        /// Suffix, PatientInfoType and ImageTitle are plain auto-properties and raise no change
        /// notification.
        /// </summary>
        public string Suffix { get; set; }

        public PatientInfoType PatientInfoType { get; set; }

        public PatientInfoViewModel(string name)
        {
            this.Name = name;
        }

        /// <summary>
        /// A value-type T is boxed here; a reference-type T left at its default comes back as null.
        /// </summary>
        public object GetValue()
        {
            return this.Value;
        }

        public string ImageTitle { get; set; }
    }
}
