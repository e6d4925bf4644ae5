/*
 * Holds one log entry for display: a preformatted timestamp, its level and its message.
 */
using System;

namespace RalsaNex
{
    public class Log
    {
        public string Time { get; set; }
        public LogLevel Type { get; set; }
        public string Message { get; set; }

        internal Log() { }
        
        public Log(string Message, LogLevel level, DateTime time) 
        {
            // The timestamp is stored as text: day-month-year, then a 24-hour clock with
            // ten-thousandths of a second after a final colon.
            Time = time.ToString("dd-MM-yyyy HH:mm:ss:ffff");
            Type = level;
            this.Message = Message;
        }
    }
}
