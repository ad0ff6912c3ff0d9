/*
 * Contract for validating XML text against an XSD file path and default namespace, with a parent
 * window and a close-when-no-errors flag.
 */
using System.Windows;

namespace DrukProject.Deklaracje {
  #region Interface: IXmlXsdValidator
  public interface IXmlXsdValidator {
    bool Validate(string xmlContent, string xsdFilePath, string defaultNamespace , Window parentWindow);
    bool CloseTheWindowWhenThereAreNoErrors { get; set; }
  }
  #endregion
}
