/*
 * Holds a sync payload as one XML string. The constructor unzips it from bytes, and GetFile zips
 * it back. GetDB loads the XML into a data model using a password. ChangePassword loads with the
 * old password and regenerates the XML with the new one, so a later GetFile returns the rebuilt
 * content. CheckPassword, GetCrib and GetHint read values from the top-level dictionary of the XML
 * and need no model load.
 */
using System;
using galmeRo.mSecure.Conversion;
using galmeRo.mSecure.Utilities;
using System.Xml.Linq;
using System.Collections.Generic;

namespace galmeRo.mSecure.Sync
{
    public class SyncFileConverter
    {
        /// <summary>
        /// The only state here. The constructor sets it, createXmlData replaces it, and every other
        /// member reads it.
        /// </summary>
        private String xml;

        public SyncFileConverter(Byte[] data)
        {
            xml = DataConversion.UnZip2String(data);
        }

        /// <summary>
        /// Overwrites xml with a sync message built from db under the given password, so the
        /// previous content is discarded.
        /// </summary>
        private void createXmlData(Model.MSecureData db, String password)
        {
            DataConversion conversion = new DataConversion(password);
            ExporterXML exporter = new ExporterXML(ExporterXML.EnumSyncFormat.Sync, conversion);
            xml = exporter.CreateMSyncMessage(conversion, db);
        }

        public Byte[] GetFile()
        {
            return DataConversion.Zip2Bytes(xml);
        }

        public Model.MSecureData GetDB(String password)
        {
            Model.MSecureData db = new Model.MSecureData();
            db.LoadFromDropbox(xml, password);
            return db;
        }

        /// <summary>
        /// Returns true whenever both steps complete. Call GetFile afterwards to get the bytes
        /// carrying the new password.
        /// </summary>
        public Boolean ChangePassword(String oldPwd, String newPwd)
        {
            Model.MSecureData db = GetDB(oldPwd);
            createXmlData(db, newPwd);
            return true;
        }
        /// <summary>
        /// Hands the value stored under the "heuristic" key to CheckCrib on a conversion built from
        /// the candidate password.
        /// </summary>
        public Boolean CheckPassword(String password)
        {
            Boolean result = false;
            DataConversion conversion = new DataConversion(password);
            String crib = GetCrib();
            result = conversion.CheckCrib(crib);
            return result;
        }

        public String GetCrib()
        {
            return getRootValue("heuristic");
        }

        public String GetHint()
        {
            return getRootValue("hint");
        }

        /// <summary>
        /// Scans the first child element of the root as an alternating key/value list. For example,
        /// in &lt;key&gt;hint&lt;/key&gt;&lt;string&gt;abc&lt;/string&gt; the tag "hint" yields
        /// "abc". Scanning stops at the first Array element, so keys after it are never found. It
        /// returns String.Empty if parsing failed, the first root node is not an element, the key
        /// is missing, or the sibling after the key is not a string element.
        /// </summary>
        private String getRootValue(String tag)
        {
            String result = String.Empty;
            XDocument doc = extractXml(xml);
            if (doc != null)
            {
                XElement root = doc.Root;
                XElement dict = root.FirstNode as XElement;
                if (dict != null)
                {
                    IEnumerable<XElement> list = dict.Elements();
                    foreach (XElement element in list)
                    {
                        String tagname = element.Name.LocalName;
                        if (tagname == "Array")
                        {
                            break;
                        }
                        if (tagname == "key")
                        {
                            String value = element.Value;
                            if (value == tag)
                            {
                                XElement str = element.NextNode as XElement;
                                if ((str != null) && (str.Name.LocalName == "string"))
                                {
                                    result = (str.Value);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Cuts away anything before the first "&lt;?xml" so leading bytes do not break parsing. A
        /// parse error is logged and returns null instead of throwing.
        /// </summary>
        private XDocument extractXml(String xml)
        {
            XDocument result = null;
            String realxml = xml;
            int pos = xml.IndexOf("<?xml", 0);
            if (pos >= 0)
            {
                realxml = xml.Substring(pos);
            }
            try
            {
                result = XDocument.Parse(realxml);
            }
            catch (Exception e)
            {
                DebugLogging.LogMessage("Error on parsing sync xml: " + e.Message);
            }
            return result;
        }
    }
}
