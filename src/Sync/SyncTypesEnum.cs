namespace galmeRo.mSecure.Sync
{
    /// <summary>
    /// How a vault syncs: not at all, through Dropbox, or through a shared folder.
    /// </summary>
    public enum SyncTypesEnum
    {
        DontSync,
        Dropbox,
        SharedFile
    }
}
