/*
 * Declares COM interop interfaces for composing and sending a message. IMessage holds the
 * addresses, the subject and the HTML body as BSTR strings. It hands out IBodyPart objects for its
 * body parts and for each attachment added, and it points to a configuration object.
 * IConfiguration exposes the ADODB.Fields collection declared alongside, so settings are read and
 * written through Field.Value and committed with Fields.Update. Each getter and setter pair shares
 * one dispatch ID, so both halves address the same property of the COM object.
 */
namespace CDO
{
	/// <summary>
	/// BodyPart</summary>
	[System.Runtime.InteropServices.ComImport]
	[System.Runtime.InteropServices.TypeIdentifier]
	[System.Runtime.InteropServices.Guid("CD000021-8B95-11D1-82DB-00C04FB1625D")]
	public interface IBodyPart
	{
		/// <summary>
		/// Specifies the character set of the content part.</summary>
		[System.Runtime.InteropServices.DispId(204)]
		string Charset
		{
			// Returns the charset name as a BSTR converted to a managed string.
			[System.Runtime.InteropServices.DispId(204)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
			get;
			// Takes the new charset name as an in-only BSTR. IBodyPart objects come back from
			// HTMLBodyPart, BodyPart and AddAttachment, so this setter is how each of those parts
			// gets its charset.
			[System.Runtime.InteropServices.DispId(204)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			[param: System.Runtime.InteropServices.In]
			[param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
			set;
		}
		}

	/// <summary>
	/// Configuration</summary>
	[System.Reflection.DefaultMember("Fields")]
	[System.Runtime.InteropServices.ComImport]
	[System.Runtime.InteropServices.TypeIdentifier]
	[System.Runtime.InteropServices.Guid("CD000022-8B95-11D1-82DB-00C04FB1625D")]
	public interface IConfiguration
	{
		/// <summary>
		/// Used to set or retrieve configuration options.</summary>
		[System.Runtime.InteropServices.DispId(0)]
		ADODB.Fields Fields
		{
			// Read-only and returned as an interface pointer. Dispatch ID 0 together with
			// DefaultMember makes this collection the configuration's default member, so
			// late-bound callers reach it without naming it.
			[System.Runtime.InteropServices.DispId(0)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
			get;
		}
		}

	/// <summary>
	/// Message</summary>
	[System.Runtime.InteropServices.ComImport]
	[System.Runtime.InteropServices.Guid("CD000020-8B95-11D1-82DB-00C04FB1625D")]
	[System.Runtime.InteropServices.TypeIdentifier]
	public interface IMessage
	{
		/// <summary>
		/// A semi-colon delimited list of BCC recipients for the message. </summary>
		[System.Runtime.InteropServices.DispId(101)]
		string BCC
		{
			// The whole list arrives as one string, so two recipients come back joined by a
			// semicolon and the caller must split them.
			[System.Runtime.InteropServices.DispId(101)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
			get;
			// Replaces the whole list at once, so adding one recipient means appending it to the
			// current value after a semicolon.
			[System.Runtime.InteropServices.DispId(101)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			[param: System.Runtime.InteropServices.In]
			[param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
			set;
		}
		/// <summary>
		/// The sender's email address. </summary>
		[System.Runtime.InteropServices.DispId(106)]
		string From
		{
			// Returns the sender as a managed string converted from a BSTR.
			[System.Runtime.InteropServices.DispId(106)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
			get;
			// Passes the sender in as an in-only BSTR under dispatch ID 106.
			[System.Runtime.InteropServices.DispId(106)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			[param: System.Runtime.InteropServices.In]
			[param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
			set;
		}
		/// <summary>
		/// The message's subject.</summary>
		[System.Runtime.InteropServices.DispId(120)]
		string Subject
		{
			// Returns the subject as a managed string.
			[System.Runtime.InteropServices.DispId(120)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
			get;
			// Passes the subject in as an in-only BSTR.
			[System.Runtime.InteropServices.DispId(120)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			[param: System.Runtime.InteropServices.In]
			[param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
			set;
		}
		/// <summary>
		/// A semi-colon delimited list of the primary recipients of the message.</summary>
		[System.Runtime.InteropServices.DispId(121)]
		string To
		{
			// Returns the primary list as one semicolon-joined string, in the same form as BCC.
			[System.Runtime.InteropServices.DispId(121)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
			get;
			// Replaces the primary list as a whole, with recipients joined by semicolons as for
			// BCC.
			[System.Runtime.InteropServices.DispId(121)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			[param: System.Runtime.InteropServices.In]
			[param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
			set;
		}
		/// <summary>
		/// This properties contains the message body for an HTML message.</summary>
		[System.Runtime.InteropServices.DispId(124)]
		string HTMLBody
		{
			// Returns the HTML markup as one string.
			[System.Runtime.InteropServices.DispId(124)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
			get;
			// Passes the markup in as an in-only BSTR, and the part that holds it is reachable
			// through HTMLBodyPart.
			[System.Runtime.InteropServices.DispId(124)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			[param: System.Runtime.InteropServices.In]
			[param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
			set;
		}
		/// <summary>
		/// A pointer to a configuration object.</summary>
		[System.Runtime.InteropServices.DispId(127)]
		CDO.Configuration Configuration
		{
			// Returns the configuration object as an interface pointer.
			[System.Runtime.InteropServices.DispId(127)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
			get;
			// Passes a configuration object in as an interface pointer, so a configuration built
			// and filled separately can be attached to the message.
			[System.Runtime.InteropServices.DispId(127)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			[param: System.Runtime.InteropServices.In]
			[param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
			set;
		}
		/// <summary>
		/// A pointer to the body part that holds the HTML representation of the message.</summary>
		[System.Runtime.InteropServices.DispId(131)]
		CDO.IBodyPart HTMLBodyPart
		{
			// Get-only, so the HTML part cannot be replaced, but the IBodyPart it returns lets
			// that part's Charset be changed.
			[System.Runtime.InteropServices.DispId(131)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
			get;
		}
		/// <summary>
		/// A pointer to the top ($BodyPart$) level body part of the message.</summary>
		[System.Runtime.InteropServices.DispId(132)]
		CDO.IBodyPart BodyPart
		{
			// Get-only like HTMLBodyPart, so the top-level part is adjusted through the IBodyPart
			// it returns, for example by setting Charset.
			[System.Runtime.InteropServices.DispId(132)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
			get;
		}
		/// <summary>
		/// Use $AddAttachment$ to attach a document to the message.</summary>
		/// <param name="URL">
		/// [in] The file name of the attachment.</param>
		/// <param name="UserName">
		/// [in][optional] Credential information</param>
		/// <param name="Password">
		/// [in][optional] Credential information</param>
		[System.Runtime.InteropServices.DispId(151)]
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		CDO.IBodyPart AddAttachment([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string URL, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string UserName, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Password);

		/// <summary>
		/// Use $Send$ to send the message after it's property have been set.</summary>
		[System.Runtime.InteropServices.DispId(158)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void Send();

	}
}
