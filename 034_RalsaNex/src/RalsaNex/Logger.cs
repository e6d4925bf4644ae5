/*
 * Wraps one log4net logger behind a shared instance created lazily on first request, and
 * configures log4net from an embedded XML resource when the repository is not configured yet.
 * Before writing, each level method stores the caller's class, member name and line number in
 * log4net's thread context so the layout can print them. The overloads without an exception also
 * build a Log and raise the static LogCreated event for subscribers, which can take colors from
 * LogcolorDictionary. The overloads that take an exception only write to log4net. Debug output is
 * dropped until AllowDebugs(true) is called.
 */
using log4net;
using log4net.Config;
using log4net.Repository.Hierarchy;
using RalsaNex.Properties;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Xml;

namespace RalsaNex
{
    public class Logger
    {
        /// <summary>
        /// The shared instance, created by the first GetLogger call and returned to every later
        /// caller.
        /// </summary>
        static Logger _log = null;
        /// <summary>
        /// Display colors per level; Off and All have no entry, so indexing with them throws
        /// KeyNotFoundException.
        /// </summary>
        public static Dictionary<LogLevel, Color> LogcolorDictionary = new Dictionary<LogLevel, Color>() { {LogLevel.Error, Color.Orange},{LogLevel.Warn, Color.DarkKhaki},
            {LogLevel.Info, Color.Black},{ LogLevel.Debug , Color.Blue }, { LogLevel.Fatal , Color.Red }, {LogLevel.Status, Color.Maroon }};
        private ILog CoreLogger;
        private int stackstartindex;
        /// <summary>
        /// Static, so a handler attached once receives entries from the shared instance.
        /// </summary>
        public static event EventHandler<LogEvent> LogCreated;
        private bool _allowdebugs = false;
        private Logger(Type type, int index)
        {
            CoreLogger = LogManager.GetLogger(type);
            stackstartindex = index;
            // Loading the embedded configuration only when none is present keeps an existing
            // log4net setup from being replaced.
            if (!CoreLogger.Logger.Repository.Configured)
            {
                XmlDocument log4netConfig = new XmlDocument();
                log4netConfig.LoadXml(res.LorriRioLogger);
                XmlConfigurator.Configure(log4netConfig.DocumentElement);
            }
        }
        /// <summary>
        /// These values live in log4net's per-thread context, so they must be set on the logging
        /// thread right before the write that reads them; each call overwrites the values left by
        /// the previous line.
        /// </summary>
        private void AddProperties(StackFrame frame, string MethodName, int lineno)
        {
            // Frame 1 in each public log method is that method's caller, so this is the class that
            // asked to log.
            log4net.ThreadContext.Properties["ClassType"] = frame.GetMethod().ReflectedType.Name;//Add class name
            log4net.ThreadContext.Properties["Method"] = MethodName;//Add Methodname
            log4net.ThreadContext.Properties["Line"] = lineno.ToString();//Add Code Line Number
        }
        public static Logger GetLogger() 
        {
            if (_log == null) 
            { 
                StackFrame frame = new StackFrame(1); //The argument is how far up the stack to look for the type of the caller

                // Only the first caller's declaring type names the log4net logger; callers from
                // other classes later receive the same instance and the same logger name.
                _log = new Logger(frame.GetMethod().DeclaringType, 2);
            }
            return _log;
        }
        public void AllowDebugs(bool allow) 
        {
            _allowdebugs = allow;
        }
        
