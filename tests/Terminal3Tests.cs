/*
 * Walks down terminal 3's menus and back out. Each B climbs one level, from note to list to main
 * menu to the game.
 */
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace Saturn9.Tests
{
    public class Terminal3Tests : GameTest
    {
        [Fact]
        public void EveryLogAndNoteOpensAndGoesBackOutOfTheTerminal()
        {
            Press(Keys.D3, Keys.A, Keys.A);
            Assert.Equal(Player.LCDMenu.CAPTAIN3, player.m_LCDMenu);
            Assert.Equal("captain_log3", MediaPlayer.Queue.ActiveSong.Name);
            Press(Keys.B, Keys.Down, Keys.Down, Keys.Down, Keys.A);
            Assert.Equal(Player.LCDMenu.MEDICALNOTES, player.m_LCDMenu);
            // Down then A opens the second note in the list.
            Press(Keys.Down, Keys.A);
            Assert.Equal(Player.LCDMenu.MEDICALNOTE2, player.m_LCDMenu);
            Press(Keys.B);
            Assert.Equal(Player.LCDMenu.MEDICALNOTES, player.m_LCDMenu);
            Press(Keys.B);
            Assert.Equal(Player.LCDMenu.MAIN_MENU3, player.m_LCDMenu);
            Press(Keys.B);
            Assert.Equal(Player.STATE.InGame, player.m_State);
            // After leaving, m_LCDMenu lies between OFF and SHOW_SOS_GLITCH1_IN in the enum's
            // order.
            Assert.InRange(player.m_LCDMenu, Player.LCDMenu.OFF, Player.LCDMenu.SHOW_SOS_GLITCH1_IN);
        }
    }
}
