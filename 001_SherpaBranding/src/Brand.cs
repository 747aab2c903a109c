/*
 * Holds branding settings in static fields behind read-only properties, so every caller shares one
 * set of values without creating an instance. Only OEMLite can be changed at run time, and the
 * other fields keep their initial values. The helper methods use these fields to check file names
 * against a restricted word list, build a per-brand folder path under the shared application data
 * directory, and swap the true product name for the brand name in text.
 */
using System;

namespace Sherpa.Branding
{
    public class Brand
    {
        #region Fields
        /// <summary>
        /// Written and read only through OEMLite, and no other member in this class uses it.
        /// </summary>
        static bool mOEMLite = false;
        static string mLSClientFile = "LSClient.XML";
        static string mTrueName = "LabSpeed";
        /// <summary>
        /// Kept in upper case because IsLiteRestrictedWords compares them against an upper-cased
        /// file name.
        /// </summary>
        static string[] mLiteRestrictedWords = new string[] { "MONITOR", "SPC" };
        #endregion

        #region Properties
        static bool mIsBranded = false;
        static string mBrandName = "LabSpeed";
        static string mUserDataDirName = "LabSpeed";
        static string mBrandID = "";
        static string mHomePageLink = "www.northwind-instruments.example";
        static string mUrl = "http://www.northwind-instruments.example";
        static string mCompany = "Northwind Instruments";
        static bool mRemoveDatabaseManagementMenuItem = false;
        static bool mRemoveClientMenu = false;
        static bool mRemoveCreateNewTemplateMenuItem = false;
        static string mLicFilename = "LS.XML";
        static string mHelpFilename = "LabSpeed.chm";
        static bool mHasLiteEdition = true;
        static string mSupportEmail = "labspeedsupport@northwind-instruments.example";

        public static bool IsBranded { get { return mIsBranded; } }
        public static string BrandName { get { return mBrandName; } }
        public static string TrueName { get { return mTrueName; } }
        public static string UserDataDirName { get { return mUserDataDirName; } }
        public static string BrandID { get { return mBrandID; } }
        public static string HomePageLink { get { return mHomePageLink; } }
        public static string Url { get { return mUrl; } }
        public static bool OEMLite { 
            get { return mOEMLite; }
            set { mOEMLite = value; }
        }
        public static string Company { get { return mCompany; } }
        public static bool RemoveDatabaseManagementMenuItem { get { return mRemoveDatabaseManagementMenuItem; } }
        public static bool RemoveClientMenu { get { return mRemoveClientMenu; } }
        public static bool RemoveCreateNewTemplateMenuItem { get { return mRemoveCreateNewTemplateMenuItem; } }
        public static string ClientFilename { get { return mLSClientFile; } }
        public static string LicFilename { get { return mLicFilename; } }
        public static string HelpFilename { get { return mHelpFilename; } }
        public static string SupportEmail { get { return mSupportEmail; } }
        public static bool HasLiteEdition { get { return mHasLiteEdition; } }
        #endregion

        #region Lite validation
        /// <summary>
        /// Returns the first listed word found anywhere in the name, ignoring case, or null if none
        /// match. For example, "qc_spc_chart.xml" upper-cases to contain "SPC", so "SPC" is
        /// returned. A null filename throws.
        /// </summary>
        public static string IsLiteRestrictedWords(string filename)
        {
            foreach (string r in mLiteRestrictedWords)
                if (filename.ToUpper().IndexOf(r) != -1)
                    return r;
            return null;
        }
        #endregion

        #region User Data
        public static string GetUserDataPath()
        {
            string ud = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
            // Separators are hard-coded backslashes, and the result ends in a debug folder under
            // the brand's directory name.
            ud = string.Format("{0}\\Northwind Instruments\\{1}\\debug", ud, mUserDataDirName);
            return ud;
        }
        #endregion

        public static string BrandedString(string s)
        {
            // The replacement is case-sensitive and covers every occurrence. With the defaults,
            // mIsBranded is false, so text passes through unchanged and a null s is returned as
            // null.
            if (mIsBranded)
                return s.Replace(mTrueName, mBrandName);
            return s;
        }
   }
}
