using System;

namespace Valrotra.Common {

    /// <summary>Provides a wrapper around common logging APIs.</summary>
    public class cLogger {

        /// <summary>Which logger is currently used, originally we had to wrap log4net,
        /// so this is not needed anymore, but I leaved it there in case, that we would
        /// have change to wrapper another logger (ie. NLog) or this is because
        /// supporttool already uses this cLogger and so, this is the minimal
        /// solution.</summary>
        private readonly eLogger vLog;

        /// <summary>An (Apache) log4net logger.</summary>
        /// <remarks>Only used when <see cref="vLog"/> is set to
        /// <see cref="eLogger.log4net"/>.</remarks>
        private readonly log4net.ILog Log4net = null;

        /// <summary>An NLog logger.</summary>
        /// <remarks>This is only used when <see cref="vLog"/> is set to
        /// <see cref="eLogger.NLog"/>.</remarks>
        private readonly NLog.Logger Nlog = null;

        /// <summary>Initializes a new instance of the <see cref="cLogger"/>
        /// class.</summary>
        /// <param name="log">Default logger. Originally we used log4net logger,
        /// but this class can be easily changed to use any other logger (
        /// assuming that the other logger has the same API as log4net, or we
        /// only overwrite this given number of methods used in <see
        /// cref="cLogger"/>).</param>
        /// <param name="t">Type of the object for which we are using this log.
        /// Typically it is just (this.GetType()).</param>
        /// <param name="configFile">Path to the log4net XML config file.
        /// Ignored when NLog is used.</param>
        /// <seealso cref="cLogger(eLogger, Type)"/>
        public cLogger(eLogger log, Type t, string configFile) {
            // Exactly one of the two logger fields ends up set, the one matching this value; the
            // other stays null for the life of the instance. A value other than the two handled
            // below leaves both null.
            vLog = log;

            switch (vLog) {
                case eLogger.log4net:
                    // log4net names the logger after the type's full name, e.g.
                    // "Valrotra.Common.cLogger" for this class.
                    this.Log4net = log4net.LogManager.GetLogger(t);
                    // ConfigureAndWatch configures the whole log4net repository, not just this one
                    // logger, and reloads it whenever the file changes. It runs again for every
                    // instance built with a path. A null or empty path leaves log4net as it
                    // already was, which may be unconfigured.
                    if (!string.IsNullOrEmpty(configFile)) {
                        // From log4net.Config we load configuration of that
                        // logger hierarchy from the given file.
                        log4net.Config.XmlConfigurator.ConfigureAndWatch(
                                new System.IO.FileInfo(configFile));
                    }
                    break;
                case eLogger.NLog:
                    // Named with the same full type name log4net derives from the Type, so
                    // name-based rules in either library's configuration match the same classes. t
                    // must not be null, since FullName is read from it.
                    this.Nlog = NLog.LogManager.GetLogger(t.FullName);
                    break;
            }
        }

        /// <summary>Initializes a new instance of the <see cref="cLogger"/>
        /// class.</summary>
        /// <param name="log">Default logger. Originally we used log4net logger,
        /// but this class can be easily changed to use any other logger (
        /// assuming that the other logger has the same API as log4net, or we
        /// only overwrite this given number of methods used in <see
        /// cref="cLogger"/>).</param>
        /// <param name="t">Type of the object for which we are using this log.
        /// Typically it is just (this.GetType()).</param>
        /// <remarks>Config file is obtained from
        /// <c>NLOG_GLOBAL_CONFIG_FILE</c> environment variable. This
        /// constructor represents the main usage of cLogger.</remarks>
        /// <seealso cref="cLogger(eLogger, Type, string)"/>
        public cLogger(eLogger log, Type t) {
            // Read on every call, but only the log4net branch uses it. The NLog branch below
            // leaves NLog with whatever configuration it has already loaded on its own.
            string config =
                    System.Environment.GetEnvironmentVariable(
                        "NLOG_GLOBAL_CONFIG_FILE");
            vLog = log;

            switch (vLog) {
                case eLogger.log4net:
                    this.Log4net = log4net.LogManager.GetLogger(t);
                    // An unset or empty variable skips configuration entirely; the logger is still
                    // created.
                    if (!string.IsNullOrEmpty(config)) {
                        // From log4net.Config we load configuration of that
                        // logger hierarchy from the file given in the
                        // environment variable.
                        log4net.Config.XmlConfigurator.ConfigureAndWatch(
                                new System.IO.FileInfo(config));
                    }
                    break;
                case eLogger.NLog:
                    // Same naming rule as the three-argument constructor, so both constructors
                    // yield identically named loggers for the same type.
                    this.Nlog = NLog.LogManager.GetLogger(t.FullName);
                    break;
            }
        }

        #region  Properties
        /// <summary>Is <c>Debug</c> level enabled in logger?
        /// <p>You should not need to use this method very often, except for
        /// testing the logger if the logger is disabled and the logging message
        /// may be expensive to prepare.</p></summary>
        public bool IsDebugEnabled {
            get {
                // Only the log4net value reads the log4net field. Every other value falls through
                // to the NLog field, which the constructors set only for the NLog value.
                switch (vLog) {
                    case eLogger.log4net:
                        return this.Log4net.IsDebugEnabled;
                    case eLogger.NLog:
                    default:
                        return this.Nlog.IsDebugEnabled;
                }
            }
        }
        /// <summary>Is <c>Error</c> level enabled in logger?
        /// <p>You should not need to use this method very often, except for
        /// testing the logger if the logger is disabled and the logging message
        /// may be expensive to prepare.</p></summary>
        public bool IsErrorEnabled {
            get {
                // Same dispatch as IsDebugEnabled. Use it to skip building an expensive message,
                // for example a dump of a large object, when the level is off.
                switch (vLog) {
                    case eLogger.log4net:
                        return this.Log4net.IsErrorEnabled;
                    case eLogger.NLog:
                    default:
                        return this.Nlog.IsErrorEnabled;
                }
            }
        }
        /// <summary>Is <c>Fatal</c> level enabled in logger?
        /// <p>You should not need to use this method very often, except for
        /// testing the logger if the logger is disabled and the logging message
        /// may be expensive to prepare.</p></summary>
        public bool IsFatalEnabled {
            get {
                // Same dispatch as the other level checks: anything but log4net reads the NLog
                // field.
                switch (vLog) {
                    case eLogger.log4net:
                        return this.Log4net.IsFatalEnabled;
                    case eLogger.NLog:
                    default:
                        return this.Nlog.IsFatalEnabled;
                }
            }
        }
        /// <summary>Is <c>Info</c> level enabled in logger?
        /// <p>You should not need to use this method very often, except for
        /// testing the logger if the logger is disabled and the logging message
        /// may be expensive to prepare.</p></summary>
        public bool IsInfoEnabled {
            get {
                // Same fall-through to the NLog field as the other level checks.
                switch (vLog) {
                    case eLogger.log4net:
                        return this.Log4net.IsInfoEnabled;
                    case eLogger.NLog:
                    default:
                        return this.Nlog.IsInfoEnabled;
                }
            }
        }
        /// <summary>Is <c>Warn</c> level enabled in logger?
        /// <p>You should not need to use this method very often, except for
        /// testing the logger if the logger is disabled and the logging message
        /// may be expensive to prepare.</p></summary>
        public bool IsWarnEnabled {
            get {
                switch (vLog) {
                    case eLogger.log4net:
                        return this.Log4net.IsWarnEnabled;
                    case eLogger.NLog:
                    default:
                        return this.Nlog.IsWarnEnabled;
                }
            }
        }
        #endregion


