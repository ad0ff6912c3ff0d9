/*
 * Window modes: normal, license activation or license change. NORMAL is the default.
 */
namespace BraneTor.Enums
{
	public enum WindowLicenseDifferencesMode
	{
		NORMAL,
		LICENSE_ACTIVATION,
		LICENSE_CHANGE
	}
}
