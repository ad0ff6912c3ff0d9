namespace ADODB 
{
	#pragma warning disable 108

	/// <summary>
	/// The index is marshaled as a VARIANT, so a string name and an integer ordinal travel through
	/// the same parameter.
	/// </summary>
	[System.Runtime.InteropServices.ComImport]
	[System.Runtime.InteropServices.Guid("00000564-0000-0010-8000-00AA006D2EA4")]
	[System.Runtime.InteropServices.TypeIdentifier]
	public interface Fields : ADODB.Fields20
	{
		/// <summary>
		/// Field object </summary>
		/// <param name="Index">
		/// Field name or number</param>
		[System.Runtime.InteropServices.DispId(0)]
		ADODB.Field this[[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Index] 
		{
			// Returns the field as an interface pointer, which surfaces here as ADODB.Field.
			[System.Runtime.InteropServices.DispId(0)]
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			get;
		}

		/// <summary>
		/// Saves pending changes </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(5)]
		void Update();
	}

	[System.Runtime.InteropServices.ComImport]
	[System.Runtime.InteropServices.TypeIdentifier]
	[System.Reflection.DefaultMember("Value")]
	[System.Runtime.InteropServices.Guid("00000569-0000-0010-8000-00AA006D2EA4")]
	public interface Field : ADODB.Field20
	{
		/// <summary>
		/// Value </summary>
		[System.Runtime.InteropServices.DispId(0)]
		new object Value
		{
			// Reads the VARIANT value as a managed object, for example a string or a boxed number.
			[System.Runtime.InteropServices.DispId(0)]
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			get;
			// Writes the object back as an in-only VARIANT.
			[System.Runtime.InteropServices.DispId(0)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			[param: System.Runtime.InteropServices.In]
			[param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
			set;
		}
	}

	[System.Reflection.DefaultMember("Value")]
	[System.Runtime.InteropServices.ComImport]
	[System.Runtime.InteropServices.Guid("0000054C-0000-0010-8000-00AA006D2EA4")]
	[System.Runtime.InteropServices.TypeIdentifier]
	public interface Field20 : ADODB._ADO
	{
		/// <summary>
		/// Value </summary>
		[System.Runtime.InteropServices.DispId(0)]
		object Value
		{
			// Uses the same marshaling as Field.Value, and the getter and setter share dispatch ID
			// 0.
			[System.Runtime.InteropServices.DispId(0)]
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			get;
			[System.Runtime.InteropServices.DispId(0)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			[param: System.Runtime.InteropServices.In]
			[param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
			set;
		}
	}
}
