namespace BraneTor.Podmioty.Enums
{
	/// <summary>
	/// Steps of the connection wizard, in display order.
	/// </summary>
	public enum StepsConnectionCreator
	{
		None,
		StepStart,
		StepConfiguration,
		StepImport,
		StepFinish
	}
}
