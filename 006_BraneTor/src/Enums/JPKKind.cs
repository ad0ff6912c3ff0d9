/*
 * Lists JPK kinds, each base kind paired with a JPK_-prefixed variant.
 */
namespace BraneTor.Enums
{
	public enum JPKKind
	{
		FA,
		JPK_FA,
		PKPiR,
		JPK_PKPiR,
		EWP,
		JPK_EWP,
	}
}
