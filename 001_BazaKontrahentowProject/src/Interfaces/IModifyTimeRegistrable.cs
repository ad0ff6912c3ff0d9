using System;

namespace BazaKontrahentowProject.Interfaces
{
    /// <summary>
    /// Interfejs określający zapisywanie czasu dodania lub modyfikacji encji.
    /// </summary>
    public interface IModifyTimeRegistrable
    {
        /// <summary>
        /// Time the record was added; it is not nullable, so it is always set.
        /// </summary>
        DateTime DataDodania { get; set; }
        /// <summary>
        /// Null until the first modification.
        /// </summary>
        DateTime? DataModyfikacji { get; set; }
    }
}
