/*
 * Declares the calculation surface of a single form. It covers recalculating the whole form or one
 * control and contextual validation through an IContextValidationLogger. It also covers importing
 * contractor data and data from another IImportDruk, user messages and questions, and storing
 * e-declaration reference number, creation date and UPO data. It builds main and attachment
 * declarations, document and JPK summaries, and generates or imports electronic financial
 * statements in separate Zlotowki and Tysiace variants. Many members return or output a
 * StatusOperacji.Status; the three XML conversion methods return it inside a Task.
 */
using DrukProject;
using DrukProject.ElectronicFinancialStatements.Enums;
using DrukProject.ElectronicFinancialStatements.ExternalAdditionalFilesToAttach;
using DrukProject.ElectronicFinancialStatements.Formulas;
using DrukProject.Entities.PodsumowanieDokumentu;
using DrukProject.Import;
using DrukProject.Import.Interfaces;
using DrukProject.Interfejsy;
using DrukProject.Proxy;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Xml.Serialization;
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Proxy;
using DostawcaDrukowProject.Calculations.ManagingPackageForms;
using BazaKontrahentowProject.Enums;

namespace DostawcaDrukowProject.Calculations.Interfaces
{
    public interface IFormCalculations
    {
        void Przelicz();

        /// <summary>
        /// Takes a control id string, as Pole and KontrolkaDruk do.
        /// </summary>
        void PoliczKontrolke(string id);

        /// <summary>
        /// The logger's Blad and Uwaga each take a control id plus a message, so findings are
        /// recorded per control; this method returns void.
        /// </summary>
        void WalidujKontekstowo(IContextValidationLogger walidacja, DeclarationType rodzajDeklaracji);

        /// <summary>
        /// Also works through the logger, whose own SprawdzStatusVat takes a control id and a
        /// subject name id.
        /// </summary>
        void SprawdzStatusVat(IContextValidationLogger walidacja);

        /// <summary>
        /// Takes a Kontrahent and a Kontakt together with a formula id and returns void, so no
        /// Status reaches the caller.
        /// </summary>
        void ImportujGrupaDaneKontrahenta(string formulaId, Kontrahent kontrahent, Kontakt kontakt, bool importDlaZalacznika);

        /// <summary>
        /// Unlike the contractor import, this one returns a Status; ParametryPrzenoszeniaDanych
        /// carries the transfer options.
        /// </summary>
        StatusOperacji.Status PrzeniesDaneDruk(string formulaId, IImportDruk drukZrodlo, ParametryPrzenoszeniaDanych parametryPrzenoszenia);

        /// <summary>
        /// Same signature as IFormsDataManipulator.TekstLinie: a text and an int length in, a list
        /// of strings out.
        /// </summary>
        List<string> TekstLinie(string tekst, int dlugosc);

        /// <summary>
        /// liczbamiejsc is the number of decimal places; the rounding rule belongs to the
        /// implementation.
        /// </summary>
        decimal MyRound(decimal liczba, int liczbamiejsc);

        /// <summary>
        /// Pole returns a KontrolkaProxy, whereas KontrolkaDruk returns a Kontrolka for an id
        /// string.
        /// </summary>
        KontrolkaProxy Pole(string id);

        Kontrolka KontrolkaDruk(string id);

        void Informacja(string tresc);

        /// <summary>
        /// Informacja and Blad return nothing, while Pytanie returns a nullable bool, allowing a
        /// third outcome besides true and false.
        /// </summary>
        bool? Pytanie(string tresc);

        void Blad(string tresc);

        string KwotaSlownie(decimal kwota);

        /// <summary>
        /// Each of the three Fill methods takes one piece of e-declaration data (reference number,
        /// creation date or an IEdeklaracjeUpo) and returns a Status.
        /// </summary>
        StatusOperacji.Status FillEdeklaracjeReferenceNumber(string referenceNumber);

        StatusOperacji.Status FillEdeklaracjeCreationDate(DateTime creationDate);

        StatusOperacji.Status FillEdeklaracjeUpoDocument(IEdeklaracjeUpo upo);

        /// <summary>
        /// Both declaration builders return object plus an out Status, so the caller checks the
        /// status and casts the result.
        /// </summary>
        object WypelnijDeklaracjeGlowna(ICalculationsFormsProvider formsProvider, out StatusOperacji.Status status);

        object WypelnijDeklaracjeZalacznik(ICalculationsFormsProvider formsProvider, out StatusOperacji.Status status);

        /// <summary>
        /// Pobiera podsumowanie dokumentu.
        /// </summary>
        /// <param name="rodzajDeklaracji">Rodzaj deklaracji.</param>
        /// <returns>Obiekt podsumowania dokumentu.</returns>
        PodsumowanieDokumentu GetDocumentSummary(DeclarationType rodzajDeklaracji);

