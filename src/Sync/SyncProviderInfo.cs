/*
 * Pairs a Value string with an Info string. The two-argument constructor takes value first, and
 * the default constructor sets both to empty.
 */
namespace galmeRo.mSecure.Sync
{
    public class SyncProviderInfo
    {
        public string Info { get; set; }
        public string Value { get; set; }
        public SyncProviderInfo()
        {
            Info = string.Empty;
            Value = string.Empty;
        }
        public SyncProviderInfo(string value, string info)
        {
            Info = info;
            Value = value;
        }
    }
}