        /// <summary>Log a message with the <c>Debug</c> level.
        /// <p>This method first checks if <c>this</c> logger is
        /// <c>DEBUG</c> enabled by comparing the level of this logger with
        /// <see cref="eLevel.Debug"/> level. If this logger is
        /// <c>DEBUG</c> enabled, then it converts the message object
        /// (passed as parameter) to a string by invoking the appropriate
        /// <see cref="IObjectRenderer"/>. It then proceeds to call all the
        /// registered appenders in this logger and also higher in the
        /// hierarchy depending on the value of the additivity flag.
        /// </p>
        /// <p><b>WARNING</b> Note that passing an <see cref="Exception"/> to
        /// this method will print the name of the <see cref="Exception"/> but
        /// no stack trace. To print a stack trace use the
        /// <see cref="Debug(Object, Exception)"/>. form instead.
        /// </p>
        /// </summary>
        /// <param name="message">The message object to log.</param>
        /// <seealso cref="Debug(Object, Exception)"/>
        /// <seealso cref="DebugFormat(String, Object)"/>
        /// <seealso cref="DebugFormat(String, Object[])"/>
        /// <seealso cref="DebugFormat(IFormatProvider, String, Object[])"/>
        /// <seealso cref="DebugFormat(string, object, object)"/>
        /// <seealso cref="DebugFormat(string, object, object, object)"/>
        public void Debug(object message) {
            // Unlike the level properties, the logging methods have no default branch. A logger
            // value other than the two handled ones makes this call do nothing instead of reaching
            // the NLog field.
            switch (vLog) {
                case eLogger.log4net:
                    this.Log4net.Debug(message);
                    break;
                case eLogger.NLog:
                    this.Nlog.Debug(message);
                    break;
            }
        }


        /// <summary>Log a message and <see cref="Exception"/> with the
        /// <c>Debug</c> level.
        /// <p>This method first checks if <c>this</c> logger is
        /// <c>DEBUG</c> enabled by comparing the level of this logger with
        /// <see cref="eLevel.Debug"/> level. If this logger is
        /// <c>DEBUG</c> enabled, then it converts the message object
        /// (passed as parameter) to a string by invoking the appropriate
        /// <see cref="IObjectRenderer"/>. It then proceeds to call all the
        /// registered appenders in this logger and also higher in the
        /// hierarchy depending on the value of the additivity flag.
        /// </p>
        /// </summary>
        /// <param name="message">The message object to log.</param>
        /// <param name="exception">The exception to log, including its
        /// stack trace.</param>
        /// <seealso cref="Debug(Object)"/>
        /// <seealso cref="DebugFormat(String, Object)"/>
        /// <seealso cref="DebugFormat(String, Object[])"/>
        /// <seealso cref="DebugFormat(IFormatProvider, String, Object[])"/>
        public void Debug(object message, Exception exception) {
            switch (vLog) {
                case eLogger.log4net:
                    this.Log4net.Debug(message, exception);
                    break;
                case eLogger.NLog:
                    // NLog receives the message already turned into text by ToString, so on this
                    // path a null message throws NullReferenceException before anything is logged.
                    // The log4net path passes the object unchanged.
                    this.Nlog.DebugException(message.ToString(), exception);
                    break;
            }
        }


        /// <summary>Logs a formatted message string with the
        /// <c>Debug</c> level.
        /// <p>This method first checks if <c>this</c> logger is
        /// <c>DEBUG</c> enabled by comparing the level of this logger with
        /// <see cref="eLevel.Debug"/> level. If this logger is
        /// <c>DEBUG</c> enabled, then it will use formatting
        /// information specified as a parameter.The resulting message
        /// is then logged
        /// </p>
        /// <p>The message is formatted in a culture sensitive manner using
        /// the <see cref="CultureInfo.CurrentCulture"/> property.</p>
        /// </summary>
        /// <param name="format">A String containing zero or more format
        /// items</param>
        /// <param name="arg0">An Object containing zero items to format</param>
        /// <seealso cref="Debug(Object)"/>
        /// <seealso cref="Debug(Object, Exception)"/>
        /// <seealso cref="DebugFormat(String, Object[])"/>
        /// <seealso cref="DebugFormat(IFormatProvider, String, Object[])"/>
        public void DebugFormat(string format, object arg0) {
            switch (vLog) {
                case eLogger.log4net:
                    // Both libraries apply the format only after checking that the level is
                    // enabled, so passing arguments here is cheaper than formatting in the caller.
                    // Example: DebugFormat("Loaded {0} rows", 42) logs "Loaded 42 rows".
                    this.Log4net.DebugFormat(format, arg0);
                    break;
                case eLogger.NLog:
                    this.Nlog.Debug(format, arg0);
                    break;
            }
        }


        /// <summary>Logs a formatted message string with the
        /// <c>Debug</c> level.
        /// <p>This method first checks if <c>this</c> logger is
        /// <c>DEBUG</c> enabled by comparing the level of this logger with
        /// <see cref="eLevel.Debug"/> level. If this logger is
        /// <c>DEBUG</c> enabled, then it will use formatting
        /// information specified as a parameter.The resulting message
        /// is then logged
        /// </p>
        /// <p>The message is formatted in a culture sensitive manner using
        /// the <see cref="CultureInfo.CurrentCulture"/> property if the
        /// logging library supports culture-specific formatting.</p>
        /// </summary>
        /// <param name="format">A String containing zero or more format
        /// items</param>
        /// <param name="args">An Object array containing zero or more items to
        /// format</param>
        /// <seealso cref="Debug(Object)"/>
        /// <seealso cref="Debug(Object, Exception)"/>
        /// <seealso cref="DebugFormat(String, Object)"/>
        /// <seealso cref="DebugFormat(IFormatProvider, String, Object[])"/>
        public void DebugFormat(string format, params object[] args) {
            switch (vLog) {
                case eLogger.log4net:
                    // A lone null argument binds to this overload rather than the single-object
                    // one, because object[] is the more specific type, and it arrives as a null
                    // args array. An object[] passed explicitly is used as the whole argument
                    // list, so new object[] { a, b } fills {0} and {1}.
                    this.Log4net.DebugFormat(format, args);
                    break;
                case eLogger.NLog:
                    this.Nlog.Debug(format, args);
                    break;
            }
        }

