/*
 * Turns semicolon-separated lines of text into multiple-choice items and replaces the contents of
 * the caller's list with them. The text and the list are given to the constructor, and
 * CollectionSave then changes that same list in place. It reports the result as a Status, turning
 * any parse error into a failed status instead of throwing.
 */
using System;
using System.Collections.Generic;
using StatusOperacji;
using ExceptionExtensionProject;
using DrukProject.Kontrolki;

namespace DrukProject.Edytory.Helpers
{
    public class MultipleChoicesItemCollectionSaver
    {
        private readonly List<MyItemMultipleChoice> _otherItemsCollection;
        private string _stringToConvert;
        
        public MultipleChoicesItemCollectionSaver(
            string textToSave, 
            List<MyItemMultipleChoice> collection)
        {
            _stringToConvert = textToSave;
            _otherItemsCollection = collection;
        }

        public Status CollectionSave()
        {
            var returnStatus = new Status(true);

            const char separatorLinii = ';';

            // A null text or a null list counts as success, and nothing is changed.
            if (_stringToConvert == null ||
                _otherItemsCollection == null)
                return returnStatus;

            try
            {
                // Lines are parsed into a separate list first, so a bad line leaves the old
                // contents untouched.
                var parsedItems = new List<MyItemMultipleChoice>();

//rozdzielenie wierszy
                string[] arrayOfTextLines;
                _stringToConvert = _stringToConvert.Trim();
                // Lines are split only on Environment.NewLine, and blank lines are dropped, so a
                // lone "\n" on Windows keeps two rows in one line.
                arrayOfTextLines = _stringToConvert.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

                string Id;
                string Nazwa = null;
                string[] temp;
                var j = 0;

                while (j < arrayOfTextLines.Length)
                {
//rozdzielenie parametrów w linii

                    temp = arrayOfTextLines[j].Split(separatorLinii);

                    // Each line must have 3 or 4 fields, and empty fields still count: "1;A;x"
                    // gives no group, "1;A;x;g" gives group "g", and "1;A" throws with the 1-based
                    // line number.
                    if(temp.Length<3)
                        throw new ArgumentException("Ilość parametrów w linii: " + (j + 1) + " za mała!");

                    if(temp.Length > 4)
                        throw new ArgumentException("Ilość parametrów w linii: " + (j + 1) + " za duża!");

//id
                    Id = temp[0];
//nazwa
                    Nazwa = temp[1];
//wartosc
                    var wartosc = temp[2];

//grupa
                    var grupa = temp.Length == 4 ? temp[3] : null;

//opcja
                    parsedItems.Add(new MyItemMultipleChoice
                                              {
                                                  Id = Id,
                                                  Kod = Nazwa,
                                                  Wartosc = wartosc,
                                                  Grupa = grupa
                                              });
                    j++;
                }

                // The old items are cleared only after every line has parsed, so a failure leaves
                // the list as it was.
                _otherItemsCollection.Clear();
                _otherItemsCollection.AddRange(parsedItems);
            }
            catch (Exception ex)
            {
                // The exception's details go into the status, so the caller sees why parsing
                // stopped.
                returnStatus.Success = false;
                returnStatus.Message = "Przetwarzanie zakończone niepowodzeniem!";
                returnStatus.Details = ex.ErrorInfo();
            }

            return returnStatus;
        }
    }
}
