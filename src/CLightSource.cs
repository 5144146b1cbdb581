namespace LORDETRA
{
    /// <summary>
    /// A light the 3D scene adds for a light fitting. Its position is the CPoint's X, Y and Z;
    /// every light shines straight down.
    /// </summary>
    internal class CLightSource : CPoint
    {
        public enum LightTypeEnum
        {
            LS_THREEPOINT,
            ltDOWNLIGHT,
            ltFASCIA
        }
        public int Colour;
        public LightTypeEnum LightType;
        public Point3D Direction;

        public void Init(float X, float Y, float Z, int colour, LightTypeEnum lightType)
        {
            bool fDrawer = false;
            bool fSmall = false;
            bool useDefault = false;
            Init(X, Y, Z, 0f, 0f, ref fDrawer, ref fSmall, ref useDefault);
            Colour = colour;
            LightType = lightType;
            Direction.X = 0f;
            Direction.Y = -1f;
            Direction.Z = 0f;
        }

        /// <summary>
        /// A fascia light is a narrow spot along its Direction.
        /// </summary>
        public bool IsSpotLight
        {
            get
            {
                return LightType == LightTypeEnum.ltFASCIA;
            }
        }

        public bool IsDownLight
        {
            get
            {
                return LightType == LightTypeEnum.ltDOWNLIGHT;
            }
        }
    }
}
