/*
 * Kinds of additional documents in an electronic financial statement, numbered explicitly from 0
 * to 12, so reordering the members leaves their values unchanged. Each member carries a Polish
 * Description label and a DocumentKindInfo flag, and both are read from the member's attributes.
 */
using System.ComponentModel;
using DrukProject.ElectronicFinancialStatements.AdditionalDocuments.Attributes;

namespace DrukProject.ElectronicFinancialStatements.AdditionalDocuments.Enums {
  public enum AdditionalDocumentKind {
    /// <summary>
    /// The flag is false here and on the member with value 11; every other kind is marked true.
    /// </summary>
    [Description("Sprawozdanie finansowe"), DocumentKindInfo(false)]
    SprawozdanieFinansowe = 0,
    [Description("Opinia biegłego rewidenta sprawozdania finansowego"), DocumentKindInfo(true)]
    OpiniaBieglegoRewidentaSprawozdaniaFInansowego = 1,
    [Description("Uchwała zatwierdzająca sprawozdanie"), DocumentKindInfo(true)]
    UchwalaZatwierdzajacaSprawozdanie = 2,
    [Description("Uchwała o podziale zysku lub straty"), DocumentKindInfo(true)]
    UchwalaOPodzialeZyskuLubStraty = 3,
    [Description("Sprawozdanie z działalności"), DocumentKindInfo(true)]
    SprawozdanieZDzialalnosci = 4,
    [Description("Sprawozdanie płatności na rzecz administracji publicznej"), DocumentKindInfo(true)]
    SprawozdaniePlatnosciNaRzeczAdministracjiPublicznej = 5,
    [Description("Sprawozdanie skonsolidowane roczne"), DocumentKindInfo(true)]
    SprawozdanieSkonsolidowaneRoczne = 6,
    [Description("Opinia biegłego rewidenta skonsolidowanego sprawozdania"), DocumentKindInfo(true)]
    OpiniaBieglegoRewidentaSkonsolidowanegoSprawozdania = 7,
    [Description("Uchwała zatwierdzająca skonsolidowanego sprawozdania"), DocumentKindInfo(true)]
    UchwalaZatwierdzajacaSkonsolidowanegoSprawozdania = 8,
    [Description("Sprawozdanie z działalności jednostki dominującej"), DocumentKindInfo(true)]
    SprawozdanieZDzialalnosciJednostkiDominujacej = 9,
    [Description("Sprawozdanie skonsolidowane z płatności na rzecz administracji"), DocumentKindInfo(true)]
    SprawozdanieSkonsolidowaneZPlatnosciNaRzeczAdministracji = 10,
    /// <summary>
    /// This is the second kind flagged false. Renaming the member changes its Enum.ToString text
    /// but not its stored number, 11.
    /// </summary>
    [Description("Informacja o braku obowiązku sporządzenia sprawozdania rocznego"), DocumentKindInfo(false)]
    InformacjaOBrakuObowizkuSparzadzeniaSprawozdaniaROcznego = 11,
    /// <summary>
    /// This is the highest value, 12, so a new kind appended after it would take 13 unless numbered
    /// explicitly.
    /// </summary>
    [Description("Uzasadnienie odmowy podpisania sprawozdania finansowego"), DocumentKindInfo(true)]
    UzasadnienieOdmowyPodpisaniaSprawozdaniaFinansowego = 12,
  }
}
