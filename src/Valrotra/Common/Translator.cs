/*
 * ResourceManager whose GetString returns the requested name itself when no resource matches, so
 * missing entries show their key instead of null.
 */
using System.Resources;
using System.Globalization;

namespace Valrotra.Common {
    public class Translator : ResourceManager {
        public Translator(System.Type t)
            : base(t) {
        }

        public override string GetString(string name, CultureInfo culture) {
            string r = base.GetString(name, culture);
            if (r == null) r = name;
            return r;
        }
    }
}