        FakturaProxy GetIncomeDocumentData();

        PKPiRProxy GetPKPiRDocumentData();

        EWPProxy GetEWPDocumentData();

        /// <summary>
        /// Summary variants take a Kontrahent in addition to the forms provider; document variants
        /// take only the provider.
        /// </summary>
        ZestawienieJPKFAProxy FillJPKFASummary(ICalculationsFormsProvider dostawcaDrukow, Kontrahent kontrahent);

        ZestawienieJPKFAProxy FillJPKFADocument(ICalculationsFormsProvider dostawcaDrukow);

        JPK_PKPiRProxy FillJPK_KPiRDocument(ICalculationsFormsProvider dostawcaDrukow);

        JPK_PKPiRProxy FillJPK_PKPiRSummary(ICalculationsFormsProvider dostawcaDrukow, Kontrahent kontrahent);

        JPK_EWPProxy FillJPK_EWPSummary(ICalculationsFormsProvider dostawcaDrukow, Kontrahent kontrahent);

        JPK_EWPProxy FillJPK_EWPDocument(ICalculationsFormsProvider dostawcaDrukow);

        /// <summary>
        /// TypeOfCalculationsUnit sits beside separate Zlotowki and Tysiace variants of the
        /// statement generation and conversion methods.
        /// </summary>
        TypeOfCalculationsUnit GetFinancialStatementCalculationUnit();

        /// <summary>
        /// Additional files to attach are passed in; the result is a
        /// FinancialStatementXmlContentInfo plus an out Status.
        /// </summary>
        FinancialStatementXmlContentInfo GetElectronicFinancialStatementZlotowki(IEnumerable<AdditionalFileToAttach> additionalFilesToAttach, out StatusOperacji.Status status);

        FinancialStatementXmlContentInfo GetElectronicFinancialStatementTysiace(IEnumerable<AdditionalFileToAttach> additionalFilesToAttach, out StatusOperacji.Status status);

        /// <summary>
        /// Takes an XML path, an object creator whose CreateFromXmlFile reads that file, and a
        /// package forms manipulator whose AttachPackageFormAsync methods attach forms.
        /// </summary>
        Task<StatusOperacji.Status> ConvertFinancialStatementXmlFileIntoNordazoPackageZlotowki(string financialStatementXmlFilePath, IDeklaracjeFromXmlObjectCreator financialStatementObjectCreator, ManagingPackageForms.IPackageFormsManipulator packageFormsManipulator);

        Task<StatusOperacji.Status> ConvertFinancialStatementXmlFileIntoNordazoPackageTysiace(string financialStatementXmlFilePath, IDeklaracjeFromXmlObjectCreator financialStatementObjectCreator, ManagingPackageForms.IPackageFormsManipulator packageFormsManipulator);

        /// <summary>
        /// The unqualified IPackageFormsManipulator resolves through the ManagingPackageForms using
        /// directive, so it is the same async interface as above, not the one in
        /// DostawcaDrukowProject.Interfaces.
        /// </summary>
        Task<StatusOperacji.Status> ConvertDeklaracjeXmlFileIntoNordazoPackage(string deklaracjeXmlFilePath, IDeklaracjeFromXmlObjectCreator deklaracjeObjectCreator, IPackageFormsManipulator packageFormsManipulator);

        /// <summary>
        /// Pobiera metrykę dla sprawozdania finansowego, która zostanie wysłana do konsumenta web-serwisu z wersją porotypową e-deklaracji.
        /// </summary>
        /// <param name="financialStatementFile">Dane dotyczące pliku XML sprawozdania finansowego.</param>
        /// <param name="additionalDocuments">Dane dotyczące dodatkowych załączników, które zostaną załączone w zasadniczej treści sprawozdania finansowego.</param>
        /// <param name="signaturesAdditionalInformation">Dane uzupełniające podpisy sprawozdania finansowego.</param>
        /// <param name="financialStatementApprovalDate">Data przyjęcia sprawozdania finansowego.</param>
        /// <param name="subjectEmailAddress">Adres e-mail przedsiębiorstwa.</param>
        /// <param name="status">Status wykonania metody.</param>
        /// <returns>Postać obiektu określającego metrykę dla sprawozdania finansowego.</returns>
        object GetElectronicFinancialStatementFileMetric(
            DrukProject.ElectronicFinancialStatements.FilesInfo.FinancialStatementFile financialStatementFile,
            IEnumerable<DrukProject.ElectronicFinancialStatements.AdditionalDocuments.Document> additionalDocuments,
            IEnumerable<DrukProject.ElectronicFinancialStatements.SignaturesInformation.SigningPerson> signaturesAdditionalInformation,
            DateTime financialStatementApprovalDate,
            string subjectEmailAddress,
            out StatusOperacji.Status status);
    }
}
