namespace DrukProject.Property
{
    /// <summary>
    /// The display settings of a declaration field; the attached properties of the fields are
    /// registered under these members' names.
    /// </summary>
    public class PoleDeklaracji
    {
        public string FormatWartosci { get; set; }

        public bool DisplayAsReadOnly { get; set; }

        public string PromptText { get; set; }
    }
}
