/*
 * Declares an empty SyncListener class with no members.
 */
namespace galmeRo.mSecure.Sync
{
    public class SyncListener
    {
    }
}
