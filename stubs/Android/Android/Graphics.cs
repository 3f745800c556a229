// Stands in for Android.Graphics and Android.Graphics.Drawables of Xamarin.Android's Mono.Android: colours,
// typefaces, matrices, bitmaps (decoded, scaled and encoded for real with SkiaSharp) with a canvas and paint
// that draw lines on them, and drawables: colours, shapes, layer lists and selectors as the app's
// Resources/drawable files give them, each showing its colour on the device's screen. No Android.Graphics.Path here: the app's files mean System.IO.Path.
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

        internal uint Argb => argb;

        /// <summary>
        /// #RRGGBB, as the device's screen shows a colour.
        /// </summary>
        internal string Rgb => $"#{argb & 0xFFFFFF:X6}";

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

        /// <summary>
        /// Frees the pixels.
        /// </summary>
        public void Recycle() => Image.Dispose();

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

        /// <summary>
        /// A new bitmap, transparent, of that size.
        /// </summary>
        public static Bitmap CreateBitmap(int width, int height, Config config) => new Bitmap(new SKBitmap(width, height));

        /// <summary>
        /// The whole of src drawn at the given size.
        /// </summary>
        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter)
        {
            var matrix = new Matrix();
            matrix.PostScale((float)dstWidth / src.Width, (float)dstHeight / src.Height);
            return CreateBitmap(src, 0, 0, src.Width, src.Height, matrix, filter);
        }

        public sealed class Config : Java.Lang.Object
        {
            private Config()
            {
            }

            public static Config Argb8888 { get; } = new Config();
        }

        public sealed class CompressFormat : Java.Lang.Object
        {
            private CompressFormat(SKEncodedImageFormat format)
            {
                Format = format;
            }

            public static CompressFormat Png { get; } = new CompressFormat(SKEncodedImageFormat.Png);

            public static CompressFormat Jpeg { get; } = new CompressFormat(SKEncodedImageFormat.Jpeg);

            internal SKEncodedImageFormat Format { get; }
        }
    }

    /// <summary>
    /// A round-capped stroke of the colour and width.
    /// </summary>
    public class Paint : Java.Lang.Object
    {
        public virtual Color Color { get; set; } = Color.Black;

        public virtual float StrokeWidth { get; set; }

        internal SKPaint ToSkia() => new SKPaint
        {
            Color = new SKColor(Color.Argb),
            StrokeWidth = StrokeWidth,
            Style = SKPaintStyle.Stroke,
            StrokeCap = SKStrokeCap.Round,
            IsAntialias = true
        };
    }

    /// <summary>
    /// Draws on a bitmap.
    /// </summary>
    public class Canvas : Java.Lang.Object
    {
        private readonly SKCanvas canvas;

        public Canvas(Bitmap bitmap)
        {
            canvas = new SKCanvas(bitmap.Image);
        }

        public void DrawColor(Color color)
        {
            canvas.Clear(new SKColor(color.Argb));
            canvas.Flush();
        }

        public void DrawLine(float startX, float startY, float stopX, float stopY, Paint paint)
        {
            using (var skia = paint.ToSkia())
            {
                canvas.DrawLine(startX, startY, stopX, stopY, skia);
            }

            canvas.Flush();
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
    /// A drawable with nothing to show; the others show their colour on the device's screen.
    /// </summary>
    public class Drawable : Java.Lang.Object
    {
        public virtual ConstantState GetConstantState() => null;

        /// <summary>
        /// The colour shown on a view that is enabled or not, or null for none.
        /// </summary>
        internal virtual string Shown(bool enabled) => null;

        public abstract class ConstantState : Java.Lang.Object
        {
        }
    }

    public class ColorDrawable : Drawable
    {
        public virtual Color Color { get; set; }

        internal override string Shown(bool enabled) => Color.Rgb;
    }

    /// <summary>
    /// A &lt;shape&gt;: its solid colour, and the colour of its outline when it has one.
    /// </summary>
    public class GradientDrawable : Drawable
    {
        private Color? color;
        private Color? stroke;

        public virtual void SetColor(Color argb) => color = argb;

        public virtual void SetStroke(int width, Color color) => stroke = color;

        internal override string Shown(bool enabled) =>
            color == null && stroke == null ? null : (color?.Rgb ?? "none") + (stroke == null ? "" : " outline " + stroke.Value.Rgb);
    }

    /// <summary>
    /// A &lt;layer-list&gt;: its layers from the bottom up, each with the id of its item (0 for none).
    /// </summary>
    public class LayerDrawable : Drawable
    {
        private readonly Drawable[] layers;
        private readonly int[] ids;

        internal LayerDrawable(Drawable[] layers, int[] ids)
        {
            this.layers = layers;
            this.ids = ids;
        }

        public virtual Drawable FindDrawableByLayerId(int id) => Array.IndexOf(ids, id) is var i && i >= 0 ? layers[i] : null;

        public virtual Drawable GetDrawable(int index) => layers[index];

        internal override string Shown(bool enabled) => string.Join("/", Array.ConvertAll(layers, x => x.Shown(enabled) ?? "none"));
    }

    public class DrawableContainer : Drawable
    {
        public class DrawableContainerState : ConstantState
        {
            private readonly Drawable[] children;

            internal DrawableContainerState(Drawable[] children)
            {
                this.children = children;
            }

            public virtual Drawable[] GetChildren() => children;
        }
    }

    /// <summary>
    /// A &lt;selector&gt;: shows the first item whose android:state_enabled (if it has one) matches the view.
    /// </summary>
    public class StateListDrawable : DrawableContainer
    {
        private readonly DrawableContainerState state;
        private readonly bool?[] enabledStates;

        internal StateListDrawable(Drawable[] children, bool?[] enabledStates)
        {
            state = new DrawableContainerState(children);
            this.enabledStates = enabledStates;
        }

        public override ConstantState GetConstantState() => state;

        internal override string Shown(bool enabled)
        {
            var i = Array.FindIndex(enabledStates, x => x == null || x == enabled);
            return i < 0 ? null : state.GetChildren()[i].Shown(enabled);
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
