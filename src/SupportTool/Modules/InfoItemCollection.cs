using System;
using System.Collections.Generic;

namespace SupportTool.Modules
{
    /// <summary>
    /// Items of a module, saved in a report with cSerializer.
    /// </summary>
    public class InfoItemCollection : List<InfoItem>
    {
        /// <summary>
        /// The first item of that name, or null.
        /// </summary>
        public InfoItem FindItem(string name)
        {
            return Find(delegate (InfoItem ii) { return ii.Name == name; });
        }

        /// <summary>
        /// Sets value and state of the named item; an unknown name is left alone.
        /// </summary>
        public void SetValue(string name, string value, eInfoItemState state)
        {
            InfoItem ii = FindItem(name);
            if (ii == null)
                return;
            ii.Value = value;
            ii.State = state;
        }

        /// <summary>
        /// Sorts the items by Field.
        /// </summary>
        public new void Sort()
        {
            Sort(delegate (InfoItem a, InfoItem b) { return string.Compare(a.Field, b.Field, StringComparison.CurrentCulture); });
        }
    }
}
