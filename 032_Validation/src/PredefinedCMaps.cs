/*
 * Holds the names of predefined CMaps as public static string fields and answers whether a given
 * name is one of them. The check finds the fields through reflection on every call, so the field
 * list itself is the lookup table. Adding or removing a field changes the answer with no other
 * edit, and nothing is cached between calls.
 */
using LoggerLibrary;
using System.Linq;
using System.Reflection;

namespace Validation
{
    /// <summary>
    /// Membership is decided by field values, not field names. A field named c83pv_RKSJ_H matches
    /// only the text 83pv-RKSJ-H, because a C# identifier cannot begin with a digit.
    /// </summary>
    class PredefinedCMaps
    {
        /// <summary>
        /// Every public field must stay static and hold a non-null value. IsPredefinedCMap reads
        /// public fields with GetValue(null) and calls ToString on the result, so an instance field
        /// or a null value would make that call throw.
        /// </summary>
        public static readonly string GB_EUC_H = "GB-EUC-H";
        public static readonly string GB_EUC_V = "GB-EUC-V";
        public static readonly string GBpc_EUC_H = "GBpc-EUC-H";
        public static readonly string GBpc_EUC_V = "GBpc-EUC-V";
        public static readonly string GBK_EUC_H = "GBK-EUC-H";
        public static readonly string GBK_EUC_V = "GBK-EUC-V";
        public static readonly string GBKp_EUC_H = "GBKp-EUC-H";
        public static readonly string GBKp_EUC_V = "GBKp-EUC-V";
        public static readonly string GBK2K_H = "GBK2K-H";
        public static readonly string GBK2K_V = "GBK2K-V";
        public static readonly string UniGB_UCS2_H = "UniGB-UCS2-H";
        public static readonly string UniGB_UCS2_V = "UniGB-UCS2-V";
        public static readonly string UniGB_UTF16_H = "UniGB-UTF16-H";
        public static readonly string UniGB_UTF16_V = "UniGB-UTF16-V";
        public static readonly string B5pc_H = "B5pc-H";
        public static readonly string B5pc_V = "B5pc-V";
        public static readonly string HKscs_B5_H = "HKscs-B5-H";
        public static readonly string HKscs_B5_V = "HKscs-B5-V";
        public static readonly string ETen_B5_H = "ETen-B5-H";
        public static readonly string ETen_B5_V = "ETen-B5-V";
        public static readonly string ETenms_B5_H = "ETenms-B5-H";
        public static readonly string ETenms_B5_V = "ETenms-B5-V";
        public static readonly string CNS_EUC_H = "CNS-EUC-H";
        public static readonly string CNS_EUC_V = "CNS-EUC-V";
        public static readonly string UniCNS_UCS2_H = "UniCNS-UCS2-H";
        public static readonly string UniCNS_UCS2_V = "UniCNS-UCS2-V";
        public static readonly string UniCNS_UTF16_H = "UniCNS-UTF16-H";
        public static readonly string UniCNS_UTF16_V = "UniCNS-UTF16-V";
        public static readonly string c83pv_RKSJ_H = "83pv-RKSJ-H";
        public static readonly string c90ms_RKSJ_H = "90ms-RKSJ-H";
        public static readonly string c90ms_RKSJ_V = "90ms-RKSJ-V";
        public static readonly string c90msp_RKSJ_H = "90msp-RKSJ-H";
        public static readonly string c90msp_RKSJ_V = "90msp-RKSJ-V";
        public static readonly string c90pv_RKSJ_H = "90pv-RKSJ-H";
        public static readonly string Add_RKSJ_H = "Add-RKSJ-H";
        public static readonly string Add_RKSJ_V = "Add-RKSJ-V";
        public static readonly string EUC_H = "EUC-H";
        public static readonly string EUC_V = "EUC-V";
        public static readonly string Ext_RKSJ_H = "Ext-RKSJ-H";
        public static readonly string Ext_RKSJ_V = "Ext-RKSJ-V";
        public static readonly string H = "H";
        public static readonly string V = "V";
        public static readonly string UniJIS_UCS2_H = "UniJIS-UCS2-H";
        public static readonly string UniJIS_UCS2_V = "UniJIS-UCS2-V";
        public static readonly string UniJIS_UCS2_HW_H = "UniJIS-UCS2-HW-H";
        public static readonly string UniJIS_UCS2_HW_V = "UniJIS-UCS2-HW-V";
        public static readonly string UniJIS_UTF16_H = "UniJIS-UTF16-H";
        public static readonly string UniJIS_UTF16_V = "UniJIS-UTF16-V";
        public static readonly string KSC_EUC_H = "KSC-EUC-H";
        public static readonly string KSC_EUC_V = "KSC-EUC-V";
        public static readonly string KSCms_UHC_H = "KSCms-UHC-H";
        public static readonly string KSCms_UHC_V = "KSCms-UHC-V";
        public static readonly string KSCms_UHC_HW_H = "KSCms-UHC-HW-H";
        public static readonly string KSCms_UHC_HW_V = "KSCms-UHC-HW-V";
        public static readonly string KSCpc_EUC_H = "KSCpc-EUC-H";
        public static readonly string UniKS_UCS2_H = "UniKS-UCS2-H";
        public static readonly string UniKS_UCS2_V = "UniKS-UCS2-V";
        public static readonly string UniKS_UTF16_H = "UniKS-UTF16-H";
        public static readonly string UniKS_UTF16_V = "UniKS-UTF16-V";
        public static readonly string Identity_H = "Identity-H";
        public static readonly string Identity_V = "Identity-V";

        /// <summary>
        /// Checks if a string is contained as a field in this class.
        /// </summary>
        /// <param name="cMapName"></param>
        /// <returns></returns>
        public static bool IsPredefinedCMap(string cMapName)
        {
            ActionLogger.GetInstance.Log("Validation", nameof(PredefinedCMaps), nameof(IsPredefinedCMap), "Begin");
            // GetFields with no binding flags returns only public fields, so a private helper
            // field would be ignored. The comparison is ordinal and case-sensitive: Identity-H
            // returns true, but identity-h returns false. A null or empty name matches no field
            // and yields false. Any stops at the first match, so names declared earlier are found
            // sooner.
            bool retVal = typeof(PredefinedCMaps).GetFields().Any(fieldInfo => fieldInfo.GetValue(null).ToString() == cMapName);
            ActionLogger.GetInstance.Log("Validation", nameof(PredefinedCMaps), nameof(IsPredefinedCMap), "Finish");
            return retVal;
        }
    }
}
