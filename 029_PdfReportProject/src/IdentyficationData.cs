/*
 * Holds a subject's identifiers and two possible addresses, and picks which single address the VAT
 * report shows.
 */
using PdfReportProject.Interfaces;

namespace PdfReportProject
{
    public class IdentyficationData
    {
        public IdentyficationData(string name, string nip, string regon, string krs, string workingAddress, string residenceAddress)
        {
            Name = name;
            Nip = nip;
            Regon = regon;
            Krs = krs;
            WorkingAddress = workingAddress;
            ResidenceAddress = residenceAddress;
        }

        public string Name { get; }
        public string Nip { get; }
        public string Regon { get; }
        public string Krs { get; }
        public string WorkingAddress { get; }
        private bool WorkingAddressExist => !string.IsNullOrEmpty(WorkingAddress);
        public string ResidenceAddress { get; }
        private bool ResidenceAddressExist => !string.IsNullOrEmpty(ResidenceAddress);

        /// <summary>
        /// The working address wins whenever it is non-empty. The residence address is used only
        /// when the working one is null or empty. The result is null when both are missing, and the
        /// VAT report then skips the address row. For example, with only ResidenceAddress set, a
        /// ResidenceAddressResult is returned, carrying its own label.
        /// </summary>
        public IAddresWithDetailsResult GetAddress()
        {
            IAddresWithDetailsResult result = null;

            if (WorkingAddressExist || ResidenceAddressExist)
            {
                var value = WorkingAddressExist ? WorkingAddress : ResidenceAddress;
                if (WorkingAddressExist)
                {
                    result = new WorkingAddressResult { Address = value };
                }
                else if (ResidenceAddressExist)
                {
                    result = new ResidenceAddressResult { Address = value };
                }
            }

            return result;
        }
    }
}
