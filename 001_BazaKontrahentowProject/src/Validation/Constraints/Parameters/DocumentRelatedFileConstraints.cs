namespace BazaKontrahentowProject.Validation.Constraints.Parameters
{
    public static class DocumentRelatedFileConstraints
    {
        /// <summary>
        /// Najdłuższa nazwa pliku w systemach plików.
        /// </summary>
        public static int FileNameMaxLength
        {
            get { return 255; }
        }
    }
}
