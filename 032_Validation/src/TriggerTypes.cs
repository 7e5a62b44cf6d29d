/*
 * Turns an action trigger atom into a readable name by comparing it, in a fixed order, with atoms
 * made from the PDF additional-action keys for annotations, form fields, the document and pages. A
 * value that matches none of them raises an exception, so callers must pass recognised triggers or
 * catch it.
 */
using CyviDor.Acrobat.Sdk.Functions;
using LoggerLibrary;
using System;

namespace Validation
{
    public class TriggerTypes
    {
        /// <summary>
        /// Each comparison calls ASAtomFromString again. ASAtomFromString maps equal strings to the
        /// same atom, so a plain == on the ushort values compares the key names. Comparisons run
        /// top to bottom, and the first equal atom decides the returned name.
        /// </summary>
        public static string GetTriggerName(ushort trigger)
        {
            ActionLogger.GetInstance.Log("Validation", "TriggerTypes", "GetTriggerName", "Begin");
            // Annotation triggers for mouse button up and down, pointer entering and leaving, and
            // gaining or losing focus are checked first.
            if (trigger == ASLayer.ASAtomFromString("U"))
            {
                ActionLogger.GetInstance.Log("Validation", "TriggerTypes", "GetTriggerName", "Finish");
                return "Mouse Up";
            }
            if (trigger == ASLayer.ASAtomFromString("D"))
            {
                ActionLogger.GetInstance.Log("Validation", "TriggerTypes", "GetTriggerName", "Finish");
                return "Mouse Down";
            }
            if (trigger == ASLayer.ASAtomFromString("E"))
            {
                ActionLogger.GetInstance.Log("Validation", "TriggerTypes", "GetTriggerName", "Finish");
                return "Mouse Enter";
            }
            if (trigger == ASLayer.ASAtomFromString("X"))
            {
                ActionLogger.GetInstance.Log("Validation", "TriggerTypes", "GetTriggerName", "Finish");
                return "Mouse Exit";
            }
            if (trigger == ASLayer.ASAtomFromString("Fo"))
            {
                ActionLogger.GetInstance.Log("Validation", "TriggerTypes", "GetTriggerName", "Finish");
                return "On Focus";
            }
            if (trigger == ASLayer.ASAtomFromString("Bl"))
            {
                ActionLogger.GetInstance.Log("Validation", "TriggerTypes", "GetTriggerName", "Finish");
                return "On Blur";
            }
            // Page-state triggers attached to an annotation: these two-letter keys stand for its
            // page being opened, closed, made visible or made invisible.
            if (trigger == ASLayer.ASAtomFromString("PO"))
            {
                ActionLogger.GetInstance.Log("Validation", "TriggerTypes", "GetTriggerName", "Finish");
                return "Page containing the annotation opened";
            }
            if (trigger == ASLayer.ASAtomFromString("PC"))
            {
                ActionLogger.GetInstance.Log("Validation", "TriggerTypes", "GetTriggerName", "Finish");
                return "Page containing the annotation closed";
            }
            if (trigger == ASLayer.ASAtomFromString("PV"))
            {
                ActionLogger.GetInstance.Log("Validation", "TriggerTypes", "GetTriggerName", "Finish");
                return "Page containing the annotation visible";
            }
            if (trigger == ASLayer.ASAtomFromString("PI"))
            {
                ActionLogger.GetInstance.Log("Validation", "TriggerTypes", "GetTriggerName", "Finish");
                return "Page containing the annotation invisible";
            }
            // Form-field triggers: K fires on a keystroke or value change, V validates, F formats
            // and C recalculates the field value.
            if (trigger == ASLayer.ASAtomFromString("K"))
            {
                ActionLogger.GetInstance.Log("Validation", "TriggerTypes", "GetTriggerName", "Finish");
                return "Value modified";
            }
            if (trigger == ASLayer.ASAtomFromString("V"))
            {
                ActionLogger.GetInstance.Log("Validation", "TriggerTypes", "GetTriggerName", "Finish");
                return "Validation";
            }
            if (trigger == ASLayer.ASAtomFromString("F"))
            {
                ActionLogger.GetInstance.Log("Validation", "TriggerTypes", "GetTriggerName", "Finish");
                return "Format";
            }
            if (trigger == ASLayer.ASAtomFromString("C"))
            {
                ActionLogger.GetInstance.Log("Validation", "TriggerTypes", "GetTriggerName", "Finish");
                return "Calculate";
            }
            // OpenAction is not an additional-action key but the document catalog entry that runs
            // when the document opens; it is matched here like the other keys.
            if (trigger == ASLayer.ASAtomFromString("OpenAction"))
            {
                ActionLogger.GetInstance.Log("Validation", "TriggerTypes", "GetTriggerName", "Finish");
                return "Open Action";
            }
            // Document-level triggers for before closing, before and after saving, and before and
            // after printing.
            if (trigger == ASLayer.ASAtomFromString("WC"))
            {
                ActionLogger.GetInstance.Log("Validation", "TriggerTypes", "GetTriggerName", "Finish");
                return "Will Close";
            }
            if (trigger == ASLayer.ASAtomFromString("WS"))
            {
                ActionLogger.GetInstance.Log("Validation", "TriggerTypes", "GetTriggerName", "Finish");
                return "Will Save";
            }
            if (trigger == ASLayer.ASAtomFromString("DS"))
            {
                ActionLogger.GetInstance.Log("Validation", "TriggerTypes", "GetTriggerName", "Finish");
                return "Did Save";
            }
            if (trigger == ASLayer.ASAtomFromString("WP"))
            {
                ActionLogger.GetInstance.Log("Validation", "TriggerTypes", "GetTriggerName", "Finish");
                return "Will Print";
            }
            if (trigger == ASLayer.ASAtomFromString("DP"))
            {
                ActionLogger.GetInstance.Log("Validation", "TriggerTypes", "GetTriggerName", "Finish");
                return "Did Print";
            }
            // Page triggers: O runs when a page is opened.
            if (trigger == ASLayer.ASAtomFromString("O"))
            {
                ActionLogger.GetInstance.Log("Validation", "TriggerTypes", "GetTriggerName", "Finish");
                return "Page Open";
            }
            if (trigger == ASLayer.ASAtomFromString("C"))
            {
                ActionLogger.GetInstance.Log("Validation", "TriggerTypes", "GetTriggerName", "Finish");
                return "Page Close";
            }
            // This line is reached for any atom not matched above. The Finish log entry is not
            // written on this path, and the exception names the trigger parameter.
            throw new ArgumentOutOfRangeException("trigger");
        }


    }
}
