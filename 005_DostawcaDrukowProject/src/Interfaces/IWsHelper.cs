/*
 * Declares helper state: a nullable update date, file addresses, status flag and message, plus
 * AktualizujInfoDaneAutoryzujace.
 */
using System;

namespace DostawcaDrukowProject.Interfaces
{
    public interface IWsHelper
    {
        DateTime? DataAktualizacji { get; set; }

        string[] AdresyPlików { get; set; }

        bool Status { get; set; }

        string Komunikat { get; set; }

        void AktualizujInfoDaneAutoryzujace();
    }
}