        /// <summary>Logs a formatted message string with the
        /// <c>Debug</c> level using the provided format provider.
        /// <p>This method first checks if <c>this</c> logger is
        /// <c>DEBUG</c> enabled by comparing the level of this logger with
        /// <see cref="eLevel.Debug"/> level. If this logger is
        /// <c>DEBUG</c> enabled, then it will use formatting
        /// information specified as a parameter.The resulting message
        /// is then logged
        /// </p>
        /// <p>The message is formatted in a culture sensitive manner using
        /// the locale provided as a parameter.</p>
        /// </summary>
        /// <param name="provider">A format provider that supplies
        /// culture-specific formatting information</param>
        /// <param name="format">A String containing zero or more format
        /// items</param>
        /// <param name="args">An Object array containing zero or more items to
        /// format</param>
        /// <seealso cref="Debug(Object)"/>
        /// <seealso cref="Debug(Object, Exception)"/>
        /// <seealso cref="DebugFormat(String, Object)"/>
        /// <seealso cref="DebugFormat(String, Object[])"/>
        public void DebugFormat(
                IFormatProvider provider, string format, params object[] args) {
            switch (vLog) {
                case eLogger.log4net:
                    // The provider replaces the current culture for the arguments only. Example:
                    // with CultureInfo.InvariantCulture, 1.5 formats as "1.5" even under a culture
                    // that writes "1,5".
                    this.Log4net.DebugFormat(provider, format, args);
                    break;
                case eLogger.NLog:
                    this.Nlog.Debug(provider, format, args);
                    break;
            }
        }

        /// <summary>Logs a formatted message string with the
        /// <c>Debug</c> level.
        /// <p>This method first checks if <c>this</c> logger is
        /// <c>DEBUG</c> enabled by comparing the level of this logger with
        /// <see cref="eLevel.Debug"/> level. If this logger is
        /// <c>DEBUG</c> enabled, then it will use formatting
        /// information specified as a parameter.The resulting message
        /// is then logged
        /// </p>
        /// <p>The message is formatted in a culture sensitive manner using
        /// the <see cref="CultureInfo.CurrentCulture"/> property.</p>
        /// </summary>
        /// <param name="format">A String containing zero or more format
        /// items</param>
        /// <param name="arg0">An Object to format</param>
        /// <param name="arg1">An Object to format</param>
        /// <seealso cref="Debug(Object)"/>
        /// <seealso cref="Debug(Object, Exception)"/>
        /// <seealso cref="DebugFormat(String, Object)"/>
        /// <seealso cref="DebugFormat(String, Object[])"/>
        public void DebugFormat(string format, object arg0, object arg1) {
            switch (vLog) {
                case eLogger.log4net:
                    // Separate two- and three-argument overloads reach fixed-arity calls in both
                    // libraries, so the caller builds no args array for the common cases.
                    this.Log4net.DebugFormat(format, arg0, arg1);
                    break;
                case eLogger.NLog:
                    this.Nlog.Debug(format, arg0, arg1);
                    break;
            }
        }

        /// <summary>Logs a formatted message string with the
        /// <c>Debug</c> level.
        /// <p>This method first checks if <c>this</c> logger is
        /// <c>DEBUG</c> enabled by comparing the level of this logger with
        /// <see cref="eLevel.Debug"/> level. If this logger is
        /// <c>DEBUG</c> enabled, then it will use formatting
        /// information specified as a parameter.The resulting message
        /// is then logged
        /// </p>
        /// <p>The message is formatted in a culture sensitive manner using the
        /// <see cref="CultureInfo.CurrentCulture"/> property.</p>
        /// </summary>
        /// <param name="format">A String containing zero or more format
        /// items</param>
        /// <param name="arg0">An Object to format</param>
        /// <param name="arg1">An Object to format</param>
        /// <param name="arg2">An Object to format</param>
        /// <seealso cref="Debug(Object)"/>
        /// <seealso cref="Debug(Object, Exception)"/>
        /// <seealso cref="DebugFormat(String, Object)"/>
        /// <seealso cref="DebugFormat(String, Object[])"/>
        public void DebugFormat(
                string format, object arg0, object arg1, object arg2) {
            switch (vLog) {
                case eLogger.log4net:
                    // Example: DebugFormat("{0} of {1} in {2} ms", 3, 10, 45) logs "3 of 10 in 45
                    // ms".
                    this.Log4net.DebugFormat(format, arg0, arg1, arg2);
                    break;
                case eLogger.NLog:
                    this.Nlog.Debug(format, arg0, arg1, arg2);
                    break;
            }
        }


        /// <summary>Log a message with the <c>Error</c> level.
        /// <p>This method first checks if <c>this</c> logger is
        /// <c>Error</c> enabled by comparing the level of this logger with
        /// <see cref="eLevel.Error"/> level. If this logger is
        /// <c>Error</c> enabled, then it converts the message object
        /// (passed as parameter) to a string by invoking the appropriate
        /// <see cref="IObjectRenderer"/>. It then proceeds to call all the
        /// registered appenders in this logger and also higher in the
        /// hierarchy depending on the value of the additivity flag.
        /// </p>
        /// <p><b>WARNING</b> Note that passing an <see cref="Exception"/> to
        /// this method will print the name of the <see cref="Exception"/> but
        /// no stack trace. To print a stack trace use the
        /// <see cref="Error(Object, Exception)"/>. form instead.
        /// </p>
        /// </summary>
        /// <param name="message">The message object to log.</param>
        /// <seealso cref="Error(Object, Exception)"/>
        /// <seealso cref="ErrorFormat(String, Object)"/>
        /// <seealso cref="ErrorFormat(String, Object[])"/>
        /// <seealso cref="ErrorFormat(IFormatProvider, String, Object[])"/>
        /// <seealso cref="ErrorFormat(string, object, object)"/>
        /// <seealso cref="ErrorFormat(string, object, object, object)"/>
        public void Error(object message) {
            // No default branch here either: an unhandled logger value drops the message silently.
            switch (vLog) {
                case eLogger.log4net:
                    this.Log4net.Error(message);
                    break;
                case eLogger.NLog:
                    this.Nlog.Error(message);
                    break;
            }
        }


        /// <summary>Log a message and <see cref="Exception"/> with the
        /// <c>Error</c> level.
        /// <p>This method first checks if <c>this</c> logger is
        /// <c>Error</c> enabled by comparing the level of this logger with
        /// <see cref="eLevel.Error"/> level. If this logger is
        /// <c>Error</c> enabled, then it converts the message object
        /// (passed as parameter) to a string by invoking the appropriate
        /// <see cref="IObjectRenderer"/>. It then proceeds to call all the
        /// registered appenders in this logger and also higher in the
        /// hierarchy depending on the value of the additivity flag.
        /// </p>
        /// </summary>
        /// <param name="message">The message object to log.</param>
        /// <param name="exception">The exception to log, including its
        /// stack trace.</param>
        /// <seealso cref="Error(Object)"/>
        /// <seealso cref="ErrorFormat(String, Object)"/>
        /// <seealso cref="ErrorFormat(String, Object[])"/>
        /// <seealso cref="ErrorFormat(IFormatProvider, String, Object[])"/>
        public void Error(object message, Exception exception) {
            switch (vLog) {
                case eLogger.log4net:
                    this.Log4net.Error(message, exception);
                    break;
                case eLogger.NLog:
                    // Same as Debug(object, Exception): the NLog path calls ToString on the
                    // message first, so the message must not be null when NLog is selected.
                    this.Nlog.ErrorException(message.ToString(), exception);
                    break;
            }
        }


