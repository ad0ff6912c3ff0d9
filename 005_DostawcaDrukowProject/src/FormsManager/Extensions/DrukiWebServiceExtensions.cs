/*
 * Converts web-service form objects into package entities and flattens the attached-form tree of a
 * form package. ToRelatedForm builds a new RelatedForm from a related-form service object and
 * returns null for null input. GetDrukPaczkaInfos lazily walks each top-level entry and its
 * Zalaczniki attachments breadth-first.
 */
using System.Collections.Generic;
using System.Linq;
using WzoryDrukowWebService.DrukiWebService;
using DrukProject.Entities.Package;

namespace DostawcaDrukowProject.FormsManager.Extensions
{
  public static class DrukiWebServiceExtensions
    {
      public static RelatedForm ToRelatedForm(this DrukPowiazany drukPowiazany)
      {
          if (drukPowiazany == null)
              return null;

          RelatedForm relatedForm = new RelatedForm();

          drukPowiazany.Assign(relatedForm);

          return relatedForm;
      }

      /// <summary>
      /// Maps IleRazy to HowManyTimes and PozwolNaImportZDysku to CanImportFromExistingPackage; the
      /// other fields copy across unchanged.
      /// </summary>
      private static void Assign(this DrukPowiazany e,RelatedForm o)
      {
          o.IdDrukSerwis = e.IdDruk;
          o.IdWersjaSerwis = e.IdWersja;
          o.NazwaSkrocona = e.NazwaSkrocona;
          o.NazwaPelna = e.NazwaPelna;
          o.HowManyTimes = e.IleRazy;
          o.CanImportFromExistingPackage = e.PozwolNaImportZDysku;

      }


      public static IEnumerable<DrukPaczkaInfo> GetDrukPaczkaInfos(this DrukiPaczkaInfo drukiPaczkaInfo)
      {
          // A null package or a null list yields an empty sequence.
          if (drukiPaczkaInfo == null || drukiPaczkaInfo.ListaDrukow == null)
              yield break;

          // The queue is emptied for each top-level item before the next one starts. So item A,
          // with attachments B and C, where B has attachment D, yields A, B, C, D.
          Queue<DrukPaczkaInfo> queue = new Queue<DrukPaczkaInfo>();

          foreach (var item in drukiPaczkaInfo.ListaDrukow)
          {
              if (item == null)
                  continue;

              queue.Enqueue(item);

              while (queue.Any())
              {
                  var fromQue = queue.Dequeue();

                  // Attachments are enqueued without null checks, so null children are dropped
                  // here.
                  if (fromQue == null)
                      continue;

                  if (fromQue.Zalaczniki != null)
                      foreach (var part in fromQue.Zalaczniki)
                          queue.Enqueue(part);

                  yield return fromQue;
              }
          }


      }
    }
}
