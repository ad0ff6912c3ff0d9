namespace BraneTor.Podmioty.Enums
{
	/// <summary>
	/// Steps of the database upgrade wizard; None means not started.
	/// </summary>
	public enum StepsDatabaseUpgrade
	{
		None,
		StepStart,
		StepCreateCopy,
		StepDontCreateCopyConfirmation,
		StepCreateCopyOnServer,
		StepUpgradeDatabase
	}
}
