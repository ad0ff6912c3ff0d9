namespace BraneTor.Podmioty.Enums
{
	/// <summary>
	/// Which connection stage failed or is running.
	/// </summary>
	public enum ConnectionPhase
	{
		UNKNOWN,
		SERVER_CONNECTION,
		DATABASE_CONNECTION,
		DATA_IMPORT
	}
}
