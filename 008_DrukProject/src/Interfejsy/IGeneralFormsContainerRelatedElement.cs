/*
 * Contract for a related form: IdDrukSerwis and IdWersjaSerwis ids, short and full names, a
 * combined name, a count and an import flag.
 */
using System.Xml.Serialization;

namespace DrukProject.Interfejsy {
  #region Interface: IGeneralFormsContainerRelatedElement
  public interface IGeneralFormsContainerRelatedElement {
    int HowManyTimes { get; set; }
    bool CanImportFromExistingPackage { get; set; }
    int IdDrukSerwis { get; set; }
    int IdWersjaSerwis { get; set; }
    string NazwaSkrocona { get; set; }
    string NazwaPelna { get; set; }

    [XmlIgnore]
    string NazwaSkroconaNazwaPelna { get; }
  }
  #endregion
}
