/*
 * Opens the safe with its keypad code, then checks the trigger, the note and the safe model
 * afterwards.
 */
using Microsoft.Xna.Framework.Input;
using SynapseGaming.LightingSystem.Core;
using Xunit;

namespace Saturn9.Tests
{
    public class SafeTests : GameTest
    {
        [Fact]
        public void TheKeypadCodeOpensTheSafeAndShowsTheNote()
        {
            Press(Keys.D5, Keys.A);
            Assert.Equal(Player.STATE.UsingSafe, player.m_State);
            // Four wrong digits clear all four stored bytes.
            Type(KEYPAD, '1', '2', '3', '4');
            Assert.Equal(new byte[4], player.m_SafePassword);
            Type(KEYPAD, 49, 56, 56);
            // X takes back the last digit, which leaves the first two character codes followed by
            // zeros.
            Press(Keys.X);
            Assert.Equal(new byte[] { 49, 56, 0, 0 }, player.m_SafePassword);
            Type(KEYPAD, 55, 55);

            Assert.Equal(Player.STATE.InGame, player.m_State);
            MiscTriggerEntity trigger;
            Assert.True(app.sceneInterface.ObjectManager.Find("TriggerSafe", false, out trigger) && trigger.m_Complete);
            Item note = g.m_ItemManager.FindObjectByType((int)Item.ItemType.SafeTextPaper);
            Assert.True((note.m_SceneObject.Visibility & ObjectVisibility.Render) != 0);
            Assert.Equal(ObjectVisibility.None, g.m_ItemManager.FindObjectByType((int)Item.ItemType.Safe).m_SceneObject.Visibility);
            // Once the trigger is complete, the same keys no longer open the safe.
            Press(Keys.D5, Keys.A);
            Assert.Equal(Player.STATE.InGame, player.m_State);
        }
    }
}
