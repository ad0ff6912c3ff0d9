namespace BraneTor.WysylaniePoczty
{
	/// <summary>
	/// Indicates the role of a recipient in a message.
	/// </summary>
	public enum MapiRecipClassEnum
	{
		/// <summary>MAPI originator of the message</summary>
		/// <remarks>Not valid for $MAPISendDocuments$ or $MAPIFindNext$. For $MAPISendMail$ used as sender of the message.</remarks>
		MAPI_ORIG,
		/// <summary>The message is sent to the recipient in the primary recipient list</summary>
		MAPI_TO,
		/// <summary>The message is sent to the recipient in the copy recipient list</summary>
		MAPI_CC,
		/// <summary>Recipient's name will not appear in the list of recipients seen by the message recipients. Not valid for $MAPISendDocuments$ or $MAPIFindNext$.</summary>
		MAPI_BCC
	}
}
