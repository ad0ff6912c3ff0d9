/*
 * Three enums that only list names: control property names marked to skip, numbered parameter
 * kinds, and control property names marked to keep.
 */
namespace WzoryDrukowMechanizmy.Parametry
{
    public enum KontrolkaDrukParametryPomin
    {
        Background,
        ContextMenu,
        Cursor,
        FontFamily,
        FontSize,
        FontStretch,
        FontStyle,
        FontWeight,
        Foreground,
        Parent,
        Padding,
        Style,
        Uid,
        Template,
    }

    public enum KontrolkaParametry
    {
        /// <summary>
        /// Numbering starts at 1, so Formula is 2 and NazwaOpisowa is 6; no member has the default
        /// value zero.
        /// </summary>
        Id = 1,
        Formula,
        TypWartosci,
        GroupNameTmp,
        Rozstrzal,
        NazwaOpisowa,
    }

    public enum KontrolkaProgramParametryZostaw
    {
        Height,
        Name,
        Width,
        Uid,
    }
}
