namespace Nordazo.AktywacjaAplikacji
{
    using LicenseRegistry;

    public partial class AktywacjaAplikacji
    {
        /// <summary>
        /// True when the single value left under the activation path is the expired-licence message
        /// flag, which is no activation data, so the path counts as empty.
        /// </summary>
        private bool SprawdzPojedynczaWartosc()
        {
            return this.registry.WartoscIstnieje(Licensing.RegistryPaths.BasePath(), RegistryKeys.AktywacjaWyswietlonoKomunikatLicencjaWygasla.KeyName);
        }
    }
}
