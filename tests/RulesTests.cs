/*
 * Checks that the cursors clamp to the rows and keys drawn, and that input away from a trigger or
 * after an unlock changes nothing.
 */
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Saturn9.Tests
{
    public class RulesTests : GameTest
    {
        [Fact]
        public void CursorsKeepToTheRowsAndKeysDrawn()
        {
            // D1 then A opens terminal 1's menu. Up on the top row keeps the cursor at row 0, and
            // five Downs stop it at row 3, so it clamps rather than wraps.
            Press(Keys.D1, Keys.A, Keys.Up);
            Assert.Equal(0, player.m_LCDCursorRow);
            Press(Keys.Down, Keys.Down, Keys.Down, Keys.Down, Keys.Down);
            Assert.Equal(3, player.m_LCDCursorRow);

            Press(Keys.B, Keys.D4, Keys.A, Keys.Down, Keys.Down, Keys.Down, Keys.A);
            // Twelve Rights stop at column 9, the last of the ten top-row keys. Moving down to the
            // seven-key bottom row then pulls the column in to 6.
            for (int i = 0; i < 12; i++) Press(Keys.Right);
            Assert.Equal(9, player.m_KeyboardCol);
            Press(Keys.Down, Keys.Down, Keys.Down);
            Assert.Equal(2, player.m_KeyboardRow);
            Assert.Equal(6, player.m_KeyboardCol);
        }

        [Fact]
        public void NothingStartsAwayFromATriggerAndCodesAfterAnUnlockAreIgnored()
        {
            Press(Keys.D0, Keys.A);
            Assert.Equal(Player.STATE.InGame, player.m_State);

            // A then X on terminal 4's network keyboard leaves the password index at 0.
            Press(Keys.D4, Keys.A, Keys.Down, Keys.Down, Keys.Down, Keys.A, Keys.X);
            Assert.Equal(0, player.m_NetworkPasswordIndex);

            Press(Keys.B, Keys.B, Keys.D1, Keys.A, Keys.Down, Keys.Down, Keys.Down, Keys.A);
            EnterPassword(3, 2, 2, 3);
            // Codes entered after door 0 unlocks leave m_Password as it was entered.
            EnterPassword(1, 1);
            Assert.True(player.m_Door0Unlocked);
            Assert.Equal(new[] { 3, 2, 2, 3 }, player.m_Password);
        }
    }
}
