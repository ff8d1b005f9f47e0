using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Args;
using Alsaren.vCloud.Report.Shared.Interfaces;

namespace Alsaren.vCloud.Report.Shared.Models
{
    /// <summary>
    /// Holds inline elements whose Index values are kept equal to their positions in the list.
    /// </summary>
    [Serializable]
    [JsonObject]
    [DataContract(IsReference = true, Namespace = "")]
    public class Paragraph : Element, IParagraph
    {
        private NotificationList<IElement> _elements;

#pragma warning disable IDE0051 // Remove unused private members

        /// <summary>
        /// Use for serialize element list. Since NotificationList dose not implement interface
        /// IEnumerable, data contract serializer will not serialize the collection.By expose
        /// this property for get/set only, the data contract serializer will create a instance
        /// and call collection-like interface, such as Add, Remove, Insert for serialize.
        /// </summary>
        [JsonIgnore]
        [DataMember]
        private IEnumerable<IElement> DataContractElements
        {
            get => _elements;
            // Each assignment wraps the values in a new list that raises this paragraph's change
            // event.
            set => _elements = new NotificationList<IElement>(value, OnElementsCollectionChanged);
        }
#pragma warning restore IDE0051 // Remove unused private members

        public event System.EventHandler<CollectionChangedArgs<IElement>> ElementsCollectionChanged;

        /// <summary>
        /// Returns a snapshot copy, so callers cannot change the paragraph through it, and each
        /// access allocates.
        /// </summary>
        public IReadOnlyList<IElement> Elements => _elements.ToList();

        [DataMember]
        public float LineSpace { get; set; }

        /// <summary>
        /// Special property for Consultation report. A flag to indicate whether contains none white char.
        ///
        /// The append result may be first line empty, it is no applicate since the first line
        /// will auto jump to consecutive next line.
        /// </summary>
        [JsonIgnore]
        public bool IsEmptyFirst { get; set; }

        public Paragraph(IReportElement parent) : base(parent)
        {
            ElementType = ElementType.Paragraph;
            _elements = new NotificationList<IElement>(OnElementsCollectionChanged, 4);
        }

        public void AddElement(IInLineElemnt element)
        {
            // The new element's Index is the current count, so appending keeps Index equal to
            // position.
            int index = _elements.Count;
            element.Index = index;

            _elements.Add(element);
        }

        public void InsertElement(IInLineElemnt element, int index)
        {
            // The shift runs before the insert, so only existing elements at or after the position
            // move up by one.
            var insertIndex = _elements.Where(b => b.Index >= index);
            foreach (var item in insertIndex)
            {
                item.Index++;
            }

            element.Index = index;
            _elements.Insert(index, element);
        }

        public void RemoveElement(IElement element)
        {
            _elements.Remove(element);

            // Runs after the removal, so the removed element itself is not renumbered; it keeps
            // its old Index.
            var result = _elements.Where(e => e.Index >= element.Index);
            foreach (var item in result)
            {
                item.Index--;
            }
        }

        public void ClearElement()
        {
            _elements.Clear();
        }

        public void RemoveElement(int elementIndex)
        {
            // Throws when elementIndex is out of range.
            var target = Elements[elementIndex];
            _elements.Remove(target);

            // Relies on Index matching position; this assumption only holds while every change
            // goes through these methods.
            var result = _elements.Where(e => e.Index >= elementIndex);

            foreach (var item in result)
            {
                item.Index--;
            }
        }

        public override IElement Clone()
        {
            var _paragraph = new Paragraph(null);

            InitializeCloneElement(_paragraph);

            _paragraph.LineSpace = LineSpace;

            foreach (var item in Elements)
            {
                // Only inline children are copied; any other element type is dropped from the
                // clone.
                if (item is IInLineElemnt)
                {
                    if (item.Clone() is IInLineElemnt element)
                    {
                        // Re-parented to the clone before it is appended, so AddElement gives it a
                        // fresh sequential Index.
                        element.Parent = _paragraph;
                        _paragraph.AddElement(element);
                    }
                }
            }

            return _paragraph;
        }

        private void OnElementsCollectionChanged(object sender, CollectionChangedArgs<IElement> e)
        {
            // Re-raised with this paragraph as the sender, so subscribers never see the inner
            // list.
            ElementsCollectionChanged?.Invoke(this, new CollectionChangedArgs<IElement>(e.RemovedItems, e.AddedItems));
        }

        public override void UpdateElementProperty(IElement element)
        {
            if (element is Paragraph paragraph)
            {
                LineSpace = paragraph.LineSpace;
                base.UpdateElementProperty(paragraph);
            }
        }
    }
}
