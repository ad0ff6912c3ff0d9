/*
 * Chooses when an error window shows: always, on errors, or by user decision.
 */
namespace BraneTor.ContextValidation.Config
{
	public enum ShowErrorWindow
	{
		ALWAYS,
		ONLY_WHEN_ERRORS,
		ONLY_WHEN_ERRORS_AND_USER_DECISION
	}
}
