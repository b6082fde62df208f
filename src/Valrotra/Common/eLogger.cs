namespace Valrotra.Common {
    /// <summary>Logging library that a <see cref="cLogger"/> writes through.</summary>
    public enum eLogger {
        log4net,
        NLog
    }
}
