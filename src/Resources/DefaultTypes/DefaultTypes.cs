/*
 * Builds the built-in catalogue of record types, each with an ID, a localized name, an icon name
 * and its fields. Every field is given as a compact colon-separated spec string, which addType
 * parses into an MTypeField. AddDefaultTypes returns the full list for type IDs 2 through 20. The
 * last three types (identity, social security, passport) come from their own public methods, so
 * callers can create any one of them alone. Field names come from the Localization resources, so
 * the resulting names depend on the UI culture active at the time of the call.
 */
using System;
using System.Collections.Generic;

using galmeRo.mSecure.Model;
using galmeRo.mSecure.Resources.Localization;

namespace galmeRo.mSecure.Resources.DefaultTypes
{
    using Localization = global::galmeRo.mSecure.Resources.Localization.Localization;

    /// <summary>
    /// Holds no state; each call builds new MType and MTypeField objects, so callers can change the
    /// results without affecting later calls.
    /// </summary>
    public class DefaultTypes
    {
        /// <summary>
        /// Type IDs of the three types that have their own builder methods. AddDefaultTypes uses
        /// these same builders, so the IDs match in both paths.
        /// </summary>
        public const int constIdentityTypeID = 18;
        public const int constSocialSecurityTypeID = 19;
        public const int constPassportTypeID = 20;
        /// <summary>
        /// A version string kept next to the default types; nothing in this class reads it.
        /// </summary>
        public const string constDBVersion = "3.5";


