/*
 * Drives terminal 1. Its logs play as songs and the SOS password unlocks door 0. While the door
 * stays locked, the idle screen cycles through the SOS states with a red light.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using SynapseGaming.LightingSystem.Effects.Deferred;
using Xunit;

namespace Saturn9.Tests
{
    public class Terminal1Tests : GameTest
    {
        [Fact]
        public void LogsPlayAndTheSOSPasswordUnlocksDoor0()
        {
            Press(Keys.D1, Keys.A);
            Assert.Equal(Player.STATE.UsingLCD1, player.m_State);
            Assert.Equal(Player.LCDMenu.MAIN_MENU1, player.m_LCDMenu);

            Press(Keys.A);
            Assert.Equal(Player.LCDMenu.CAPTAIN1, player.m_LCDMenu);
            // Opening a log starts a song in the media player with the log's name.
            Assert.Equal(MediaState.Playing, MediaPlayer.State);
            Assert.Equal("captain_log1", MediaPlayer.Queue.ActiveSong.Name);
            Press(Keys.B, Keys.Down, Keys.Down, Keys.Down, Keys.A);
            Assert.Equal(Player.LCDMenu.SOSSYSTEM, player.m_LCDMenu);

            // A wrong four-code entry resets m_Password to zeros and leaves the door locked.
            EnterPassword(3, 2, 1, 3);
            Assert.False(player.m_Door0Unlocked);
            Assert.Equal(new[] { 0, 0, 0, 0 }, player.m_Password);
            EnterPassword(3, 2, 2, 3);
            Assert.True(player.m_Door0Unlocked);

            Press(Keys.B, Keys.B);
            Assert.Equal(Player.STATE.InGame, player.m_State);
        }

        [Fact]
        public void IdleScreenLoopsTheSOSWithItsRedLightUntilDoor0IsUnlocked()
        {
            // 150 frames of 0.05 s cover 7.5 s of game time, sampled finely enough to record each
            // menu change in order.
            step = 0.05;
            var seen = new List<Player.LCDMenu>();
            for (int i = 0; i < 150; i++)
            {
                Frame();
                if (seen.Count == 0 || seen[seen.Count - 1] != player.m_LCDMenu) seen.Add(player.m_LCDMenu);
                // From the first SHOW_SOS_GLITCH1_IN on, the red light is on exactly when the
                // screen isn't OFF.
                if (seen.Contains(Player.LCDMenu.SHOW_SOS_GLITCH1_IN))
                    Assert.Equal(player.m_LCDMenu != Player.LCDMenu.OFF, app.m_GameplayScreen.m_LCDRedLight.Enabled);
            }
            var cycle = new[] { Player.LCDMenu.SHOW_SOS_GLITCH1, Player.LCDMenu.SHOW_SOS_GLITCH2, Player.LCDMenu.OFF, Player.LCDMenu.SHOW_SOS_GLITCH1_IN, Player.LCDMenu.SHOW_SOS };
            // The five states must follow each other twice in a row from the first
            // SHOW_SOS_GLITCH1, so the cycle repeats.
            Assert.Equal(cycle.Concat(cycle), seen.Skip(seen.IndexOf(cycle[0])).Take(10));

            // Once door 0 is unlocked, the next frame moves the first line, and LCD2's diffuse map
            // is the terminal 1 render target.
            player.m_Door0Unlocked = true;
            var head = player.m_LinePos[0];
            Frame();
            Assert.NotEqual(head, player.m_LinePos[0]);
            Assert.Same(app.m_LCD1RenderTarget, ((DeferredObjectEffect)app.m_LCD2.RenderableMeshes[0].Effect).DiffuseMapTexture);
        }
    }
}
