/*
 * Four values. BRAK_DANYCH is zero, so an unset field holds it.
 */
namespace BraneTor.Enums
{
	public enum TrybDzialaniaJPK
	{
		BRAK_DANYCH,
		WYSWIETL_LISTE,
		GENERUJ,
		INFORMUJ_O_NIAKTUALNYCH_FAKTURACH
	}
}