        /// <summary>Logs a formatted message string with the
        /// <c>Error</c> level.
        /// <p>This method first checks if <c>this</c> logger is
        /// <c>Error</c> enabled by comparing the level of this logger with
        /// <see cref="eLevel.Error"/> level. If this logger is
        /// <c>Error</c> enabled, then it will use formatting
        /// information specified as a parameter.The resulting message
        /// is then logged
        /// </p>
        /// <p>The message is formatted in a culture sensitive manner using
        /// the <see cref="CultureInfo.CurrentCulture"/> property.</p>
        /// </summary>
        /// <param name="format">A String containing zero or more format
        /// items</param>
        /// <param name="arg0">An Object containing zero items to format</param>
        /// <seealso cref="Error(Object)"/>
        /// <seealso cref="Error(Object, Exception)"/>
        /// <seealso cref="ErrorFormat(String, Object[])"/>
        /// <seealso cref="ErrorFormat(IFormatProvider, String, Object[])"/>
        public void ErrorFormat(string format, object arg0) {
            switch (vLog) {
                case eLogger.log4net:
                    // Arguments are formatted inside the library, and only once Error is enabled.
                    // Example: ErrorFormat("Order {0} failed", 17) logs "Order 17 failed".
                    this.Log4net.ErrorFormat(format, arg0);
                    break;
                case eLogger.NLog:
                    this.Nlog.Error(format, arg0);
                    break;
            }
        }


        /// <summary>Logs a formatted message string with the
        /// <c>Error</c> level.
        /// <p>This method first checks if <c>this</c> logger is
        /// <c>Error</c> enabled by comparing the level of this logger with
        /// <see cref="eLevel.Error"/> level. If this logger is
        /// <c>Error</c> enabled, then it will use formatting
        /// information specified as a parameter.The resulting message
        /// is then logged
        /// </p>
        /// <p>The message is formatted in a culture sensitive manner using
        /// the <see cref="CultureInfo.CurrentCulture"/> property if the
        /// logging library supports culture-specific formatting.</p>
        /// </summary>
        /// <param name="format">A String containing zero or more format
        /// items</param>
        /// <param name="args">An Object array containing zero or more items to
        /// format</param>
        /// <seealso cref="Error(Object)"/>
        /// <seealso cref="Error(Object, Exception)"/>
        /// <seealso cref="ErrorFormat(String, Object)"/>
        /// <seealso cref="ErrorFormat(IFormatProvider, String, Object[])"/>
        public void ErrorFormat(string format, params object[] args) {
            switch (vLog) {
                case eLogger.log4net:
                    // Same binding rule as DebugFormat(string, object[]): ErrorFormat(format,
                    // null) lands here with a null array, not in the single-object overload.
                    this.Log4net.ErrorFormat(format, args);
                    break;
                case eLogger.NLog:
                    this.Nlog.Error(format, args);
                    break;
            }
        }

        /// <summary>Logs a formatted message string with the
        /// <c>Error</c> level using the provided format provider.
        /// <p>This method first checks if <c>this</c> logger is
        /// <c>Error</c> enabled by comparing the level of this logger with
        /// <see cref="eLevel.Error"/> level. If this logger is
        /// <c>Error</c> enabled, then it will use formatting
        /// information specified as a parameter.The resulting message
        /// is then logged
        /// </p>
        /// <p>The message is formatted in a culture sensitive manner using
        /// the locale provided as a parameter.</p>
        /// </summary>
        /// <param name="provider">A format provider that supplies
        /// culture-specific formatting information</param>
        /// <param name="format">A String containing zero or more format
        /// items</param>
        /// <param name="args">An Object array containing zero or more items to
        /// format</param>
        /// <seealso cref="Error(Object)"/>
        /// <seealso cref="Error(Object, Exception)"/>
        /// <seealso cref="ErrorFormat(String, Object)"/>
        /// <seealso cref="ErrorFormat(String, Object[])"/>
        public void ErrorFormat(
                IFormatProvider provider, string format, params object[] args) {
            switch (vLog) {
                case eLogger.log4net:
                    // Use this overload when the log text must not vary with the user's culture,
                    // e.g. numbers or dates written for later parsing.
                    this.Log4net.ErrorFormat(provider, format, args);
                    break;
                case eLogger.NLog:
                    this.Nlog.Error(provider, format, args);
                    break;
            }
        }

        /// <summary>Logs a formatted message string with the
        /// <c>Error</c> level.
        /// <p>This method first checks if <c>this</c> logger is
        /// <c>Error</c> enabled by comparing the level of this logger with
        /// <see cref="eLevel.Error"/> level. If this logger is
        /// <c>Error</c> enabled, then it will use formatting
        /// information specified as a parameter.The resulting message
        /// is then logged
        /// </p>
        /// <p>The message is formatted in a culture sensitive manner using
        /// the <see cref="CultureInfo.CurrentCulture"/> property.</p>
        /// </summary>
        /// <param name="format">A String containing zero or more format
        /// items</param>
        /// <param name="arg0">An Object to format</param>
        /// <param name="arg1">An Object to format</param>
        /// <seealso cref="Error(Object)"/>
        /// <seealso cref="Error(Object, Exception)"/>
        /// <seealso cref="ErrorFormat(String, Object)"/>
        /// <seealso cref="ErrorFormat(String, Object[])"/>
        public void ErrorFormat(string format, object arg0, object arg1) {
            switch (vLog) {
                case eLogger.log4net:
                    // Fixed two-argument form; the caller builds no args array.
                    this.Log4net.ErrorFormat(format, arg0, arg1);
                    break;
                case eLogger.NLog:
                    this.Nlog.Error(format, arg0, arg1);
                    break;
            }
        }

        /// <summary>Logs a formatted message string with the
        /// <c>Error</c> level.
        /// <p>This method first checks if <c>this</c> logger is
        /// <c>Error</c> enabled by comparing the level of this logger with
        /// <see cref="eLevel.Error"/> level. If this logger is
        /// <c>Error</c> enabled, then it will use formatting
        /// information specified as a parameter.The resulting message
        /// is then logged
        /// </p>
        /// <p>The message is formatted in a culture sensitive manner using the
        /// <see cref="CultureInfo.CurrentCulture"/> property.</p>
        /// </summary>
        /// <param name="format">A String containing zero or more format
        /// items</param>
        /// <param name="arg0">An Object to format</param>
        /// <param name="arg1">An Object to format</param>
        /// <param name="arg2">An Object to format</param>
        /// <seealso cref="Error(Object)"/>
        /// <seealso cref="Error(Object, Exception)"/>
        /// <seealso cref="ErrorFormat(String, Object)"/>
        /// <seealso cref="ErrorFormat(String, Object[])"/>
        public void ErrorFormat(
                string format, object arg0, object arg1, object arg2) {
            switch (vLog) {
                case eLogger.log4net:
                    this.Log4net.ErrorFormat(format, arg0, arg1, arg2);
                    break;
                case eLogger.NLog:
                    this.Nlog.Error(format, arg0, arg1, arg2);
                    break;
            }
        }


