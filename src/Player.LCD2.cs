/*
 * Draws the current page of the second terminal into the shared 512 by 512 render target and then
 * puts that target on the LCD2 screen as its texture. Each case in the switch lays out one LCDMenu
 * page. The rows are drawn in the same order that UpdatePlayerUsingLCD uses to open pages, so the
 * cursor row and the page that opens stay matched. Pages with no case here get only a cleared
 * target. This method must run before the scene renders, because it switches the render target and
 * then restores the back buffer.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SynapseGaming.LightingSystem.Core;
using SynapseGaming.LightingSystem.Effects.Deferred;

namespace Saturn9
{
    public partial class Player : Actor
    {
        // Door 1's password, as codes of m_Password, that the security question reminds of
        static readonly int[] DOOR1_PASSWORD_REMINDER = { 2, 2, 2, 2 };

        static readonly string[] CAPTAIN2_LOG = {
            "CAPTAINS LOG #2",
            "Simmons hasn't been himself these last few",
            "days. He spends hours alone in the engine",
            "room and says the Lenndrive is fine.", "",
            "Dr Holtz's samples are taking up half the",
            "cargo hold. She wants to stay on another",
            "week - I told her we leave on schedule.", "",
            "Still no word from the Company. I've had",
            "the security doors locked down at night." };

        static readonly string[] HOLTZ2_LOG = {
            "DR HOLTZ LOG #2",
            "The mass-spec results make no sense. There's",
            "an organic trace in every sample, and the DNA",
            "analyser can't match it to anything we know.",
            "Samuel thinks the analyser is faulty.", "",
            "Simmons came by the lab asking about the",
            "samples. He looked pale and kept scratching",
            "at his neck. Says the new O2 system is fine,",
            "but that funny smell is getting worse." };

        /// <summary>
        /// This log has only its title and one line.
        /// </summary>
        static readonly string[] SIMMONS2_LOG = { "ENGINEER SIMMONS LOG #2", "<EOF>" };

        public void DrawLCD2()
        {
            // Point sampling keeps the small LCD font sharp and unfiltered on every sampler the
            // scene might use.
            for (int iStates = 0; iStates < 8; iStates++) g.m_App.GraphicsDevice.SamplerStates[iStates] = SamplerState.PointClamp;
            g.m_App.GraphicsDevice.SetRenderTarget(g.m_App.m_LCD1RenderTarget);
            g.m_App.screenManager.SpriteBatch.Begin();
            // The target is cleared after Begin, which still comes before any sprite reaches the
            // target, because SpriteBatch holds its draws until End.
            g.m_App.GraphicsDevice.Clear(ClearOptions.Target, Color.Transparent, 1.0f, 0);
            Color LCD = LCDGreen;
            int lRowSpace = 40;
            int lRowSmallSpace = 32;
            SpriteFont s = g.m_App.lcdFont;
            SpriteBatch b = g.m_App.screenManager.SpriteBatch;
            // This is the default top-left corner; MAIN_MENU2 moves it down to 70.
            Vector2 lRow = new Vector2(10, 10);
            switch (m_LCDMenu)
            {
                case LCDMenu.MAIN_MENU2:
                    lRow = new Vector2(10, 70);
                    b.DrawString(s, "SECURITY TERMINAL", lRow + new Vector2(90, 0), LCD);
                    lRow.Y += 80;
                    // The cursor moves down one 40-pixel row for each m_LCDCursorRow. Row 3 puts
                    // it 120 below the first item, beside "Door System Control". m_LCDCursorOn
                    // makes it blink.
                    if (m_LCDCursorOn) b.DrawString(s, ">", lRow + new Vector2(0, m_LCDCursorRow * lRowSpace), Color.White);
                    // The row text is indented past the cursor, while the cursor stays at the
                    // original x.
                    lRow.X += 20;
                    b.DrawString(s, "Captain Meyer Log Entry #2", lRow, LCD);
                    lRow.Y += lRowSpace;
                    b.DrawString(s, "Dr Holtz Log Entry #2", lRow, LCD);
                    lRow.Y += lRowSpace;
                    b.DrawString(s, "Engineer Simmons Log Entry #2", lRow, LCD);
                    lRow.Y += lRowSpace;
                    b.DrawString(s, "Door System Control", lRow, LCD);
                    break;
                case LCDMenu.CAPTAIN2:
                case LCDMenu.HOLTZ2:
                case LCDMenu.SIMMONS2:
                    // a title, then the log's lines
                    string[] lLog = m_LCDMenu == LCDMenu.CAPTAIN2 ? CAPTAIN2_LOG : m_LCDMenu == LCDMenu.HOLTZ2 ? HOLTZ2_LOG : SIMMONS2_LOG;
                    b.DrawString(s, lLog[0], lRow + new Vector2(100, 0), LCD);
                    lRow.Y += 50;
                    for (int i = 1; i < lLog.Length; i++)
                    {
                        b.DrawString(s, lLog[i], lRow, LCD);
                        lRow.Y += lRowSmallSpace;
                    }
                    break;
                case LCDMenu.DOORSYSTEM:
                    b.DrawString(s, "DOOR SECURITY SYSTEM", lRow + new Vector2(100, 0), LCD);
                    lRow.Y += 100;
                    b.DrawString(s, "Security Door Status:", lRow, LCD);
                    // UNLOCKED is drawn in white and LOCKED in red, at the same offset after the
                    // label.
                    if (m_Door1Unlocked) b.DrawString(s, " UNLOCKED", lRow + new Vector2(220, 0), Color.White);
                    else b.DrawString(s, "LOCKED", lRow + new Vector2(220, 0), Color.Red);
                    lRow.Y += 100;
                    if (m_LCDCursorOn) b.DrawString(s, ">", lRow + new Vector2(0, m_LCDCursorRow * lRowSpace), Color.White);
                    lRow.X += 20;
                    b.DrawString(s, "Door Password", lRow, LCD);
                    lRow.Y += lRowSpace;
                    b.DrawString(s, "Security Question", lRow, LCD);
                    break;
                case LCDMenu.DOORPASSWORD:
                    b.DrawString(s, "DOOR PASSWORD", lRow + new Vector2(100, 0), LCD);
                    lRow.Y += 100;
                    b.DrawString(s, "Enter password below to unlock the", lRow, LCD);
                    lRow.Y += lRowSmallSpace;
                    b.DrawString(s, "security door.", lRow, LCD);
                    lRow.Y += 100;
                    // The four slots entered so far, shown through GetPasswordText.
                    b.DrawString(s, GetPasswordText(m_Password), lRow, LCD);
                    break;
                case LCDMenu.SECURITYQUESTION:
                    b.DrawString(s, "SECURITY QUESTION", lRow + new Vector2(100, 0), LCD);
                    lRow.Y += 100;
                    b.DrawString(s, "Forgotten your password? Answer the", lRow, LCD);
                    lRow.Y += lRowSmallSpace;
                    b.DrawString(s, "question below for a reminder.", lRow, LCD);
                    lRow.Y += lRowSpace;
                    b.DrawString(s, "What was your first pet called?", lRow, LCD);
                    lRow.Y += lRowSpace;
                    // The letters typed on the helmet keyboard.
                    b.DrawString(s, GetSlotText(m_SecurityQuestion), lRow, LCD);
                    lRow.Y += lRowSpace;
                    // The reminder shows only after a correct answer. Otherwise "Wrong answer."
                    // appears when the flag is set, and nothing appears before a full answer.
                    if (m_SecurityQuestionAnswered)
                    {
                        b.DrawString(s, "Password reminder:", lRow, LCD);
                        b.DrawString(s, GetPasswordText(DOOR1_PASSWORD_REMINDER), lRow + new Vector2(220, 0), Color.White);
                    }
                    else if (m_SecurityQuestionWrong) b.DrawString(s, "Wrong answer.", lRow, Color.Red);
                    break;
            }
            g.m_App.screenManager.SpriteBatch.End();
            // Returning to the back buffer also lets the target be read as a texture below.
            g.m_App.GraphicsDevice.SetRenderTarget(null);

            // The effect is set again on every call, so this screen always shows the page drawn
            // this frame.
            if (g.m_App.m_LCD2 != null)
            {
                // This uses the effect that App.AddSceneObject gave this object.
                DeferredObjectEffect effect = g.m_App.m_LCD2.RenderableMeshes[0].Effect as DeferredObjectEffect;
                effect.DiffuseMapTexture = g.m_App.m_LCD1RenderTarget;
                effect.SpecularAmount = 0.4f;
                effect.SpecularPower = 10.0f;
                effect.EmissiveColor = new Vector3(1, 1, 1);
                effect.TransparencyMode = TransparencyMode.None;
            }
        }
    }
}
