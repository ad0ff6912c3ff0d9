/*
 * Fixed Polish user messages, in Polish, for failures while fetching subjects and while building a
 * report.
 */
namespace CheckingVatStatus.AccountsStatus.Messages
{
	public static class Errors
	{
		public static string SubjectsGettingError => "Podczas pobierania podmiotów wystąpił błąd";
		public static string GettingReportError => "Podczas tworzenia raportu wystąpił błąd";
	}
}
