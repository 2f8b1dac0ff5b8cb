using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Saturn9;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Saturn9.Tests
{
    /// <summary>
    /// Starts the game as Program does and plays it frame by frame, with the keys given as the
    /// keyboard's state. The tests share one game, as a second one crashes now and then; each
    /// test starts the level anew.
    /// </summary>
    public abstract class GameTest
    {
        static App s_App;
        static double time;
        protected App app;
        protected Player player;
        protected double step = 0.3;

        protected GameTest()
        {
            if (s_App == null)
            {
                s_App = new App();
                s_App.RunOneFrame();
            }
            else s_App.LoadLevel();
            app = s_App;
            player = app.m_GameplayScreen.m_Player;
        }

        // One frame with these keys down, step seconds after the last: more than the cursor's repeat delay
        protected void Frame(params Keys[] keys)
        {
            time += step;
            app.m_GameTime = new GameTime(TimeSpan.FromSeconds(time), TimeSpan.FromSeconds(step));
            app.m_GameplayScreen.HandleInput(new KeyboardState(keys), new GamePadState());
            app.m_GameplayScreen.Draw();
        }

        // The helmet's letter keyboard and number keypad, row by row as they are drawn
        protected static readonly string[] KEYBOARD = { "QWERTYUIOP", "ASDFGHJKL", "ZXCVBNM" };
        protected static readonly string[] KEYPAD = { "789", "456", "123" };

        // Moves the helmet cursor to each character code's key and presses [A] on it
        protected void Type(string[] layout, params int[] codes)
        {
            foreach (int code in codes)
            {
                int row = Array.FindIndex(layout, keys => keys.IndexOf((char)code) >= 0);
                int col = layout[row].IndexOf((char)code);
                while (player.m_KeyboardRow != row) Press(player.m_KeyboardRow < row ? Keys.Down : Keys.Up);
                while (player.m_KeyboardCol != col) Press(player.m_KeyboardCol < col ? Keys.Right : Keys.Left);
                Press(Keys.A);
            }
        }

        // Enters password codes with the buttons: 1 [A], 2 [X], 3 [Y]
        protected void EnterPassword(params int[] codes)
        {
            foreach (int code in codes)
                Press(new[] { Keys.A, Keys.X, Keys.Y }[code - 1]);
        }

        // Each key pressed and let go, one after the other
        protected void Press(params Keys[] keys)
        {
            foreach (Keys key in keys)
            {
                Frame(key);
                Frame();
            }
        }
    }
}
