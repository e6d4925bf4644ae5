/*
 * Log levels numbered from Off (0) to All (7), with Status placed after Debug.
 */
using log4net;

namespace RalsaNex
{
    public enum LogLevel
    {
        Off = 0,
        Fatal = 1,
        Error = 2,
        Warn =3,
        Info =4,
        Debug =5,
        Status =6,
        All=7
    }
  
}