        /// <summary>Log a message with the <c>Fatal</c> level.
        /// <p>This method first checks if <c>this</c> logger is
        /// <c>Fatal</c> enabled by comparing the level of this logger with
        /// <see cref="eLevel.Fatal"/> level. If this logger is
        /// <c>Fatal</c> enabled, then it converts the message object
        /// (passed as parameter) to a string by invoking the appropriate
        /// <see cref="IObjectRenderer"/>. It then proceeds to call all the
        /// registered appenders in this logger and also higher in the
        /// hierarchy depending on the value of the additivity flag.
        /// </p>
        /// <p><b>WARNING</b> Note that passing an <see cref="Exception"/> to
        /// this method will print the name of the <see cref="Exception"/> but
        /// no stack trace. To print a stack trace use the
        /// <see cref="Fatal(Object, Exception)"/>. form instead.
        /// </p>
        /// </summary>
        /// <param name="message">The message object to log.</param>
        /// <seealso cref="Fatal(Object, Exception)"/>
        /// <seealso cref="FatalFormat(String, Object)"/>
        /// <seealso cref="FatalFormat(String, Object[])"/>
        /// <seealso cref="FatalFormat(IFormatProvider, String, Object[])"/>
        /// <seealso cref="FatalFormat(string, object, object)"/>
        /// <seealso cref="FatalFormat(string, object, object, object)"/>
        public void Fatal(object message) {
            // As with the other plain message methods, only the two handled logger values log; any
            // other value ignores the call.
            switch (vLog) {
                case eLogger.log4net:
                    this.Log4net.Fatal(message);
                    break;
                case eLogger.NLog:
                    this.Nlog.Fatal(message);
                    break;
            }
        }


        /// <summary>Log a message and <see cref="Exception"/> with the
        /// <c>Fatal</c> level.
        /// <p>This method first checks if <c>this</c> logger is
        /// <c>Fatal</c> enabled by comparing the level of this logger with
        /// <see cref="eLevel.Fatal"/> level. If this logger is
        /// <c>Fatal</c> enabled, then it converts the message object
        /// (passed as parameter) to a string by invoking the appropriate
        /// <see cref="IObjectRenderer"/>. It then proceeds to call all the
        /// registered appenders in this logger and also higher in the
        /// hierarchy depending on the value of the additivity flag.
        /// </p>
        /// </summary>
        /// <param name="message">The message object to log.</param>
        /// <param name="exception">The exception to log, including its
        /// stack trace.</param>
        /// <seealso cref="Fatal(Object)"/>
        /// <seealso cref="FatalFormat(String, Object)"/>
        /// <seealso cref="FatalFormat(String, Object[])"/>
        /// <seealso cref="FatalFormat(IFormatProvider, String, Object[])"/>
        public void Fatal(object message, Exception exception) {
            switch (vLog) {
                case eLogger.log4net:
                    this.Log4net.Fatal(message, exception);
                    break;
                case eLogger.NLog:
                    // The message is converted with ToString before NLog sees it, so a null
                    // message fails here on the NLog path but not on the log4net path.
                    this.Nlog.FatalException(message.ToString(), exception);
                    break;
            }
        }


        /// <summary>Logs a formatted message string with the
        /// <c>Fatal</c> level.
        /// <p>This method first checks if <c>this</c> logger is
        /// <c>Fatal</c> enabled by comparing the level of this logger with
        /// <see cref="eLevel.Fatal"/> level. If this logger is
        /// <c>Fatal</c> enabled, then it will use formatting
        /// information specified as a parameter.The resulting message
        /// is then logged
        /// </p>
        /// <p>The message is formatted in a culture sensitive manner using
        /// the <see cref="CultureInfo.CurrentCulture"/> property.</p>
        /// </summary>
        /// <param name="format">A String containing zero or more format
        /// items</param>
        /// <param name="arg0">An Object containing zero items to format</param>
        /// <seealso cref="Fatal(Object)"/>
        /// <seealso cref="Fatal(Object, Exception)"/>
        /// <seealso cref="FatalFormat(String, Object[])"/>
        /// <seealso cref="FatalFormat(IFormatProvider, String, Object[])"/>
        public void FatalFormat(string format, object arg0) {
            switch (vLog) {
                case eLogger.log4net:
                    // The argument is passed unformatted; the library formats it only if Fatal is
                    // enabled.
                    this.Log4net.FatalFormat(format, arg0);
                    break;
                case eLogger.NLog:
                    this.Nlog.Fatal(format, arg0);
                    break;
            }
        }


        /// <summary>Logs a formatted message string with the
        /// <c>Fatal</c> level.
        /// <p>This method first checks if <c>this</c> logger is
        /// <c>Fatal</c> enabled by comparing the level of this logger with
        /// <see cref="eLevel.Fatal"/> level. If this logger is
        /// <c>Fatal</c> enabled, then it will use formatting
        /// information specified as a parameter.The resulting message
        /// is then logged
        /// </p>
        /// <p>The message is formatted in a culture sensitive manner using
        /// the <see cref="CultureInfo.CurrentCulture"/> property if the
        /// logging library supports culture-specific formatting.</p>
        /// </summary>
        /// <param name="format">A String containing zero or more format
        /// items</param>
        /// <param name="args">An Object array containing zero or more items to
        /// format</param>
        /// <seealso cref="Fatal(Object)"/>
        /// <seealso cref="Fatal(Object, Exception)"/>
        /// <seealso cref="FatalFormat(String, Object)"/>
        /// <seealso cref="FatalFormat(IFormatProvider, String, Object[])"/>
        public void FatalFormat(string format, params object[] args) {
            switch (vLog) {
                case eLogger.log4net:
                    // Null-argument rule as in DebugFormat(string, object[]): a single null binds
                    // here as a null array.
                    this.Log4net.FatalFormat(format, args);
                    break;
                case eLogger.NLog:
                    this.Nlog.Fatal(format, args);
                    break;
            }
        }

        /// <summary>Logs a formatted message string with the
        /// <c>Fatal</c> level using the provided format provider.
        /// <p>This method first checks if <c>this</c> logger is
        /// <c>Fatal</c> enabled by comparing the level of this logger with
        /// <see cref="eLevel.Fatal"/> level. If this logger is
        /// <c>Fatal</c> enabled, then it will use formatting
        /// information specified as a parameter.The resulting message
        /// is then logged
        /// </p>
        /// <p>The message is formatted in a culture sensitive manner using
        /// the locale provided as a parameter.</p>
        /// </summary>
        /// <param name="provider">A format provider that supplies
        /// culture-specific formatting information</param>
        /// <param name="format">A String containing zero or more format
        /// items</param>
        /// <param name="args">An Object array containing zero or more items to
        /// format</param>
        /// <seealso cref="Fatal(Object)"/>
        /// <seealso cref="Fatal(Object, Exception)"/>
        /// <seealso cref="FatalFormat(String, Object)"/>
        /// <seealso cref="FatalFormat(String, Object[])"/>
        public void FatalFormat(
                IFormatProvider provider, string format, params object[] args) {
            switch (vLog) {
                case eLogger.log4net:
                    // Example: FatalFormat(CultureInfo.InvariantCulture, "Limit {0}", 1234.5) logs
                    // "Limit 1234.5" under any current culture.
                    this.Log4net.FatalFormat(provider, format, args);
                    break;
                case eLogger.NLog:
                    this.Nlog.Fatal(provider, format, args);
                    break;
            }
        }

