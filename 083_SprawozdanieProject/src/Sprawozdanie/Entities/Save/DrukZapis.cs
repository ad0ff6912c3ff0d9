using System;
using DrukProject.Import.Interfaces;
using DrukProject.Entities;

namespace SprawozdanieProject.Sprawozdanie.Entities.Save
{
    /// <summary>
    /// The saved data of one form of the statement: the form's identity and version, and its
    /// controls, from which an import formula reads the values.
    /// </summary>
    public class DrukZapis : IImportDruk
    {
        public Guid Id { get; set; }

        public int Wersja { get; set; }

        public string IdentyfikatorDruku { get; set; }

        public KontrolkaBase KontrolkaById(string id)
        {
            return null;
        }
    }
}
