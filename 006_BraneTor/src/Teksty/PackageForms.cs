/*
 * Supplies the Polish user-facing messages, window titles and confirmation questions for working
 * with a package and its attached forms. These cover attaching, detaching, converting, clearing,
 * updating and sending to the cloud. Each member is a static expression-bodied property, so every
 * read builds its string again. Multi-line texts join their parts with Environment.NewLine, which
 * gives the current platform's line break. Most entries are fixed text. Two of them need a value:
 * one is filled here, and the other carries a {0} slot that the caller must fill.
 */
namespace BraneTor.Teksty;

using System;

public abstract class PackageForms
{
    #region Static

    public static string Error_Package_NullReference => "Pakiet jest pusty";
    public static string ErrorGettingPackageInfoFromServer => "Pojawił się błąd podczas pobierania informacji o pakiecie aplikacji";
    /// <summary>
    /// The only entry formatted here: the system message goes into {0}, so passing "x" gives the
    /// conversion-error line, a line break, then "Komunikat systemowy: x".
    /// </summary>
    public static string ErrorConvertingFileFormat(string errorMessage) => string.Format("Pojawił się błąd podczas konwertowania danych do pakietu" + Environment.NewLine + "Komunikat systemowy: {0}", errorMessage);
    public static string ErrorFileFormatAfterConversion => "Podczas konwertowania danych do pakietu wystąpił błąd";
    public static string ErrorMissingPackageFormFiles => "Podczas odczytu pakietu nie odnaleziono niektórych załączonych formularzy";
    public static string ErrorSummaryAfterAttachingForm => "Pojawił się błąd podczas załączania formularza do pakietu";
    public static string ErrorSummaryAfterDetachingForm => "Pojawił się błąd podczas odłączania formularza z pakietu";
    /// <summary>
    /// Shown when a package must be converted but its current location is read-only, so the user is
    /// asked to choose a new save location.
    /// </summary>
    public static string InfoFileToConvertInReadonlyLocationSelectWhereToSave => "Pakiet aplikacji \"BraneTor\" został zapisany w nowszym formacie pakietu, aby przekonwertować go do formatu aktualnego. Wybierz lokalizację, w której powinien być zapisany pakiet aplikacji";
    /// <summary>
    /// The question spans three lines. The last line warns that, after an automatic update, the
    /// form has to be printed to PDF again by hand.
    /// </summary>
    public static string QuestionFormNeedToBeConverted => "Dodawany formularz nie jest zapisany w aktualnym formacie. Aktualizacja formularza jest wymagana aby go dodać do Pakietu" + Environment.NewLine + "Czy chcesz, aby aktualizacja formularza została wykonana automatycznie?" + Environment.NewLine + "Uwaga! Po aktualizacji formularza wymagane będzie ponowne ręczne wydrukowanie formularza do PDF";
    public static string TitleOfWindowWhenAttachingForm => "Dołączanie formularza do Pakietu";
    public static string TitleOfWindowWhenDetachingForm => "Odłączanie formularza z Pakietu";
    public static string QuestionClearDataForAllForms => "Czy napewno skasować dane wybranych formularzy?";
    /// <summary>
    /// The {0} slot expects the year of the KPiR form, so callers must pass this through
    /// string.Format before displaying it.
    /// </summary>
    public static string QuestionClearDataInForm => "Czy na pewno skasować dane w formularzu do KPiR za rok {0}?";
    public static string QuestionClearDataCurrentPage => "Czy na pewno skasować wszystkie dane na obecnej stronie?";
    /// <summary>
    /// Asks the user to save the edited package first, because detaching requires the package data
    /// to be saved.
    /// </summary>
    public static string QuestionDetachPackageForm => "Przed odłączeniem formularza z Pakietu wymagane jest zapisanie danych w edytowanym Pakiecie." + Environment.NewLine + "Czy chcesz to wykonać?";
    public static string UpdateInfoNoUpdatesAvailable => "Do tego formularza nie ma dostępnych żadnych aktualizacji";
    public static string UpdateInfoWindowTitle => "Lista dostępnych aktualizacji";
    public static string CheckingUpdatePackageFormsInProgress => "Sprawdzanie aktualizacji formularzy w trakcie";
    /// <summary>
    /// Combines the PDF reprint warning with the save-first question. Its first and third lines
    /// match the wording used in the form-conversion and send-to-cloud prompts.
    /// </summary>
    public static string NeedToSaveChangesBeforeUpdatingPackage => "Po wykonaniu aktualizacji formularzy wymagane będzie ponowne ręczne wydrukowanie formularzy do PDF" + Environment.NewLine + "Przed wykonaniem aktualizacji formularzy wymagane jest zapisanie danych w edytowanym Pakiecie." + Environment.NewLine + "Czy chcesz to wykonać?";
    public static string NeedToSaveChangesBeforeSendToCloudPackage => "Przed wykonaniem wysyłki do chmury wymagane jest zapisanie danych w edytowanym Pakiecie." + Environment.NewLine + "Czy chcesz to wykonać?";
    public static string DoYouWantToUpdatePacakgeForms => "Czy chcesz wykonać aktualizację Formularzy w Pakiecie?";
    public static string ErrorSummaryAfterUpdatingForms => "Pojawił się błąd podczas wykonywania aktualizacji Formularzy";
    public static string QuestionIfUserWantsToClosePackage => "Czy tak?";
    public static string Package_ReadOnly_BecauseSentToEdeklaracja => "Pakiet Aplikacji \"BraneTor\" do sumy edycji został wysłany dla tego podatnika, do deklaracji nadającej się do wysłania edycja pakietu jest możliwa";
    public static string Package_ReadOnly => "Pakiet Aplikacji \"BraneTor\" otwarto w trybie tylko do OdczytuP";

    #endregion
}
