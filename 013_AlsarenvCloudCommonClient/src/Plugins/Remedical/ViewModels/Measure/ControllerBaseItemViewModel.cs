/*
 * Base for the controller items. Each item tracks the newest shape added to DrawManager and reacts
 * to it through three hooks. Adding a shape moves the EndCrossGuiderChanged subscription to that
 * shape and calls OnNewShapeAssigned. The shape's event then calls OnEndCrossGuiderActive, and the
 * selection command sets IsSelected and calls ChangeSelectedCrossGuider. Removing shapes or
 * resetting the collection hides the item.
 */
using Alsaren.vCloud.Common.Client.Common.Commands;
using System.Collections.Specialized;
using System.Windows.Input;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels.Measure
{
    public abstract class ControllerBaseItemViewModel : ViewModel
    {
        private bool _isSelected;
        private IPlatformManager _platformManager;
        /// <summary>
        /// The shape most recently added to DrawManager; it is null until the first shape is added.
        /// </summary>
        protected IDrawingShape Shape;
        protected IDrawManager DrawManager;

        public ICommand SelectedCommand { get; set; }
        public string Name { get; }
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected == value)
                {
                    return;
                }
                _isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }

        protected ControllerBaseItemViewModel(string name)
        {
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            DrawManager = AppManager.Instance.GetManager<IDrawManager>();
            DrawManager.CollectionChanged += OnCollectionChanged;
            Name = name;
            SelectedCommand = new RelayCommand(OnExecuteSelected);
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // Only the first new item is looked at. The handler moves off the previous
                    // shape only when the new item is a shape.
                    IDrawingShape shape = e.NewItems[0] as IDrawingShape;
                    if (shape != null)
                    {
                        // Unsubscribing from the old shape first means only the newest shape can
                        // trigger OnEndCrossGuiderActive.
                        if (Shape != null)
                        {
                            Shape.EndCrossGuiderChanged -= OnEndCrossGuiderChanged;
                        }
                        Shape = shape;
                        OnNewShapeAssigned();
                        Shape.EndCrossGuiderChanged += OnEndCrossGuiderChanged;
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                case NotifyCollectionChangedAction.Reset:
                    // Removal hides the item but keeps Shape and its subscription.
                    IsVisible = false;
                    break;
            }
        }

        protected virtual void OnEndCrossGuiderActive()
        {
        }

        protected virtual void OnNewShapeAssigned()
        {
        }

        private void OnEndCrossGuiderChanged(object sender, global::System.EventArgs e)
        {
            OnEndCrossGuiderActive();
        }

        /// <summary>
        /// IsSelected is set before the subclass action, so a container that listens for IsSelected
        /// can deselect the sibling items first. On iOS the drawing is also refreshed after the
        /// action.
        /// </summary>
        private void OnExecuteSelected()
        {
            IsSelected = true;
            ChangeSelectedCrossGuider();
            if (_platformManager.OSType==OSType.IOS)
            {
                DrawManager.OnRefresh();
            }
        }

        protected abstract void ChangeSelectedCrossGuider();

        protected override void DoDispose()
        {
            // Both subscriptions are removed so that DrawManager and the last shape stop calling
            // this item.
            DrawManager.CollectionChanged -= OnCollectionChanged;
            if (Shape != null)
            {
                Shape.EndCrossGuiderChanged -= OnEndCrossGuiderChanged;
            }
            base.DoDispose();
        }
    }
}
