namespace ADODB
{
	/// <summary>
	/// Base interfaces of Fields and Field, embedded like the ones beside them; no member of theirs is called.
	/// </summary>
	[System.Runtime.InteropServices.ComImport]
	[System.Runtime.InteropServices.Guid("0000054D-0000-0010-8000-00AA006D2EA4")]
	[System.Runtime.InteropServices.TypeIdentifier]
	public interface Fields20
	{
	}

	[System.Runtime.InteropServices.ComImport]
	[System.Runtime.InteropServices.Guid("00000534-0000-0010-8000-00AA006D2EA4")]
	[System.Runtime.InteropServices.TypeIdentifier]
	public interface _ADO
	{
	}
}
