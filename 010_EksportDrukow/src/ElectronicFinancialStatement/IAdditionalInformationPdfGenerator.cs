/*
 * Contract for turning a forms provider into extra PDF files, each result carrying a file path and
 * a removal flag.
 */
namespace EksportDrukow.ElectronicFinancialStatement
{
  using System.Collections.Generic;
  using DostawcaDrukowProject.Entities;
  using EksportDrukow.Helpers;

  public interface IAdditionalInformationPdfGenerator
  {
    List<AdditionalPdfInfo> GeneratePdfFilesForAdditionalInformation(DostawcaDrukow formsProvider, string footerText, bool dontGenerateFooterUserSetting);
  }
}
