/*
 * Abstract base for report page view models. SetReportInfo loads a report, reads its page size and
 * margins from its template, refreshes the template list, and builds one block view model per
 * template block into Blocks. Choosing another entry in SelectedReportTemplate rebuilds the same
 * state from that template, points the report at it, and clears the patient gender text. Block
 * view models share the ReportInfo. Image-list and atlas blocks take their values from its
 * ElementValues, which are created there when missing or replaced when they have the wrong type.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Report.ViewModels
{
	using Common.ViewModels;
	using Managers;
	using Managers.Interfaces;
	using System.Collections.ObjectModel;
	using Alsaren.IUS.Common.Client.ViewModels;
	using Alsaren.vCloud.Report.Shared.Interfaces;
	using Alsaren.vCloud.Report.Shared.Models;
	using Alsaren.vCloud.ReportTemplate.ViewModel.Shared.Interfaces;
	using Alsaren.vCloud.ReportTemplate.ViewModel.Shared.ViewModels;
	using Alsaren.vCloud.Common.Client.Shared.Plugins.ReportTemplate.ViewModels;
	using ViewModels;
	using System.Collections.Generic;
	using System.Linq;

	/// <summary>
	/// 报告单页面 抽象ViewModel
	/// </summary>
	public abstract class BaseReportPageViewModel : BasePageViewModel
	{
		/// <summary>
		/// Snapshot of the templates taken in SetReportInfo; it stays null until a report that has
		/// a template is set.
		/// </summary>
		private IEnumerable<IReportTemplateDocument> _reportTemplate;
		private IReportTemplateDocument _selectedReportTemplate;
		/// <summary>
		/// Manager lookups happen once, at construction. Blocks is created here and later cleared
		/// and refilled in place, so the same collection instance stays bound.
		/// </summary>
		protected BaseReportPageViewModel()
		{
			this.UIManager = AppManager.Instance.GetManager<IUIManager>();
			this.ReportManager = AppManager.Instance.GetManager<INewReportManager>();
			this.Blocks = new ObservableCollection<IBlockViewModel>();
		}

		/// <summary>
		/// 报告管理
		/// </summary>
		protected INewReportManager ReportManager { get; }

		/// <summary>
		/// UI管理
		/// </summary>
		protected IUIManager UIManager { get; }

        /// <summary>
        /// 报告信息
        /// </summary>
        public ReportInfo ReportInfo { get; protected set; }

		public bool IsSaveReportCache { get; set; }

		/// <summary>
		/// 报告高度
		/// </summary>
		public double Height { get; private set; }

		/// <summary>
		/// 报告宽度
		/// </summary>
		public double Width { get; private set; }

		/// <summary>
		/// 页边距
		/// </summary>
		public RTThickness Padding { get; private set; }

		/// <summary>
		/// 文本块
		/// </summary>
		public ObservableCollection<IBlockViewModel> Blocks { get; private set; }

		/// <summary>
		/// 报告模板
		/// </summary>
		public IEnumerable<IReportTemplateDocument> ReportTemplates => _reportTemplate;

		/// <summary>
		/// 选中报告模板
		/// </summary>
		public IReportTemplateDocument SelectedReportTemplate
		{
			get => this._selectedReportTemplate;
			set
			{
				// Reference comparison: reselecting the current template does nothing, so blocks
				// are not rebuilt.
				if (this._selectedReportTemplate != value)
				{
					this._selectedReportTemplate = value;
					// Height, Width and Padding follow the new template.
					// ReportInfo must already be set, or this throws.
					this.Height = this._selectedReportTemplate.PageSize.Height;
					this.Width = this._selectedReportTemplate.PageSize.Width;
					this.Padding = this._selectedReportTemplate.PagePadding;
					this.ReportInfo.Template = this._selectedReportTemplate;
					// Blocks are rebuilt after ReportInfo.Template is changed, so the new view
					// models receive a report that already points at this template.
					this.InitializeBlocks(this._selectedReportTemplate);
					// Any gender text the report holds is cleared on every template switch.
					this.ResetGender();
					this.OnPropertyChanged(() => this.SelectedReportTemplate);
				}
			}
		}

		/// <summary>
		/// The report is stored even when it is null or has no template; in that case the sizes,
		/// template list and blocks keep their previous values.
		/// </summary>
		protected void SetReportInfo(ReportInfo reportInfo)
		{
			this.ReportInfo = reportInfo;
			if (reportInfo?.Template == null)
				return;

			this.Height = this.ReportInfo.Template.PageSize.Height;
			this.Width = this.ReportInfo.Template.PageSize.Width;
			this.Padding = this.ReportInfo.Template.PagePadding;

			// Refresh runs before ReportTemplates is read, and ToList keeps a fixed copy of the
			// list.
			var reportTemplateManager = AppManager.Instance.GetManager<IReportTemplateManager>();
			reportTemplateManager.Refresh();
			var reportTemplates = reportTemplateManager.ReportTemplates.ToList();
			this._reportTemplate = reportTemplates;
			// Matching is by Name, so an equally named instance from the list is selected, or null
			// if no name matches. Writing the field directly skips the setter, so gender is kept
			// and no change notification is raised.
			this._selectedReportTemplate = this._reportTemplate.FirstOrDefault(f => f.Name == this.ReportInfo.Template.Name);
			// Blocks come from the report's own template, not from the matched list entry.
			this.InitializeBlocks(this.ReportInfo.Template);
		}

		/// <summary>
		/// Only a TextElementValue stored under PatientGender is emptied; a missing key or any
		/// other value type is left alone.
		/// </summary>
		private void ResetGender()
		{
            if (this.ReportInfo.ElementValues.TryGetValue(ElementTag.PatientGender, out var value))
            {
                if (value is TextElementValue textElementValue)
                {
					textElementValue.Value = string.Empty;
                }
            }
        }

		/// <summary>
		/// A null template leaves Blocks untouched. Paragraphs are handled first. For any other
		/// block, table, image list and atlas are each checked in turn, and a block of any other
		/// type adds nothing.
		/// </summary>
		private void InitializeBlocks(IReportTemplateDocument reportTemplateDocument)
		{
			if (reportTemplateDocument == null)
				return;
			this.Blocks.Clear();
			foreach (var document in reportTemplateDocument.Blocks)
			{
				if (document is Paragraph paragraph)
				{
					var pVm = new ParagraphViewModel(paragraph, this.ReportInfo);
					this.Blocks.Add(pVm);
				}
				else
				{
					if (document is RTTable table)
					{
						var tableVm = new RETableViewModel(table, this.ReportInfo);
						this.Blocks.Add(tableVm);
					}
					if (document is InputImageList inputImageList)
					{
						// The cast gives null when the stored value is not an
						// ImageListElementValue; GetImageListElementValue itself returns null when
						// the list has no tag.
						var elementValue = GetImageListElementValue(this.ReportInfo, inputImageList) as ImageListElementValue;
						var imageListVm = new REInputImageListViewModel(inputImageList, elementValue, false);
						this.Blocks.Add(imageListVm);
					}
					if (document is AtlasElement atlas)
					{
						var atlasValue = GetAtlasElementValue(this.ReportInfo, atlas) as ImageListElementValue;
						var atlasVm = new AtlasViewModel(atlas, atlasValue);
						this.Blocks.Add(atlasVm);
					}
				}
			}
		}

		/// <summary>
		/// Returns the report's value for the list's tag. The default is added when the key is
		/// absent, and it replaces the stored value when that value is null or its ValueType
		/// differs, so the report and the view model hold the same object. For example, a stored
		/// value whose ValueType differs from the default's is overwritten by the default. Returns
		/// null when the report or the tag is null.
		/// </summary>
		private IElementValue GetImageListElementValue(ReportInfo reportInfo, InputImageList inputImageList)
		{
			IElementValue elementValue = null;
			var tag = inputImageList.Tag;
			if (reportInfo != null && tag != null)
			{
				if (reportInfo.ElementValues.ContainsKey(tag))
				{
					elementValue = reportInfo.ElementValues[tag];
					var dv = inputImageList.GetDefaultValue();
					if (elementValue==null || elementValue.ValueType != dv.ValueType)
					{
						elementValue = dv;
						reportInfo.ElementValues[tag] = dv;
					}
				}
				else
				{
					elementValue = inputImageList.GetDefaultValue();
					reportInfo.ElementValues.Add(tag, elementValue);
				}
			}

			return elementValue;
		}

		/// <summary>
		/// Follows the same rule as GetImageListElementValue, using the atlas element's tag and
		/// default value.
		/// </summary>
		private IElementValue GetAtlasElementValue(ReportInfo reportInfo, AtlasElement inputImageList)
		{
			IElementValue elementValue = null;
			var tag = inputImageList.Tag;
			if (reportInfo != null && tag != null)
			{
				if (reportInfo.ElementValues.ContainsKey(tag))
				{
					elementValue = reportInfo.ElementValues[tag];
					var dv = inputImageList.GetDefaultValue();
					if (elementValue == null || elementValue.ValueType != dv.ValueType)
					{
						elementValue = dv;
						reportInfo.ElementValues[tag] = dv;
					}
				}
				else
				{
					elementValue = inputImageList.GetDefaultValue();
					reportInfo.ElementValues.Add(tag, elementValue);
				}
			}

			return elementValue;
		}
	}
}
