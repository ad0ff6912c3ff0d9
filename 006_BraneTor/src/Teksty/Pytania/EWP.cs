/*
 * Builds a Polish question asking whether to delete attachments, worded by count.
 */
namespace BraneTor.Teksty.Pytania;

public abstract class EWP
{
    #region Static

    public static string CzyUsunac(int ile)
    {
        var wyjscie = "Usunąć";

        // Counts of 1 or less, including 0 and negatives, give "Usunąć ten załącznik?". A count of
        // 3 gives "Usunąć wszystkie 3 załącznik?".
        if (ile > 1)
        {
            wyjscie += " wszystkie " + ile;
        }
        else
        {
            wyjscie += " ten";
        }

        wyjscie += " załącznik?";
        return wyjscie;
    }

    #endregion
}
