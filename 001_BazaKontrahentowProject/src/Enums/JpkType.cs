/*
 * Lists JPK report types, each paired with a Description label.
 */
namespace BazaKontrahentowProject.Enums
{
    using System.ComponentModel;

    public enum JpkType
    {
        /// <summary>
        /// Only this label differs from its member name, using a space in place of the underscore.
        /// </summary>
        [Description("JPK VAT")]
        JPK_VAT,

        [Description("JPK_FA")]
        JPK_FA,

        [Description("JPK_PKPiR")]
        JPK_PKPiR,

        [Description("JPK_EWP")]
        JPK_EWP,

        [Description("JPK_V7")]
        JPK_V7,

        [Description("JPK_MAG")]
        JPK_MAG,

        [Description("JPK_MAG_WZ")]
        JPK_MAG_WZ,

        [Description("JPK_WB")]
        JPK_WB,

        /// <summary>
        /// Values run 0 to 8 in declaration order, so inserting a member shifts later values.
        /// </summary>
        [Description("JPK_KR_PD")]
        JPK_KR_PD
    }
}