        /// <summary>
        /// Returns a new list with one entry per built-in type, in ascending ID order from 2 to 20.
        /// Type 12 (note) has no field specs and gets an empty field list.
        /// </summary>
        public List<MType> AddDefaultTypes()
        {
            // Each spec reads "ID:Sensitive:FieldType:ShowInMain:Name". The FieldType part is
            // built by concatenating a CONST_TYPE constant, so it becomes its digit; for example,
            // the PIN spec for bank accounts becomes "2:True:3:False:" followed by the localized
            // PIN text. Field IDs restart at 1 within each type.
            return new List<MType>
                {
                    addType(2,  Localization.TName_Bank_Accounts       , "moneybag",
                        "1:False:" + MTypeField.CONST_TYPE_Alpha_Numeric_Field + ":True:" + Localization.TField_Account_Number,
                        "2:True:"  + MTypeField.CONST_TYPE_Alpha_Numeric_Field + ":False:" + Localization.TField_PIN,
                        "3:False:" + MTypeField.CONST_TYPE_Text_Field + ":True:" + Localization.TField_Name,                        
                        "4:False:" + MTypeField.CONST_TYPE_Text_Field + ":True:" + Localization.TField_Branch,
                        "5:False:" + MTypeField.CONST_TYPE_Phone_Number_Field + ":True:" + Localization.TField_Phone_No),

                    addType(3,  Localization.TName_Birthdays        , "birthdays",
                        "1:False:" + MTypeField.CONST_TYPE_Text_Field + ":True:" + Localization.TField_Date),

                    addType(4,  Localization.TName_Calling_Cards       , "phone",
                        "1:False:" + MTypeField.CONST_TYPE_Phone_Number_Field + ":True:" + Localization.TField_Access_No,
                        "2:True:"  + MTypeField.CONST_TYPE_Alpha_Numeric_Field + ":False:" + Localization.TField_PIN),

                    addType(5,  Localization.TName_Clothes_Size      , "shirts",
                        "1:False:" + MTypeField.CONST_TYPE_Text_Field_no_auto_correct + ":True:" + Localization.TField_Shirt_Size,
                        "2:False:" + MTypeField.CONST_TYPE_Text_Field_no_auto_correct + ":True:" + Localization.TField_Pant_Size,
                        "3:False:" + MTypeField.CONST_TYPE_Text_Field_no_auto_correct + ":True:" + Localization.TField_Shoe_Size,
                        "4:False:" + MTypeField.CONST_TYPE_Text_Field_no_auto_correct + ":True:" + Localization.TField_Dress_Size),

                    addType(6,  Localization.TName_Combinations         , "lock",
                        "1:True:"  + MTypeField.CONST_TYPE_Text_Field_no_auto_correct + ":False:" + Localization.TField_Code),

                    addType(7,  Localization.TName_Credit_Cards        , "creditCards",
                        "1:True:"  + MTypeField.CONST_TYPE_Alpha_Numeric_Field + ":True:" + Localization.TField_Card_No,
                        "2:False:" + MTypeField.CONST_TYPE_Text_Field + ":True:" + Localization.TField_Expiration_Date,
                        "3:False:" + MTypeField.CONST_TYPE_Text_Field + ":True:" + Localization.TField_Name,
                        "4:True:"  + MTypeField.CONST_TYPE_Alpha_Numeric_Field + ":False:" + Localization.TField_PIN,
                        "5:False:" + MTypeField.CONST_TYPE_Text_Field + ":True:" + Localization.TField_Bank,
                        "6:True:"  + MTypeField.CONST_TYPE_Number_Field + ":False:" + Localization.TField_Security_Code),

                    addType(8,  Localization.TName_Email_Accounts      , "emailAccounts",
                        "1:False:" + MTypeField.CONST_TYPE_Username + ":True:" + Localization.TField_Username,
                        "2:True:"  + MTypeField.CONST_TYPE_Password + ":False:" + Localization.TField_Password,
                        "3:False:" + MTypeField.CONST_TYPE_Text_Field_no_auto_correct + ":True:" + Localization.TField_POP3_Host,
                        "4:False:" + MTypeField.CONST_TYPE_Text_Field_no_auto_correct + ":True:" + Localization.TField_SMTP_Host),

                    addType(9,  Localization.TName_Frequent_Flyer    , "frequentFlyer",
                        "1:False:" + MTypeField.CONST_TYPE_Alpha_Numeric_Field + ":True:" + Localization.TField_Number,
                        "2:False:" + MTypeField.CONST_TYPE_URL_Field + ":True:" + Localization.TField_URL,
                        "3:False:" + MTypeField.CONST_TYPE_Username + ":True:" + Localization.TField_Username,
                        "4:True:"  + MTypeField.CONST_TYPE_Password + ":False:" + Localization.TField_Password,
                        "5:False:" + MTypeField.CONST_TYPE_Alpha_Numeric_Field + ":False:" + Localization.TField_Mileage),

                    addType(10, Localization.TName_Insurance           , "insurance",
                        "1:False:" + MTypeField.CONST_TYPE_Alpha_Numeric_Field + ":True:" + Localization.TField_Policy_No,
                        "2:False:" + MTypeField.CONST_TYPE_Alpha_Numeric_Field + ":True:" + Localization.TField_Group_No,
                        "3:False:" + MTypeField.CONST_TYPE_Text_Field + ":True:" + Localization.TField_Insured,
                        "4:False:" + MTypeField.CONST_TYPE_Text_Field + ":True:" + Localization.TField_Date,
                        "5:False:" + MTypeField.CONST_TYPE_Phone_Number_Field + ":True:" + Localization.TField_Phone_No),

                    addType(11, Localization.TName_Memberships        , "run",
                        "1:False:" + MTypeField.CONST_TYPE_Alpha_Numeric_Field + ":True:" + Localization.TField_Account_No,
                        "2:False:" + MTypeField.CONST_TYPE_Text_Field + ":True:" + Localization.TField_Name,
                        "3:False:" + MTypeField.CONST_TYPE_Text_Field + ":True:" + Localization.TField_Date),

                    addType(12, Localization.TName_Note                , "note"),

                    addType(13, Localization.TName_Prescriptions       , "prescriptions",
                        "1:False:" + MTypeField.CONST_TYPE_Text_Field + ":True:" + Localization.TField_RX_Number,
                        "2:False:" + MTypeField.CONST_TYPE_Text_Field + ":True:" + Localization.TField_Name,
                        "3:False:" + MTypeField.CONST_TYPE_Text_Field + ":True:" + Localization.TField_Doctor,
                        "4:False:" + MTypeField.CONST_TYPE_Text_Field + ":True:" + Localization.TField_Pharmacy,
                        "5:False:" + MTypeField.CONST_TYPE_Phone_Number_Field + ":True:" + Localization.TField_Phone_No),

                    addType(14, Localization.TName_Registration_Codes  , "cards",
                        "1:False:" + MTypeField.CONST_TYPE_Alpha_Numeric_Field + ":True:" + Localization.TField_Number,
                        "2:False:" + MTypeField.CONST_TYPE_Text_Field + ":True:" + Localization.TField_Date),

                    addType(15, Localization.TName_Vehicle_Info       , "car",
                        "1:False:" + MTypeField.CONST_TYPE_Text_Field_no_auto_correct + ":True:" + Localization.TField_License_No,
                        "2:False:" + MTypeField.CONST_TYPE_Text_Field_no_auto_correct + ":True:" + Localization.TField_VIN,
                        "3:False:" + MTypeField.CONST_TYPE_Text_Field + ":True:" + Localization.TField_Date_Purchased,
                        "4:False:" + MTypeField.CONST_TYPE_Text_Field_no_auto_correct + ":True:" + Localization.TField_Tire_Size),

                    addType(16, Localization.TName_Voice_Mail         , "telephone",
                        "1:False:" + MTypeField.CONST_TYPE_Alpha_Numeric_Field + ":True:" + Localization.TField_Access_No,
                        "2:True:"  + MTypeField.CONST_TYPE_Alpha_Numeric_Field + ":False:" + Localization.TField_PIN),

                    addType(17, Localization.TName_Web_Logins        , "webLogins",
                        "1:False:" + MTypeField.CONST_TYPE_URL_Field + ":True:" + Localization.TField_URL,
                        "2:False:" + MTypeField.CONST_TYPE_Username + ":True:"  + Localization.TField_Username,
                        "3:True:"  + MTypeField.CONST_TYPE_Password + ":False:" + Localization.TField_Password),

                    AddIdentityType(),
                    AddSocialSecurityType(),
                    AddPassportType()
                };
        }



