/*
 * Base for the measurement controller buttons. Each instance follows the drawing shape most
 * recently added to the draw manager, hooks that shape's EndCrossGuiderChanged event and forwards
 * it to OnEndCrossGuiderActive. Subclasses supply ChangeSelectedCrossGuider, which runs when
 * SelectedCommand executes, and OnNewShapeAssigned, which runs after Shape switches but before the
 * new shape's event is hooked. Removing or resetting drawing items hides the button.
 */
using System.Collections.Specialized;
using System.Windows.Input;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Common.Commands;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.ViewModels.Measure
{
	public abstract class ControllerBaseItemViewModel : ViewModel
	{
		private bool _isSelected;
		private IPlatformManager _platformManager;

		/// <summary>
		/// Only the latest added drawing shape is held, and only it has this item's handler
		/// attached.
		/// </summary>
		protected IDrawingShape Shape;
		protected IDrawManager DrawManager;
		public ICommand SelectedCommand { get; set; }

		public string Name
		{
			get;
		}

		public bool IsSelected
		{
			get => _isSelected;
			set
			{
				if (_isSelected == value)
				{
					return;
				}
				_isSelected = value;
				OnPropertyChanged();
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
			if (e.Action == NotifyCollectionChangedAction.Add)
			{
				// Only the first added item is checked. The handler moves off the old shape only
				// when the new item is an IDrawingShape.
				var newShape = e.NewItems[0] as IDrawingShape;
				if (newShape != null)
				{
					// Detaching from the old shape keeps events from shapes that are no longer
					// tracked from reaching this item.
					if (Shape != null)
					{
						Shape.EndCrossGuiderChanged -= OnEndCrossGuiderChanged;
					}
					Shape = newShape;
					OnNewShapeAssigned();
					Shape.EndCrossGuiderChanged += OnEndCrossGuiderChanged;
				}
			}
			else if (e.Action == NotifyCollectionChangedAction.Remove || e.Action == NotifyCollectionChangedAction.Reset)
			{
				IsVisible = false;
			}
		}

		protected virtual void OnEndCrossGuiderActive()
		{
		}

		protected virtual void OnNewShapeAssigned()
		{
		}

		private void OnEndCrossGuiderChanged(object sender, System.EventArgs e)
		{
			OnEndCrossGuiderActive();
		}

		/// <summary>
		/// IsSelected is set before the subclass action runs; on iOS the drawing is also refreshed
		/// explicitly afterwards.
		/// </summary>
		private void OnExecuteSelected()
		{
			IsSelected = true;
			ChangeSelectedCrossGuider();

			if (_platformManager.OSType == OSType.IOS)
			{
				DrawManager.OnRefresh();
			}
		}

		protected abstract void ChangeSelectedCrossGuider();

		/// <summary>
		/// Both subscriptions are removed so the draw manager and the last shape no longer call
		/// into a disposed item.
		/// </summary>
		protected override void DoDispose()
		{
			DrawManager.CollectionChanged -= OnCollectionChanged;

			if (Shape != null)
			{
				Shape.EndCrossGuiderChanged -= OnEndCrossGuiderChanged;
			}

			base.DoDispose();
		}
	}
}
