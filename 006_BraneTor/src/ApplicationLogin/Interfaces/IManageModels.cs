/*
 * Contract for resetting a model's data through a single method.
 */
namespace BraneTor.ApplicationLogin.Interfaces
{
	public interface IManageModels
	{
		void DataReset();
	}
}
