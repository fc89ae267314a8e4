/*
 * Defines three FHParam subclasses that turn the text of an XML element into a property value.
 * FHItemParam only stores an item index from SetValue(string). FHXmlItemLoader.Load later resolves
 * that index and passes the item to SetValue(FHItem). FHPoint3DListParam and FHColorParam parse
 * comma-separated numbers under the invariant culture, then pass the result to InternalSetValue.
 */
using ElmeBex.Geometry;
using ElmeBex.Globalisation;
using ElmeBex.Quality;
using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace ElmeBex.SceneGraph
{
    public class FHItemParam : FHParam
    {
        private int mItemIndex;

        public FHItemParam(string inName, Object inOwner, System.Reflection.PropertyInfo inPropertyInfo = null) : base(inName, inOwner, inPropertyInfo)
        {
            // -1 means no item. Load skips any index outside the loaded list.
            mItemIndex = -1;
        }

        public override void SetValue(String inValueStr)
        {
            // TryParse writes 0 when it fails, so the index is reset to -1 rather than left
            // pointing at the first item.
            if (!int.TryParse(inValueStr, out mItemIndex))
            {
                mItemIndex = -1;
            }
        }

        public int ItemIndex
        {
            get
            {
                return mItemIndex;
            }
        }

        public void SetValue(FHItem inValue)
        {
            // The item is assigned only when a property is bound and its type accepts the item.
            // Otherwise the call does nothing.
            if (PropertyInfo != null 
                && PropertyInfo.PropertyType.IsAssignableFrom(inValue.GetType()))
            {
                InternalSetValue(inValue);
            }
        }
    }

    public class FHPoint3DListParam : FHParam
    {
        public FHPoint3DListParam(string inName, Object inOwner, System.Reflection.PropertyInfo inPropertyInfo = null) : base(inName, inOwner, inPropertyInfo)
        {
        }

        public override void SetValue(String inValueStr)
        {
            var previousCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // Under the invariant culture, "." is the decimal separator, which leaves "," free to
            // separate values.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("");

            List<FH3DPoint> values = new List<FH3DPoint>();
            var shapePoints = inValueStr.Split(',');

            // Values are taken three at a time. "1,2,3,4,5" gives one point (1,2,3) and drops the
            // trailing "4,5". A triple with any unparsable field is skipped.
            for (int i = 0; i + 2 < shapePoints.Length; i += 3)
            {
                double x = 0;
                double y = 0;
                double z = -1;
                if (double.TryParse(shapePoints[i], out x)
                    && double.TryParse(shapePoints[i + 1], out y)
                    && double.TryParse(shapePoints[i + 2], out z))
                {
                    values.Add(new FH3DPoint(x, y, z));
                }
            }
            InternalSetValue(values);

            System.Threading.Thread.CurrentThread.CurrentCulture = previousCulture;
        }
    }

    public class FHColorParam : FHParam
    {
        public FHColorParam(string inName, Object inOwner, System.Reflection.PropertyInfo inPropertyInfo = null) : base(inName, inOwner, inPropertyInfo)
        {
        }

        public override void SetValue(String inValueStr)
        {
            var previousCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("");

            Color retColor = new Color();

            var shapePoints = inValueStr.Split(',');
            // Any count other than four fields, or any unparsable field, leaves the default Color
            // with every channel 0.
            if (shapePoints.Length == 4)
            {
                double x = 0;
                double y = 0;
                double z = -1;
                double a = -1;
                if (double.TryParse(shapePoints[0], out x)
                    && double.TryParse(shapePoints[1], out y)
                    && double.TryParse(shapePoints[2], out z)
                    && double.TryParse(shapePoints[3], out a))
                {
                    // The text order is R,G,B,A in the range 0 to 1, while FromArgb takes alpha
                    // first. "1,0.5,0,1" gives A=255, R=255, G=127, B=0, because the cast
                    // truncates 127.5.
                    retColor = System.Windows.Media.Color.FromArgb((byte)(a * 255), (byte)(x * 255), (byte)(y * 255), (byte)(z * 255));
                }
            }
            InternalSetValue(retColor);

            System.Threading.Thread.CurrentThread.CurrentCulture = previousCulture;
        }
    }
}
