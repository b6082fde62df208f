namespace Valrotra.Common.Forms {
    /// <summary>State of the work behind a cFormWork.</summary>
    public enum eWaitState {
        running,
        timeout,
        finished
    }
}
