/*
 * Direction in which to move an item in an order: up or down.
 */
namespace BraneTor.PackageForms.Enums
{
	public enum ReorderDirection
	{
		UP,
		DOWN
	}
}
