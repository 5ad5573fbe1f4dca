// Stand-in for Mono.Android's Android.Graphics (Color, Drawables, Drawables.Shapes), Android.Util.IAttributeSet and
// Android.Views.Animations: plain values, nothing is drawn.
using System;
using System.Globalization;

namespace Android.Graphics
{
    public struct Color
    {
        readonly uint _argb;

        public Color(int argb)
        {
            _argb = (uint)argb;
        }

        /// <summary>Parses "#RRGGBB" or "#AARRGGBB".</summary>
        public static Color ParseColor(string text)
        {
            var hex = text?.Trim().TrimStart('#') ?? throw new ArgumentException("Unknown color");
            var value = uint.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            return new Color((int)(hex.Length <= 6 ? value | 0xff000000 : value));
        }

        public override string ToString() => "#" + _argb.ToString("X8");
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
    }
}

namespace Android.Graphics.Drawables.Shapes
{
    public abstract class Shape : Java.Lang.Object
    {
    }
}

namespace Android.Util
{
    /// <summary>The attributes of a view's element in a layout file, by local name (android: prefix left off).</summary>
    public interface IAttributeSet
    {
        string GetAttributeValue(string ns, string name);
    }
}

namespace Android.Views.Animations
{
    public class Animation : Java.Lang.Object
    {
    }
}
