using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Validation.Constraints.Parameters;
using NHibernate.Validator.Cfg.Loquacious;

namespace BazaKontrahentowProject.Validation.Rules
{
    // Reguły pozostałych encji: wymagane powiązania (kolumny bez wartości pustej) i długości kolumn.

    public class DokumentRules : ValidationDef<Dokument> { }

    /// <summary>
    /// A file record needs a non-empty name within the column limit and a parent document.
    /// </summary>
    public class DocumentRelatedFileRules : ValidationDef<DocumentRelatedFile>
    {
        public DocumentRelatedFileRules()
        {
            // And chains a second check onto the same property. Each failing check adds its own
            // message.
            Define(x => x.FileName).NotNullableAndNotEmpty().WithMessage(Komunikat.ZlaWartosc("nazwa pliku"))
                .And.MaxLength(DocumentRelatedFileConstraints.FileNameMaxLength).WithMessage(Komunikat.ZaDlugie("nazwa pliku"));
            Define(x => x.Document).NotNullable().WithMessage(Komunikat.ZlaWartosc("dokument"));
        }
    }

    public class SlownikRules : ValidationDef<Slownik> { }

    public class DictionaryValueRules : ValidationDef<DictionaryValue>
    {
        public DictionaryValueRules()
        {
            // Mirrors the Not.Nullable Slownik reference in DictionaryValueMapImport.
            Define(x => x.Slownik).NotNullable().WithMessage(Komunikat.ZlaWartosc("słownik"));
        }
    }

    public class SettingsRules : ValidationDef<Settings> { }

    public class UsersRules : ValidationDef<User>
    {
        public UsersRules()
        {
            // Null and empty names are rejected.
            Define(x => x.UserName).NotNullableAndNotEmpty().WithMessage(Komunikat.ZlaWartosc("nazwa użytkownika"));
        }
    }

    public class FakturaRules : ValidationDef<Faktura> { }

    public class FakturaWierszRules : ValidationDef<FakturaWiersz>
    {
        public FakturaWierszRules()
        {
            // Line records must name their parent. The same holds for PKPiRWiersz, EWPWiersz and
            // ZamowienieWiersz below.
            Define(x => x.Faktura).NotNullable().WithMessage(Komunikat.ZlaWartosc("faktura"));
        }
    }

    public class ZestawienieJPKFARules : ValidationDef<ZestawienieJPKFA> { }

    public class FakturaToZestawienieJPKFARules : ValidationDef<FakturaToZestawienieJPKFA> { }

    public class JPK_PKPiRRules : ValidationDef<JPK_PKPiR> { }

    public class PKPiRRules : ValidationDef<PKPiR> { }

    public class PKPiRWierszRules : ValidationDef<PKPiRWiersz>
    {
        public PKPiRWierszRules()
        {
            Define(x => x.PKPiR).NotNullable().WithMessage(Komunikat.ZlaWartosc("księga"));
        }
    }

    public class PKPiRSpisZNaturyRules : ValidationDef<PKPiRSpisZNatury>
    {
        public PKPiRSpisZNaturyRules()
        {
            // PKPiRSpisZNatury must reference a JPK_PKPiR.
            Define(x => x.JPKPKPiR).NotNullable().WithMessage(Komunikat.ZlaWartosc("plik JPK_PKPiR"));
        }
    }

    public class PKPiRToJPKPKPiRRules : ValidationDef<PKPiRToJPK_PKPiR> { }

    public class PKPiRWIerszToJPKPKPiRRules : ValidationDef<PKPiRWierszToJPK_PKPIR> { }

    public class EWPRules : ValidationDef<EWP> { }

    public class EWPToJPK_EWPRules : ValidationDef<EWPToJPK_EWP> { }

    public class EWPWierszRules : ValidationDef<EWPWiersz>
    {
        public EWPWierszRules()
        {
            Define(x => x.EWP).NotNullable().WithMessage(Komunikat.ZlaWartosc("ewidencja"));
        }
    }

    public class EWPWierszToJPK_EWPRules : ValidationDef<EWPWierszToJPK_EWP> { }

    public class JPK_EWPRules : ValidationDef<JPK_EWP> { }

    public class ZamowienieRules : ValidationDef<Zamowienie> { }

    public class ZamowienieWierszRules : ValidationDef<ZamowienieWiersz>
    {
        public ZamowienieWierszRules()
        {
            Define(x => x.Zamowienie).NotNullable().WithMessage(Komunikat.ZlaWartosc("zamówienie"));
        }
    }
}
