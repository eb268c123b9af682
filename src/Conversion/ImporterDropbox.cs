/*
 * Imports mSecure sync files (.mscc) through the XML importer, seeding the converter with the
 * Dropbox sync password from the database settings unless a non-empty password is given. A
 * heuristic that does not match raises an exception at once, with no password prompt.
 */
using System;
using galmeRo.mSecure.Model;
using galmeRo.mSecure.Utilities;
using System.Windows.Forms;
using galmeRo.mSecure.Controllers;
using galmeRo.mSecure.Resources.Localization;
using galmeRo.mSecure.Forms;

namespace galmeRo.mSecure.Conversion
{
    public class ImporterDropbox : ImporterXML
    {
        /// <summary>
        /// Settings captured by the parameterless constructor; the other constructor leaves it
        /// null.
        /// </summary>
        DBSettings dbsettings;

        /// <summary>
        /// Hands the base a null converter, then applies the stored sync password to the converter
        /// the base built.
        /// </summary>
        public ImporterDropbox() : base("mSecure Sync Files (*.mscc)|*.mscc|All Files (*.*)|*.*;", null)
        {
            dbsettings = DataController.DB.Settings;
            string password = dbsettings.DropboxSyncPassword;
            Converter.Update(password);

        }
        /// <summary>
        /// A null or empty password falls back to the stored Dropbox sync password.
        /// </summary>
        public ImporterDropbox(string password) : base("mSecure Sync Files (*.mscc)|*.mscc|All Files (*.*)|*.*;", new DataConversion((string.IsNullOrEmpty(password))?DataController.DB.Settings.DropboxSyncPassword:password))
        {
        }
        private void checkSyncPassword(string gribString)
        {
            bool correctHeuristic = false;
            if (Converter.HasPassword())
            {
                correctHeuristic = Converter.CheckCrib(gribString);
            }
            else
            {
                correctHeuristic = string.IsNullOrEmpty(gribString);
            }
            
            if (!correctHeuristic)
            {
                throw new Exception(Localization.Sync_file_has_protected_with_another_password);
            }
        }

        /// <summary>
        /// Replaces the prompting check of ImporterXML, so a wrong sync password ends the import
        /// with an exception.
        /// </summary>
        protected override void checkPassword(string heuristic)
        {
            checkSyncPassword(heuristic);
        }
    }
}
