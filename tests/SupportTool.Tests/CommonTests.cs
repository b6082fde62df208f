/*
 * Tests for the Valrotra.Common helpers: the cLogger wrapper over NLog and log4net, the web
 * exception handler, the resource translator, timing, XML serialization and the two wait forms.
 * LogToMemory is shared (internal) and swaps NLog's global configuration for an in-memory target,
 * so every test that calls it starts from an empty log. Each test sets up its own logging or
 * HttpContext first and then inspects what was recorded. The form tests drive cFormWork and
 * cFormWait against a real owner Form.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using Valrotra.Common;
using Valrotra.Common.ErrorHandler;
using Valrotra.Common.Forms;
using Valrotra.Common.Xml;
using Xunit;

namespace SupportTool.Tests
{
    public class CommonTests
    {
        /// <summary>
        /// The layout joins logger name, level, message and full exception text with '|', so a
        /// record without an exception ends in '|'. For example, a warning of "42 rows" logs as
        /// "SupportTool.Tests.CommonTests|Warn|42 rows|".
        /// </summary>
        internal static NLog.Targets.MemoryTarget LogToMemory()
        {
            NLog.Targets.MemoryTarget target = new NLog.Targets.MemoryTarget { Layout = "${logger}|${level}|${message}|${exception:format=tostring}" };
            NLog.Config.SimpleConfigurator.ConfigureForTargetLogging(target, NLog.LogLevel.Debug);
            return target;
        }

        [Fact]
        public void LoggerWritesThroughNLog()
        {
            NLog.Targets.MemoryTarget target = LogToMemory();
            cLogger log = new cLogger(eLogger.NLog, typeof(CommonTests));

            log.WarnFormat("{0} rows", 42);
            log.Error("failed", new InvalidOperationException("boom"));

            // The logger name is the full name of the type passed to cLogger; the trailing '|' is
            // the empty exception field, because WarnFormat passes no exception.
            Assert.Equal("SupportTool.Tests.CommonTests|Warn|42 rows|", target.Logs[0]);
            Assert.StartsWith("SupportTool.Tests.CommonTests|Error|failed|System.InvalidOperationException: boom", target.Logs[1]);
        }

        [Fact]
        public void LoggerWritesThroughLog4net()
        {
            log4net.Appender.MemoryAppender appender = new log4net.Appender.MemoryAppender();
            // BasicConfigurator attaches the appender to log4net's root logger. Single() then also
            // proves that Info recorded exactly one event.
            log4net.Config.BasicConfigurator.Configure(appender);
            cLogger log = new cLogger(eLogger.log4net, typeof(CommonTests));

            log.Info("started");

            log4net.Core.LoggingEvent logged = appender.GetEvents().Single();
            Assert.Equal("started", logged.RenderedMessage);
            Assert.Equal("SupportTool.Tests.CommonTests", logged.LoggerName);
        }

        [Fact]
        public void WebExceptionHandlerLogsAndClearsOnlyWithoutRethrow()
        {
            NLog.Targets.MemoryTarget target = LogToMemory();
            // The handler reads the static HttpContext.Current, so the test builds a minimal
            // context by hand and resets it to null in finally, so no other test sees it.
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(TextWriter.Null));
            Exception error = new InvalidOperationException("page failed");
            try
            {
                HttpContext.Current.AddError(error);
                // With the second argument true the error stays on the context; with false it is
                // cleared. Both calls log, which gives the count of 2, and the second record
                // carries the "Unhandled exception:" message with the exception text.
                WebExceptionHandler.HandleException(error, true);
                Assert.Same(error, HttpContext.Current.Error);

                WebExceptionHandler.HandleException(error, false);
                Assert.Null(HttpContext.Current.Error);
                Assert.Equal(2, target.Logs.Count);
                Assert.Contains("|Error|Unhandled exception: page failed|System.InvalidOperationException: page failed", target.Logs[1]);
            }
            finally
            {
                HttpContext.Current = null;
            }
        }

        [Fact]
        public void TranslatorFallsBackToTheKey()
        {
            Translator t = new Translator(typeof(SupportTool.Properties.Resources));

            // A key present in the resources gives its value; an unknown key comes back unchanged
            // instead of null or an exception.
            Assert.Equal("podpora@vendor.example", t.GetString("emailto"));
            Assert.Equal("noSuchKey", t.GetString("noSuchKey"));
        }

        [Fact]
        public void MeasureTimesTheWork()
        {
            long ms = Measurement.Measure(delegate { Thread.Sleep(60); });

            // The range lets a Sleep(60) measure slightly short because of clock granularity, and
            // leaves a wide margin on a slow machine.
            Assert.InRange(ms, 55, 5000);
        }

        [Fact]
        public void SerializerRoundTripKeepsTextAndNulls()
        {
            // Field holds the XML special characters <, &, > and quotes, which must survive
            // escaping. Value is null, to check that null comes back as null rather than as an
            // empty string.
            Modules.InfoItem item = new Modules.InfoItem { Name = "a", Field = "<b> & \"c\"", Value = null, State = Modules.eInfoItemState.Warning };

            Modules.InfoItem back = cSerializer.DeserializeObject<Modules.InfoItem>(cSerializer.SerializeObject(item));

            Assert.Equal(item.Field, back.Field);
            Assert.Null(back.Value);
            Assert.Equal(Modules.eInfoItemState.Warning, back.State);
        }

        [Fact]
        public void FormWorkReturnsTheResultOfItsDelegate()
        {
            using (Form owner = new Form())
            {
                // The delegate sleeps 100 before returning, so Execute has to wait for it;
                // afterwards the work form must be hidden again.
                cFormWork<int> work = new cFormWork<int>(delegate { Thread.Sleep(100); return 42; });

                Assert.Equal(42, work.Execute(owner, "Working"));
                Assert.False(work.Visible);
            }
        }

        [Fact]
        public void FormWaitShowsUntilClosed()
        {
            using (Form owner = new Form())
            {
                cFormWait wait = new cFormWait() { MinShowTime = 200, DisableOwner = true };

                wait.Execute(owner, "Working");
                Assert.True(owner.UseWaitCursor);
                Assert.False(owner.Enabled);
                // Execute returns while the wait form may not be visible yet, so this polls up to
                // 100 times at 20 ms, about two seconds in all.
                for (int i = 0; i < 100 && !wait.Visible; i++) Thread.Sleep(20);
                Assert.True(wait.Visible);

                // CloseForm must undo what Execute did to the owner: the wait cursor is removed
                // and the owner is enabled again.
                wait.CloseForm();
                Assert.False(wait.Visible);
                Assert.False(owner.UseWaitCursor);
                Assert.True(owner.Enabled);
            }
        }
    }
}
