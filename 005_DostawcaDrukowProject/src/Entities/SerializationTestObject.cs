namespace DostawcaDrukowProject.Entities
{
    /// <summary>
    /// The object SerializationTester writes to XML and reads back: only the text under test.
    /// </summary>
    public class SerializationTestObject
    {
        public string Text { get; set; }
    }
}
