namespace UsApiManager.Enums
{
    /// <summary>
    /// The answers of the API that its callers tell apart: the office's data, and no data.
    /// </summary>
    public enum StatusCode
    {
        _200,
        _204
    }
}
