/*
 * Base view model for report pages: it holds a ReportInfo, the page height, width and padding, and
 * an observable list of block view models built from a report template. A derived class loads a
 * report by calling SetReportInfo. That call copies the page geometry from the report's template,
 * refreshes and caches the known templates, and builds the blocks. Later changes to
 * SelectedReportTemplate rewrite the geometry, point ReportInfo at the new template, rebuild the
 * blocks and clear the patient gender text. While blocks are built, image-list and atlas blocks
 * make sure ReportInfo.ElementValues holds a value of the right type for their tag, writing
 * template defaults back into it.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.ReportTemplate.ViewModels;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;
using Alsaren.vCloud.ReportTemplate.ViewModel.Interfaces;
using AtlasElement = Alsaren.vCloud.Report.Shared.Models.AtlasElement;
using Paragraph = Alsaren.vCloud.Report.Shared.Models.Paragraph;
using RTTable = Alsaren.vCloud.Report.Shared.Models.RTTable;
using Alsaren.vCloud.ReportTemplate.ViewModel.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.Report.ViewModels
{
    public abstract class BaseReportPageViewModel : BasePageViewModel
    {
        #region report window propertie   
        /// <summary>
        /// The report manager.
        /// </summary>
        protected INewReportManager ReportManager { get; }

        /// <summary>
        /// Resolved once from the application-wide AppManager in the constructor; it is not
        /// reassigned.
        /// </summary>
        protected IUIManager UIManager { get; }
        /// <summary>
        /// Gets report info
        /// </summary>
        /// <value>The report info.</value>
        public ReportInfo ReportInfo { get; protected set; }

        public bool IsSaveReportCache { get; set; } = false;

        /// <summary>
        /// Gets the height.
        /// </summary>
        public double Height { get; private set; }

        /// <summary>
        /// Gets the width.
        /// </summary>
        public double Width { get; private set; }

        /// <summary>
        /// Gets the padding.
        /// </summary>
        public RTThickness Padding { get; private set; }

        /// <summary>
        /// The instance is created once in the constructor and only cleared and refilled
        /// afterwards, so views bound to it stay attached across template changes.
        /// </summary>
        public ObservableCollection<IBlockViewModel> Blocks { get; private set; }

        /// <summary>        /// The _report template.        /// </summary>
        private IEnumerable<IReportTemplateDocument> _reportTemplate;

        /// <summary>
        /// Gets the report templates.
        /// </summary>
        public IEnumerable<IReportTemplateDocument> ReportTemplates => _reportTemplate;

        /// <summary>
        /// The _selected report template.
        /// </summary>
        private IReportTemplateDocument _selectedReportTemplate;

        /// <summary>
        /// Gets or sets the selected report template.
        /// </summary>
        public IReportTemplateDocument SelectedReportTemplate
        {
            get
            {
                return _selectedReportTemplate;
            }

            set
            {
                // Assigning the same reference again does nothing, so blocks are not rebuilt and
                // the gender value is kept.
                if (_selectedReportTemplate != value)
                {
                    _selectedReportTemplate = value;

                    // The page size and padding follow the new template.
                    Height = _selectedReportTemplate.PageSize.Height;
                    Width = _selectedReportTemplate.PageSize.Width;
                    Padding = _selectedReportTemplate.PagePadding;

                    // The setter dereferences both the new template and ReportInfo, so it needs a
                    // non-null value and a prior SetReportInfo call with a non-null ReportInfo.
                    ReportInfo.Template = _selectedReportTemplate;
                    // Block view models are rebuilt against the new template, replacing everything
                    // in Blocks.
                    InitializeBlocks(_selectedReportTemplate);
                    // The gender text is cleared only after the blocks are rebuilt, and only on a
                    // real template change.
                    ResetGender();
                    // Only SelectedReportTemplate is announced; Height, Width and Padding change
                    // here without their own notifications.
                    OnPropertyChanged(() => SelectedReportTemplate);
                }
            }
        }
        #endregion

        #region Constructors and Destructor

        protected BaseReportPageViewModel()
        {
            // Both managers come from the AppManager singleton, so it must be set up before any
            // derived page is constructed.
            this.UIManager = AppManager.Instance.GetManager<IUIManager>();
            this.ReportManager = AppManager.Instance.GetManager<INewReportManager>();

            this.Blocks = new ObservableCollection<IBlockViewModel>();
        }

        #endregion
        #region Protected Methods

        /// <summary>
        /// ReportInfo is stored even when it is null or has no template; in that case geometry,
        /// cached templates and blocks keep their previous values.
        /// </summary>
        protected void SetReportInfo(ReportInfo reportInfo)
        {
            this.ReportInfo = reportInfo;
            if (reportInfo?.Template == null)
            {
                return;
            }
            this.Height = this.ReportInfo.Template.PageSize.Height;
            this.Width = this.ReportInfo.Template.PageSize.Width;
            this.Padding = this.ReportInfo.Template.PagePadding;
            var reportTemplateManager = AppManager.Instance.GetManager<IReportTemplateManager>();
            reportTemplateManager.Refresh(); //Refresh to get new model from local.
            // ToList takes a snapshot, so later refreshes of the manager do not change
            // ReportTemplates.
            this._reportTemplate = reportTemplateManager.ReportTemplates.ToList();
            // The field is assigned directly, skipping the setter, so there is no rebuild, gender
            // reset or notification here; it stays null if no cached template has the same Name.
            this._selectedReportTemplate = this._reportTemplate.FirstOrDefault(f => f.Name == this.ReportInfo.Template.Name);
            // Blocks are built from ReportInfo.Template itself, not from the matched cached entry,
            // which may be a different object.
            this.InitializeBlocks(this.ReportInfo.Template);
        }

        /// <summary>
        /// Resets to default the PatientGender when the ReportTemplate is changed
        /// Related issues: 4193
        /// </summary>
        private void ResetGender()
        {
            // Only a TextElementValue is cleared; a missing key or any other value type is left as
            // it is.
            if (ReportInfo.ElementValues.TryGetValue(ElementTag.PatientGender, out var value))
            {
                if (value is TextElementValue textValue)
                    textValue.Value = string.Empty;
            }
        }

        #endregion 

        #region Private Methods

        /// <summary>
        /// Initializes the blocks.
        /// </summary>
        /// <param name="reportTemplateDocument">The report template document.</param>
        private void InitializeBlocks(IReportTemplateDocument reportTemplateDocument)
        {
            // A null template keeps the current blocks instead of clearing them.
            if (reportTemplateDocument == null)
                return;
            this.Blocks.Clear();
            foreach (var block in reportTemplateDocument.Blocks)
            {
                // Paragraph is tested first; the other three type checks are separate ifs, and a
                // block that matches none of the four types gets no view model.
                if (block is Paragraph paragraph)
                {
                    var paragraphViewModel = new ParagraphViewModel(paragraph, this.ReportInfo);
                    this.Blocks.Add(paragraphViewModel);
                }
                else
                {
                    if (block is RTTable table)
                    {
                        var tableViewModel = new RETableViewModel(table, ReportInfo);
                        this.Blocks.Add(tableViewModel);
                    }
                    if (block is InputImageList imageList)
                    {
                        // The as-cast gives null when there is no ReportInfo or tag, or when the
                        // stored value is not an ImageListElementValue; that null goes on to the
                        // view model.
                        var inputImageView = GetImageListElementValue(this.ReportInfo, imageList) as ImageListElementValue;
                        var imageListViewModel = new REInputImageListViewModel(imageList, inputImageView);
                        this.Blocks.Add(imageListViewModel);
                    }
                    if (block is AtlasElement atlasElement)
                    {
                        var imageElementValue = GetAtlasElementValue(this.ReportInfo, atlasElement) as ImageListElementValue;
                        var atlasElementViewModel = new AtlasViewModel(atlasElement, imageElementValue);
                        this.Blocks.Add(atlasElementViewModel);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the image list element value.
        /// </summary>
        /// <param name="reportInfo">The report info.</param>
        /// <param name="inputImageList">The input image list.</param>
        /// <returns>Returns the image list element value.</returns>
        private IElementValue GetImageListElementValue(ReportInfo reportInfo, InputImageList inputImageList)
        {
            // Returns null when reportInfo or the block's tag is null. Otherwise it makes sure
            // ElementValues holds a value for the tag whose ValueType matches the block's default,
            // adding or replacing it as needed. Example: a stored value of another ValueType is
            // overwritten by the default, so the earlier content under that tag is lost.
            IElementValue value = null;

            var tag = inputImageList.Tag;

            if (reportInfo != null && tag != null)
            {
                if (reportInfo.ElementValues.ContainsKey(tag))
                {
                    value = reportInfo.ElementValues[tag];
                    // The default is built even when the stored value is kept, because it is only
                    // used for the ValueType comparison.
                    var defaultValue = inputImageList.GetDefaultValue();
                    if (value == null || value.ValueType != defaultValue.ValueType)
                    {
                        value = defaultValue;
                        reportInfo.ElementValues[tag] = defaultValue;
                    }
                }
                else
                {
                    // A missing tag is added with the default, so building blocks also adds
                    // entries to ReportInfo.ElementValues.
                    value = inputImageList.GetDefaultValue();
                    reportInfo.ElementValues.Add(tag, value);
                }
            }

            return value;
        }

        /// <summary>
        /// Same lookup-or-default logic as GetImageListElementValue, applied to an AtlasElement's
        /// tag and default value.
        /// </summary>
        private IElementValue GetAtlasElementValue(ReportInfo reportInfo, AtlasElement inputImageList)
        {
            IElementValue value = null;

            var tag = inputImageList.Tag;

            if (reportInfo != null && tag != null)
            {
                if (reportInfo.ElementValues.ContainsKey(tag))
                {
                    value = reportInfo.ElementValues[tag];
                    var defaultValue = inputImageList.GetDefaultValue();
                    if (value == null || value.ValueType != defaultValue.ValueType)
                    {
                        value = defaultValue;
                        reportInfo.ElementValues[tag] = defaultValue;
                    }
                }
                else
                {
                    value = inputImageList.GetDefaultValue();
                    reportInfo.ElementValues.Add(tag, value);
                }
            }

            return value;
        }
        #endregion
    }
}
