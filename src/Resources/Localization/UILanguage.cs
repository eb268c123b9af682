/*
 * Keeps a fixed list of UI language codes with display names and applies the chosen code to the
 * current thread's UI culture. SetLanguage accepts a stored preference, checks it against the list
 * through FindLanguage, and falls back to DefaultCode if the preference is not found. DefaultCode
 * must be set before SetLanguage can fall back to it.
 */
using System.Collections.Generic;
using System.Resources;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;

namespace galmeRo.mSecure.Resources.Localization
{
    public class UILanguage
    {
        private string _Code;

        private string _Name;

        /// <summary>
        /// Filled once by the static constructor and shared by every caller of LanguageList.
        /// </summary>
        private static List<UILanguage> _LanguageList;

        public string Code
        {
            get
            {
                return this._Code;
            }
            set
            {
                this._Code = value;
            }
        }
        public string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                this._Name = value;
            }
        }

        /// <summary>
        /// The fallback code used by SetLanguage; nothing in this class assigns it.
        /// </summary>
        public static string DefaultCode { get; set; }

        static UILanguage()
        {
            _LanguageList = new List<UILanguage>();
            // The empty code stands for following the system setting. It is listed first so it can
            // be offered as a choice.
            _LanguageList.Add(new UILanguage(string.Empty, "(System)"));
            _LanguageList.Add(new UILanguage("en-US", "English (US)"));
            _LanguageList.Add(new UILanguage("es", "Español"));
            _LanguageList.Add(new UILanguage("fr", "Français"));
            _LanguageList.Add(new UILanguage("de", "Deutsch"));
            _LanguageList.Add(new UILanguage("it", "Italiano"));
            _LanguageList.Add(new UILanguage("ja", "日本の (Japan)"));
            _LanguageList.Add(new UILanguage("ko", "한국의 (Korean)"));
            _LanguageList.Add(new UILanguage("pl", "Polski"));
            _LanguageList.Add(new UILanguage("pt", "Portuguese"));
            _LanguageList.Add(new UILanguage("ru", "Русский (Russian)"));
            _LanguageList.Add(new UILanguage("zh-CHS", "中国的 (Chinese (Simplified))"));
            _LanguageList.Add(new UILanguage("zh-CHT", "中國的 (Chinese (Traditional))"));
        }

        public UILanguage(string code, string name)
        {
            this._Code = code;
            this._Name = name;
        }

        /// <summary>
        /// Returns the shared list itself, so changes made through it affect later FindLanguage
        /// results.
        /// </summary>
        public static List<UILanguage> LanguageList
        {
            get
            {
                return _LanguageList;
            }
        }

        //Sets the language if saved
        public static void SetLanguage(string lang)
        {
            // Null, empty or a code not in the list (FindLanguage's empty code, the system
            // language) falls back to DefaultCode. If DefaultCode is null, the CultureInfo
            // constructor throws.
            if (string.IsNullOrEmpty(lang))
                lang = DefaultCode;
            else
                lang = FindLanguage(lang);
            if (string.IsNullOrEmpty(lang))
                lang = DefaultCode;
            
                                  
            // Only the calling thread's UI culture changes; other threads keep theirs.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(lang);                                
        }

        //Finds what language will be used based on what is in preferences
        public static string FindLanguage(string userlanguage)
        {
            // Stays empty when nothing matches, which SetLanguage treats the same as no
            // preference.
            string culture = string.Empty;

            // The match is exact and case-sensitive. For example, "fr" returns "fr", while "fr-CA"
            // or "FR" returns an empty string.
            foreach (var l in LanguageList)
                if (l.Code == userlanguage)
                {
                    culture = l.Code;
                    break;
                }
                                   
            return culture;
                        
        }

    }
}
