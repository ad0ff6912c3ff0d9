/*
 * Hosts one attached package form and turns its button, menu and key actions into events raised
 * with the PackageForm taken from the DataContext. Actions that read that form do nothing when the
 * DataContext is not a PackageForm, and events with no subscribers are skipped. Handlers named
 * AttachedFormControl_* re-raise events of the same type. Some of them add this control's form as
 * the parent or target, which builds up context as a request passes from one control to the next.
 * Renaming state is kept in an attached IsInRenamingMode flag on userFriendlyName, set by
 * mStartRenaming and cleared by mStopRenaming.
 */
namespace BraneTor.PackageForms.Controls
{
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Data;
	using System.Windows.Input;
	using ClassExtensionProject;
	using BraneTor.PackageForms.Events;
	using BraneTor.PackageForms.Tools;
	using DrukProject.Entities.Package;

	/// <summary>
	/// Interaction logic for AttachedFormControl.xaml
	/// </summary>
	public partial class AttachedFormControl : UserControl
	{
		/// <summary>
		/// The registered name comes from the IsMainAttachedForm property expression. No metadata
		/// is given, so the value is false until set.
		/// </summary>
		public static readonly DependencyProperty IsMainAttachedFormProperty = DependencyProperty.Register(
			ClassExtensionProject.MembersOf<AttachedFormControl>.GetName(p => p.IsMainAttachedForm),
			typeof(bool),
			typeof(AttachedFormControl)
			);

		public event EventHandler<ManageAttachmentsEventArgs> ManageAttachmentsEvent;
		public event EventHandler<ShowPackageFormEventArgs> ShowPackageFormEvent;
		public event EventHandler<AttachRelatedToPackageFormEventArgs> AddRelatedFormEvent;
		public event EventHandler<ReorderPackageFormEventArgs> ReoderFormEvent;
		public event EventHandler<ImportExistingPackageToPackageFormEventArgs> ImportExistingPackageEvent;
		public event EventHandler<DetachPackageFormEventArgs> ParentFormPleaseDetachMeEvent;
		public event EventHandler<DetachPackageFormFromParentEventArgs> DetachPackageFormEvent;
		public bool IsMainAttachedForm
		{
			get { return (bool)GetValue(IsMainAttachedFormProperty); }
			set
			{
				this.SetValue(IsMainAttachedFormProperty, value);
			}
		}


		public AttachedFormControl()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Acts only in renaming mode and marks the key handled there. Return writes the edited
		/// Content back to its source and Escape leaves it unwritten. Both then move focus to
		/// nameToGainFocus. If the sender is not a Button, only Handled is set.
		/// </summary>
		private void userFriendlyName_KeyDown(object sender, KeyEventArgs e)
		{
			if ((e.Key == Key.Return || e.Key == Key.Escape) && ControlsAdditionalProperties.GetIsInRenamingMode(this.userFriendlyName))
			{
				e.Handled = true;

				Button b = sender as Button;

				if (b != null)
				{
					BindingExpression bindingExpression = b.GetBindingExpression(Button.ContentProperty);

					if (bindingExpression != null)
					{
						if (e.Key == Key.Return)
						{
							bindingExpression.UpdateSource();
						}

						nameToGainFocus.Focus();
					}
				}
			}
		}

		/// <summary>
		/// UpdateTarget reloads Content from the bound source, which throws away any unsaved edit.
		/// Renaming mode is cleared even when the sender is not a Button or has no binding.
		/// </summary>
		private void XButton_Click(object sender, RoutedEventArgs e)
		{
			Button b = sender as Button;
			if (b != null)
			{
				BindingExpression bindingExpression = BindingOperations.GetBindingExpression(b, Button.ContentProperty);

				if (bindingExpression != null)
				{
					nameToGainFocus.Focus();
					bindingExpression.UpdateTarget();
				}
			}

			mStopRenaming();
		}

		private void mStopRenaming()
		{
			ControlsAdditionalProperties.SetIsInRenamingMode(this.userFriendlyName, false);
		}


		private void SingleAttachementNameButton_Click(object sender, RoutedEventArgs e)
		{
			mPackageToEditButton_Click();
		}

		private void EditPackageFormButton_Click(object sender, RoutedEventArgs e)
		{
			mPackageToEditButton_Click();
		}

		/// <summary>
		/// Shared by the open, edit and name-click handlers. It raises nothing when no one is
		/// subscribed or the DataContext is not a PackageForm.
		/// </summary>
		private void mPackageToEditButton_Click()
		{
			if (this.ShowPackageFormEvent != null)
			{
				PackageForm packageForm = this.DataContext as PackageForm;
				if (packageForm != null)
				{
					this.ShowPackageFormEvent(this, new ShowPackageFormEventArgs(packageForm));
				}
			}
		}

		/// <summary>
		/// Asks a listener to detach this control's own form. The handler is copied to a local
		/// first, so it cannot become null between the check and the call.
		/// </summary>
		private void RemoveMeButton_Click(object sender, RoutedEventArgs e)
		{
			EventHandler<DetachPackageFormEventArgs> handler = ParentFormPleaseDetachMeEvent;

			if (handler != null)
			{
				PackageForm packageForm = this.DataContext as PackageForm;

				if (packageForm == null)
				{
					return;
				}

				handler(this, new DetachPackageFormEventArgs(packageForm));
			}
		}

		private void AttachedFormControl_ShowPackageFormEvent(object sender, ShowPackageFormEventArgs e)
		{
			if (this.ShowPackageFormEvent != null)
			{
				this.ShowPackageFormEvent(sender, e);
			}
		}

