/*
 * Mirrors a paragraph's inline elements as a collection of element view models, building them once
 * from the paragraph and then following its collection-changed events until disposal. When the
 * last element is removed, the paragraph view model deletes itself.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Args;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;
using Alsaren.vCloud.ReportTemplate.ViewModel.Interfaces;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.ViewModels
{
    public class ParagraphViewModel : BlockViewModel<IParagraph>
    {
        /// <summary>
        /// Line spacing changes smaller than this are ignored, so 1.5 to 1.50005 raises no
        /// notification.
        /// </summary>
        private const double Tolerance = 0.0001;
        public float LineSpace
        {
            get => Element.LineSpace;
            set
            {
                if (Math.Abs(Element.LineSpace - value) > Tolerance)
                {
                    IsChanged = true;
                    Element.LineSpace = value;
                    OnPropertyChanged(() => LineSpace);
                }
            }
        }

        public ObservableCollection<IElementViewModel> Elements { get; }

        public ParagraphViewModel(IParagraph element, ReportInfo reportInfo = null)
            : base(element)
        {
            Elements = new ObservableCollection<IElementViewModel>();
            // Built before subscribing, so existing elements are not added twice; only these
            // initial view models receive the ReportInfo.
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
            foreach (var element in e.AddedItems)
            {
                var elementViewModel = CreateElementViewModel(element, this);
                // Inserted at the element's own Index, which must lie within the current count of
                // Elements or the insert throws.
                Elements.Insert(element.Index, elementViewModel);
            }

            foreach (var removedElement in e.RemovedItems)
            {
                // Removed view models are matched by Id; an Id with no view model is skipped.
                var itemToRemove = Elements.FirstOrDefault(b => b.Id == removedElement.Id);
                if (itemToRemove != null)
                    Elements.Remove(itemToRemove);
            }

            // An empty paragraph is not kept: once every element is gone, it deletes itself.
            if (!Elements.Any())
            {
                Delete();
            }
        }

        private void Initialize(ReportInfo reportInfo)
        {
            foreach (var element in Element.Elements)
            {
                var elementViewModel = CreateElementViewModel(element, this, reportInfo);
                Elements.Add(elementViewModel);
            }
        }
    }
}
