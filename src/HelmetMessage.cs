using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Saturn9
{
    /// <summary>
    /// A text shown on the helmet's HUD until m_EndTime; one is shown at a time of each TYPE.
    /// </summary>
    public class HelmetMessage
    {
        public enum TYPE
        {
            USE_TRIGGER,
            USING_LCD11, USING_LCD12, USING_LCD13, USING_LCD14, USING_LCD15,
            USING_LCD21, USING_LCD22, USING_LCD23, USING_LCD24, USING_LCD25, USING_LCD26, USING_LCD27, USING_LCD28, USING_LCD29,
            // The keyboard rows are reached by offset: USING_LCD40 + 0..9, USING_LCD50 + 0..8, USING_LCD59 + 0..6.
            USING_LCD40,
            USING_LCD50 = USING_LCD40 + 10,
            USING_LCD59 = USING_LCD50 + 9,
        }

        public string m_Text;
        public Vector2 m_Pos;
        public float m_EndTime;
        public Color m_Colour;
        public SpriteFont m_Font;
    }
}
