/*
 * Loads four embedded font resources into one private font collection when the type is first used,
 * and hands out Font objects from it by family name. The static constructor writes each resource
 * byte array to a randomly named file under CommonConst.DIR_PATH_FONT and registers that file with
 * the collection. The getters scan the collection's families for an exact name. Each one-argument
 * getter forwards to its two-argument form with a fixed style.
 */
using System.Drawing;
using System.Drawing.Text;
using System.IO;

using SportsDriveRecorder.Const;
using SportsDriveRecorder.Properties;

namespace SportsDriveRecorder.Util
{
    internal class FontUtil
    {
        /// <summary>
        /// Shared by every getter; the static constructor fills it once and nothing clears it.
        /// </summary>
        private static PrivateFontCollection pfc;

        /// <summary>
        /// Runs once before the first use of any member; if writing or adding a font fails, the
        /// type initializer throws and FontUtil cannot be used for the rest of the run.
        /// </summary>
        static FontUtil()
        {
            pfc = new System.Drawing.Text.PrivateFontCollection();
            AddFontCollection(Resources.Eurostile);
            AddFontCollection(Resources.Eurostile_Bold);
            AddFontCollection(Resources.Eurostile_Extended);
            AddFontCollection(Resources.Eurostile_Normal);
        }

        /// <summary>
        /// Eurostileフォントを取得
        /// </summary>
        /// <param name="emSize"></param>
        /// <returns></returns>
        public static Font GetFontEurostile(float emSize)
        {
            return GetFontEurostile(emSize, FontStyle.Regular);
        }

        /// <summary>
        /// Eurostileフォントを取得
        /// </summary>
        /// <param name="emSize"></param>
        /// <param name="fontStyle"></param>
        /// <returns></returns>
        public static Font GetFontEurostile(float emSize, FontStyle fontStyle)
        {
            Font font = null;

            // Matches the family name exactly; when no family has it, null is returned, so callers
            // must handle null. Each returned Font is a new object that the caller owns and
            // disposes.
            foreach (FontFamily item in pfc.Families)
            {
                if (item.Name == "Eurostile")
                {
                    // emSize is taken in points.
                    font = new Font(item, emSize, fontStyle, GraphicsUnit.Point);
                    break;
                }
            }

            return font;
        }

        /// <summary>
        /// Eurostile-Boldフォントを取得
        /// </summary>
        /// <param name="emSize"></param>
        /// <returns></returns>
        public static Font GetFontEurostileBold(float emSize)
        {
            return GetFontEurostileBold(emSize, FontStyle.Regular);
        }

        /// <summary>
        /// Eurostile-Boldフォントを取得
        /// </summary>
        /// <param name="emSize"></param>
        /// <param name="fontStyle"></param>
        /// <returns></returns>
        public static Font GetFontEurostileBold(float emSize, FontStyle fontStyle)
        {
            Font font = null;

            foreach (FontFamily item in pfc.Families)
            {
                if (item.Name == "Eurostile-Bold")
                {
                    font = new Font(item, emSize, fontStyle, GraphicsUnit.Point);
                    break;
                }
            }

            return font;
        }

        /// <summary>
        /// Eurostile-BoldItaricフォントを取得
        /// </summary>
        /// <param name="emSize"></param>
        /// <returns></returns>
        public static Font GetFontEurostileBoldItalic(float emSize)
        {
            // Defaults to FontStyle.Italic and, like the two-argument form, looks up the
            // Eurostile-Bold family.
            return GetFontEurostileBoldItalic(emSize, FontStyle.Italic);
        }

        /// <summary>
        /// Eurostile-BoldItaricフォントを取得
        /// </summary>
        /// <param name="emSize"></param>
        /// <param name="fontStyle"></param>
        /// <returns></returns>
        public static Font GetFontEurostileBoldItalic(float emSize, FontStyle fontStyle)
        {
            Font font = null;

            foreach (FontFamily item in pfc.Families)
            {
                // Same family as GetFontEurostileBold; the italic look comes only from the
                // fontStyle argument.
                if (item.Name == "Eurostile-Bold")
                {
                    font = new Font(item, emSize, fontStyle, GraphicsUnit.Point);
                    break;
                }
            }

            return font;
        }

        /// <summary>
        /// Eurostile Extendedフォントを取得
        /// </summary>
        /// <param name="emSize"></param>
        /// <returns></returns>
        public static Font GetFontEurostileExtended(float emSize)
        {
            return GetFontEurostileExtended(emSize, FontStyle.Regular);
        }

        /// <summary>
        /// Eurostile Extendedフォントを取得
        /// </summary>
        /// <param name="emSize"></param>
        /// <param name="fontStyle"></param>
        /// <returns></returns>
        public static Font GetFontEurostileExtended(float emSize, FontStyle fontStyle)
        {
            Font font = null;

            foreach (FontFamily item in pfc.Families)
            {
                // This family name contains a space, while the Bold and Normal lookups use a
                // hyphen.
                if (item.Name == "Eurostile Extended")
                {
                    font = new Font(item, emSize, fontStyle, GraphicsUnit.Point);
                    break;
                }
            }

            return font;
        }

        /// <summary>
        /// Eurostile Normalフォントを取得
        /// </summary>
        /// <param name="emSize"></param>
        /// <returns></returns>
        public static Font GetFontEurostileNormal(float emSize)
        {
            return GetFontEurostileNormal(emSize, FontStyle.Regular);
        }

        /// <summary>
        /// Eurostile Normalフォントを取得
        /// </summary>
        /// <param name="emSize"></param>
        /// <param name="fontStyle"></param>
        /// <returns></returns>
        public static Font GetFontEurostileNormal(float emSize, FontStyle fontStyle)
        {
            Font font = null;

            foreach (FontFamily item in pfc.Families)
            {
                // Matches the family registered from Resources.Eurostile_Normal only if the font
                // reports exactly this name.
                if (item.Name == "Eurostile-Normal")
                {
                    font = new Font(item, emSize, fontStyle, GraphicsUnit.Point);
                    break;
                }
            }

            return font;
        }

        /// <summary>
        /// 実ファイルからリソースファイル読込
        /// </summary>
        /// <param name="fontBuf"></param>
        private static void AddFontCollection(byte[] fontBuf)
        {
            //フォントフォルダを作成
            Directory.CreateDirectory(CommonConst.DIR_PATH_FONT);

            //ファイルを作成
            string filePath = FileUtil.CombinePath(CommonConst.DIR_PATH_FONT, Path.GetRandomFileName());
            // AddFontFile takes a path, so the bytes are written to disk first; with a random
            // name, every type initialization writes four new files instead of reusing earlier
            // ones.
            File.WriteAllBytes(filePath, fontBuf);
            
            //フォントの追加
            pfc.AddFontFile(filePath);
        }
    }
}
