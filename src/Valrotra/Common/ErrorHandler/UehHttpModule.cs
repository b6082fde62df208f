using System;
using System.Web;

namespace Valrotra.Common.ErrorHandler {

    /// <summary>This HttpModule can be used to automatically register to the
    /// HttpApplication.Error event to forward those error to the
    /// WebExceptionHandler.</summary>
    public class UehHttpModule: IHttpModule {

        /// <summary>The Init subscribes to the HttpApplication Error event
        /// to catch an application exception.</summary>
        /// <param name="app">The application raising the event.</param>
        void IHttpModule.Init(HttpApplication app) {
            // Init runs once per HttpApplication instance, and ASP.NET keeps several, so each
            // instance gets its own subscription.
            app.Error += new EventHandler(OnError); // register error event
        }

        /// <summary>Cleanup of open resources.</summary>
        void IHttpModule.Dispose() {
            // there are no resources to dispose
        }

        /// <summary>Action to invoke for the application error event.</summary>
        /// <param name="sender">The application raising the event.</param>
        /// <param name="args">Arguments supplied by the event.</param>
        protected virtual void OnError(object sender, EventArgs args) {
            HttpApplication app = (HttpApplication) sender;
            // GetLastError is the exception that raised the Error event. It is not cleared here,
            // so what ASP.NET does next depends on the handler.
            WebExceptionHandler.HandleException(
                    app.Server.GetLastError(), /* rethrow */ true);
        }
    }
}
