namespace GPSData
{
    /// <summary>
    /// Kind of observation file an ObsFileHeader was read from.
    /// </summary>
    public enum ObsFileType
    {
        Unknown = 0,
        Rinex = 1,
        Binary = 2
    }
}
