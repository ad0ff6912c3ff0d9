namespace BraneTorSharedEntities.Interfaces
{
    /// <summary>
    /// Tells whether a text survives being written to XML and read back.
    /// </summary>
    public interface ISerializationTester
    {
        StatusOperacji.Status TestSerialization(string textToSerialize);
    }
}
