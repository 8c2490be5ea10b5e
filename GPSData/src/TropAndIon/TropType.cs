namespace TropAndIon
{
    /// <summary>
    /// Troposphere delay model.
    /// </summary>
    public enum TropType
    {
        None = 0,
        Hopfield = 1,
        Saastamoinen = 2
    }
}
