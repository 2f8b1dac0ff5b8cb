/*
 * Unlocks terminal 4's network commands with a password, then brings door 5 online with the keypad
 * address. Pinging the door before and after checks that the menu still reaches it.
 */
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Saturn9.Tests
{
    public class Terminal4Tests : GameTest
    {
        [Fact]
        public void TheNetworkPasswordOpensTheCommandsThatBringDoor5Online()
        {
            Press(Keys.D4, Keys.A, Keys.Down, Keys.Down, Keys.Down, Keys.A);
            Assert.Equal(Player.LCDMenu.NETWORKMENU, player.m_LCDMenu);
            // A wrong seven-letter password leaves the network password unanswered and clears its
            // bytes.
            Press(Keys.A, Keys.A, Keys.A, Keys.A, Keys.A, Keys.A, Keys.A);
            Assert.False(player.m_NetworkPasswordAnswered);
            Assert.Equal(new byte[7], player.m_NetworkPassword);
            Type(KEYBOARD, 77, 65, 82, 73, 76, 89, 78);
            Assert.True(player.m_NetworkPasswordAnswered);

            PingDoor5();
            Assert.False(player.m_DoorCrewExitUnlocked);
            Press(Keys.B, Keys.B, Keys.Down, Keys.A);
            Assert.Equal(Player.LCDMenu.BRINGONLINE, player.m_LCDMenu);
            // Three wrong digits clear the three address bytes. The right ones unlock the crew
            // exit and return the player to the game.
            Type(KEYPAD, '1', '2', '3');
            Assert.Equal(new byte[3], player.m_IPAddress);
            Type(KEYPAD, '7', '5', '9');
            Assert.True(player.m_DoorCrewExitUnlocked);
            Assert.Equal(Player.STATE.InGame, player.m_State);

            Press(Keys.D4, Keys.A, Keys.Down, Keys.Down, Keys.Down, Keys.A);
            // The password stays answered after the player leaves the terminal, so the same keys
            // reach the ping again.
            PingDoor5();
        }

        void PingDoor5()
        {
            Press(Keys.A, Keys.Down, Keys.Down, Keys.Down, Keys.Down, Keys.A);
            for (int i = 0; i < 40; i++) Frame();
            Assert.Equal(Player.LCDMenu.PINGDOOR5, player.m_LCDMenu);
            // m_PingFrame passes 40 while the menu stays on the ping screen.
            Assert.True(player.m_PingFrame > 40);
        }
    }
}
