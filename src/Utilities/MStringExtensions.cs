namespace galmeRo.mSecure.Utilities
{
    /// <summary>
    /// Lets resource texts call MString.CRLF as an extension method.
    /// </summary>
    public static class MStringExtensions
    {
        public static string CRLF(this string s)
        {
            return MString.CRLF(s);
        }
    }
}
