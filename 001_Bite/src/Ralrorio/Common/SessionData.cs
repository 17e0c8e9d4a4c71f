/*
 * Holds session state as static members: the current org id, name and permission, org id lists,
 * split flags, update and currency settings, and database parameters. Org id lists are stored as
 * comma-separated strings that start as "0". The Where properties wrap those strings into query
 * fragments each time they are read, and the list properties parse them into integers. The
 * Grouping strings near the end are computed once at type initialization and change only when
 * assigned. All callers share one copy of every member.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Ralrorio.Common 
{
    public static class SessionData
    {
        private static int _orgid;
        private static string _orgname;
        private static object _orgStamp;
        private static bool _afterSuspension;

        public static string OrgWhereTopDownAllowedUsageWithGroupingStaffAvailability;
        public static string OrgWhereTopDownAllowedUsageWithGroupingStaffAvd;
        public static string OrgWhereTopDownAllowedUsageWithGroupingStaffOff;
        public static string OrgWhereTopDownAllowedUsageWithGroupingStaffOfd;

        /// <summary>
        /// Raised only by RefreshBackgroundImage; as a static event, handlers stay subscribed for
        /// the life of the process unless removed.
        /// </summary>
        public static event EventHandler OrgChange;
        public static void RefreshBackgroundImage()
        {
            // Raises OrgChange with null sender and null arguments, so handlers must not rely on
            // either; with no handler nothing happens.
            OrgChange?.Invoke(null, null);
        }

        public static bool AfterSuspension
        {
            get { return _afterSuspension; }
            set { _afterSuspension = value; }
        }
        public static int OrgID { get { return _orgid; } set { _orgid = value; } }
        public static string OrgName { get { return _orgname; } set { _orgname = value; } }

        public static object OrgStamp { get { return _orgStamp; } set { _orgStamp = value; } }

        public static int OrgPermission { get; set; }

        public static string OrgWhereClause
        {
            // Built on every read from the current OrgID, e.g. OrgID 12 gives "org = 12".
            get { return string.Format("org = {0}", OrgID); }
        }

        public static string OrgWhereTopDownAllowedUsage
        {
            get
            {
                // Inserts the comma-separated list unchanged, so ChildrenNodesAllowedUsage "3,5"
                // gives "org IN (3,5)".
                return string.Format("org IN ({0})", ChildrenNodesAllowedUsage);
            }
        }
        public static string SelectOrgWhereTopDownAllowedUsage
        {
            get
            {
                // Same list as OrgWhereTopDownAllowedUsage, but matched against the id column
                // instead of org.
                return string.Format("id IN ({0})", ChildrenNodesAllowedUsage);
            }
        }
        public static string OrgWhereTopDown
        {
            get
            {
                return string.Format("org IN ({0})", ChildrenNodes);
            }
        }

        public static string OrgWhereTopDownByID
        {
            // Same children list as OrgWhereTopDown, but matched against id.
            get { return string.Format("id IN ({0})", ChildrenNodes); }
        }

        public static string OrgWhereBottomTop
        {
            get
            {
                // Uses the parent list, so with ParentNodes "1,2" this gives "org IN (1,2)".
                return string.Format("org IN ({0})", ParentNodes);
            }
        }
        public static List<int> OrgTopDownList
        {
            get
            {
                // Parents come before children, and duplicates are kept: ParentNodes "1,2" and
                // ChildrenNodes "2,7" give [1,2,2,7]. int.Parse throws FormatException on any
                // empty or non-numeric item, such as one left by a trailing comma.
                List<int> ret = new List<int>();
                ret.AddRange(ParentNodes.Split(',').Select(int.Parse).ToList());
                ret.AddRange(ChildrenNodes.Split(',').Select(int.Parse).ToList());
                return ret;
            }
        }

        public static List<int> OrgDownAllowedUsage
        {
            get
            {
                // Parsed again on every read; the default "0" yields a list holding the single
                // value 0.
                return ChildrenNodesAllowedUsage.Split(',').Select(int.Parse).ToList();
            }
        }
        /// <summary>
        /// Plain accessors over the backing strings below with no checks, so whatever is assigned
        /// is exactly what the Where properties and parsers receive.
        /// </summary>
        public static string ParentNodes { get { return _orgidsBottomTop; } set { _orgidsBottomTop = value; } }
        public static string ChildrenNodes { get { return _orgidsTopDown; } set { _orgidsTopDown = value; } }
        public static string ChildrenNodesAllowedUsage { get { return _orgidsDownAllowedUsage; } set { _orgidsDownAllowedUsage = value; } }
        public static string ParentNodesAllowedUsage { get { return _orgidsTopAllowedUsage; } set { _orgidsTopAllowedUsage = value; } }

        public static string ChildrenAndParentNodesAllowedUsage {
            get
            {
                // Joins the two lists with a comma whatever their content; the defaults give
                // "0,0".
                return _orgidsTopAllowedUsage + "," + _orgidsDownAllowedUsage;
            }
        }

        /// <summary>
        /// Each list starts as "0", so the derived fragments and parsers have a parsable value
        /// before any assignment.
        /// </summary>
        private static string _orgidsTopAllowedUsage = "0";
        private static string _orgidsDownAllowedUsage = "0";
        private static string _orgidsTopDown = "0";
        private static string _orgidsBottomTop = "0";
        
        public static List<int> grpWithAutoJob { get; set; } = new List<int>();
        public static List<int> grpWithAutoStaff { get; set; } = new List<int>();        


        //Tmsin AutoJob kısmında ağacın bir düğümünde farklı gruplar olabilir. Bu sebeple animasyon koyarken grup bilgisi lazım
        public static string OrgWhereTopDownAllowedUsageWithGroupingTmsJobs = string.Format("org IN ({0})", ChildrenNodesAllowedUsage);
        /// <summary>
        /// Field initializers run in textual order, so ChildrenNodesAllowedUsage already returns
        /// "0" here and each of these strings starts as "org IN (0)". Later assignments to
        /// ChildrenNodesAllowedUsage do not update them.
        /// </summary>
        public static string OrgWhereTopDownAllowedUsageWithGroupingJobs = string.Format("org IN ({0})", ChildrenNodesAllowedUsage);
        public static string OrgWhereTopDownAllowedUsageWithGroupingStaff = string.Format("org IN ({0})", ChildrenNodesAllowedUsage);
        public static string OrgWhereTopDownAllowedUsageWithGroupingStaffLoanVisible = string.Format("org IN ({0})", ChildrenNodesAllowedUsage);
        public static string OrgWhereTopDownAllowedUsageWithGroupingTmsStaff = string.Format("org IN ({0})", ChildrenNodesAllowedUsage);
        public static string OrgWhereTopDownAllowedUsageWithGroupingStaffPopup = string.Format("org IN ({0})", ChildrenNodesAllowedUsage);
        public static string OrgWhereTopDownAllowedUsageWithGroupingStaffPopupLoanVisible = string.Format("org IN ({0})", ChildrenNodesAllowedUsage);
        public static string OrgWhereTopDownAllowedUsageWithGroupingStaffSelection = string.Format("org IN ({0})", ChildrenNodesAllowedUsage);
        // hepsinin aynısı org IN ({0})
        public static string TopDownAllowedUsageWithGroupingStaffSelection = ChildrenNodesAllowedUsage.ToString();
        /// <summary>
        /// Differs from the strings above only in its lowercase "in"; it starts as "org in (0)".
        /// </summary>
        public static string OrgWhereTopDownAllowedUsageWithGroupingStaffPrinting = string.Format("org in ({0})", ChildrenNodesAllowedUsage);

        private static bool isplansplit = false;
        private static bool iswagesplit = false;
        private static bool isinvoicesplit = false;
        public static bool isPlanSplit { get { return isplansplit; } set { isplansplit = value; } }
        public static bool isWageSplit { get { return iswagesplit; } set { iswagesplit = value; } }
        public static bool isInvoiceSplit { get { return isinvoicesplit; } set { isinvoicesplit = value; } }

        public static string Const_KeepJobLink = "KeepJobLink";

        public static bool UpdateClientIsMe = false; // userinterfacemanager soll true setzen auch wenn der anwender dann abbricht
        public static bool ExtendedUpdatePossible = false; //USER2 muss auslesen und dann für DSKP64.exe prüfen falls ja UpdateFromFtp = sUpdateFeld beschreiben
        public static string UpdateFromFtp = "";
        public static int LeadingCurrency = 0;
        public static string LeadingCurrencyRound = "0.00";
        public static Dictionary<string, int> QuitDateColors { get; set; }
        public static Dictionary<string, int> TrialPeriodColors { get; set; }

        public static Dictionary<string, bool> HiddenFieldsOfTable = new Dictionary<string, bool>();
        public static Dictionary<string, string> DBParameters { get; set; }// Pseudo-Settings aus der Tabelle 2ADIS_ANGABEN. für mobile2 helleres blau einschalten...

        public static string GetParameterString(string name, string defaultvalue)
        {
            // A null dictionary and a missing key both fall back to defaultvalue; a key present
            // with a null value returns null.
            if (DBParameters == null || !DBParameters.ContainsKey(name))
            {
                return defaultvalue;
            }
            return DBParameters[name];
        }

        /// <summary>
        /// Captured once from the current culture at type initialization; later culture changes do
        /// not update it.
        /// </summary>
        public static NumberFormatInfo CurrencySettings = CultureInfo.CurrentCulture.NumberFormat;

        public static object AppSettings { get; set; }

        public static void SetCurrencySettings(NumberFormatInfo CulturInfoNumberFormatInfo)
        {
            // Only the currency decimal digits and symbol are copied into the given object, which
            // is changed in place; its other settings stay as they were.
            CulturInfoNumberFormatInfo.CurrencyDecimalDigits = CurrencySettings.CurrencyDecimalDigits;
            CulturInfoNumberFormatInfo.CurrencySymbol = CurrencySettings.CurrencySymbol;
        }
    }
}
