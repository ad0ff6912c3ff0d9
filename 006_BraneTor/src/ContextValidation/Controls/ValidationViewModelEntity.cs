/*
 * Wraps three child objects that report their own property changes, and relays those changes
 * through one PropertyChanged event so a listener can watch all three at once. Each setter
 * detaches from the object it replaces, attaches to the new one, and then announces the property
 * itself. When a child changes a property P, listeners get two events in turn: one from this
 * object naming the slot, then one naming P with the child as sender.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using DostawcaDrukowProject.Entities;
using DrukProject;
using DrukProject.Entities.Package;

namespace BraneTor.ContextValidation.Controls
{
	public class ValidationViewModelEntity : INotifyPropertyChanged
	{
		private OtwartyDruk openedForm;

		private PackageForm packageForm;

		private DrukWalidacja drukWalidacja;

		public event PropertyChangedEventHandler PropertyChanged;

		public OtwartyDruk OpenedForm
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return openedForm;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Detaching the old instance stops it from relaying into this object after it is
				// replaced.
				if (openedForm != null)
				{
					openedForm.PropertyChanged -= OpenedForm_PropertyChanged;
				}
				openedForm = value;
				if (openedForm != null)
				{
					// Removing before adding leaves at most one copy of this handler on the new
					// instance.
					openedForm.PropertyChanged -= OpenedForm_PropertyChanged;
					openedForm.PropertyChanged += OpenedForm_PropertyChanged;
				}
				// Raised on every assignment, including null or the same instance.
				OnPropertyChanged(this, "OpenedForm");
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OpenedForm_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// The first event tells listeners the slot changed; the second passes on the child's
			// own sender and property name.
			OnPropertyChanged(this, "OpenedForm");
			OnPropertyChanged(sender, e.PropertyName);
		}

		public PackageForm PackageForm
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return packageForm;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Same swap as OpenedForm: detach the old form, attach the new one, then announce.
				if (packageForm != null)
				{
					packageForm.PropertyChanged -= PackageForm_PropertyChanged;
				}
				packageForm = value;
				if (packageForm != null)
				{
					packageForm.PropertyChanged -= PackageForm_PropertyChanged;
					packageForm.PropertyChanged += PackageForm_PropertyChanged;
				}
				OnPropertyChanged(this, "PackageForm");
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void PackageForm_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			OnPropertyChanged(this, "PackageForm");
			OnPropertyChanged(sender, e.PropertyName);
		}

		public DrukWalidacja DrukWalidacja
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return drukWalidacja;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Detach the old instance before the field points at the new one.
				if (drukWalidacja != null)
				{
					drukWalidacja.PropertyChanged -= DrukWalidacja_PropertyChanged;
				}
				drukWalidacja = value;
				if (drukWalidacja != null)
				{
					drukWalidacja.PropertyChanged += DrukWalidacja_PropertyChanged;
				}
				OnPropertyChanged(this, "DrukWalidacja");
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DrukWalidacja_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Relays in the same two steps as the other slots.
			OnPropertyChanged(this, "DrukWalidacja");
			OnPropertyChanged(sender, e.PropertyName);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnPropertyChanged(object sender, string propertyName)
		{
			// Copying to a local means a handler removed on another thread after the null check
			// cannot cause a null call.
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler == null)
			{
				return;
			}
			// The sender comes from the caller, so a relayed event can carry a child object as its
			// sender rather than this.
			handler(sender, new PropertyChangedEventArgs(propertyName));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ValidationViewModelEntity()
		{
		}
	}
}
