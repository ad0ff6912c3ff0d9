/*
 * Covers the case with no additional information: each call ignores its arguments and returns a
 * new empty list, so callers can loop over the result without null checks.
 */
namespace EksportDrukow.ElectronicFinancialStatement
{
  using System.Collections.Generic;
  using DostawcaDrukowProject.Entities;
  using EksportDrukow.Helpers;

  public class EmptyAdditionalInformationPdfGenerator : IAdditionalInformationPdfGenerator
  {

  public List<AdditionalPdfInfo> GeneratePdfFilesForAdditionalInformation(DostawcaDrukow formsProvider, string footerText, bool dontGenerateFooterUserSetting)
  {
    return new List<AdditionalPdfInfo>();
  }
  }

}
