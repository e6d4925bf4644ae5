using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

/// <summary>
/// Repräsentiert ein einen Trace-Eintrag für den EventLog
/// </summary>
internal class EventLogMessage
{
    #region private const Field

    /// <summary>
    /// Passed to the event log configuration before every write and named as the log written to, so
    /// each entry is configured and written under this fixed name.
    /// </summary>
    private const string traceType = "ModeOne";

    #endregion

    #region private (static) Fields

    private string _assemblyName;
    private object _message;
    private EventLogEntryType _type;

    #endregion

    #region Constructor

    /// <summary>
    /// Initialisiert eine neue Instanz der <see cref="EventLogMessage"/>-Klasse.
    /// </summary>
    /// <param name="type">Der Typ des Trace-Eintrages.</param>
    /// <param name="message">Die Trace-Information.</param>
    /// <param name="writeEventLog">Bestimmt Eintrag in den Windows-Eventlog.</param>
    public EventLogMessage(EventLogEntryType type, object message, bool writeEventLog)
    {
        #region Parameter validation

        // Message is later dereferenced by ToString2 without a null check, so null is rejected up
        // front.
        if (message == null)
        {
            throw new ArgumentNullException(nameof(message));
        }

        #endregion

        #region Data processing

        this._type = type;
        this._message = message;
        // GetCallingAssembly names the assembly that invoked this constructor; if the call is
        // inlined or routed through a helper, a different assembly may be recorded.
        this._assemblyName = Assembly.GetCallingAssembly().FullName;

        if (writeEventLog)
        {
            // Any failure while configuring or writing the event log is swallowed, so tracing
            // never throws out of the constructor; the entry object is still fully initialized.
            try
            {
                #region Configure EventLog

                EventLogHelper.ConfigureEventLog(traceType);

                #endregion

                #region Write EventLog

                // The check is an exact type match, so subclasses such as ArgumentException do not
                // count as an exception here and are written through the trace branch below.
                if (message.GetType() == typeof(Exception))
                {
                    EventLogHelper.WriteLogEntry(traceType, @"Aufgetretene Exception:" + Environment.NewLine +
                        @"Exception Type: " + AssemblyName + @", " + Message?.ToString(), type);
                }
                else
                {
                    EventLogHelper.WriteLogEntry(traceType, @"Es wurde ein Trace ausgelöst:" + Environment.NewLine +
                        @"Message from " + AssemblyName + @": " + message.ToString(), type);
                }

                #endregion
            }
            catch
            {
                // ignored
            }
        }
        #endregion
    }
    #endregion

    #region public Properties

    /// <summary>
    /// Gets the assembly, that called the TraceWriter
    /// </summary>
    /// <value>
    /// The Assembly name as type string.
    /// </value>
    public string AssemblyName
    {
        get { return this._assemblyName; }
    }

    /// <summary>
    /// Gets the parsed data.
    /// </summary>
    /// <value>
    /// The <see cref="object"/> containing the meta data representation.
    /// </value>
    public object Message
    {
        get { return this._message; }
    }

    /// <summary>
    /// Gets the type of trace.
    /// </summary>
    /// <value>
    /// One of the <see cref="EventLogEntryType"/> values.
    /// </value>
    public EventLogEntryType Type
    {
        get { return this._type; }
    }

    #endregion

    #region Methods block

    /// <summary>
    /// Gibt eine Zeichenfolgendarstellung der Instanz zurück
    /// </summary>
    /// <returns></returns>
    public string ToString2()
    {
        string messageString;

        //Entspricht die Nachricht einem String
        if (_message.GetType() == typeof(string))
        {
            //Nachricht einfach zurück geben
            messageString = _message.ToString();
        }
        else
        {
            //Ist die Nachricht eine Exception?
            bool isException = (_message.GetType() == typeof(Exception));

            //Ja, gib die Exception-Message aus
            if (isException)
                messageString = ((Exception)_message).Message;
            else
                //Gibt die string Repräsentation des Objekts aus.
                messageString = _message.ToString();
        }

        return messageString;
    }
    #endregion
}
