// Stands in for Android.Graphics and Android.Graphics.Drawables of Xamarin.Android's Mono.Android: colours,
// typefaces, matrices and bitmaps (decoded, scaled and encoded for real with SkiaSharp), and drawables, which
// are blank placeholders on this device. No Android.Graphics.Path here: the app's files mean System.IO.Path.
using System;
using System.IO;
using SkiaSharp;

namespace Android.Graphics
{
    public struct Color
    {
        private readonly uint argb;

        private Color(uint argb)
        {
            this.argb = argb;
        }

        public static Color Black => new Color(0xFF000000);

        public static Color White => new Color(0xFFFFFFFF);

        /// <summary>
        /// #RRGGBB or #AARRGGBB.
        /// </summary>
        public static Color ParseColor(string colorString)
        {
            if (colorString != null && colorString.StartsWith("#") && (colorString.Length == 7 || colorString.Length == 9)
                && uint.TryParse(colorString.Substring(1), System.Globalization.NumberStyles.HexNumber, null, out var value))
            {
                return new Color(colorString.Length == 7 ? value | 0xFF000000 : value);
            }

            throw new ArgumentException("Unknown color");
        }

        /// <summary>
        /// Hue in degrees [0, 360), saturation and value in [0, 1].
        /// </summary>
        public static void ColorToHSV(Color color, float[] hsv)
        {
            float r = (color.argb >> 16 & 0xFF) / 255f, g = (color.argb >> 8 & 0xFF) / 255f, b = (color.argb & 0xFF) / 255f;
            var max = Math.Max(r, Math.Max(g, b));
            var delta = max - Math.Min(r, Math.Min(g, b));
            var hue = delta == 0 ? 0 : max == r ? 60 * ((g - b) / delta % 6) : max == g ? 60 * ((b - r) / delta + 2) : 60 * ((r - g) / delta + 4);
            hsv[0] = hue < 0 ? hue + 360 : hue;
            hsv[1] = max == 0 ? 0 : delta / max;
            hsv[2] = max;
        }

        /// <summary>
        /// An opaque colour; saturation and value are clamped to [0, 1].
        /// </summary>
        public static Color HSVToColor(float[] hsv)
        {
            var h = (hsv[0] % 360 + 360) % 360 / 60;
            var s = Math.Clamp(hsv[1], 0, 1);
            var v = Math.Clamp(hsv[2], 0, 1);
            var c = v * s;
            var x = c * (1 - Math.Abs(h % 2 - 1));
            var (r, g, b) = h < 1 ? (c, x, 0f) : h < 2 ? (x, c, 0f) : h < 3 ? (0f, c, x) : h < 4 ? (0f, x, c) : h < 5 ? (x, 0f, c) : (c, 0f, x);
            uint Channel(float part) => (uint)Math.Round((part + v - c) * 255);
            return new Color(0xFF000000 | Channel(r) << 16 | Channel(g) << 8 | Channel(b));
        }

        public override string ToString() => $"#{argb:X8}";
    }

    public enum TypefaceStyle
    {
        Normal = 0
    }

    /// <summary>
    /// Fonts are not drawn on this device, so a typeface holds nothing.
    /// </summary>
    public class Typeface : Java.Lang.Object
    {
#pragma warning disable CS0169, CS0649
        // Java's static fields, which apps replace by reflection to change the default fonts.
        private static Typeface MONOSPACE;
        private static Typeface SANS_SERIF;
#pragma warning restore CS0169, CS0649

        private Typeface()
        {
        }

        public static Typeface Default { get; } = new Typeface();

        public static Typeface CreateFromAsset(Content.Res.AssetManager mgr, string path) => new Typeface();
    }

    public class Matrix : Java.Lang.Object
    {
        internal float ScaleX = 1;
        internal float ScaleY = 1;

        public bool PostScale(float sx, float sy)
        {
            ScaleX *= sx;
            ScaleY *= sy;
            return true;
        }
    }

    public sealed class Bitmap : Java.Lang.Object
    {
        internal readonly SKBitmap Image;

        internal Bitmap(SKBitmap image)
        {
            Image = image;
        }

        public int Width => Image.Width;

        public int Height => Image.Height;

        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            using (var image = SKImage.FromBitmap(Image))
            using (var data = image.Encode(format.Format, quality))
            {
                if (data == null)
                {
                    return false;
                }

                data.SaveTo(stream);
                return true;
            }
        }

