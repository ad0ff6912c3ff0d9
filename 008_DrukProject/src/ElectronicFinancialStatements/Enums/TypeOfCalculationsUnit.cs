/*
 * Calculation unit kinds; FinancialStatement and AdditionalInformation take the implicit values 3
 * and 4.
 */
namespace DrukProject.ElectronicFinancialStatements.Enums {
  public enum TypeOfCalculationsUnit {
    NONE = 0,
    ZLOTOWKI = 1,
    TYSIACE = 2,
    FinancialStatement,
    AdditionalInformation
  }
}
