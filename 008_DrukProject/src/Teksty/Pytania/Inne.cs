/*
 * Fills a stored question text with a page number.
 */
using System;


namespace DrukProject.Teksty.Pytania
{
    /// <summary>
    /// Zawiera inne przechowywane teksty
    /// </summary>
    public abstract class Inne
    {
        public static string PytanieElementNaNastepnejStronie(int pageNumber)
        {
            // The fetched text serves as the format string: {0} takes pageNumber and {1} takes a
            // platform line break.
            return String.Format(DrukTekstyLanguageHelper.GetPytanieText(6120), pageNumber,Environment.NewLine);
        }

    }
}