        /// <summary>Logs a formatted message string with the
        /// <c>Fatal</c> level.
        /// <p>This method first checks if <c>this</c> logger is
        /// <c>Fatal</c> enabled by comparing the level of this logger with
        /// <see cref="eLevel.Fatal"/> level. If this logger is
        /// <c>Fatal</c> enabled, then it will use formatting
        /// information specified as a parameter.The resulting message
        /// is then logged
        /// </p>
        /// <p>The message is formatted in a culture sensitive manner using
        /// the <see cref="CultureInfo.CurrentCulture"/> property.</p>
        /// </summary>
        /// <param name="format">A String containing zero or more format
        /// items</param>
        /// <param name="arg0">An Object to format</param>
        /// <param name="arg1">An Object to format</param>
        /// <seealso cref="Fatal(Object)"/>
        /// <seealso cref="Fatal(Object, Exception)"/>
        /// <seealso cref="FatalFormat(String, Object)"/>
        /// <seealso cref="FatalFormat(String, Object[])"/>
        public void FatalFormat(string format, object arg0, object arg1) {
            switch (vLog) {
                case eLogger.log4net:
                    this.Log4net.FatalFormat(format, arg0, arg1);
                    break;
                case eLogger.NLog:
                    this.Nlog.Fatal(format, arg0, arg1);
                    break;
            }
        }

        /// <summary>Logs a formatted message string with the
        /// <c>Fatal</c> level.
        /// <p>This method first checks if <c>this</c> logger is
        /// <c>Fatal</c> enabled by comparing the level of this logger with
        /// <see cref="eLevel.Fatal"/> level. If this logger is
        /// <c>Fatal</c> enabled, then it will use formatting
        /// information specified as a parameter.The resulting message
        /// is then logged
        /// </p>
        /// <p>The message is formatted in a culture sensitive manner using the
        /// <see cref="CultureInfo.CurrentCulture"/> property.</p>
        /// </summary>
        /// <param name="format">A String containing zero or more format
        /// items</param>
        /// <param name="arg0">An Object to format</param>
        /// <param name="arg1">An Object to format</param>
        /// <param name="arg2">An Object to format</param>
        /// <seealso cref="Fatal(Object)"/>
        /// <seealso cref="Fatal(Object, Exception)"/>
        /// <seealso cref="FatalFormat(String, Object)"/>
        /// <seealso cref="FatalFormat(String, Object[])"/>
        public void FatalFormat(
                string format, object arg0, object arg1, object arg2) {
            switch (vLog) {
                case eLogger.log4net:
                    this.Log4net.FatalFormat(format, arg0, arg1, arg2);
                    break;
                case eLogger.NLog:
                    this.Nlog.Fatal(format, arg0, arg1, arg2);
                    break;
            }
        }


        /// <summary>Log a message with the <c>Info</c> level.
        /// <p>This method first checks if <c>this</c> logger is
        /// <c>Info</c> enabled by comparing the level of this logger with
        /// <see cref="eLevel.Info"/> level. If this logger is
        /// <c>Info</c> enabled, then it converts the message object
        /// (passed as parameter) to a string by invoking the appropriate
        /// <see cref="IObjectRenderer"/>. It then proceeds to call all the
        /// registered appenders in this logger and also higher in the
        /// hierarchy depending on the value of the additivity flag.
        /// </p>
        /// <p><b>WARNING</b> Note that passing an <see cref="Exception"/> to
        /// this method will print the name of the <see cref="Exception"/> but
        /// no stack trace. To print a stack trace use the
        /// <see cref="Info(Object, Exception)"/>. form instead.
        /// </p>
        /// </summary>
        /// <param name="message">The message object to log.</param>
        /// <seealso cref="Info(Object, Exception)"/>
        /// <seealso cref="InfoFormat(String, Object)"/>
        /// <seealso cref="InfoFormat(String, Object[])"/>
        /// <seealso cref="InfoFormat(IFormatProvider, String, Object[])"/>
        /// <seealso cref="InfoFormat(string, object, object)"/>
        /// <seealso cref="InfoFormat(string, object, object, object)"/>
        public void Info(object message) {
            // Silently ignored for an unhandled logger value, like every logging method here.
            switch (vLog) {
                case eLogger.log4net:
                    this.Log4net.Info(message);
                    break;
                case eLogger.NLog:
                    this.Nlog.Info(message);
                    break;
            }
        }


        /// <summary>Log a message and <see cref="Exception"/> with the
        /// <c>Info</c> level.
        /// <p>This method first checks if <c>this</c> logger is
        /// <c>Info</c> enabled by comparing the level of this logger with
        /// <see cref="eLevel.Info"/> level. If this logger is
        /// <c>Info</c> enabled, then it converts the message object
        /// (passed as parameter) to a string by invoking the appropriate
        /// <see cref="IObjectRenderer"/>. It then proceeds to call all the
        /// registered appenders in this logger and also higher in the
        /// hierarchy depending on the value of the additivity flag.
        /// </p>
        /// </summary>
        /// <param name="message">The message object to log.</param>
        /// <param name="exception">The exception to log, including its
        /// stack trace.</param>
        /// <seealso cref="Info(Object)"/>
        /// <seealso cref="InfoFormat(String, Object)"/>
        /// <seealso cref="InfoFormat(String, Object[])"/>
        /// <seealso cref="InfoFormat(IFormatProvider, String, Object[])"/>
        public void Info(object message, Exception exception) {
            switch (vLog) {
                case eLogger.log4net:
                    this.Log4net.Info(message, exception);
                    break;
                case eLogger.NLog:
                    // NLog path: ToString is called on the message first, so pass a non-null
                    // message when NLog is selected.
                    this.Nlog.InfoException(message.ToString(), exception);
                    break;
            }
        }


        /// <summary>Logs a formatted message string with the
        /// <c>Info</c> level.
        /// <p>This method first checks if <c>this</c> logger is
        /// <c>Info</c> enabled by comparing the level of this logger with
        /// <see cref="eLevel.Info"/> level. If this logger is
        /// <c>Info</c> enabled, then it will use formatting
        /// information specified as a parameter.The resulting message
        /// is then logged
        /// </p>
        /// <p>The message is formatted in a culture sensitive manner using
        /// the <see cref="CultureInfo.CurrentCulture"/> property.</p>
        /// </summary>
        /// <param name="format">A String containing zero or more format
        /// items</param>
        /// <param name="arg0">An Object containing zero items to format</param>
        /// <seealso cref="Info(Object)"/>
        /// <seealso cref="Info(Object, Exception)"/>
        /// <seealso cref="InfoFormat(String, Object[])"/>
        /// <seealso cref="InfoFormat(IFormatProvider, String, Object[])"/>
        public void InfoFormat(string format, object arg0) {
            switch (vLog) {
                case eLogger.log4net:
                    // Example: InfoFormat("User {0} logged in", "admin") logs "User admin logged
                    // in"; nothing is formatted while Info is disabled.
                    this.Log4net.InfoFormat(format, arg0);
                    break;
                case eLogger.NLog:
                    this.Nlog.Info(format, arg0);
                    break;
            }
        }


        /// <summary>Logs a formatted message string with the
        /// <c>Info</c> level.
        /// <p>This method first checks if <c>this</c> logger is
        /// <c>Info</c> enabled by comparing the level of this logger with
        /// <see cref="eLevel.Info"/> level. If this logger is
        /// <c>Info</c> enabled, then it will use formatting
        /// information specified as a parameter.The resulting message
        /// is then logged
        /// </p>
        /// <p>The message is formatted in a culture sensitive manner using
        /// the <see cref="CultureInfo.CurrentCulture"/> property if the
        /// logging library supports culture-specific formatting.</p>
        /// </summary>
        /// <param name="format">A String containing zero or more format
        /// items</param>
        /// <param name="args">An Object array containing zero or more items to
        /// format</param>
        /// <seealso cref="Info(Object)"/>
        /// <seealso cref="Info(Object, Exception)"/>
        /// <seealso cref="InfoFormat(String, Object)"/>
        /// <seealso cref="InfoFormat(IFormatProvider, String, Object[])"/>
        public void InfoFormat(string format, params object[] args) {
            switch (vLog) {
                case eLogger.log4net:
                    // An explicit object[] is taken as the whole argument list:
                    // InfoFormat("{0}-{1}", new object[] { 1, 2 }) logs "1-2".
                    this.Log4net.InfoFormat(format, args);
                    break;
                case eLogger.NLog:
                    this.Nlog.Info(format, args);
                    break;
            }
        }

