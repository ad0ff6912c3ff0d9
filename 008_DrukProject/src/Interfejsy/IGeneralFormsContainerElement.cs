/*
 * Contract for one form in a package: it holds flags for pending calculation loading, for hiding
 * the fill-in examples notice and for modification, plus an Id Guid and display names. It exposes
 * financial statement additional information and external attachment details. It also loads saved
 * data from a Druk, finds a related form by its database id, and adds an additional information
 * entry built from a file's description, name and bytes.
 */
using System.Xml.Serialization;
using DrukProject.ElectronicFinancialStatements.AdditionalInformation;
using DrukProject.ExternalAttachments.Entities;

namespace DrukProject.Interfejsy {
  #region Interface: IGeneralFormsContainerElement
  public interface IGeneralFormsContainerElement {
    bool CalculationsNeedToBeLoaded { get; set; }
    bool DontShowFillInExamplesNotification { get; set; }

    [XmlIgnore]
    bool DrukBylModyfikowany { get; set; }
    System.Guid Id { get; set; }

    bool LoadSavedData(Druk form);

    [XmlIgnore]
    string NameToDisplay { get; }

    [XmlIgnore]
    string NazwaSkroconaNazwaPelna { get; }

    AdditionalInformation FinancialStatementAdditionalInformation { get; }
    ExternalAttachmentsInformation ExternalAttachmentsInformation { get; }
    IGeneralFormsContainerRelatedElement GetRelatedForm(int databaseFormId);
    StatusOperacji.Status CreateAndAddFinancialStatementAdditionalInformationEntry(IGeneralFormsContainer package,
                                                                                   string description, 
                                                                                   string fileName, 
                                                                                   byte[] fileContent);
  }
  #endregion
}
