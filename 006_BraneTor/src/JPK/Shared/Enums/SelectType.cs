/*
 * Selection of all or none. ALL is zero and is therefore the default.
 */
namespace BraneTor.JPK.Shared.Enums
{
	public enum SelectType
	{
		ALL,
		NONE
	}
}
