namespace NLog
{
    /// <summary>
    /// Collection of layouts that condition nodes fill in PopulateLayouts.
    /// </summary>
    public class LayoutCollection : System.Collections.ObjectModel.Collection<NLog.Layouts.Layout>
    {
    }
}
