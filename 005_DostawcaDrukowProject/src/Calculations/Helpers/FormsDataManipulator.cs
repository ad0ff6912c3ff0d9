/*
 * Provides text helpers for form fields: one converts every line break style to CRLF, and the
 * other cuts a string into consecutive pieces of a fixed maximum length.
 */
namespace DostawcaDrukowProject.Calculations.Helpers
{
  using DostawcaDrukowProject.Calculations.Interfaces;
  using System.Collections.Generic;
  using System.Text;

  public class FormsDataManipulator : IFormsDataManipulator
  {
    // http://codereview.stackexchange.com/questions/70204/change-lone-line-feed-into-carriage-return-line-feed
    public string NormalizeLineBreaks(string sourceText)
    {
      if (string.IsNullOrEmpty(sourceText))
      {
        return sourceText;
      }
      if (sourceText.Contains("\n") || sourceText.Contains("\r"))
      {
        StringBuilder str = new StringBuilder(sourceText);
        // Order matters: collapsing CRLF to LF first stops the last step from turning it into CR
        // CR LF. For example, "a\r\nb\rc" becomes "a\nb\nc" and then "a\r\nb\r\nc".
        str.Replace("\r\n", "\n");
        str.Replace("\r", "\n");
        str.Replace("\n", "\r\n");
        return (str.ToString());
      }
      return (sourceText);
    }

    public List<string> TekstLinie(string tekst, int dlugosc)
    {
      int poz = 0;
      int odejmij = 0;
      List<string> textList = new List<string>();

      if (!string.IsNullOrEmpty(tekst))
      {
        if (tekst.Length <= dlugosc)
        {
          textList.Add(tekst);
        }
        else
        {
          // Each step takes up to dlugosc characters and the last piece takes the remainder, so
          // length 10 with dlugosc 4 gives pieces of 4, 4 and 2; null or empty input gives an
          // empty list.
          for (poz = 0; poz < tekst.Length; poz += dlugosc)
          {
            odejmij = tekst.Length - poz;
            textList.Add(tekst.Substring(poz, System.Math.Min(dlugosc, odejmij)));
          }
        }
      }

      return (textList);
    }
  }
}
