/*
 * Describes one sync file by name, dates and size. The values are set directly or copied from
 * Dropbox metadata. Metadata for a deleted entry or a non-file leaves the defaults and sets Error
 * to "NotFound", which ToString returns in place of the details. IsOK is true only when a file
 * name was filled in.
 */
using System;
using Dropbox.Api.Files;

namespace galmeRo.mSecure.Sync
{
    public class SyncFileInfo
    {
        public String FileName
        {
            get; set;
        }

        public DateTime DateCreated { get; set; }

        public DateTime DateModified { get; set; }

        public Int32 FileSize { get; set; }

        public String Error { get; set; }

        public SyncFileInfo()
        {
            FileName = String.Empty;
            DateCreated = DateTime.MinValue;
            DateModified = DateTime.MinValue;
            FileSize = 0;
        }
        /// <summary>
        /// Null metadata keeps the defaults without setting Error, so IsOK is false and ToString
        /// prints the empty details.
        /// </summary>
        public SyncFileInfo(Metadata metadata)
            : this()
        {
            if (metadata != null)
            {
                if (!metadata.IsDeleted && metadata.IsFile)
                {
                    FileName = metadata.Name;
                    // The metadata supplies only the server modification time, so both dates carry
                    // that value.
                    DateCreated = metadata.AsFile.ServerModified;
                    DateModified = metadata.AsFile.ServerModified;
                    FileSize = (Int32)metadata.AsFile.Size;
                }
                else
                {
                    Error = "NotFound";
                }
            }
        }

        public override string ToString()
        {
            if (!String.IsNullOrEmpty(Error))
            {
                return Error;
            }   
            return String.Format("File name: {0}\nCreated Date:{1}\nModified Date:{2}\nFile size: {3}", FileName, DateCreated, DateModified, FileSize);
        }
        /// <summary>
        /// Checks only FileName. Dates and size are not consulted.
        /// </summary>
        public Boolean IsOK()
        {
            return !String.IsNullOrEmpty(FileName);
        }
    }
}
