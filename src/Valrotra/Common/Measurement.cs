/*
 * Runs the given Mfunct delegate once and returns its elapsed wall-clock time in whole
 * milliseconds.
 */
using System.Diagnostics;

namespace Valrotra.Common {
    public class Measurement {
        public static long Measure(Mfunct x) {
            Stopwatch sw = new Stopwatch();
            sw.Start();
            x();
            sw.Stop();
            return sw.ElapsedMilliseconds;
        }
    }
}
