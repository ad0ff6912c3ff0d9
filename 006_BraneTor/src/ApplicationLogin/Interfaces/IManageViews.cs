/*
 * Contract for switching views, closing with outcome and user, and exposing the window.
 */
using System.Windows;
using BazaKontrahentowProject.Entities;

namespace BraneTor.ApplicationLogin.Interfaces
{
	public interface IManageViews
	{
		void ViewsSwitch(object param);

		void CloseWindow(bool actionSuccesfull, User loggedUser, bool restartApplication = false);

		Window GetWindow();
	}
}
