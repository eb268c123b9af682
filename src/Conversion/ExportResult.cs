namespace galmeRo.mSecure.Conversion
{
    /// <summary>
    /// The outcome of an export.
    /// </summary>
    public enum ExportResult
    {
        Success,
        Failed
    }
}
