/*
 * Declares line-break normalization and TekstLinie, which turns text and a length into strings.
 */
using System.Collections.Generic;

namespace DostawcaDrukowProject.Calculations.Interfaces
{
    public interface IFormsDataManipulator
    {
        string NormalizeLineBreaks(string sourceText);

        List<string> TekstLinie(string tekst, int dlugosc);
    }
}
