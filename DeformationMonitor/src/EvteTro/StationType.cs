/*
 * Lists the station kinds; most take implicit values, while four are assigned explicitly.
 */
namespace EvteTro
{
    /// <summary>
    /// 站点类型...
    /// </summary>
    public enum StationType
    {
        GPSBase, GPSMonitor, WaterLevel, PhreaticLine, Rainfall, InterMove, Seepage, DrySand, WaterLevelDrySand = -1, Fissure = 10, Video = 1000, UnKnownType = 0x1986
    };
}