        /// <summary>
        /// Identity has eighteen fields, none sensitive. Only Home Phone (12) and Email (15) are
        /// shown in the main view. The address and contact fields use the phone, email, URL and
        /// alphanumeric formats where they apply.
        /// </summary>
        public MType AddIdentityType()
        {
            return addType(constIdentityTypeID, Localization.TName_Identity        , "id",
                      "1:False:" + MTypeField.CONST_TYPE_Text_Field + ":False:" + Localization.TField_First_Name,
                      "2:False:" + MTypeField.CONST_TYPE_Text_Field + ":False:" + Localization.TField_Last_Name,
                      "3:False:" + MTypeField.CONST_TYPE_Text_Field + ":False:" + Localization.TField_Nick_Name,
                      "4:False:" + MTypeField.CONST_TYPE_Text_Field + ":False:" + Localization.TField_Company,
                      "5:False:" + MTypeField.CONST_TYPE_Text_Field + ":False:" + Localization.TField_Title,
                      "6:False:" + MTypeField.CONST_TYPE_Text_Field + ":False:" + Localization.TField_Address,
                      "7:False:" + MTypeField.CONST_TYPE_Text_Field + ":False:" + Localization.TField_Address2,
                      "8:False:" + MTypeField.CONST_TYPE_Text_Field + ":False:" + Localization.TField_City,
                      "9:False:" + MTypeField.CONST_TYPE_Text_Field + ":False:" + Localization.TField_State,
                      "10:False:"+ MTypeField.CONST_TYPE_Text_Field + ":False:" + Localization.TField_Country,
                      "11:False:"+ MTypeField.CONST_TYPE_Alpha_Numeric_Field + ":False:" + Localization.TField_Zip_Postal_Code,
                      "12:False:"+ MTypeField.CONST_TYPE_Phone_Number_Field + ":True:" + Localization.TField_Home_Phone,
                      "13:False:"+ MTypeField.CONST_TYPE_Phone_Number_Field + ":False:" + Localization.TField_Office_Phone,
                      "14:False:"+ MTypeField.CONST_TYPE_Phone_Number_Field + ":False:" + Localization.TField_Mobile_Phone,
                      "15:False:"+ MTypeField.CONST_TYPE_Email_Field + ":True:" + Localization.TField_Email,
                      "16:False:"+ MTypeField.CONST_TYPE_Email_Field + ":False:" + Localization.TField_Email2,
                      "17:False:"+ MTypeField.CONST_TYPE_Text_Field_no_auto_correct + ":False:" + Localization.TField_Skype,
                      "18:False:"+ MTypeField.CONST_TYPE_URL_Field + ":False:" + Localization.TField_Website);                    
        }

