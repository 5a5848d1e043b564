// Stand-in for the maker's DataLibrary record type: what kind of recording a file is read as.
namespace DataLibrary.Pictures.Types
{
    /// <summary>
    /// 記録種別
    /// </summary>
    public enum RecType
    {
        MOVE,
    }
}
