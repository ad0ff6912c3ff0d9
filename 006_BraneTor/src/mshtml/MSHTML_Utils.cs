namespace mshtml
{
	/// <summary>
	/// Dispatch-only event sink; DispId 1023 must match the oncontextmenu event or it never fires.
	/// </summary>
	[System.Runtime.InteropServices.ComImport, System.Runtime.InteropServices.TypeIdentifier, System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch), System.Runtime.InteropServices.Guid("3050F613-98B5-11CF-BB82-00AA00BDCE0B")]
	public interface HTMLDocumentEvents2
	{
		/// <summary>
		/// PreserveSig keeps the bool return, which tells the browser whether to show its own
		/// context menu.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(1023)]
		bool oncontextmenu([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
	}

	/// <summary>
	/// Event wrapper generated from the sink, so handlers can be attached with +=.
	/// </summary>
	[System.Runtime.InteropServices.TypeIdentifier("3050f1c5-98b5-11cf-bb82-00aa00bdce0b", "mshtml.HTMLDocumentEvents2_Event"), System.Runtime.InteropServices.ComEventInterface(typeof(HTMLDocumentEvents2), typeof(HTMLDocumentEvents2))]
	public interface HTMLDocumentEvents2_Event
	{
		/// <summary>
		/// A handler that returns false suppresses the default context menu.
		/// </summary>
		event HTMLDocumentEvents2_oncontextmenuEventHandler oncontextmenu;
	}

	/// <summary>
	/// Handler of the context menu event of an HTML document.
	/// </summary>
	[System.Runtime.InteropServices.TypeIdentifier("3050f1c5-98b5-11cf-bb82-00aa00bdce0b", "mshtml.HTMLDocumentEvents2_oncontextmenuEventHandler")]
	public delegate bool HTMLDocumentEvents2_oncontextmenuEventHandler([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

	/// <summary>
	/// Embedded subset of the element interface; only these two members are declared, and their
	/// DispIds must match the browser.
	/// </summary>
	[System.Runtime.InteropServices.ComImport(), System.Runtime.InteropServices.TypeIdentifier, System.Runtime.InteropServices.Guid("3050F1FF-98B5-11CF-BB82-00AA00BDCE0B")]
	public interface IHTMLElement
	{
		/// <summary>
		/// Gets the value of an attribute</summary>
		/// <param name="strAttributeName">
		/// [in] String that specifies the name of the property to retrieve</param>
		/// <param name="lFlags">
		/// [in][defaultvalue] Flags that indicate attributes of the search, in a bitmask. The following values are valid. 
		/// 
		///  CaseSensitive 1, Indicates that the search for attrStringName should be case-sensitive.    
		/// 
		///  CaseInsensitive 0, Indicates that the search for attrStringName should be case-insensitive.  This is the default.
		/// </param>
		/// <returns>
		/// [out, retval] Variant that receives the attribute's value</returns>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
		[System.Runtime.InteropServices.DispId(-2147417610)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		object getAttribute([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string strAttributeName, [System.Runtime.InteropServices.In] int lFlags = 0);

		/// <summary>
		/// Specifies the tag name of the element</summary>
		[System.Runtime.InteropServices.DispId(-2147417108)]
		string tagName
		{
			// Read-only; the browser usually reports tag names in upper case.
			[System.Runtime.InteropServices.DispId(-2147417108)]
						[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			get;
		}
		}

	/// <summary>
	/// Exposes the read-only system attributes of the event.</summary>
	[System.Runtime.InteropServices.Guid("3050F32D-98B5-11CF-BB82-00AA00BDCE0B"), System.Runtime.InteropServices.TypeIdentifier, System.Runtime.InteropServices.ComImport()]
	public interface IHTMLEventObj
	{
		/// <summary>
		/// Represents the element that fires the event.</summary>
		[System.Runtime.InteropServices.DispId(1001)]
		mshtml.IHTMLElement srcElement
		{
			// May be null when the event has no source element.
			[System.Runtime.InteropServices.DispId(1001)]
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			get;
		}
		/// <summary>
		/// Sets or retrieves the return value associated with the event.</summary>
		[System.Runtime.InteropServices.DispId(1007)]
		object returnValue
		{
			// Passed as a VARIANT; setting false cancels the default action.
			[System.Runtime.InteropServices.DispId(1007)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
			get;
			// Written in the event handler before it returns.
			[System.Runtime.InteropServices.DispId(1007)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			[param: System.Runtime.InteropServices.In]
			[param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
			set;
		}

	}
}
