// Stand-in for the maker's DataLibrary terminal type: which kind of unit recorded a trip.
namespace DataLibrary
{
    /// <summary>
    /// 端末種別 (values as the program's DEVICETYPE_ALLINONE / DEVICETYPE_SEPARATE)
    /// </summary>
    public enum TerminalType
    {
        AllInOne = 0,
        Front = 1,
    }
}