        /// <summary>
        /// Two fields: the name, which is shown and not sensitive, and the number, which is both
        /// sensitive and shown in the main view.
        /// </summary>
        public MType AddSocialSecurityType()
        {
            return addType(constSocialSecurityTypeID, Localization.TName_Social_Security, "socialsecurity",
                      "1:False:" + MTypeField.CONST_TYPE_Text_Field + ":True:" + Localization.TField_Name,
                      "2:True:" + MTypeField.CONST_TYPE_Text_Field + ":True:" + Localization.TField_Number);
        }

        /// <summary>
        /// Of the eight fields, only Name and Number show in the main view, and only Number is
        /// sensitive. All of them use the plain text format.
        /// </summary>
        public MType AddPassportType()
        {
            return addType(constPassportTypeID, Localization.TName_Passport, "pass2",
                      "1:False:" + MTypeField.CONST_TYPE_Text_Field + ":True:" + Localization.TField_Name,
                      "2:True:"  + MTypeField.CONST_TYPE_Text_Field + ":True:" + Localization.TField_Number,
                      "3:False:" + MTypeField.CONST_TYPE_Text_Field + ":False:" + Localization.TField_Type,
                      "4:False:" + MTypeField.CONST_TYPE_Text_Field + ":False:" + Localization.TField_Issuing_Country,
                      "5:False:" + MTypeField.CONST_TYPE_Text_Field + ":False:" + Localization.TField_Issuing_Authority,
                      "6:False:" + MTypeField.CONST_TYPE_Text_Field + ":False:" + Localization.TField_Nationality,
                      "7:False:" + MTypeField.CONST_TYPE_Text_Field + ":False:" + Localization.TField_Expiration,
                      "8:False:" + MTypeField.CONST_TYPE_Text_Field + ":False:" + Localization.TField_Place_of_Birth);
        }

        /// <summary>
        /// Parses each spec by splitting on ':' and converting the first four parts to ints and
        /// bools. A spec with fewer than five parts throws IndexOutOfRangeException, and a
        /// non-numeric or non-boolean part throws FormatException. If a localized name contains a
        /// colon, it is cut at that colon, because only parts[4] is used as the name.
        /// </summary>
        private MType addType(int typeID, string name, string icon, params string[] fieldSpecs)
        {
            // TypeID, Name and Icon are set one by one on a fresh MType, then Fields is set once
            // after every spec is parsed.
            MType type = new MType();
            type.TypeID = typeID;
            type.Name = name;
            type.Icon = icon;

            // Fields keep the order of the specs passed in, not the order of their IDs.
            List<MTypeField> fieldlist = new List<MTypeField>();

            // With no specs, params gives an empty array, so the loop is skipped and the type gets
            // an empty list.
            foreach (string fieldSpec in fieldSpecs)
            {
                // Example: "5:False:4:True:Phone" splits into five parts, giving ID 5, not
                // sensitive, format 4 (phone number), shown in main, and the name "Phone".
                string[] parts = fieldSpec.Split(':');

                // The default constructor sets the defaults, and every one of them is then
                // overwritten by the spec values below.
                MTypeField newfield = new MTypeField();
                // Int32.Parse rejects empty or non-numeric text with a FormatException, so every
                // spec must begin with a number.
                newfield.ID = Int32.Parse(parts[0]);
                // bool.Parse ignores case and accepts only "True" or "False"; any other text
                // throws.
                newfield.Sensitive = bool.Parse(parts[1]);
                // The parsed number is stored as is, with no range check against MSFormats, so it
                // must be one of the CONST_TYPE values.
                newfield.FieldType = Int32.Parse(parts[2]);
                // The fourth part decides whether the field appears in the main view,
                // independently of the Sensitive flag.
                newfield.ShowInMain = bool.Parse(parts[3]);
                // The name is set through the property, so it does not pass through the
                // RemoveBadChars step used by the name constructor of MTypeField.
                newfield.Name = parts[4];

                fieldlist.Add(newfield);
            }

            // The list is assigned only after all specs parse, so a failing spec throws before the
            // type gets any fields.
            type.Fields = fieldlist;

            return type;

        }
    }
}
