/*
 * Wraps the Windows event log, where each log and its source share one name: it creates and sizes
 * a log, writes entries, reads the newest ones, and clears or deletes a log. Every public method
 * throws an ArgumentException on a null or empty log name before touching the log. Reads and
 * clears go through FindEventLog, which returns null when no source of that name exists, so those
 * calls do nothing for an unknown name. Only WriteLogEntry configures the log before writing;
 * WriteErrorEntry and WriteInfoEntry write directly.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Diagnostics;
using System.Windows.Forms;

using Infragistics.Win.UltraWinGrid;

using NORREFEN.ModeOne.Design.Language;

static class EventLogHelper
{
	#region EventLog

	public static void ClearLog(string logName)
	{
        if (string.IsNullOrEmpty(logName))
        {
            throw new ArgumentException(Lang.ArgumentException_NullOrEmpty, "logName");
        }

        EventLog eventLog = FindEventLog(logName);

        if (eventLog != null)
        {
            eventLog.Clear();
        }
    }

	public static void ConfigureEventLog(string logName)
	{
        if (string.IsNullOrEmpty(logName))
        {
            throw new ArgumentException(Lang.ArgumentException_NullOrEmpty, "logName");
        }

        EventLogPermission eventLogPermission = new EventLogPermission(EventLogPermissionAccess.Administer, ".");

        // PermitOnly limits this method's stack frame to administering event logs on the local
        // machine ("."), until the method returns.
        eventLogPermission.PermitOnly();

        bool sourceExists = EventLog.SourceExists(logName);

        if (!sourceExists)
        {
            // The source is created under a log of the same name, so FindEventLog can later match
            // the log by the source's name.
            EventLog.CreateEventSource(logName, logName);
        }

        EventLog eventLog = FindEventLog(logName);

        if (eventLog != null)
        {
            // Once the log is full, older entries are overwritten rather than new writes failing.
            eventLog.ModifyOverflowPolicy(OverflowAction.OverwriteAsNeeded, 300);
            // The cap is 10240 KB, that is 10 MB.
            eventLog.MaximumKilobytes = 10240L;
        }
	}

    public static void DeleteLog(string logName)
    {
        if (string.IsNullOrEmpty(logName))
        {
            throw new ArgumentException(Lang.ArgumentException_NullOrEmpty, "logName");
        }

        // The name is checked as a source, then the log of that same name is deleted.
        if (EventLog.SourceExists(logName))
        {
            EventLog.Delete(logName);
        }
    }

    public static Collection<EventLogEntry> GetRecentEntries(string logName, int maxCount)
    {
        if (string.IsNullOrEmpty(logName))
        {
            throw new ArgumentException(Lang.ArgumentException_NullOrEmpty, "logName");
        }

        if (maxCount < 0)
        {
            throw new ArgumentOutOfRangeException("maxCount", maxCount, string.Format(Lang.ArgumentException_LessThan, 0));
        }

        Collection<EventLogEntry> result = new Collection<EventLogEntry>();

        int index;

        EventLog eventLog = FindEventLog(logName);

        if (eventLog != null)
        {
            // Walks from the last (newest) entry backwards: with 5 entries and maxCount 3, indices
            // 4, 3 and 2 are returned, newest first; a maxCount of 0 returns an empty collection.
            index = eventLog.Entries.Count - 1;

            while (index >= 0 && result.Count < maxCount)
            {
                result.Add(eventLog.Entries[index]);

                index--;
            }
        }

        return result;
    }

    private static EventLog FindEventLog(string logName)
    {
        if (string.IsNullOrEmpty(logName))
        {
            throw new ArgumentException(Lang.ArgumentException_NullOrEmpty, "logName");
        }

        if (!EventLog.SourceExists(logName))
        {
            return null;
        }

        EventLog result = null;

        // Lists all local logs and takes the first whose log name matches, ignoring case under the
        // current culture.
        EventLog[] eventLogs = EventLog.GetEventLogs();

        EventLog eventLog;

        bool found;

        for (int i = 0; i < eventLogs.Length; i++)
        {
            eventLog = eventLogs[i];

            found = (string.Compare(eventLog.Log, logName, StringComparison.CurrentCultureIgnoreCase) == 0);

            if (found)
            {
                result = eventLog;

                break;
            }
        }

        return result;
    }

    public static void WriteLogEntry(string logName, string message, EventLogEntryType type)
    {
        if (string.IsNullOrEmpty(logName))
        {
            throw new ArgumentException(Lang.ArgumentException_NullOrEmpty, "logName");
        }

        if (string.IsNullOrEmpty(message))
        {
            throw new ArgumentException(Lang.ArgumentException_NullOrEmpty, "message");
        }

        // Runs on every write, creating the source if needed and reapplying the size and overflow
        // settings.
        ConfigureEventLog(logName);

        EventLog.WriteEntry(logName, message, type);
    }

    public static void WriteErrorEntry(string logName, string message)
    {
        if (string.IsNullOrEmpty(logName))
        {
            throw new ArgumentException(Lang.ArgumentException_NullOrEmpty, "logName");
        }

        if (string.IsNullOrEmpty(message))
        {
            throw new ArgumentException(Lang.ArgumentException_NullOrEmpty, "message");
        }

        EventLog.WriteEntry(logName, message, EventLogEntryType.Error);
    }

    public static void WriteInfoEntry(string logName, string message)
    {
        if (string.IsNullOrEmpty(logName))
        {
            throw new ArgumentException(Lang.ArgumentException_NullOrEmpty, "logName");
        }

        if (string.IsNullOrEmpty(message))
        {
            throw new ArgumentException(Lang.ArgumentException_NullOrEmpty, "message");
        }

        EventLog.WriteEntry(logName, message, EventLogEntryType.Information);
    }
	#endregion
}
