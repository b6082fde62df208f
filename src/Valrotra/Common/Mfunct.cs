namespace Valrotra.Common {
    /// <summary>The piece of work that <see cref="Measurement.Measure"/> times.</summary>
    public delegate void Mfunct();
}
