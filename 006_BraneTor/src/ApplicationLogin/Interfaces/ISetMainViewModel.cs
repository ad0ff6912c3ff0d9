/*
 * Contract for handing an IManageViews object to a view model.
 */
namespace BraneTor.ApplicationLogin.Interfaces
{
	public interface ISetMainViewModel
	{
		void SetMainViewModel(IManageViews viewModel);
	}
}
