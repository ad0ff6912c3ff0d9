/*
 * The sixteen Polish voivodeships plus BRAK_DANYCH at 0. Values 1 to 16 follow the Polish
 * alphabetical order of the names, and each member has a lowercase Polish display text.
 */
using KolejnoscAttributeProject;
using System.ComponentModel;

namespace BazaKontrahentowProject.Enums
{
    public enum Wojewodztwa
    {
        /// <summary>
        /// Its Description is a single space rather than an empty string.
        /// </summary>
        [Description(" ")]BRAK_DANYCH = 0,
        /// <summary>
        /// Member names keep Polish letters such as Ś, Ł and Ę, so code that looks members up by
        /// name must use those exact characters.
        /// </summary>
        [Description("dolnośląskie")] DOLNOŚLĄSKIE = 1,
        [Description("kujawsko-pomorskie")] KUJAWSKO_POMORSKIE = 2,
        [Description("lubelskie")] LUBELSKIE = 3,
        [Description("lubuskie")] LUBUSKIE = 4,
        [Description("łódzkie")] ŁÓDZKIE = 5,
        [Description("małopolskie")] MAŁOPOLSKIE = 6,
        [Description("mazowieckie")] MAZOWIECKIE = 7,
        [Description("opolskie")] OPOLSKIE = 8,
        [Description("podkarpackie")] PODKARPACKIE = 9,
        [Description("podlaskie")] PODLASKIE = 10,
        [Description("pomorskie")] POMORSKIE = 11,
        [Description("śląskie")] ŚLĄSKIE = 12,
        [Description("świętokrzyskie")] ŚWIĘTOKRZYSKIE = 13,
        [Description("warmińsko-mazurskie")] WARMIŃSKO_MAZURSKIE = 14,
        [Description("wielkopolskie")] WIELKOPOLSKIE = 15,
        [Description("zachodniopomorskie")] ZACHODNIOPOMORSKIE = 16,
    }
}
