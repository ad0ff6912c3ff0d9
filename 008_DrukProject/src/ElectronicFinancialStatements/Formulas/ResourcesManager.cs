namespace DrukProject.ElectronicFinancialStatements.Formulas
{
    /// <summary>
    /// Formats of the financial-statement formula folders and namespaces, and their messages.
    /// </summary>
    public class ResourcesManager
    {
        public static ResourcesManager Instance { get; } = new ResourcesManager();

        /// <summary>Subfolder of a calculation unit: {0} is 1 for whole złoty, 2 for thousands.</summary>
        public string CalculationsUnitDirectory => "{0}";

        /// <summary>{0} is the unit that has no formula folder.</summary>
        public string InvalidCalculationsUnitValue => "Nieobsługiwana jednostka obliczeń: {0}.";

        /// <summary>{0} is the formulas namespace, {1} the calculation unit's number.</summary>
        public string FormulasNamespaceFormat => "{0}{1}";
    }
}
