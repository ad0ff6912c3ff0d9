namespace BazaKontrahentowProject.Validation
{
    /// <summary>
    /// Wartość jednej właściwości do sprawdzenia regułami jej encji, zanim trafi do encji.
    /// </summary>
    public class ValidationParameter
    {
        public ValidationParameter(string propertyName, object propertyValue)
        {
            PropertyName = propertyName;
            PropertyValue = propertyValue;
        }

        /// <summary>
        /// Właściwość wskazana ścieżką powiązania kontrolki.
        /// </summary>
        public ValidationParameter(System.Windows.Data.BindingExpression bindingExpression, object propertyValue)
            : this(bindingExpression.ParentBinding.Path.Path, propertyValue)
        {
        }

        public string PropertyName { get; private set; }

        public object PropertyValue { get; private set; }
    }
}
