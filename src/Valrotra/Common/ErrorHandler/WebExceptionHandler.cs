using System;
using System.Web;

namespace Valrotra.Common.ErrorHandler {

    /// <summary>Logs unhandled exceptions of a web application.</summary>
    public static class WebExceptionHandler {

        private static readonly cLogger Log = new cLogger(eLogger.NLog, typeof(WebExceptionHandler));

        /// <summary>Logs the exception with its stack trace. With rethrow false the error is
        /// cleared, so ASP.NET does not handle it any further.</summary>
        public static void HandleException(Exception ex, bool rethrow) {
            Log.Error("Unhandled exception: " + ex.Message, ex);
            if (!rethrow && HttpContext.Current != null)
                HttpContext.Current.ClearError();
        }
    }
}
