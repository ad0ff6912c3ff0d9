/*
 * Builds registry locations for licensing and activation values, each pairing the base location
 * from RegistryPaths.BasePath with a per-value string. Most members get that string from
 * StatusCodeProvider.ResourceLookup by a fixed number, while four properties pass a literal
 * instead. Nothing is cached: every call builds a fresh BasePath result and a fresh
 * KluczLokalizacja, so changing BasePath moves every location here at once.
 */
using Nordazo.WindowsRegistryHandler;
using Licensing;

namespace LicenseRegistry
{
    /// <summary>
    /// Declared abstract and holding only static members, so it is used through the type name and
    /// never instantiated.
    /// </summary>
    internal abstract class RegistryKeys
    {
        internal static KluczLokalizacja ActivationKeyPath()
        {
            // Each call repeats the lookup with number 12532 instead of keeping the result.
            return new KluczLokalizacja(RegistryPaths.BasePath(), StatusCodeProvider.ResourceLookup.GetString(12532));
        }

        internal static KluczLokalizacja ActivationKeyName()
        {
            return new KluczLokalizacja(RegistryPaths.BasePath(), StatusCodeProvider.ResourceLookup.GetString(12546));
        }

        internal static KluczLokalizacja UserKeyPath()
        {
            return new KluczLokalizacja(RegistryPaths.BasePath(), StatusCodeProvider.ResourceLookup.GetString(12580));
        }

        /// <summary>
        /// Unlike the lookup-based members, this property passes a literal, so the second argument
        /// is fixed in source and renaming the property would not change it.
        /// </summary>
        internal static KluczLokalizacja AktywacjaWyswietlonoKomunikatLicencjaWygasla
        {
            get
            {
                return new KluczLokalizacja(RegistryPaths.BasePath(), @"AktywacjaWyswietlonoKomunikatLicencjaWygasla");
            }
        }

        internal static KluczLokalizacja ProductKeyPath()
        {
            return new KluczLokalizacja(RegistryPaths.BasePath(), StatusCodeProvider.ResourceLookup.GetString(12776));
        }

        internal static KluczLokalizacja ProductKeyName()
        {
            return new KluczLokalizacja(RegistryPaths.BasePath(), StatusCodeProvider.ResourceLookup.GetString(12834));
        }

        /// <summary>
        /// The property name and the literal differ: only the literal "AktywacjaImie" reaches
        /// KluczLokalizacja, not the property name.
        /// </summary>
        internal static KluczLokalizacja LicencjaAktywacjaImie
        {
            get
            {   
                return new KluczLokalizacja(RegistryPaths.BasePath(), "AktywacjaImie");
            }
        }

        /// <summary>
        /// This method builds its location from a looked-up string (number 12892) rather than the
        /// literal used by LicencjaAktywacjaImie, so the two need not name the same location.
        /// </summary>
        internal static KluczLokalizacja LicenseFirstNamePath()
        {
            return new KluczLokalizacja(RegistryPaths.BasePath(), StatusCodeProvider.ResourceLookup.GetString(12892));
        }

        internal static KluczLokalizacja LicencjaAktywacjaNazwisko
        {
            get
            {
                // Same pattern as LicencjaAktywacjaImie: only the literal "AktywacjaNazwisko" is
                // passed on.
                return new KluczLokalizacja(RegistryPaths.BasePath(), "AktywacjaNazwisko");
            }
        }

        internal static KluczLokalizacja LicenseLastNamePath()
        {
            return new KluczLokalizacja(RegistryPaths.BasePath(), StatusCodeProvider.ResourceLookup.GetString(12966));
        }

        internal static KluczLokalizacja LicenseActivationPath()
        {
            return new KluczLokalizacja(RegistryPaths.BasePath(), StatusCodeProvider.ResourceLookup.GetString(12980));
        }

        internal static KluczLokalizacja LicenseActivationName()
        {
            return new KluczLokalizacja(RegistryPaths.BasePath(), StatusCodeProvider.ResourceLookup.GetString(12994));
        }

        internal static KluczLokalizacja LicenseSerialPath()
        {
            return new KluczLokalizacja(RegistryPaths.BasePath(), StatusCodeProvider.ResourceLookup.GetString(13034));
        }

        internal static KluczLokalizacja LicenseSerialName()
        {
            return new KluczLokalizacja(RegistryPaths.BasePath(), StatusCodeProvider.ResourceLookup.GetString(13076));
        }

        internal static KluczLokalizacja TrialPath()
        {
            return new KluczLokalizacja(RegistryPaths.BasePath(), StatusCodeProvider.ResourceLookup.GetString(13116));
        }

        internal static KluczLokalizacja TrialName()
        {
            return new KluczLokalizacja(RegistryPaths.BasePath(), StatusCodeProvider.ResourceLookup.GetString(13164));
        }

        internal static KluczLokalizacja InstallPath()
        {
            return new KluczLokalizacja(RegistryPaths.BasePath(), StatusCodeProvider.ResourceLookup.GetString(13210));
        }

        internal static KluczLokalizacja InstallName()
        {
            return new KluczLokalizacja(RegistryPaths.BasePath(), StatusCodeProvider.ResourceLookup.GetString(13258));
        }

        /// <summary>
        /// Although this is a property, it still resolves its name through ResourceLookup (number
        /// 13274) on every get, unlike the other properties, which use literals.
        /// </summary>
        internal static KluczLokalizacja AktywacjaLiczbaDniDoKonca
        {
            get
            {
                return new KluczLokalizacja(RegistryPaths.BasePath(), StatusCodeProvider.ResourceLookup.GetString(13274));
            }
        }

        internal static KluczLokalizacja ExpiryDatePath()
        {
            return new KluczLokalizacja(RegistryPaths.BasePath(), StatusCodeProvider.ResourceLookup.GetString(13328));
        }

        internal static KluczLokalizacja ExpiryDateName()
        {
            return new KluczLokalizacja(RegistryPaths.BasePath(), StatusCodeProvider.ResourceLookup.GetString(13418));
        }

        internal static KluczLokalizacja ServerPath()
        {
            return new KluczLokalizacja(RegistryPaths.BasePath(), StatusCodeProvider.ResourceLookup.GetString(13434));
        }

        internal static KluczLokalizacja ServerName()
        {
            return new KluczLokalizacja(RegistryPaths.BasePath(), StatusCodeProvider.ResourceLookup.GetString(13450));
        }

        /// <summary>
        /// Here the literal matches the property name exactly, and unlike AccountTypeName and
        /// AccountTypePath, no lookup is involved.
        /// </summary>
        internal static KluczLokalizacja RodzajKonta
        {
            get
            {
                return new KluczLokalizacja(RegistryPaths.BasePath(), "RodzajKonta");
            }
        }

        internal static KluczLokalizacja AccountTypeName()
        {
            return new KluczLokalizacja(RegistryPaths.BasePath(), StatusCodeProvider.ResourceLookup.GetString(13486));
        }

        internal static KluczLokalizacja AccountTypePath()
        {
            return new KluczLokalizacja(RegistryPaths.BasePath(), StatusCodeProvider.ResourceLookup.GetString(13502));
        }

        /// <summary>
        /// Like every member here, this returns a new object per call, so two results are never the
        /// same reference.
        /// </summary>
        internal static KluczLokalizacja AccountTypeKeyPath()
        {
            return new KluczLokalizacja(RegistryPaths.BasePath(), StatusCodeProvider.ResourceLookup.GetString(13534));
        }
    }
}
