using System.Globalization;
using System.IO;
using UnityEngine;

namespace Velnotia.CrossPromo {
    /// <summary>
    /// Helpers of the cross promo: where the downloaded icon of the promoted app is kept, the
    /// sprite made from it, and the descriptor's "#RRGGBB" colours.
    /// </summary>
    public static class Utils {
        private const string IMAGE_FILE = "crosspromo_icon.png";

        /// <summary>
        /// The file the promo icon is written to, in a writable folder of its own under the
        /// system's temporary folder (the engine stand-in has no persistent data path).
        /// </summary>
        public static string GetImagePath () {
            string folder = Path.Combine (Path.GetTempPath (), "CrossPromo");
            Directory.CreateDirectory (folder);
            return Path.Combine (folder, IMAGE_FILE);
        }

        /// <summary>
        /// A sprite of the saved icon, or null when no icon has been saved.
        /// </summary>
        public static Sprite GetPromoSprite () {
            string path = GetImagePath ();
            if (!File.Exists (path)) {
                return null;
            }
            // The engine stand-in has no textures, so the sprite only carries the icon's name.
            Sprite sprite = new Sprite ();
            sprite.name = Path.GetFileNameWithoutExtension (path);
            return sprite;
        }

        /// <summary>
        /// "#RRGGBB" or "#RRGGBBAA" (the '#' optional) as a Color; white when the text is not a
        /// colour.
        /// </summary>
        public static Color HexStrToColor (string hex) {
            if (string.IsNullOrEmpty (hex)) {
                return Color.white;
            }
            hex = hex.Trim ().TrimStart ('#');
            if (hex.Length != 6 && hex.Length != 8) {
                return Color.white;
            }
            uint value;
            if (!uint.TryParse (hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value)) {
                return Color.white;
            }
            if (hex.Length == 6) {
                value = (value << 8) | 0xFF;
            }
            float r = ((value >> 24) & 0xFF) / 255f;
            float g = ((value >> 16) & 0xFF) / 255f;
            float b = ((value >> 8) & 0xFF) / 255f;
            float a = (value & 0xFF) / 255f;
            return new Color (r, g, b, a);
        }
    }
}