        /// <summary>Logs a formatted message string with the
        /// <c>Info</c> level using the provided format provider.
        /// <p>This method first checks if <c>this</c> logger is
        /// <c>Info</c> enabled by comparing the level of this logger with
        /// <see cref="eLevel.Info"/> level. If this logger is
        /// <c>Info</c> enabled, then it will use formatting
        /// information specified as a parameter.The resulting message
        /// is then logged
        /// </p>
        /// <p>The message is formatted in a culture sensitive manner using
        /// the locale provided as a parameter.</p>
        /// </summary>
        /// <param name="provider">A format provider that supplies
        /// culture-specific formatting information</param>
        /// <param name="format">A String containing zero or more format
        /// items</param>
        /// <param name="args">An Object array containing zero or more items to
        /// format</param>
        /// <seealso cref="Info(Object)"/>
        /// <seealso cref="Info(Object, Exception)"/>
        /// <seealso cref="InfoFormat(String, Object)"/>
        /// <seealso cref="InfoFormat(String, Object[])"/>
        public void InfoFormat(
                IFormatProvider provider, string format, params object[] args) {
            switch (vLog) {
                case eLogger.log4net:
                    // The provider governs only how the arguments become text; the placeholders
                    // work as in the other overloads.
                    this.Log4net.InfoFormat(provider, format, args);
                    break;
                case eLogger.NLog:
                    this.Nlog.Info(provider, format, args);
                    break;
            }
        }

        /// <summary>Logs a formatted message string with the
        /// <c>Info</c> level.
        /// <p>This method first checks if <c>this</c> logger is
        /// <c>Info</c> enabled by comparing the level of this logger with
        /// <see cref="eLevel.Info"/> level. If this logger is
        /// <c>Info</c> enabled, then it will use formatting
        /// information specified as a parameter.The resulting message
        /// is then logged
        /// </p>
        /// <p>The message is formatted in a culture sensitive manner using
        /// the <see cref="CultureInfo.CurrentCulture"/> property.</p>
        /// </summary>
        /// <param name="format">A String containing zero or more format
        /// items</param>
        /// <param name="arg0">An Object to format</param>
        /// <param name="arg1">An Object to format</param>
        /// <seealso cref="Info(Object)"/>
        /// <seealso cref="Info(Object, Exception)"/>
        /// <seealso cref="InfoFormat(String, Object)"/>
        /// <seealso cref="InfoFormat(String, Object[])"/>
        public void InfoFormat(string format, object arg0, object arg1) {
            switch (vLog) {
                case eLogger.log4net:
                    this.Log4net.InfoFormat(format, arg0, arg1);
                    break;
                case eLogger.NLog:
                    this.Nlog.Info(format, arg0, arg1);
                    break;
            }
        }

        /// <summary>Logs a formatted message string with the
        /// <c>Info</c> level.
        /// <p>This method first checks if <c>this</c> logger is
        /// <c>Info</c> enabled by comparing the level of this logger with
        /// <see cref="eLevel.Info"/> level. If this logger is
        /// <c>Info</c> enabled, then it will use formatting
        /// information specified as a parameter.The resulting message
        /// is then logged
        /// </p>
        /// <p>The message is formatted in a culture sensitive manner using the
        /// <see cref="CultureInfo.CurrentCulture"/> property.</p>
        /// </summary>
        /// <param name="format">A String containing zero or more format
        /// items</param>
        /// <param name="arg0">An Object to format</param>
        /// <param name="arg1">An Object to format</param>
        /// <param name="arg2">An Object to format</param>
        /// <seealso cref="Info(Object)"/>
        /// <seealso cref="Info(Object, Exception)"/>
        /// <seealso cref="InfoFormat(String, Object)"/>
        /// <seealso cref="InfoFormat(String, Object[])"/>
        public void InfoFormat(
                string format, object arg0, object arg1, object arg2) {
            switch (vLog) {
                case eLogger.log4net:
                    this.Log4net.InfoFormat(format, arg0, arg1, arg2);
                    break;
                case eLogger.NLog:
                    this.Nlog.Info(format, arg0, arg1, arg2);
                    break;
            }
        }


        /// <summary>Log a message with the <c>Warn</c> level.
        /// <p>This method first checks if <c>this</c> logger is
        /// <c>Warn</c> enabled by comparing the level of this logger with
        /// <see cref="eLevel.Warn"/> level. If this logger is
        /// <c>Warn</c> enabled, then it converts the message object
        /// (passed as parameter) to a string by invoking the appropriate
        /// <see cref="IObjectRenderer"/>. It then proceeds to call all the
        /// registered appenders in this logger and also higher in the
        /// hierarchy depending on the value of the additivity flag.
        /// </p>
        /// <p><b>WARNING</b> Note that passing an <see cref="Exception"/> to
        /// this method will print the name of the <see cref="Exception"/> but
        /// no stack trace. To print a stack trace use the
        /// <see cref="Warn(Object, Exception)"/>. form instead.
        /// </p>
        /// </summary>
        /// <param name="message">The message object to log.</param>
        /// <seealso cref="Warn(Object, Exception)"/>
        /// <seealso cref="WarnFormat(String, Object)"/>
        /// <seealso cref="WarnFormat(String, Object[])"/>
        /// <seealso cref="WarnFormat(IFormatProvider, String, Object[])"/>
        /// <seealso cref="WarnFormat(string, object, object)"/>
        /// <seealso cref="WarnFormat(string, object, object, object)"/>
        public void Warn(object message) {
            switch (vLog) {
                case eLogger.log4net:
                    this.Log4net.Warn(message);
                    break;
                case eLogger.NLog:
                    this.Nlog.Warn(message);
                    break;
            }
        }


        /// <summary>Log a message and <see cref="Exception"/> with the
        /// <c>Warn</c> level.
        /// <p>This method first checks if <c>this</c> logger is
        /// <c>Warn</c> enabled by comparing the level of this logger with
        /// <see cref="eLevel.Warn"/> level. If this logger is
        /// <c>Warn</c> enabled, then it converts the message object
        /// (passed as parameter) to a string by invoking the appropriate
        /// <see cref="IObjectRenderer"/>. It then proceeds to call all the
        /// registered appenders in this logger and also higher in the
        /// hierarchy depending on the value of the additivity flag.
        /// </p>
        /// </summary>
        /// <param name="message">The message object to log.</param>
        /// <param name="exception">The exception to log, including its
        /// stack trace.</param>
        /// <seealso cref="Warn(Object)"/>
        /// <seealso cref="WarnFormat(String, Object)"/>
        /// <seealso cref="WarnFormat(String, Object[])"/>
        /// <seealso cref="WarnFormat(IFormatProvider, String, Object[])"/>
        public void Warn(object message, Exception exception) {
            switch (vLog) {
                case eLogger.log4net:
                    this.Log4net.Warn(message, exception);
                    break;
                case eLogger.NLog:
                    // Like the other exception overloads, NLog gets message.ToString(), so the
                    // message must not be null on that path.
                    this.Nlog.WarnException(message.ToString(), exception);
                    break;
            }
        }


