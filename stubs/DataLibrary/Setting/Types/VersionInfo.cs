// Stand-in for the maker's DataLibrary version information: the model of the card now open.
namespace DataLibrary.Setting.Types
{
    /// <summary>
    /// バージョン情報
    /// </summary>
    public static class VersionInfo
    {
        /// <summary>
        /// 現在のモデル
        /// </summary>
        public static CommonConst.DALVADEXModel dalvadexModel = CommonConst.DALVADEXModel.None;
    }
}
