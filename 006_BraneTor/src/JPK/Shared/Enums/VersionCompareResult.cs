/*
 * Outcomes of comparing two versions. NO_DATA is zero and is therefore the default.
 */
namespace BraneTor.JPK.Shared.Enums
{
	public enum VersionCompareResult
	{
		NO_DATA,
		SAME,
		FIRST_IS_HIGHER,
		SECOND_IS_HIGHER
	}
}
