namespace BraneTorSharedEntities
{
    /// <summary>
    /// The characters a text field accepts. Values 1 to 6 are the numeric ranges (their text is
    /// cleaned to numbers before validation); the value is stored by name in form files.
    /// </summary>
    public enum ZakresZnakow
    {
        Dowolne = 0,
        LiczbyCalkowite = 1,
        LiczbyDodatniecalkowite = 2,
        LiczbyUjemnecalkowite = 3,
        LiczbyRzeczywiste = 4,
        LiczbyUjemneRzeczywiste = 5,
        LiczbyDyskretne = 6,
        Nip,
        Pesel,
        Regon
    }
}
