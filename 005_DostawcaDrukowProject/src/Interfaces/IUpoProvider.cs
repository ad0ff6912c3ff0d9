/*
 * Combines document download and UPO retrieval with a per-schema availability check and building
 * an IEdeklaracjeUpo from UPO XML text using an NHibernateSessionManager.
 */
using BazaKontrahentowProject;
using DostawcaDrukowProject.Calculations.Interfaces;
using DostawcaDrukowProject.Enums;
using StatusOperacji;
using BazaKontrahentowProject.Enums;

namespace DostawcaDrukowProject.Interfaces
{
    public interface IUpoProvider : IBaseDocumentProvider, IBaseUpoProvider
    {
        /// <summary>
        /// Two different UpoType enums appear in this interface, so both references are fully
        /// qualified.
        /// </summary>
        bool UpoIsAvailable(string schemaVersion, DostawcaDrukowProject.Enums.UpoType upoType);

        BazaKontrahentowProject.Enums.UpoType UpoType { get; }

        IEdeklaracjeUpo UrzedowePotwierdzenieOdbioru(string upoXml, NHibernateSessionManager sessionManager);
    }
}
