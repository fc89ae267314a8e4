/*
 * Shader item that holds a diffuse colour, exposed to the XML loader as the "diffuse_color"
 * parameter, and builds WPF diffuse materials from it. CreateMaterial builds the normal,
 * highlighted and selected materials together on its first call and caches them. Colour changes
 * made after that do not reach the materials.
 */
using System.Windows.Media;

namespace ElmeBex.SceneGraph
{
    public class FHShaderItem : FHItem
    {        
        private Color mColor;

        public Color Color
        {
            get { return mColor; }
            set { mColor = value; }
        }

        public System.Windows.Media.Media3D.Material mMaterial;

        public System.Windows.Media.Media3D.Material mHilightedMaterial;

        public System.Windows.Media.Media3D.Material mSelectedMaterial;

        public FHShaderItem() : base()
        {
            Color = Color.FromRgb(150, 120, 90);

            // Every construction calls FHItem.RegisterItemType for "shader". FHXmlItemLoader
            // creates one of these so the type name is registered before loading.
            FHItem.RegisterItemType("shader", typeof(FHShaderItem));
            Parameters.Add(new FHColorParam("diffuse_color", this, typeof(FHShaderItem).GetProperty("Color")));
        }

        public System.Windows.Media.Media3D.Material CreateMaterial()
        {
            if(mMaterial != null)
            {
                return mMaterial;
            }

            SolidColorBrush solidBrush = new SolidColorBrush();
            solidBrush.Color = Color;
            mMaterial = new System.Windows.Media.Media3D.DiffuseMaterial(solidBrush);

            solidBrush = new SolidColorBrush();
            // The added colour has alpha 0, so only the red, green and blue channels are raised.
            solidBrush.Color = Color.Add(Color, new Color() { R = 100, G = 100, B = 130 });
            mHilightedMaterial = new System.Windows.Media.Media3D.DiffuseMaterial(solidBrush);

            solidBrush = new SolidColorBrush();
            solidBrush.Color = Color.Add(Color, Colors.LightBlue);
            mSelectedMaterial = new System.Windows.Media.Media3D.DiffuseMaterial(solidBrush);

            return mMaterial;
        }

        public System.Windows.Media.Media3D.Material CreateBackMaterial()
        {
            // Back faces share the same cached material instance as the front faces.
            return CreateMaterial();
        }
    }
}