        /// <summary>Logs a formatted message string with the
        /// <c>Warn</c> level.
        /// <p>This method first checks if <c>this</c> logger is
        /// <c>Warn</c> enabled by comparing the level of this logger with
        /// <see cref="eLevel.Warn"/> level. If this logger is
        /// <c>Warn</c> enabled, then it will use formatting
        /// information specified as a parameter.The resulting message
        /// is then logged
        /// </p>
        /// <p>The message is formatted in a culture sensitive manner using
        /// the <see cref="CultureInfo.CurrentCulture"/> property.</p>
        /// </summary>
        /// <param name="format">A String containing zero or more format
        /// items</param>
        /// <param name="arg0">An Object containing zero items to format</param>
        /// <seealso cref="Warn(Object)"/>
        /// <seealso cref="Warn(Object, Exception)"/>
        /// <seealso cref="WarnFormat(String, Object[])"/>
        /// <seealso cref="WarnFormat(IFormatProvider, String, Object[])"/>
        public void WarnFormat(string format, object arg0) {
            switch (vLog) {
                case eLogger.log4net:
                    // Example: WarnFormat("Retry {0}", 3) logs "Retry 3" when Warn is enabled and
                    // builds no string otherwise.
                    this.Log4net.WarnFormat(format, arg0);
                    break;
                case eLogger.NLog:
                    this.Nlog.Warn(format, arg0);
                    break;
            }
        }


        /// <summary>Logs a formatted message string with the
        /// <c>Warn</c> level.
        /// <p>This method first checks if <c>this</c> logger is
        /// <c>Warn</c> enabled by comparing the level of this logger with
        /// <see cref="eLevel.Warn"/> level. If this logger is
        /// <c>Warn</c> enabled, then it will use formatting
        /// information specified as a parameter.The resulting message
        /// is then logged
        /// </p>
        /// <p>The message is formatted in a culture sensitive manner using
        /// the <see cref="CultureInfo.CurrentCulture"/> property if the
        /// logging library supports culture-specific formatting.</p>
        /// </summary>
        /// <param name="format">A String containing zero or more format
        /// items</param>
        /// <param name="args">An Object array containing zero or more items to
        /// format</param>
        /// <seealso cref="Warn(Object)"/>
        /// <seealso cref="Warn(Object, Exception)"/>
        /// <seealso cref="WarnFormat(String, Object)"/>
        /// <seealso cref="WarnFormat(IFormatProvider, String, Object[])"/>
        public void WarnFormat(string format, params object[] args) {
            switch (vLog) {
                case eLogger.log4net:
                    // Null-argument binding as for the other params overloads: WarnFormat(format,
                    // null) arrives here with a null array.
                    this.Log4net.WarnFormat(format, args);
                    break;
                case eLogger.NLog:
                    this.Nlog.Warn(format, args);
                    break;
            }
        }

        /// <summary>Logs a formatted message string with the
        /// <c>Warn</c> level using the provided format provider.
        /// <p>This method first checks if <c>this</c> logger is
        /// <c>Warn</c> enabled by comparing the level of this logger with
        /// <see cref="eLevel.Warn"/> level. If this logger is
        /// <c>Warn</c> enabled, then it will use formatting
        /// information specified as a parameter.The resulting message
        /// is then logged
        /// </p>
        /// <p>The message is formatted in a culture sensitive manner using
        /// the locale provided as a parameter.</p>
        /// </summary>
        /// <param name="provider">A format provider that supplies
        /// culture-specific formatting information</param>
        /// <param name="format">A String containing zero or more format
        /// items</param>
        /// <param name="args">An Object array containing zero or more items to
        /// format</param>
        /// <seealso cref="Warn(Object)"/>
        /// <seealso cref="Warn(Object, Exception)"/>
        /// <seealso cref="WarnFormat(String, Object)"/>
        /// <seealso cref="WarnFormat(String, Object[])"/>
        public void WarnFormat(
                IFormatProvider provider, string format, params object[] args) {
            switch (vLog) {
                case eLogger.log4net:
                    this.Log4net.WarnFormat(provider, format, args);
                    break;
                case eLogger.NLog:
                    this.Nlog.Warn(provider, format, args);
                    break;
            }
        }

        /// <summary>Logs a formatted message string with the
        /// <c>Warn</c> level.
        /// <p>This method first checks if <c>this</c> logger is
        /// <c>Warn</c> enabled by comparing the level of this logger with
        /// <see cref="eLevel.Warn"/> level. If this logger is
        /// <c>Warn</c> enabled, then it will use formatting
        /// information specified as a parameter.The resulting message
        /// is then logged
        /// </p>
        /// <p>The message is formatted in a culture sensitive manner using
        /// the <see cref="CultureInfo.CurrentCulture"/> property.</p>
        /// </summary>
        /// <param name="format">A String containing zero or more format
        /// items</param>
        /// <param name="arg0">An Object to format</param>
        /// <param name="arg1">An Object to format</param>
        /// <seealso cref="Warn(Object)"/>
        /// <seealso cref="Warn(Object, Exception)"/>
        /// <seealso cref="WarnFormat(String, Object)"/>
        /// <seealso cref="WarnFormat(String, Object[])"/>
        public void WarnFormat(string format, object arg0, object arg1) {
            switch (vLog) {
                case eLogger.log4net:
                    this.Log4net.WarnFormat(format, arg0, arg1);
                    break;
                case eLogger.NLog:
                    this.Nlog.Warn(format, arg0, arg1);
                    break;
            }
        }

        /// <summary>Logs a formatted message string with the
        /// <c>Warn</c> level.
        /// <p>This method first checks if <c>this</c> logger is
        /// <c>Warn</c> enabled by comparing the level of this logger with
        /// <see cref="eLevel.Warn"/> level. If this logger is
        /// <c>Warn</c> enabled, then it will use formatting
        /// information specified as a parameter.The resulting message
        /// is then logged
        /// </p>
        /// <p>The message is formatted in a culture sensitive manner using the
        /// <see cref="CultureInfo.CurrentCulture"/> property.</p>
        /// </summary>
        /// <param name="format">A String containing zero or more format
        /// items</param>
        /// <param name="arg0">An Object to format</param>
        /// <param name="arg1">An Object to format</param>
        /// <param name="arg2">An Object to format</param>
        /// <seealso cref="Warn(Object)"/>
        /// <seealso cref="Warn(Object, Exception)"/>
        /// <seealso cref="WarnFormat(String, Object)"/>
        /// <seealso cref="WarnFormat(String, Object[])"/>
        public void WarnFormat(
                string format, object arg0, object arg1, object arg2) {
            switch (vLog) {
                case eLogger.log4net:
                    this.Log4net.WarnFormat(format, arg0, arg1, arg2);
                    break;
                case eLogger.NLog:
                    this.Nlog.Warn(format, arg0, arg1, arg2);
                    break;
            }
        }
    }
}
