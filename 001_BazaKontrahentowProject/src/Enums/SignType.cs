/*
 * Signature kinds as bit flags: powers of two combine with bitwise OR, for example 1 | 8 gives 9.
 * NONE is 0.
 */
using System;

namespace BazaKontrahentowProject.Enums
{
    /// <summary>
    /// Rodzaj podpisu JPK.
    /// </summary>
    [Flags]
    public enum SignType
    {
        NONE = 0,
        PODPIS_DANE_AUTORYZUJACE = 1,
        PODPIS_CERTYFIKATEM_KWALIFIKOWANYM = 2,
        PODPIS_PROFILEM_ZAUFANYM = 4,
        PODPIS_DANE_AUTORYZUJACE_JPK = 8
    }
}
