namespace KonfiguracjaUzytkownikaProjekt.Teksty {
    /// <summary>
    ///   Teksty komunikatów o błędach szyfrowania i odszyfrowywania danych.
    /// </summary>
    internal static class Bledy {

        internal static string BladOdszyfrowywanieHaslaDoBazy {
            get {
                return "Podczas odszyfrowywania hasła do bazy danych pojawił się błąd.";
            }
        }

        internal static string BladOdszyfrowywanieLokalizacjiCertyfikatu {
            get {
                return "Podczas odszyfrowywania lokalizacji certyfikatu do połączenia za pomocą SSL pojawił się" +
                    " błąd.";
            }
        }

        internal static string BladSzyfrowanieLokalizacjiCertyfikatu {
            get {
                return "Podczas szyfrowywania lokalizacji certyfikatu do połączenia za pomocą SSL pojawił się" +
                    " błąd.";
            }
        }

        internal static string BladSzyfrowanieHaslaCertyfikatu {
            get {
                return "Podczas szyfrowywania hasła certyfikatu do połączenia za pomocą SSL pojawił się błąd" +
                    ".";
            }
        }

        internal static string BladOdszyfrowywanieHasłaCertyfikatu {
            get {
                return "Podczas odszyfrowywania hasła certyfikatu do połączenia za pomocą SSL pojawił się bł" +
                    "ąd.";
            }
        }

        internal static string BladSzyfrowanieHaslaDoBazy {
            get {
                return "Podczas szyfrowania hasła do bazy danych pojawił się błąd.";
            }
        }

        internal static string BladOdszyfrowywanieHaslaDoPoczty {
            get {
                return "Podczas odszyfrowywania hasła do konta pocztowego pojawił się błąd.";
            }
        }

        internal static string BladSzyfrowanieHaslaDoPoczty {
            get {
                return "Podczas szyfrowania hasła do konta pocztowego pojawił się błąd.";
            }
        }

        internal static string BladSzyfrowanieLoginuUzytkownika {
            get {
                return "Podczas szyfrowania logowania użytkownika pojawił się błąd.";
            }
        }

        internal static string BladOdszyfrowywanieLoginuUzytkownika {
            get {
                return "Podczas odszyfrowywania loginu użytkownika pojawił się błąd.";
            }
        }

        internal static string BladSzyfrowanieHaslaUzytkownika {
            get {
                return "Podczas szyfrowania hasła użytkownika pojawił się błąd.";
            }
        }

        internal static string BladOdszyfrowywanieHaslaUzytkownika {
            get {
                return "Podczas odszyfrowywania hasła użytkownika pojawił się błąd.";
            }
        }

        internal static string BladSzyfrowanieImieUzytkownika {
            get {
                return "Podczas szyfrowania imienia użytkownika pojawił się błąd.";
            }
        }

        internal static string BladOdszyfrowywanieImieUzytkownika {
            get {
                return "Podczas odszyfrowywania imienia użytkownika pojawił się błąd.";
            }
        }

        internal static string BladSzyfrowanieNazwiskoUzytkownika {
            get {
                return "Podczas szyfrowania nazwiska użytkownika licencji pojawił się błąd.";
            }
        }

        internal static string BladOdszyfrowywanieNazwiskaUzytkownika {
            get {
                return "Podczas odszyfrowywania nazwiska użytkownika licencji pojawił się błąd.";
            }
        }
    }
}
