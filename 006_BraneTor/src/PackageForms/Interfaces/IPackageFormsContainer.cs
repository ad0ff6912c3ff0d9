/*
 * Contract for a container of package forms. It raises events that ask its owner to manage
 * attachments, show a form, attach a related form, or detach a form from its parent. It also fills
 * its forms from a package and user configuration, and clears them using that configuration.
 */
using System;
using BraneTor.PackageForms.Events;
using DrukProject.Entities.Package;
using KonfiguracjaUzytkownikaProjekt;

namespace BraneTor.PackageForms.Interfaces
{
	/// <summary>
	/// Gives functionality to manage all package forms
	/// </summary>
	public interface IPackageFormsContainer
	{
		#region Events

		event EventHandler<ManageAttachmentsEventArgs> ManageAttachmentsEvent;

		event EventHandler<ShowPackageFormEventArgs> ShowPackageFormEvent;

		event EventHandler<AttachRelatedToPackageFormEventArgs> AttachRelatedFormEvent;

		event EventHandler<DetachPackageFormFromParentEventArgs> DetachPackageFormEvent;

		#endregion

		#region Methods

		void FillForms(Package package, KonfiguracjaUzytkownika konfiguracjaUzytkownika);

		void ClearForms(KonfiguracjaUzytkownika konfiguracjaUzytkownika);

		#endregion

	}
}
