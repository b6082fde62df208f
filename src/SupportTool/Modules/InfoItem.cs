namespace SupportTool.Modules
{
    /// <summary>
    /// One row of a module: Field and Value are shown, Message and Error in the details.
    /// </summary>
    public class InfoItem
    {
        public string Name { get; set; }
        public string Field { get; set; }
        public string Value { get; set; }
        public eInfoItemState State { get; set; }
        public string Group { get; set; }
        public int ImageIndex { get; set; }
        public string Message { get; set; }
        public string Error { get; set; }
    }
}