        public void RaiseCreateLogEvent(Log log) 
        {
            // With no subscribers nothing is raised; otherwise the handlers run synchronously on
            // the logging thread before the log method returns.
            if (LogCreated != null)
            {
                LogCreated(this, new LogEvent(log));
            }
        }
        /// <summary>
        ///  This function logs a status mesage with the same log 
        ///  level of info but gets colored maroon on the display and in the output window
        /// </summary>
        public void Status(string info, [CallerMemberName] string memberName = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            // The caller's class comes from the stack frame, while memberName and sourceLineNumber
            // are filled in by the compiler through the caller-info attributes.
            StackFrame frame = new StackFrame(1);
            AddProperties(frame, memberName, sourceLineNumber);
            // log4net has no Status level, so this is written as Info; only the raised Log carries
            // LogLevel.Status, which maps to maroon.
            CoreLogger.Info(info);
            RaiseCreateLogEvent(new Log(info, LogLevel.Status, DateTime.Now));
        }
        /// <summary>
        ///  This function logs a status mesage together with an exception
        ///  with the same log level of info
        /// </summary>
        public void Status(string info, Exception ex, [CallerMemberName] string memberName = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            StackFrame frame = new StackFrame(1);
            AddProperties(frame, memberName, sourceLineNumber);
            // Like every exception overload, this writes to log4net only and raises no LogCreated
            // event.
            CoreLogger.Info(info, ex);
        }
        public void Debug(string info, [CallerMemberName] string memberName = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            // While debugs are off, which is the default, nothing reaches log4net or the event.
            if (_allowdebugs)
            {
                StackFrame frame = new StackFrame(1);
                AddProperties(frame, memberName, sourceLineNumber);
                CoreLogger.Debug(info);
                RaiseCreateLogEvent(new Log(info, LogLevel.Debug, DateTime.Now));
            }

        }
        public void Debug(string info, Exception ex, [CallerMemberName] string memberName = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            if (_allowdebugs)
            {
                StackFrame frame = new StackFrame(1);
                AddProperties(frame, memberName, sourceLineNumber);
                CoreLogger.Debug(info, ex);
            }
        }
        public void Warn(string info, [CallerMemberName] string memberName = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            StackFrame frame = new StackFrame(1);
            AddProperties(frame, memberName, sourceLineNumber);
            CoreLogger.Warn(info);
            RaiseCreateLogEvent(new Log(info, LogLevel.Warn, DateTime.Now));
        }
        public void Warn(string info, Exception ex, [CallerMemberName] string memberName = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            StackFrame frame = new StackFrame(1);
            AddProperties(frame, memberName, sourceLineNumber);
            CoreLogger.Warn(info, ex);
        }
        public void Error(string info, [CallerMemberName] string memberName = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            StackFrame frame = new StackFrame(1);
            AddProperties(frame, memberName, sourceLineNumber);
            CoreLogger.Error(info);
            RaiseCreateLogEvent(new Log(info, LogLevel.Error, DateTime.Now));
        }
        public void Error(string info, Exception ex, [CallerMemberName] string memberName = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            StackFrame frame = new StackFrame(1);
            AddProperties(frame, memberName, sourceLineNumber);
            CoreLogger.Error(info, ex);
        }
        public void Fatal(string info, [CallerMemberName] string memberName = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            StackFrame frame = new StackFrame(1);
            AddProperties(frame, memberName, sourceLineNumber);
            CoreLogger.Fatal(info);
            RaiseCreateLogEvent(new Log(info, LogLevel.Fatal, DateTime.Now));
        }
        public void Fatal(string info, Exception ex, [CallerMemberName] string memberName = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            StackFrame frame = new StackFrame(1);
            AddProperties(frame, memberName, sourceLineNumber);
            CoreLogger.Fatal(info, ex);
        }
        public void Info(string info, [CallerMemberName] string memberName = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            StackFrame frame = new StackFrame(1);
            AddProperties(frame, memberName, sourceLineNumber);
            // This is the same log4net level Status uses, but the event carries LogLevel.Info,
            // which maps to black.
            CoreLogger.Info(info);
            RaiseCreateLogEvent(new Log(info, LogLevel.Info, DateTime.Now));
        }
        public void Info(string info, Exception ex, [CallerMemberName] string memberName = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            StackFrame frame = new StackFrame(1);
            AddProperties(frame, memberName, sourceLineNumber);
            CoreLogger.Info(info, ex);
        }
    }
}
