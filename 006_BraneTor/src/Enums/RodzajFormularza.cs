/*
 * Three values. PROPOZYCJA_DRUKU is zero and is therefore the default.
 */
namespace BraneTor.Enums
{
	public enum RodzajFormularza
	{
		PROPOZYCJA_DRUKU,
		UWAGA_DO_DRUKU,
		UWAGA_DO_PROGRAMU
	}
}
