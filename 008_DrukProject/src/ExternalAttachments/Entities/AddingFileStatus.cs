namespace DrukProject.ExternalAttachments.Entities
{
    /// <summary>
    /// The result of adding an external attachment's file; a failure with an empty message means the user chose none.
    /// </summary>
    public class AddingFileStatus : StatusOperacji.Status
    {
    }
}
