using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using SynapseGaming.LightingSystem.Lights;

namespace Saturn9
{
    /// <summary>
    /// The game being played: the player's input, update and draw, and the HUD.
    /// </summary>
    public class GameplayScreen
    {
        public Player m_Player = new Player();
        public PointLight m_LCDRedLight = new PointLight();

        // The keyboard stands in for the game pad: keys A, B, X and Y are its buttons.
        static readonly Buttons[] BUTTONS = { Buttons.A, Buttons.B, Buttons.X, Buttons.Y };
        static readonly Keys[] BUTTON_KEYS = { Keys.A, Keys.B, Keys.X, Keys.Y };
        Buttons m_ButtonsDown;

        public GameplayScreen()
        {
            g.m_App.sceneInterface.ObjectManager.Submit(m_LCDRedLight);
            for (Player.TRIGGERS t = Player.TRIGGERS.LCD1; t <= Player.TRIGGERS.Safe; t++)
                g.m_App.sceneInterface.ObjectManager.Submit(new MiscTriggerEntity { Name = "Trigger" + t });
        }

        public void HandleInput(KeyboardState keys, GamePadState pad)
        {
            // The level isn't written: keys 1-4 put the player at terminals 1-4, key 5 at the safe,
            // key 0 at no trigger.
            for (int i = 0; i <= (int)Player.TRIGGERS.Safe; i++)
                if (keys.IsKeyDown(Keys.D0 + i)) m_Player.m_NearTrigger = (Player.TRIGGERS)i;

            // The arrow keys stand in for the left stick. The stick's Y is up, m_Movement's is down.
            Vector2 stick = pad.ThumbSticks.Left;
            if (keys.IsKeyDown(Keys.Left)) stick.X = -1;
            if (keys.IsKeyDown(Keys.Right)) stick.X = 1;
            if (keys.IsKeyDown(Keys.Up)) stick.Y = 1;
            if (keys.IsKeyDown(Keys.Down)) stick.Y = -1;
            m_Player.m_Movement = new Vector2(stick.X, -stick.Y);

            Buttons down = 0;
            for (int i = 0; i < BUTTONS.Length; i++)
                if (pad.IsButtonDown(BUTTONS[i]) || keys.IsKeyDown(BUTTON_KEYS[i])) down |= BUTTONS[i];
            m_Player.Update(down & ~m_ButtonsDown);
            m_ButtonsDown = down;
        }

        public void Draw()
        {
            m_Player.DrawLCD();
            g.m_App.GraphicsDevice.Clear(Color.Black);
            g.m_App.sceneInterface.Render(g.m_App.screenManager.SpriteBatch);

            g.m_App.screenManager.SpriteBatch.Begin();
            g.m_App.DrawHelmetMessages();
            Player p = m_Player;
            if (p.m_State == Player.STATE.UsingSafe)
                p.DrawHelmetKeypad();
            else if ((p.m_State == Player.STATE.UsingLCD2 && p.m_LCDMenu == Player.LCDMenu.SECURITYQUESTION) ||
                     (p.m_State == Player.STATE.UsingLCD4 && (p.m_LCDMenu == Player.LCDMenu.NETWORKMENU || p.m_LCDMenu == Player.LCDMenu.BRINGONLINE)))
                p.DrawHelmetKeyboardCursor();
            g.m_App.screenManager.SpriteBatch.End();
        }
    }
}