		private void AttachedFormControl_AttachRelatedFormEvent(object sender, AttachRelatedToPackageFormEventArgs e)
		{
			if (this.AddRelatedFormEvent != null)
			{
				this.AddRelatedFormEvent(sender, e);
			}
		}

		private void RelatedFormControl_ParentAttachMeEvent(object sender, AttachRelatedFormEventArgs e)
		{
			if (this.AddRelatedFormEvent != null)
			{
				PackageForm packageForm = this.DataContext as PackageForm;
				// Pairs the related form from the incoming event with this control's form as the
				// one to attach it to. The original sender is kept.
				this.AddRelatedFormEvent(sender, new AttachRelatedToPackageFormEventArgs(e.RelatedForm, packageForm));
			}
		}

		/// <summary>
		/// Turns a request to detach e.PackageForm into a detach-from-parent event, with this
		/// control's form as the parent. It is dropped when this control has no PackageForm.
		/// </summary>
		private void AttachedFormControl_ParentFormPleaseDetachMeEvent(object sender, DetachPackageFormEventArgs e)
		{
			PackageForm packageForm = this.DataContext as PackageForm;
			if (this.DetachPackageFormEvent != null)
			{
				if (packageForm == null)
				{
					return;
				}

				this.DetachPackageFormEvent(this, new DetachPackageFormFromParentEventArgs(e.PackageForm,packageForm));
			}
		}

		private void AttachedFormControl_DetachPackageFormEvent(object sender, DetachPackageFormFromParentEventArgs e)
		{
			if (this.DetachPackageFormEvent != null)
			{
				// Unlike most forwarders here, this one replaces the original sender with this
				// control.
				this.DetachPackageFormEvent(this, e);
			}
		}

		/// <summary>
		/// The same button shows the name while renaming, so the form is opened only when renaming
		/// mode is off.
		/// </summary>
		private void userFriendlyName_Click(object sender, RoutedEventArgs e)
		{
			if (!ControlsAdditionalProperties.GetIsInRenamingMode(this.userFriendlyName))
			{
				this.mPackageToEditButton_Click();
			}
		}

		private void OpenPackageFormButton_Click(object sender, RoutedEventArgs e)
		{
			this.mPackageToEditButton_Click();
		}

		private void RenameButton_Click(object sender, RoutedEventArgs e)
		{
			this.mStartRenaming();
		}

		private void mStartRenaming()
		{
			ControlsAdditionalProperties.SetIsInRenamingMode(this.userFriendlyName, true);
			// Keyboard focus sends typing and the Return or Escape keys to the name button, where
			// userFriendlyName_KeyDown handles them.
			System.Windows.Input.Keyboard.Focus(this.userFriendlyName);
		}

		private void DragMeUpMenuItem_Click(object sender, RoutedEventArgs e)
		{
			mMakeDragRequest(sender, Enums.ReorderDirection.UP);
		}

		private void DragMeDownMenuItem_Click(object sender, RoutedEventArgs e)
		{
			mMakeDragRequest(sender, Enums.ReorderDirection.DOWN);
		}

		/// <summary>
		/// The clicked menu item is passed on as the sender, together with the form and the
		/// direction to move it.
		/// </summary>
		private void mMakeDragRequest(object sender, Enums.ReorderDirection reorderDirection)
		{
			EventHandler<ReorderPackageFormEventArgs> handler = this.ReoderFormEvent;

			if (handler != null)
			{
				PackageForm packageForm = this.DataContext as PackageForm;
				handler(sender, new ReorderPackageFormEventArgs(packageForm, reorderDirection));
			}
		}

		private void AttachedFormControl_ReoderFormEvent(object sender, ReorderPackageFormEventArgs e)
		{
			if (this.ReoderFormEvent != null)
			{
				this.ReoderFormEvent(sender, e);
			}
		}

		private void RelatedFormControl_ParentImportMeFromPackageEvent(object sender, ImportExistingPackageFormEventArgs e)
		{
			// idę wyżej zwróconym pakietem penetruje dalej w góre informując że obiekt chce aby jakiś węzeł go rekonilizował ze sobą
			if (this.ImportExistingPackageEvent != null)
			{
				PackageForm packageForm = this.DataContext as PackageForm;
				// Adds this control's form to the related form from the incoming event, so a
				// listener knows which form the import targets.
				this.ImportExistingPackageEvent(sender, new ImportExistingPackageToPackageFormEventArgs { RelatedForm = e.RelatedForm, PackageForm = packageForm });
			}
		}

		private void AttachedFormControl_ImportExistingPackageEvent(object sender, ImportExistingPackageToPackageFormEventArgs e)
		{
			if (this.ImportExistingPackageEvent != null)
			{
				this.ImportExistingPackageEvent(sender, e);
			}
		}

		private void AddAttachment_Click(object sender, RoutedEventArgs e)
		{
			this.mAddAttachment();
		}

		/// <summary>
		/// Asks a listener to manage attachments of this control's form. Nothing happens if the
		/// DataContext is not a PackageForm.
		/// </summary>
		private void mAddAttachment()
		{
			EventHandler<ManageAttachmentsEventArgs> handler = ManageAttachmentsEvent;
			if (handler != null)
			{
				PackageForm packageForm = this.DataContext as PackageForm;

				if (packageForm == null)
					return;

				handler(this, new ManageAttachmentsEventArgs(packageForm));
			}
		}

		private void AttachedFormControl_ManageAttachmentsEvent(object sender, ManageAttachmentsEventArgs e)
		{
			if (this.ManageAttachmentsEvent != null)
			{
				// Re-raises the event with the same sender and arguments, unchanged.
				this.ManageAttachmentsEvent(sender, e);
			}
		}
	}
}
