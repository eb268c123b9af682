/*
 * Builds and reads one backup file that bundles a database byte block with the photo (*.encjpg)
 * and icon (*.jpg) files kept in a resource folder beside the database. The constructor derives
 * every folder path from DataController.DB.Filename, so the database must be set before an
 * instance is made. Backup writes a 24-byte header, then the data block, then one record per
 * image, and patches the header sizes once the images are written. Restore checks those sizes,
 * hands the data block to Importer, clears old images and writes each record back as a file.
 */
using System;
using System.IO;
using System.Text;
using galmeRo.mSecure.Controllers;
using galmeRo.mSecure.Utilities;

namespace galmeRo.mSecure.Conversion
{
    public class ImporterMSIM
    {
        private string dbName;
        private string resourceFolder;
        private string photosFolder;
        private string iconsFolder;

        /// <summary>
        /// For example, a database at data\vault.db gives dbName "vault" and the resource folder
        /// data\vault_Resources, with Photos and Icons subfolders.
        /// </summary>
        public ImporterMSIM()
        {
            string fileName = DataController.DB.Filename;
            this.dbName = Path.GetFileNameWithoutExtension(fileName);
            string databaseFolder = Path.GetDirectoryName(fileName);
            this.resourceFolder = Path.Combine(databaseFolder, this.dbName + "_Resources");
            this.photosFolder = Path.Combine(this.resourceFolder, "Photos");
            this.iconsFolder = Path.Combine(this.resourceFolder, "Icons");
        }

        /// <summary>
        /// Returns true if images exist, false if no images exist.
        /// If "delete" is set to true, all existing photos and icons will be deleted.
        /// </summary>
        public bool CheckPhotos(bool delete)
        {
            // The |= operations below make the result true if either folder held at least one
            // matching file. The count is taken before any deletion.
            bool returnCode = false;

            // Are there any old photos or icons in the resource folder?
            if (Directory.Exists(this.resourceFolder) == true)
            {
                if (Directory.Exists(this.photosFolder) == true)
                {
                    string[] fileNames = Directory.GetFiles(this.photosFolder, "*.encjpg");
                    returnCode |= deleteFiles(delete, fileNames);
                }

                if (Directory.Exists(this.iconsFolder) == true)
                {
                    string[] fileNames = Directory.GetFiles(this.iconsFolder, "*.jpg");
                    returnCode |= deleteFiles(delete, fileNames);
                }
            }

            return returnCode;
        }

        /// <summary>
        /// The result only says whether the array had entries, and it is computed before deleting.
        /// Only the listed files are removed, and the folders themselves stay.
        /// </summary>
        private static bool deleteFiles(bool delete, string[] fileNames)
        {
            bool returnCode = ((fileNames != null) && (fileNames.Length > 0));

            if (delete == true)
            {
                foreach (string fileName in fileNames)
                {
                    FileInfo fi = new FileInfo(fileName);
                    fi.Delete();
                }
            }

            return returnCode;
        }

        /// <summary>
        /// Returns an empty string when the file does not exist. Otherwise returns what
        /// Importer.LoadDataXmlFromFile gives for the data block.
        /// </summary>
        public string Restore(string fileName)
        {
            string datafile = string.Empty;
            if (File.Exists(fileName) == true)
            {
                FileInfo fi = new FileInfo(fileName);
                long flen = fi.Length;

                BinaryReader binReader = new BinaryReader(File.Open(fileName, FileMode.Open));
                try
                {
                    long checkSum, dbBytes, imageBytes;
                    byte[] bdata;

                    checkSum = binReader.ReadInt64();
                    // The file length must equal checkSum plus the three 8-byte header fields. For
                    // example, a checkSum of 1517 needs a file of 1541 bytes.
                    ifError(((checkSum + 24) != flen), "Wrong checkSum in MSIM file");

                    dbBytes = binReader.ReadInt64();
                    imageBytes = binReader.ReadInt64();
                    ifError((checkSum != (dbBytes + imageBytes)), "checkSum!=dbBytes+imageBytes in MSIM file");

                    // dbBytes is narrowed to int here, so the data block is read as a single
                    // array.
                    bdata = binReader.ReadBytes((int)dbBytes);
                    datafile = Importer.LoadDataXmlFromFile(bdata);

                    CheckPhotos(true); // delete all old icons and photos files if they exist. Do this after loading data to ensure we don't have a damaged backup.

                    // A record header that runs past the end raises EndOfStreamException, which is
                    // caught below. Images already written stay in place, and the loaded data
                    // string is still returned.
                    while (binReader.BaseStream.Position < binReader.BaseStream.Length)
                    {
                        getImage(binReader);
                    }
                }
                catch (EndOfStreamException e)
                {
                    // This is expected in the while loop above.
                    Console.WriteLine("{0} caught and ignored. ", e.GetType().Name);
                }
                catch (Exception e)
                {
                    // Other errors, including those raised by ifError, leave as a new Exception
                    // that carries the same message.
                    throw new Exception(e.Message);
                }
                finally
                {
                    binReader.Close();
                }
            }
            return datafile;
        }

