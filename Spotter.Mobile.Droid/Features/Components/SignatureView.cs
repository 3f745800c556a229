using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace Spotter.Mobile.Droid.Features.Components
{
    /// <summary>
    /// The surface a signature is drawn on with a finger: it keeps each stroke's points and renders
    /// them, black on white, to a bitmap of ImageWidth x ImageHeight.
    /// </summary>
    public class SignatureView : View
    {
        public const int ImageWidth = 600;
        public const int ImageHeight = 200;

        private readonly List<List<(float X, float Y)>> strokes = new List<List<(float X, float Y)>>();

        public SignatureView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public bool IsBlank => !strokes.Any();

        /// <summary>
        /// A touch down starts a stroke; moves and the lift continue it.
        /// </summary>
        public override bool OnTouchEvent(MotionEvent e)
        {
            if (e.Action == MotionEventActions.Down)
            {
                strokes.Add(new List<(float X, float Y)>());
            }

            strokes.Last().Add((e.GetX(), e.GetY()));
            return true;
        }

        public Bitmap GetImage()
        {
            var bitmap = Bitmap.CreateBitmap(ImageWidth, ImageHeight, Bitmap.Config.Argb8888);
            var canvas = new Canvas(bitmap);
            canvas.DrawColor(Color.White);
            var paint = new Paint { Color = Color.Black, StrokeWidth = 4 };
            foreach (var stroke in strokes)
            {
                for (var i = 1; i < stroke.Count; i++)
                {
                    canvas.DrawLine(stroke[i - 1].X, stroke[i - 1].Y, stroke[i].X, stroke[i].Y, paint);
                }
            }

            return bitmap;
        }
    }
}
