using Microsoft.Xna.Framework.Graphics;

namespace Saturn9
{
    /// <summary>
    /// Holds what the screens draw with.
    /// </summary>
    public class ScreenManager
    {
        public SpriteBatch SpriteBatch;

        public ScreenManager(GraphicsDevice device)
        {
            SpriteBatch = new SpriteBatch(device);
        }
    }
}