        /// <summary>
        /// Writes the layout that Restore reads: total size, data size and image size as Int64
        /// values, then bdata, then the image records.
        /// </summary>
        public void Backup(string filename, byte[] bdata)
        {
            long db = bdata.Length;
            long img = 0;
            long len = 0;

            BinaryWriter binWriter = new BinaryWriter(File.Open(filename, FileMode.Create));
            try
            {
                // Zero placeholder, because the total is only known after the images have been
                // written.
                binWriter.Write(len);
                binWriter.Write(db);

                // pos is 16, the offset of the image-size field, kept so that field can be
                // overwritten afterwards.
                long pos = binWriter.BaseStream.Position;
                binWriter.Write(img);
                binWriter.Write(bdata);
                img = backupImages(binWriter);

                // For example, a 500-byte bdata plus 1017 bytes of image records gives len 1517,
                // in a file of 1541 bytes, which satisfies Restore's checks.
                binWriter.Seek(0, SeekOrigin.Begin);
                len = db + img;
                binWriter.Write(len);
                binWriter.Seek((int)pos, SeekOrigin.Begin);
                binWriter.Write(img);
            }
            finally
            {
                binWriter.Close();
            }
        }

        /// <summary>
        /// Uses the same folders and patterns as CheckPhotos, with photos first and then icons.
        /// Returns the bytes written, including record headers.
        /// </summary>
        private long backupImages(BinaryWriter binWriter)
        {
            long totSize = 0;
            if (Directory.Exists(this.resourceFolder) == true)
            {
                if (Directory.Exists(this.photosFolder) == true)
                {
                    string[] fileNames = Directory.GetFiles(this.photosFolder, "*.encjpg");
                    totSize += backupImages(binWriter, fileNames);
                }

                if (Directory.Exists(this.iconsFolder) == true)
                {
                    string[] fileNames = Directory.GetFiles(this.iconsFolder, "*.jpg");
                    totSize += backupImages(binWriter, fileNames);
                }
            }

            return totSize;
        }

        /// <summary>
        /// Each record is an Int16 name length, an Int16 reserved zero, an Int32 image length, an
        /// Int32 sum of both lengths, then the UTF-8 file name and the raw file bytes.
        /// </summary>
        private long backupImages(BinaryWriter binWriter, string[] fileNames)
        {
            long totSize = 0;
            foreach (string fileName in fileNames)
            {
                string sfname = Path.GetFileName(fileName);
                byte[] sfnamebytes = System.Text.Encoding.UTF8.GetBytes(sfname);
                byte[] jpg = File.ReadAllBytes(fileName);
                short sfnamelen = (short)sfnamebytes.Length;
                short res = 0;
                int jpglen = jpg.Length;
                int totlen = sfnamelen + jpglen;

                binWriter.Write(sfnamelen);
                binWriter.Write(res);
                binWriter.Write(jpglen);
                binWriter.Write(totlen);
                binWriter.Write(sfnamebytes);
                binWriter.Write(jpg);
                // The 12 covers the four header fields (2+2+4+4). For example, a 5-byte name and a
                // 1000-byte image add 1017.
                totSize += totlen + 12;
            }
            return totSize;
        }

        private void getImage(BinaryReader br)
        {
            // Reads the header written by backupImages. The reserved Int16 is read and discarded.
            short sfnamelen = br.ReadInt16();
            br.ReadInt16();
            int jpglen = br.ReadInt32();
            int totlen = br.ReadInt32();

            ifError((totlen != (sfnamelen + jpglen)), "Image header error in MSIM file");
            Console.Write("Position={0}: filename=", br.BaseStream.Position);

            byte[] sfnamebytes = br.ReadBytes(sfnamelen);
            string sfname = Encoding.UTF8.GetString(sfnamebytes);

            byte[] image = br.ReadBytes(jpglen);
            restoreImage(sfname, image);


        }
        /// <summary>
        /// The extension match ignores case. .encjpg names go to Photos, and every other name goes
        /// to Icons.
        /// </summary>
        private void restoreImage(string sfname, byte[] image)
        {
            string ext = Path.GetExtension(sfname);
            if (ext.ToLower() == ".encjpg")
            {
                restorePhoto(sfname, image);
            }
            else
            {
                restoreIcon(sfname, image);
            }
        }
        /// <summary>
        /// Folders are created on demand, because Restore may run where the resource folder does
        /// not yet exist.
        /// </summary>
        private void restoreIcon(string sfname, byte[] image)
        {
            if (!Directory.Exists(this.resourceFolder))
            {
                Directory.CreateDirectory(this.resourceFolder);
            }

            if (!Directory.Exists(this.iconsFolder))
            {
                Directory.CreateDirectory(this.iconsFolder);
            }
            string fileName = getTargetPath(this.iconsFolder, sfname);
            File.WriteAllBytes(fileName, image);
        }

        private void restorePhoto(string sfname, byte[] image)
        {
            if (!Directory.Exists(this.resourceFolder))
            {
                Directory.CreateDirectory(this.resourceFolder);
            }

            if (!Directory.Exists(this.photosFolder))
            {
                Directory.CreateDirectory(this.photosFolder);
            }
            string fileName = getTargetPath(this.photosFolder, sfname);
            File.WriteAllBytes(fileName, image);
        }

        /// <summary>
        /// Resolves the stored name against the folder and throws unless the result's parent is
        /// exactly that folder, comparing without case. Names with directory parts, such as
        /// ..\x.jpg or sub\x.jpg, are therefore rejected.
        /// </summary>
        private string getTargetPath(string folder, string sfname)
        {
            string baseFull = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            string target = Path.GetFullPath(Path.Combine(baseFull, sfname));
            ifError(!string.Equals(Path.GetDirectoryName(target), baseFull, StringComparison.OrdinalIgnoreCase), "Image file name error in MSIM file");
            return target;
        }

        /// <summary>
        /// Logs through DebugLogging before throwing, so each format error also reaches the log.
        /// </summary>
        private void ifError(bool criteria, string errMessage)
        {
            if (criteria == true)
            {
                DebugLogging.LogMessage(errMessage);
                throw new Exception(errMessage);
            }
        }
    }
}
