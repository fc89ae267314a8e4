/*
 * Holds the pixel sizes, margins and drawing counts used to render a solution preview image. The
 * start, end and size fields are derived from the image size and the margins.
 */
namespace BRIVAVIA
{
    public class BRIVAVIAPreviewConfig
    {
        static public int sImgWidth = 300;
        static public int sImgHeight = 256;
        static public int sMarginX = 0;
        static public int sMarginY = 32;
        /// <summary>
        /// These fields are computed once, in declaration order, when the class initializes. With
        /// the defaults, x runs from 0 to 300 and y from 32 to 224, which gives a 300 by 192 area.
        /// Assigning sImgWidth later does not update them.
        /// </summary>
        static public int sStartX = sMarginX;
        static public int sEndX = sImgWidth - sMarginX;
        static public int sStartY = sMarginY;
        static public int sEndY = sImgHeight - sMarginY;
        static public int sSolutionWidth = sEndX - sStartX;
        static public int sSolutionHeight = sEndY - sStartY;
        static public int sMembraneLayerDefaultWidth = 5;
        static public int sNbrOscillations = 8;
        static public int sNbrLinesAntiRain = 16;
        static public int sNbrLinesPareVapeur = 6;
        static public int sNbrLinesVoile = 8;
        static public int sRigidAntiRainSpace = 10;
        static public int sNbrCrossesPanneau = 42;
        static public int sNbrXDotsInternalParements = 24;
        static public int sIntervalYDotsInternalParements = 8;
        static public int sDeltaMettalicOssatures = 25;
        static public int sAlveolesWidth = 8;
        static public int sAlveolesDeltaX = 6;

        static public double sPreviewLenght = 600.0;
    }
}
