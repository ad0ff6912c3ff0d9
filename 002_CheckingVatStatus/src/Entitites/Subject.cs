/*
 * Taxpayer record deserialized from an API "subject" object. Each property is bound to its JSON
 * key by DeserializeAs. Dates and bases are kept as raw strings, and PESEL and the people lists
 * stay untyped objects. ExistingAddress is derived and has no JSON key of its own.
 */
using System.Collections.Generic;
using RestSharp.Deserializers;

namespace CheckingVatStatus.Entitites
{
    public class Subject
    {
        [DeserializeAs(Name = "statusVat")]
        public string StatusVat { get; set; }

        [DeserializeAs(Name = "name")]
        public string Name { get; set; }

        [DeserializeAs(Name = "nip")]
        public string Nip { get; set; }

        [DeserializeAs(Name = "regon")]
        public string Regon { get; set; }

        /// <summary>
        /// Typed as object, so whatever value the deserializer produces, including null, is stored
        /// without conversion.
        /// </summary>
        [DeserializeAs(Name = "pesel")]
        public object Pesel { get; set; }

        [DeserializeAs(Name = "krs")]
        public string Krs { get; set; }

        [DeserializeAs(Name = "residenceAddress")]
        public string ResidenceAddress { get; set; }

        [DeserializeAs(Name = "workingAddress")]
        public string WorkingAddress { get; set; }
        
        /// <summary>
        /// Prefers WorkingAddress and falls back to ResidenceAddress when the working address is
        /// null or empty. For example, a null working address with the residence address set
        /// returns the residence address. If both are missing, the result is ResidenceAddress,
        /// which may be null.
        /// </summary>
        public string ExistingAddress
        {
            get
            {
                if (string.IsNullOrEmpty(WorkingAddress))
                {
                    return ResidenceAddress;
                }
                else
                {
                    return WorkingAddress;
                }
            }
        }

        [DeserializeAs(Name = "representatives")]
        public List<object> Representatives { get; set; }

        [DeserializeAs(Name = "authorizedClerks")]
        public List<object> AuthorizedClerks { get; set; }

        [DeserializeAs(Name = "partners")]
        public List<object> Partners { get; set; }

        /// <summary>
        /// The property name differs from its JSON key: it is filled from "registrationLegalDate".
        /// </summary>
        [DeserializeAs(Name = "registrationLegalDate")]
        public string RegistrationDate { get; set; }
        
        [DeserializeAs(Name = "registrationDenialBasis")]
        public string RegistrationDenialBasis { get; set; }
        
        [DeserializeAs(Name = "registrationDenialDate")]
        public string RegistrationDenialDate { get; set; }
        
        [DeserializeAs(Name = "restorationBasis")]
        public string RestorationBasis { get; set; }
        
        [DeserializeAs(Name = "restorationDate")]
        public string RestorationDate { get; set; }
        
        [DeserializeAs(Name = "removalBasis")]
        public string RemovalBasis { get; set; }
        
        [DeserializeAs(Name = "removalDate")]
        public string RemovalDate { get; set; }
        
        /// <summary>
        /// Bank account numbers listed for the subject; this is null when the key is absent from
        /// the response.
        /// </summary>
        [DeserializeAs(Name = "accountNumbers")]
        public List<string> AccountNumbers { get; set; }

        [DeserializeAs(Name = "hasVirtualAccounts")]
        public bool HasVirtualAccounts { get; set; }
    }
}
