namespace Valrotra.Common.Forms {
    /// <summary>Where a wait window stands against its owner.</summary>
    public enum eWindowLocation {
        center,
        topRight,
        bottomLeft
    }
}
