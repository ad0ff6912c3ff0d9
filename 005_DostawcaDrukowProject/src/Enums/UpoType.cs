/*
 * Separates a plain UPO from a financial-statement UPO.
 */
namespace DostawcaDrukowProject.Enums
{
    public enum UpoType
    {
        UPO = 0,

        UPO_FINANCIAL_STATEMENT = 1,
    }
}
