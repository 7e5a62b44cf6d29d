/*
 * Contract for an object that records a message along with a Windows event log entry type.
 */
using System.Diagnostics;

namespace CyviDor {
    public interface Logger {
         void Log(string message, EventLogEntryType type);
    }
}
