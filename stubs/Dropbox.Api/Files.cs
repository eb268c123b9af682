// Stand-in for the Dropbox.Api library's file routes (see DropboxClient.cs): the account's files
// are the files of a local folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Dropbox.Api.Files
{
    /// <summary>
    /// A file or folder entry.
    /// </summary>
    public abstract class Metadata
    {
        public string Name { get; internal set; }

        public bool IsFile
        {
            get { return this is FileMetadata; }
        }

        /// <summary>
        /// A local folder keeps no entries of deleted files.
        /// </summary>
        public bool IsDeleted
        {
            get { return false; }
        }

        public FileMetadata AsFile
        {
            get { return this as FileMetadata; }
        }
    }

    public class FileMetadata : Metadata
    {
        /// <summary>
        /// The last change, in UTC.
        /// </summary>
        public DateTime ServerModified { get; internal set; }

        public ulong Size { get; internal set; }

        internal static FileMetadata FromFile(string fileName)
        {
            FileInfo info = new FileInfo(fileName);
            return new FileMetadata { Name = info.Name, ServerModified = info.LastWriteTimeUtc, Size = (ulong)info.Length };
        }
    }

    public class FolderMetadata : Metadata
    {
    }

    public class ListFolderResult
    {
        public IList<Metadata> Entries { get; internal set; }
    }

    public class WriteMode
    {
        public static readonly WriteMode Overwrite = new WriteMode();
    }

    public interface IDownloadResponse<T> : IDisposable
    {
        T Response { get; }

        Task<byte[]> GetContentAsByteArrayAsync();
    }

    public class FilesUserRoutes
    {
        private readonly string root;

        internal FilesUserRoutes(string root)
        {
            this.root = root;
        }

        /// <summary>
        /// A Dropbox path ("/name", or "" for the root) in the local folder.
        /// </summary>
        private string local(string path)
        {
            return Path.Combine(root, path.TrimStart('/'));
        }

        private static Exception notFound(string path)
        {
            // Dropbox.Api reports a missing path as an ApiException carrying a typed error, while
            // this stub throws an InvalidOperationException whose message only imitates the
            // error's text.
            return new InvalidOperationException("path/not_found/: " + path);
        }

        public Task<ListFolderResult> ListFolderAsync(string path)
        {
            string folder = local(path);
            // Every entry comes back in one result, and a missing folder throws
            // DirectoryNotFoundException, unlike Dropbox.Api, which pages large listings through
            // HasMore and a cursor and reports a missing folder as an ApiException.
            IList<Metadata> entries = Directory.GetFiles(folder).Select(f => (Metadata)FileMetadata.FromFile(f))
                .Concat(Directory.GetDirectories(folder).Select(d => (Metadata)new FolderMetadata { Name = Path.GetFileName(d) })).ToList();
            return Task.FromResult(new ListFolderResult { Entries = entries });
        }

        public Task<IDownloadResponse<FileMetadata>> DownloadAsync(string path)
        {
            string file = local(path);
            if (!File.Exists(file))
            {
                throw notFound(path);
            }
            return Task.FromResult<IDownloadResponse<FileMetadata>>(new DownloadResponse(FileMetadata.FromFile(file), File.ReadAllBytes(file)));
        }

        public Task<FileMetadata> UploadAsync(string path, WriteMode mode = null, Stream body = null)
        {
            string file = local(path);
            if (mode != WriteMode.Overwrite && File.Exists(file))
            {
                throw new InvalidOperationException("path/conflict/: " + path);
            }
            using (FileStream fs = File.Create(file))
            {
                body.CopyTo(fs);
            }
            return Task.FromResult(FileMetadata.FromFile(file));
        }

        public Task<Metadata> DeleteV2Async(string path)
        {
            string file = local(path);
            if (!File.Exists(file))
            {
                throw notFound(path);
            }
            Metadata metadata = FileMetadata.FromFile(file);
            File.Delete(file);
            return Task.FromResult(metadata);
        }

        private class DownloadResponse : IDownloadResponse<FileMetadata>
        {
            private readonly byte[] content;

            public DownloadResponse(FileMetadata metadata, byte[] content)
            {
                Response = metadata;
                this.content = content;
            }

            public FileMetadata Response { get; private set; }

            public Task<byte[]> GetContentAsByteArrayAsync()
            {
                return Task.FromResult(content);
            }

            public void Dispose()
            {
            }
        }
    }
}
