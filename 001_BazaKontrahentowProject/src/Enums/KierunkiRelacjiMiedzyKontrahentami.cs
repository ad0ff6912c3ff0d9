/*
 * Direction of a relation between two contractors, with explicit values, where 0 means no data.
 */
namespace BazaKontrahentowProject.Enums
{
    public enum KierunkiRelacjiMiedzyKontrahentami
    {
        BRAK_DANYCH = 0,

        KONTRAHENT1_KONTRAHENT2 = 1,

        KONTRAHENT2_KONTRAHENT1 = 2
    }
}
