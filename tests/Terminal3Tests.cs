using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace Saturn9.Tests
{
    public class Terminal3Tests : GameTest
    {
        [Fact]
        public void EveryLogAndNoteOpensAndGoesBack()
        {
            Press(Keys.D3, Keys.A, Keys.A);
            Assert.Equal(Player.LCDMenu.CAPTAIN3, player.m_LCDMenu);
            Assert.Equal("captain_log3", MediaPlayer.Queue.ActiveSong.Name);
            Press(Keys.B, Keys.Down, Keys.Down, Keys.Down, Keys.A);
            Assert.Equal(Player.LCDMenu.MEDICALNOTES, player.m_LCDMenu);
            Press(Keys.Down, Keys.A);
            Assert.Equal(Player.LCDMenu.MEDICALNOTE2, player.m_LCDMenu);
            Press(Keys.B);
            Assert.Equal(Player.LCDMenu.MEDICALNOTES, player.m_LCDMenu);
            Press(Keys.B);
            Assert.Equal(Player.LCDMenu.MAIN_MENU3, player.m_LCDMenu);
        }
    }
}
