namespace SupportTool.Modules
{
    /// <summary>State of an item; FMain.GetImageIndexFromState gives its status icon.</summary>
    public enum eInfoItemState
    {
        Unchecked,
        Info,
        Ok,
        Warning,
        Error,
        Repair
    }
}
