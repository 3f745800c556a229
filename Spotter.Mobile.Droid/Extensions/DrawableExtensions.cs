/*
 * Recolors drawables in place from one base color, giving a second layer or state a darker shade
 * of it. Each overload that takes a storage key resolves the key-value storage service through App
 * and parses the stored string with Color.ParseColor. It then calls its Color overload. Those
 * overloads cast the drawable to the structure they expect: a layer list holding ColorDrawable or
 * GradientDrawable layers, or a state container whose first child is a layer list. They then set
 * colors on particular layers by id or index, and every darker shade comes from GetDarkerColor.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Torvevik.Core.Mobile.Common.PlatformServices;

namespace Spotter.Mobile.Droid.Extensions
{
    public static class DrawableExtensions
    {
        public static void SetColor(this Drawable item, int? resourceId, int? darkerResourceId, string storageKey)
        {
            var storage = App.Resolve<IKeyValueStorageService>();
            // The stored value must be a color string Color.ParseColor accepts, such as "#3366CC";
            // ParseColor throws otherwise.
            item.SetColor(resourceId, darkerResourceId, Color.ParseColor(storage.GetByKey(storageKey)));

        }

        /// <summary>
        /// item must be a LayerDrawable whose addressed layers are ColorDrawables, or a cast
        /// throws. A null id skips that layer, so either the base or the darker layer can be
        /// recolored alone.
        /// </summary>
        public static void SetColor(this Drawable item, int? resourceId, int? darkerResourceId, Color color)
        {
            var darkerColor = GetDarkerColor(color);

            //Get our backdround's layers
            var background = (LayerDrawable) item;

            //Access a child layer using its id
            if (resourceId.HasValue)
                ((ColorDrawable)background.FindDrawableByLayerId(resourceId.Value)).Color = color;

            if (darkerResourceId.HasValue)
                ((ColorDrawable)background.FindDrawableByLayerId(darkerResourceId.Value)).Color = darkerColor;
        }

        public static void SetButtonColor(this Drawable item, int? resourceId, int? darkerResourceId, string storageKey)
        {
            var storage = App.Resolve<IKeyValueStorageService>();
            item.SetButtonColor(resourceId, darkerResourceId, Color.ParseColor(storage.GetByKey(storageKey)));

        }

        /// <summary>
        /// Same layer-by-id scheme as SetColor, but the layers must be GradientDrawable shapes,
        /// which are colored through SetColor instead of the Color property.
        /// </summary>
        public static void SetButtonColor(this Drawable item, int? resourceId, int? darkerResourceId, Color color)
        {
            var darkerColor = GetDarkerColor(color);

            //Get our backdround's layers
            var background = (LayerDrawable)item;

            //Access a child layer using its id
            if (resourceId.HasValue)
            {
                GradientDrawable btnColor = (GradientDrawable) background.FindDrawableByLayerId(resourceId.Value);
                btnColor.SetColor(color);
            }

            if (darkerResourceId.HasValue)
            {
                GradientDrawable btnDarkerColor = (GradientDrawable) background.FindDrawableByLayerId(darkerResourceId.Value);
                btnDarkerColor.SetColor(darkerColor);
            }
        }

        public static void SetOptionButtonColor(this Drawable item, string storageKey)
        {
            var storage = App.Resolve<IKeyValueStorageService>();
            item.SetOptionButtonColor(Color.ParseColor(storage.GetByKey(storageKey)));

        }

        public static void SetOptionButtonColor(this Drawable item, Color color)
        {
            // The constant state must be a DrawableContainerState. Its child 0 must be a layer
            // list with two GradientDrawable layers, and child 1 a GradientDrawable outline.
            DrawableContainer.DrawableContainerState drawableContainer = (DrawableContainer.DrawableContainerState) item.GetConstantState();
            var children = drawableContainer.GetChildren();

            var layer = (LayerDrawable) children[0];
            GradientDrawable defaultOutLine = (GradientDrawable) children[1];
            // Draws the outline as a 1-pixel stroke in the base color.
            defaultOutLine.SetStroke(1, color);

            GradientDrawable unpressedLayer = (GradientDrawable) layer.GetDrawable(0);
            var darkerColor = GetDarkerColor(color);
            // Layer 0 takes the darker shade and layer 1 the base color.
            unpressedLayer.SetColor(darkerColor);

            GradientDrawable pressedLayer = (GradientDrawable)layer.GetDrawable(1);
            pressedLayer.SetColor(color);
        }

        public static void SetDisablableButtonColor(this Drawable item, string storageKey)
        {
            var storage = App.Resolve<IKeyValueStorageService>();
            item.SetDisablableButtonColor(Color.ParseColor(storage.GetByKey(storageKey)));

        }

        public static void SetDisablableButtonColor(this Drawable item, Color color)
        {
            
            // Same layout as SetOptionButtonColor without the outline child; only the two layers
            // of child 0 are recolored.
            DrawableContainer.DrawableContainerState drawableContainer = (DrawableContainer.DrawableContainerState)item.GetConstantState();

            var children = drawableContainer.GetChildren();
            var layer = (LayerDrawable)children[0];

            var unpressedLayer = (GradientDrawable) layer.GetDrawable(0);
            var darkerColor = GetDarkerColor(color);
            unpressedLayer.SetColor(darkerColor);

            var pressedLayer = (GradientDrawable)layer.GetDrawable(1);
            pressedLayer.SetColor(color);
        }

        public static void SetColor(this Drawable item, Color color)
        {
            var colorDrawable = (ColorDrawable) item;
            colorDrawable.Color = color;
        }

        /// <summary>
        /// Lowers the HSV value by 0.15 and keeps hue and saturation. For example, a value of 0.80
        /// becomes 0.65. The result from HSVToColor is fully opaque, so any alpha in the input is
        /// dropped.
        /// </summary>
        private static Color GetDarkerColor(Color color)
        {
            var hsv = new float[3];
            Color.ColorToHSV(color, hsv);
            hsv[2] = hsv[2] - 0.15f;

            return Color.HSVToColor(hsv);
        }
    }
}
