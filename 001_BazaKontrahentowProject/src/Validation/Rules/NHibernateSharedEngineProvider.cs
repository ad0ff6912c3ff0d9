using NHibernate.Validator.Engine;

namespace BazaKontrahentowProject.Validation.Rules
{
    /// <summary>
    /// Jeden silnik walidacji na cały proces, konfigurowany regułami przy budowaniu fabryki sesji.
    /// </summary>
    public class NHibernateSharedEngineProvider : ISharedEngineProvider
    {
        private static readonly ValidatorEngine Engine = new ValidatorEngine();

        public ValidatorEngine GetEngine()
        {
            return Engine;
        }
    }
}
