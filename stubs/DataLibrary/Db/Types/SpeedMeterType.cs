// Stand-in for the maker's DataLibrary speed meter setting.
namespace DataLibrary.Db.Types
{
    /// <summary>
    /// 速度メーター種別. The km/h round meter goes by three names; any other value means MPH.
    /// </summary>
    public enum SpeedMeterType
    {
        KM = 0,
        KmH = KM,
        RoundMeter = KM,
    }
}
