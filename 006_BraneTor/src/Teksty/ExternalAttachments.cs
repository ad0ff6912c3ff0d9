/*
 * Holds the Polish error text shown when attaching external attachments to a package fails.
 */
namespace BraneTor.Teksty;

using System;

public abstract class ExternalAttachments
{
    #region Static

    /// <summary>
    /// The {0} placeholder is left unfilled, so the caller must pass this through string.Format
    /// with the error detail.
    /// </summary>
    public static string ErrorWhilePackingExternalAttachments => "Podczas integracji załączników z pakietem wystąpił błąd:" + Environment.NewLine + "{0}";

    #endregion
}
