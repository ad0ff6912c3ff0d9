using System;

namespace WzoryDrukowUstawienia.Entities
{
    /// <summary>
    /// The margins (in millimetres) of one page of one form in the print preview.
    /// </summary>
    public class PrintPageSettings
    {
        public Guid IdDruku { get; set; }

        public int PageNumber { get; set; }

        public int MarginLeft { get; set; }

        public int MarginTop { get; set; }
    }
}
