using System;
using DrukProject.Enums;

namespace WzoryDrukowDrukowanie.Entities
{
    /// <summary>
    /// What a printed page is (the tag of its PageContent): the form it comes from (the package form's id), its page
    /// number in that form, its orientation, and whether its form allows its shading to be left out.
    /// </summary>
    public class PageContentAdditionalInfo
    {
        public Guid IdDruku { get; set; }

        public int PageNumber { get; set; }

        public OrientacjaStrony OrientacjaStrony { get; set; }

        public bool CzyUsuwacZacieniowania { get; set; }
    }
}
