namespace galmeRo.mSecure.Utilities
{
    /// <summary>
    /// The outcome of an import; Importer.GetImportError gives the text of each failure.
    /// </summary>
    public enum ImportResult
    {
        kImportSuccess,
        kImportInvalidFile,
        kImportNoData,
        kImportBadVersion
    }
}