        /// <summary>
        /// The (x, y, width, height) part of source, scaled by the matrix (null for none).
        /// </summary>
        public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height, Matrix m, bool filter)
        {
            var w = Math.Max(1, (int)Math.Round(width * (m?.ScaleX ?? 1)));
            var h = Math.Max(1, (int)Math.Round(height * (m?.ScaleY ?? 1)));
            var result = new SKBitmap(w, h);
            using (var canvas = new SKCanvas(result))
            using (var paint = new SKPaint { FilterQuality = filter ? SKFilterQuality.Medium : SKFilterQuality.None })
            {
                canvas.DrawBitmap(source.Image, SKRect.Create(x, y, width, height), SKRect.Create(0, 0, w, h), paint);
            }

            return new Bitmap(result);
        }

        public sealed class CompressFormat : Java.Lang.Object
        {
            private CompressFormat(SKEncodedImageFormat format)
            {
                Format = format;
            }

            public static CompressFormat Png { get; } = new CompressFormat(SKEncodedImageFormat.Png);

            internal SKEncodedImageFormat Format { get; }
        }
    }

    public class BitmapFactory : Java.Lang.Object
    {
        /// <summary>
        /// Null when the file is missing or not an image.
        /// </summary>
        public static Bitmap DecodeFile(string pathName) => DecodeFile(pathName, null);

        public static Bitmap DecodeFile(string pathName, Options opts) => File.Exists(pathName) ? Decode(File.ReadAllBytes(pathName), opts) : null;

        public static Bitmap DecodeByteArray(byte[] data, int offset, int length) => Decode(data.AsSpan(offset, length).ToArray(), null);

        /// <summary>
        /// With InJustDecodeBounds only the size is read (into OutWidth/OutHeight) and null returned; InSampleSize
        /// (rounded down to a power of two) shrinks both sides by that factor.
        /// </summary>
        private static Bitmap Decode(byte[] bytes, Options opts)
        {
            using (var data = SKData.CreateCopy(bytes))
            using (var codec = SKCodec.Create(data))
            {
                if (codec == null)
                {
                    return null;
                }

                if (opts != null && opts.InJustDecodeBounds)
                {
                    opts.OutWidth = codec.Info.Width;
                    opts.OutHeight = codec.Info.Height;
                    return null;
                }

                var image = SKBitmap.Decode(codec);
                var sample = 1;
                while (sample * 2 <= (opts?.InSampleSize ?? 1))
                {
                    sample *= 2;
                }

                if (sample > 1)
                {
                    var scaled = image.Resize(new SKImageInfo(Math.Max(1, image.Width / sample), Math.Max(1, image.Height / sample)), SKFilterQuality.Medium);
                    image.Dispose();
                    image = scaled;
                }

                if (opts != null)
                {
                    opts.OutWidth = image.Width;
                    opts.OutHeight = image.Height;
                }

                return new Bitmap(image);
            }
        }

        public class Options : Java.Lang.Object
        {
            public bool InJustDecodeBounds { get; set; }

            public int InSampleSize { get; set; }

            public int OutHeight { get; set; }

            public int OutWidth { get; set; }
        }
    }
}

namespace Android.Graphics.Drawables
{
    /// <summary>
    /// A blank drawable: the device draws nothing.
    /// </summary>
    public class Drawable : Java.Lang.Object
    {
        public virtual ConstantState GetConstantState() => null;

        public abstract class ConstantState : Java.Lang.Object
        {
        }
    }

    public class ColorDrawable : Drawable
    {
        public virtual Color Color { get; set; }
    }

    public class GradientDrawable : Drawable
    {
        private Color color;
        private Color stroke;

        public virtual void SetColor(Color argb) => color = argb;

        public virtual void SetStroke(int width, Color color) => stroke = color;
    }

    public class LayerDrawable : Drawable
    {
        private readonly Drawable[] layers = new Drawable[0];
        private readonly int[] ids = new int[0];

        public virtual Drawable FindDrawableByLayerId(int id) => Array.IndexOf(ids, id) is var i && i >= 0 ? layers[i] : null;

        public virtual Drawable GetDrawable(int index) => layers[index];
    }

    public class DrawableContainer : Drawable
    {
        public class DrawableContainerState : ConstantState
        {
            private readonly Drawable[] children = new Drawable[0];

            public virtual Drawable[] GetChildren() => children;
        }
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(string filepath)
        {
            Bitmap = BitmapFactory.DecodeFile(filepath);
        }

        public Bitmap Bitmap { get; }
    }
}
