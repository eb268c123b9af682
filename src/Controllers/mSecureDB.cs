using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using galmeRo.mSecure.Model;
using galmeRo.mSecure.Resources.Localization;
using galmeRo.mSecure.Utilities;

namespace galmeRo.mSecure.Controllers
{
    /// <summary>
    /// An open vault file. The file holds a marker, the password hint, the crib and the settings,
    /// which can be read without the password, then the content, whose descriptions, notes and
    /// field values are encrypted with the password.
    /// </summary>
    public class mSecureDB
    {
        private const string FileMarker = "Security vault 1";

        #region Properties

        public MSecureData Data { get; set; }

        public DBSettings Settings { get; private set; }

        /// <summary>
        /// Holds the vault's password; without a password until the vault is opened.
        /// </summary>
        public DataConversion Converter { get; private set; }

        /// <summary>
        /// The full path of the vault file.
        /// </summary>
        public string Filename { get; private set; }

        public string Hint { get; set; }

        /// <summary>
        /// The crib read from the file, to test a password before the content is read.
        /// </summary>
        public string TmpCrib { get; private set; }

        /// <summary>
        /// True once the content is read or created; only then is the vault saved.
        /// </summary>
        public bool Loaded { get; private set; }

        #endregion

        #region Constructors

        /// <summary>
        /// A new vault with the given content and no password.
        /// </summary>
        internal mSecureDB(string filename, MSecureData data, DBSettings settings)
        {
            Filename = filename;
            Data = data;
            Settings = settings;
            Converter = new DataConversion(string.Empty);
            Hint = string.Empty;
            TmpCrib = string.Empty;
            Loaded = true;
        }

        /// <summary>
        /// Reads the part of a vault file that needs no password.
        /// </summary>
        internal mSecureDB(string filename)
        {
            Filename = filename;
            Converter = new DataConversion(string.Empty);
            using (FileStream fs = File.OpenRead(filename))
            {
                BinaryReader reader = new BinaryReader(fs);
                if (reader.ReadString() != FileMarker)
                {
                    throw new InvalidDataException(Localization.That_is_not_a_valid_file);
                }
                Hint = reader.ReadString();
                TmpCrib = reader.ReadString();
                Settings = (DBSettings)new BinaryFormatter().Deserialize(fs);
            }
        }

        #endregion

        #region Reading and saving

        /// <summary>
        /// Reads the content with the password; a password that doesn't fit the crib reads nothing.
        /// </summary>
        internal void Load(string password)
        {
            DataConversion converter = new DataConversion(password);
            if (!converter.CheckCrib(TmpCrib))
            {
                throw new UnauthorizedAccessException(Localization.Incorrect_Password);
            }
            using (FileStream fs = File.OpenRead(Filename))
            {
                BinaryReader reader = new BinaryReader(fs);
                reader.ReadString();
                reader.ReadString();
                reader.ReadString();
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Deserialize(fs);
                Model.Converter.Current = converter;
                try
                {
                    Data = (MSecureData)formatter.Deserialize(fs);
                }
                finally
                {
                    Model.Converter.Current = null;
                }
            }
            Data.SetDbFlagForAll();
            Data.IsDirty = false;
            Converter = converter;
            Loaded = true;
        }

        public void Save()
        {
            if (!Loaded)
            {
                return;
            }
            using (FileStream fs = File.Create(Filename))
            {
                BinaryWriter writer = new BinaryWriter(fs);
                writer.Write(FileMarker);
                writer.Write(Hint ?? string.Empty);
                writer.Write(Converter.Crib);
                writer.Flush();
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(fs, Settings);
                Model.Converter.Current = Converter;
                try
                {
                    formatter.Serialize(fs, Data);
                }
                finally
                {
                    Model.Converter.Current = null;
                }
            }
            TmpCrib = Converter.Crib;
            Data.IsDirty = false;
        }

        /// <summary>
        /// Saves, makes the automatic backup the settings ask for, and syncs when auto-sync is on.
        /// </summary>
        /// <param name="changes">The number of changed records: 0 for settings, types and groups,
        /// 1000 when the whole content was replaced.</param>
        public void SaveAndSync(int changes)
        {
            Save();
            autoBackup();
            SyncController.SyncAfterSave();
        }

        /// <summary>
        /// Copies the saved file into the backup folder beside it, and keeps the newest
        /// AutoBackupLength copies (0 makes none, -1 keeps all; -1 while AutoBackupWarning is set
        /// means the user hasn't chosen yet, and makes none).
        /// </summary>
        private void autoBackup()
        {
            int length = Settings.AutoBackupLength;
            if (length == 0 || (length < 0 && Settings.AutoBackupWarning) || !Loaded)
            {
                return;
            }
            string name = Path.GetFileNameWithoutExtension(Filename);
            string folder = Path.Combine(Path.GetDirectoryName(Filename), name + "_Backups");
            Directory.CreateDirectory(folder);
            File.Copy(Filename, Path.Combine(folder, string.Format("{0} {1:yyyy-MM-dd HH-mm-ss-fff}{2}", name, DateTime.Now, Path.GetExtension(Filename))), true);
            if (length > 0)
            {
                foreach (string old in Directory.GetFiles(folder).OrderByDescending(f => f, StringComparer.Ordinal).Skip(length))
                {
                    File.Delete(old);
                }
            }
        }

        #endregion
    }
}
