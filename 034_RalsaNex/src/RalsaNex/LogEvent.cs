/*
 * Event arguments that carry the Log entry raised by Logger's LogCreated event.
 */
using System;

namespace RalsaNex
{
    public class LogEvent: EventArgs
    {
        public Log LogObject { get; set; }
        
        public LogEvent(Log log) 
        {
            LogObject = log;
        }
    }
}
