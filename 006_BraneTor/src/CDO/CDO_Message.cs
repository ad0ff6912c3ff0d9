namespace CDO
{
	/// <summary>
	/// The CDO message coclass interface, embedded like IMessage; the object comes from Activator.CreateInstance.
	/// </summary>
	[System.Runtime.InteropServices.ComImport]
	[System.Runtime.InteropServices.Guid("CD000001-8B95-11D1-82DB-00C04FB1625D")]
	[System.Runtime.InteropServices.TypeIdentifier]
	public interface Message : IMessage
	{
	}
}

namespace CDO
{
	/// <summary>
	/// The CDO configuration coclass interface that IMessage.Configuration returns.
	/// </summary>
	[System.Runtime.InteropServices.ComImport]
	[System.Runtime.InteropServices.Guid("CD000002-8B95-11D1-82DB-00C04FB1625D")]
	[System.Runtime.InteropServices.TypeIdentifier]
	public interface Configuration : IConfiguration
	{
	}
}
