/*
 * Import outcomes. UNKNOWN is zero, so a status that has never been set reads as UNKNOWN.
 */
namespace BraneTor.JPK.Shared.Enums
{
	public enum ImportStatus
	{
		UNKNOWN,
		OK,
		DOCUMENT_ALREADY_EXIST,
		UNPACK_FAILED,
		WALIDATION_FAILED,
		WRONG_DOCUMENT_TYPE,
		WRONG_FILE_FORMAT,
		WRONG_DOCUMENT_VERSION,
		WRONG_APP_VERSION,
		IMPORTED,
		DOCUMENT_NEEDS_TO_BE_UPDATED,
		ERROR_CHECKING_UPDATE,
		ERROR_IMPORT,
	}
}
