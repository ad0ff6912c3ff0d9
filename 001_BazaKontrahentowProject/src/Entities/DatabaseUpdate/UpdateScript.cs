using KonfiguracjaUzytkownikaProjekt.Enums;
using System;

namespace BazaKontrahentowProject.Entities.DatabaseUpdate
{
    /// <summary>
    /// Klasa zawierająca skrypt aktualizacji wersji bazy danych.
    /// </summary>
    public class UpdateScript
    {
        /// <summary>
        /// Wersja bazy, do której będzie zaktualizowana baza danych.
        /// </summary>
        public Version Version { get; set; }

        /// <summary>
        /// Typ bazy danych której będzie dotyczył skrypt aktualizacji.
        /// </summary>
        public DatabaseTypes DatabaseType { get; set; }

        /// <summary>
        /// Skrypt aktualizacji bazy danych.
        /// </summary>
        public string Script { get; set; }

        /// <summary>
        /// Alternatywny skrypt aktualizacji bazy danych.
        /// </summary>
        public string AlternativeScript { get; set; }
    }
}
