using RestSharp.Deserializers;

namespace CheckingVatStatus.Entitites
{
    /// <summary>
    /// Wykaz podatinków wykonanie zapytania zwraca wynik w postaci obiektu JSON podaje podmiot oraz
    /// statys podatnika VAT czynny | ZWOLNIONY  | NIEZAREJESTROWANY.
    /// response = {
    ///             "result":   {
    ///                             "subject": {
    ///                             "statusVat": "Czynny",
    ///                             "name": "...",
    ///                             "nip": "...",
    ///                             "regon": "...",
    ///                             "pesel": null,
    ///                             "krs": "...",
    ///                             "residenceAddress": null,
    ///                             "workingAddress": "...",
    ///                             "representatives": [],
    ///                             "authorizedClerks": [],
    ///                             "partners": [],
    ///                             "registrationLegalDate": "...",
    ///                             "registrationDenialBasis": null,
    ///                             "registrationDenialDate": null,
    ///                             "restorationBasis": null,
    ///                             "restorationDate": null,
    ///                             "removalBasis": null,
    ///                             "removalDate": null,
    ///                             "accountNumbers": [
    ///                                 "..."
    ///                             ],
    ///                             "hasVirtualAccounts": true
    ///                                 },
    ///                             "requestId": "..."
    ///                          }
    ///           }
    /// </summary>
    public class GetSubjectResponse : ResponseException
    {
        /// <summary>
        /// Deserialised from the "result" object of the shape shown above; an error reply fills
        /// Code and Message instead.
        /// </summary>
        [DeserializeAs(Name = "result")]
        public ResultGetSubject Result { get; set; }
    }
}
