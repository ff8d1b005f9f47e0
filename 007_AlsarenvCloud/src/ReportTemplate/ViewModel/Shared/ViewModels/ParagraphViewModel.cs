/*
 * Keeps an observable list of element view models in step with a paragraph's elements. The
 * constructor builds one view model per existing element and then follows the paragraph's
 * collection-changed event. It inserts view models for added elements at their index and removes
 * those whose Id matches a removed element. When the list ends up empty, the paragraph view model
 * calls Delete on itself. LineSpace edits mark it changed without an undo entry.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Args;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;
using Alsaren.vCloud.ReportTemplate.ViewModel.Shared.Interfaces;
using Alsaren.vCloud.ReportTemplate.ViewModel.Shared.ViewModels.Layers;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.Shared.ViewModels
{
    public class ParagraphViewModel : BlockViewModel<IParagraph>
    {
        //相等容差
        private const double Tolerance = 0.0001;

        public float LineSpace
        {
            get => Element.LineSpace;
            set
            {
                // The float is compared against a double tolerance; e.g. changing 1.5 to 1.50005
                // is treated as no change.
                if (Math.Abs(Element.LineSpace - value) < Tolerance)
                {
                    return;
                }

                IsChanged = true;
                Element.LineSpace = value;
                OnPropertyChanged(() => LineSpace);
            }
        }

        public ObservableCollection<IElementViewModel> Elements { get; }

        public ParagraphViewModel(IParagraph element, ReportInfo reportInfo = null) : base(element)
        {
            Elements = new ObservableCollection<IElementViewModel>();
            // Built before subscribing so the initial elements are not added again by the handler;
            // reportInfo reaches only these initial view models.
            Initialize(reportInfo);
            Element.ElementsCollectionChanged += OnElementsCollectionChanged;
        }

        protected override void DoDispose()
        {
            base.DoDispose();
            Element.ElementsCollectionChanged -= OnElementsCollectionChanged;
        }

        private void OnElementsCollectionChanged(object sender, CollectionChangedArgs<IElement> e)
        {
            IsChanged = true;
            // Additions are applied before removals, and Insert relies on each added element's
            // Index being valid for the current list.
            foreach (var addedElement in e.AddedItems)
            {
                var viewModel = CreateElementViewModel(addedElement, this);
                Elements.Insert(addedElement.Index, viewModel);
            }

            foreach (var removedElement in e.RemovedItems)
            {
                // Matched by Id; removed elements with no view model are ignored.
                var viewModel = Elements.FirstOrDefault(b => b.Id == removedElement.Id);
                if (viewModel != null)
                {
                    Elements.Remove(viewModel);
                }
            }

            //如果Elements为空
            if (!Elements.Any())
            {
                Delete();
            }
        }

        private void Initialize(ReportInfo reportInfo)
        {
            foreach (var element in Element.Elements)
            {
                var viewModel = CreateElementViewModel(element, this, reportInfo);
                Elements.Add(viewModel);
            }
        }
    }
}
