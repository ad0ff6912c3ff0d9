/*
 * Opening modes for the activation window: activate or extend a license.
 */
namespace BraneTor.Enums
{
	public enum ActivationWindowOpeningMode
	{
		ACTIVATE_LICENSE, EXTEND_LICENSE
	}
}
