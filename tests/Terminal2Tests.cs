/*
 * Answers terminal 2's security question, then uses the door password to unlock door 1.
 */
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Saturn9.Tests
{
    public class Terminal2Tests : GameTest
    {
        [Fact]
        public void TheSecurityQuestionRemindsOfThePasswordThatUnlocksDoor1()
        {
            Press(Keys.D2, Keys.A, Keys.Down, Keys.Down, Keys.Down, Keys.A);
            Assert.Equal(Player.LCDMenu.DOORSYSTEM, player.m_LCDMenu);
            Press(Keys.Down, Keys.A);
            Assert.Equal(Player.LCDMenu.SECURITYQUESTION, player.m_LCDMenu);

            // Seven presses of A fill the answer with the key under the cursor. The wrong answer
            // sets the flag and clears all seven bytes.
            Press(Keys.A, Keys.A, Keys.A, Keys.A, Keys.A, Keys.A, Keys.A);
            Assert.True(player.m_SecurityQuestionWrong);
            Assert.Equal(new byte[7], player.m_SecurityQuestion);
            Type(KEYBOARD, 78, 79, 79, 68, 76, 69, 83);
            Assert.True(player.m_SecurityQuestionAnswered);

            Press(Keys.B, Keys.A);
            Assert.Equal(Player.LCDMenu.DOORPASSWORD, player.m_LCDMenu);
            // A wrong code clears m_Password to zeros, and the right one unlocks door 1.
            EnterPassword(2, 2, 3, 2);
            Assert.False(player.m_Door1Unlocked);
            Assert.Equal(new int[4], player.m_Password);
            EnterPassword(2, 2, 2, 2);
            Assert.True(player.m_Door1Unlocked);
        }
    }
}
