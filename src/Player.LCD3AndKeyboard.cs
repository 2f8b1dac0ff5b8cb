/*
 * Renders and drives in-game terminal screens for the player. DrawLCD3 draws the text page chosen
 * by m_LCDMenu into m_LCD1RenderTarget, then hands that target to the first mesh of m_LCD2 as its
 * diffuse texture. UpdateUsingLCD4 handles input: it posts helmet HUD prompts for the current
 * menu, calls UpdatePlayerUsingLCD, then steps a cursor from left-stick movement with a 0.25 s
 * repeat delay. The letter keyboard is posted by AddHelmetKeyboard and moved by
 * UpdateHelmetKeyboardCursor. It shares m_KeyboardRow, m_KeyboardCol and HELMET_KEYBOARD_POS with
 * the numeric pad, and UpdateUsingLCD4 fixes the keyboard's X at 60 before either keyboard is
 * placed.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Net;
using SynapseGaming.LightingSystem.Core;
using SynapseGaming.LightingSystem.Effects.Deferred;
using SynapseGaming.LightingSystem.Rendering;

namespace Saturn9
{
    public partial class Player : Actor
    {
        /// <summary>
        /// Each call redraws the whole page from scratch: it clears the render target, draws
        /// strings at fixed pixel offsets, restores the back buffer, then points the LCD mesh's
        /// effect at the finished texture.
        /// </summary>
        public void DrawLCD3()
        {
            int i;
            // Puts the first eight sampler slots into point sampling with clamped addressing: the
            // nearest texel is taken without filtering, and coordinates outside 0 to 1 are clamped
            // to the edge.
            for (i = 0; i < 8; i++)
            {
                g.m_App.GraphicsDevice.SamplerStates[i] = SamplerState.PointClamp;
            }

            g.m_App.GraphicsDevice.SetRenderTarget(g.m_App.m_LCD1RenderTarget);
            g.m_App.screenManager.SpriteBatch.Begin();
            // Clearing to Transparent means any m_LCDMenu value with no case below yields a fully
            // transparent page. Clear can sit between Begin and End because SpriteBatch queues its
            // draws until End by default.
            g.m_App.GraphicsDevice.Clear(ClearOptions.Target, Color.Transparent, 1.0f, 0);

            Vector2 p = new Vector2(0, 0);
            // Body text is drawn in LCDGreen; only the '>' cursor markers are white.
            Color col = LCDGreen;

            // LINE_SPACING (40 px) separates menu entries and note lines and also turns a cursor
            // row into a pixel offset; LINE_SPACING_SMALL (32 px) packs the denser log pages.
            int LINE_SPACING = 40;
            int LINE_SPACING_SMALL = 32;

            SpriteFont font = g.m_App.lcdFont;

            // Every case first resets p, so each page lays out from its own origin rather than
            // from where the previous page stopped.
            switch (m_LCDMenu)
            {
                case LCDMenu.MAIN_MENU3:
                    // The title goes at (100, 70). The entries start 80 px lower at y = 150 and
                    // are indented to x = 30 by the p.X += 20 below.
                    p = new Vector2(10, 70);
                    g.m_App.screenManager.SpriteBatch.DrawString(font, "RESEARCH TERMINAL", p + new Vector2(90, 0), col);

                    p.Y += 80;
                    // The marker is drawn before the indent, at x = 10, and its row maps onto the
                    // 40 px entry spacing. Row 2 gives y = 150 + 2 × 40 = 230, level with the
                    // third entry, so with four entries rows 0 to 3 line up with text.
                    if (m_LCDCursorOn)
                    {
                        g.m_App.screenManager.SpriteBatch.DrawString(font, ">", p + new Vector2(0, m_LCDCursorRow * LINE_SPACING), Color.White);
                    }

                    p.X += 20;
                    g.m_App.screenManager.SpriteBatch.DrawString(font, "Captain Meyer Log Entry #3", p, col);
                    p.Y += LINE_SPACING;
                    g.m_App.screenManager.SpriteBatch.DrawString(font, "Dr Holtz Log Entry #3", p, col);
                    p.Y += LINE_SPACING;
                    g.m_App.screenManager.SpriteBatch.DrawString(font, "Engineer Simmons Log Entry #3", p, col);
                    p.Y += LINE_SPACING;
                    g.m_App.screenManager.SpriteBatch.DrawString(font, "Medical Notes", p, col);
                    break;

                case LCDMenu.CAPTAIN3:
                    // Log pages start at the top, at y = 10, and have no cursor. The body begins
                    // 50 px below the title and moves down 32 px per line.
                    p = new Vector2(10, 10);
                    g.m_App.screenManager.SpriteBatch.DrawString(font, "CAPTAINS LOG #3", p + new Vector2(100, 0), col);
                    p.Y += 50;
                    g.m_App.screenManager.SpriteBatch.DrawString(font, "There's something seriously wrong with Simmons.", p, col);
                    p.Y += LINE_SPACING_SMALL;
                    g.m_App.screenManager.SpriteBatch.DrawString(font, "I think he needs urgent medical help.", p, col);
                    p.Y += LINE_SPACING_SMALL;
                    g.m_App.screenManager.SpriteBatch.DrawString(font, "The engine's not responding though. Problem", p, col);
                    p.Y += LINE_SPACING_SMALL;
                    g.m_App.screenManager.SpriteBatch.DrawString(font, "seems to be in the Lenndrive 1.", p, col);
                    p.Y += LINE_SPACING_SMALL;
                    g.m_App.screenManager.SpriteBatch.DrawString(font, "Still no response from company - could", p, col);
                    p.Y += LINE_SPACING_SMALL;
                    g.m_App.screenManager.SpriteBatch.DrawString(font, "be interference or something.", p, col);
                    p.Y += LINE_SPACING_SMALL;
                    g.m_App.screenManager.SpriteBatch.DrawString(font, "I'd better set a distress beacon.", p, col);
                    p.Y += LINE_SPACING_SMALL;
                    p.Y += LINE_SPACING_SMALL;
                    break;
                case LCDMenu.HOLTZ3:
                    p = new Vector2(10, 10);
                    g.m_App.screenManager.SpriteBatch.DrawString(font, "DR HOLTZ LOG #3", p + new Vector2(100, 0), col);
                    p.Y += 50;
                    g.m_App.screenManager.SpriteBatch.DrawString(font, "The captain has informed us, on no uncertain", p, col);
                    p.Y += LINE_SPACING_SMALL;
                    g.m_App.screenManager.SpriteBatch.DrawString(font, "terms, that we need to return to HQ but there", p, col);
                    p.Y += LINE_SPACING_SMALL;
                    g.m_App.screenManager.SpriteBatch.DrawString(font, "seems to be some sort of technical hitch with", p, col);
                    p.Y += LINE_SPACING_SMALL;
                    g.m_App.screenManager.SpriteBatch.DrawString(font, "the ships engines, apparently.", p, col);
                    p.Y += LINE_SPACING_SMALL;
                    g.m_App.screenManager.SpriteBatch.DrawString(font, "We'll have to make do with the samples we've", p, col);
                    p.Y += LINE_SPACING_SMALL;
                    g.m_App.screenManager.SpriteBatch.DrawString(font, "already collected. I guess I'd better pack up", p, col);
                    p.Y += LINE_SPACING_SMALL;
                    g.m_App.screenManager.SpriteBatch.DrawString(font, "all our stuff. Sammuel said he saw Simmons", p, col);
                    p.Y += LINE_SPACING_SMALL;
                    g.m_App.screenManager.SpriteBatch.DrawString(font, "today. Said he looked ghastly and tried to", p, col);
                    p.Y += LINE_SPACING_SMALL;
                    g.m_App.screenManager.SpriteBatch.DrawString(font, "tell him something - could only point - before", p, col);
                    p.Y += LINE_SPACING_SMALL;
                    g.m_App.screenManager.SpriteBatch.DrawString(font, "he collapsed. Oh I've double checked the DNA", p, col);
                    p.Y += LINE_SPACING_SMALL;
                    g.m_App.screenManager.SpriteBatch.DrawString(font, "analyser and it's working fine. I think it's ", p, col);
                    p.Y += LINE_SPACING_SMALL;
                    g.m_App.screenManager.SpriteBatch.DrawString(font, "picking up some sort of background contamination.", p, col);
                    p.Y += LINE_SPACING_SMALL;
                    g.m_App.screenManager.SpriteBatch.DrawString(font, "It could be in the air. I'm gonna get myself", p, col);
                    p.Y += LINE_SPACING_SMALL;
                    g.m_App.screenManager.SpriteBatch.DrawString(font, "a respirator.", p, col);
                    break;
                case LCDMenu.SIMMONS3:
                    p = new Vector2(10, 10);
                    g.m_App.screenManager.SpriteBatch.DrawString(font, "ENGINEER SIMMONS LOG #3", p + new Vector2(100, 0), col);
                    p.Y += 50;
                    // This log page holds only its title and a one-line end marker.
                    g.m_App.screenManager.SpriteBatch.DrawString(font, "<EOF>", p, col);
                    break;
                case LCDMenu.MEDICALNOTES:
                    // A three-entry submenu with the same layout and cursor mapping as the main
                    // menu, so only cursor rows 0 to 2 sit beside an entry.
                    p = new Vector2(10, 70);
                    g.m_App.screenManager.SpriteBatch.DrawString(font, "MEDICAL NOTES", p + new Vector2(90, 0), col);

                    p.Y += 80;
                    if (m_LCDCursorOn)
                    {
                        g.m_App.screenManager.SpriteBatch.DrawString(font, ">", p + new Vector2(0, m_LCDCursorRow * LINE_SPACING), Color.White);
                    }

                    p.X += 20;
                    g.m_App.screenManager.SpriteBatch.DrawString(font, "Cerebral Hypoxia", p, col);
                    p.Y += LINE_SPACING;
                    g.m_App.screenManager.SpriteBatch.DrawString(font, "Parasitoidal microbial diseases", p, col);
                    p.Y += LINE_SPACING;
                    g.m_App.screenManager.SpriteBatch.DrawString(font, "Symbiosis", p, col);
                    break;
                case LCDMenu.MEDICALNOTE1:
                    // Note pages reuse the submenu layout without a cursor. Lines are 40 px apart,
                    // so six body lines run from y = 150 down to 150 + 5 × 40 = 350.
                    p = new Vector2(10, 70);
                    g.m_App.screenManager.SpriteBatch.DrawString(font, "Cerebral Hypoxia", p + new Vector2(90, 0), col);
                    p.Y += 80;
                    p.X += 20;
                    g.m_App.screenManager.SpriteBatch.DrawString(font, "Cerebral hypoxia is a form of hypoxia", p, col);
                    p.Y += LINE_SPACING;
                    g.m_App.screenManager.SpriteBatch.DrawString(font, "(reduced supply of oxygen) specifically", p, col);
                    p.Y += LINE_SPACING;
                    g.m_App.screenManager.SpriteBatch.DrawString(font, "involving the brain.", p, col);
                    p.Y += LINE_SPACING;
                    g.m_App.screenManager.SpriteBatch.DrawString(font, "Without sufficient oxygen to sustain life, ", p, col);
                    p.Y += LINE_SPACING;
                    g.m_App.screenManager.SpriteBatch.DrawString(font, "individuals will feel dizzy and are prone", p, col);
                    p.Y += LINE_SPACING;
                    g.m_App.screenManager.SpriteBatch.DrawString(font, "to hallucinations.", p, col);
                    break;
                case LCDMenu.MEDICALNOTE2:
                    p = new Vector2(10, 70);
                    g.m_App.screenManager.SpriteBatch.DrawString(font, "Parasitoidal Microbial Diseases", p + new Vector2(90, 0), col);
                    p.Y += 80;
                    p.X += 20;
                    g.m_App.screenManager.SpriteBatch.DrawString(font, "There are many species of parasitoid ", p, col);
                    p.Y += LINE_SPACING;
                    g.m_App.screenManager.SpriteBatch.DrawString(font, "that frequently or even routinely kill", p, col);
                    p.Y += LINE_SPACING;
                    g.m_App.screenManager.SpriteBatch.DrawString(font, "their prey without consuming much of it.", p, col);
                    p.Y += LINE_SPACING;
                    g.m_App.screenManager.SpriteBatch.DrawString(font, "This apparently wasteful strategy sometimes", p, col);
                    p.Y += LINE_SPACING;
                    g.m_App.screenManager.SpriteBatch.DrawString(font, "might have the effect of reducing the risk", p, col);
                    p.Y += LINE_SPACING;
                    g.m_App.screenManager.SpriteBatch.DrawString(font, "that the prey could escape or offer resistance.", p, col);
                    break;
                case LCDMenu.MEDICALNOTE3:
                    p = new Vector2(10, 70);
                    g.m_App.screenManager.SpriteBatch.DrawString(font, "Symbiosis", p + new Vector2(90, 0), col);
                    p.Y += 80;
                    p.X += 20;
                    g.m_App.screenManager.SpriteBatch.DrawString(font, "Symbiosis is a close and often long-term", p, col);
                    p.Y += LINE_SPACING;
                    g.m_App.screenManager.SpriteBatch.DrawString(font, "interaction between two or more different", p, col);
                    p.Y += LINE_SPACING;
                    g.m_App.screenManager.SpriteBatch.DrawString(font, "biological species.", p, col);
                    p.Y += LINE_SPACING;
                    g.m_App.screenManager.SpriteBatch.DrawString(font, "Bennet used the word symbiosis to", p, col);
                    p.Y += LINE_SPACING;
                    g.m_App.screenManager.SpriteBatch.DrawString(font, "sharply define the mutualistic", p, col);
                    p.Y += LINE_SPACING;
                    g.m_App.screenManager.SpriteBatch.DrawString(font, "relationship in lichens in 1877.", p, col);
                    break;

            }

            // End flushes the queued strings into the render target; it has to run before the
            // target is unset.
            g.m_App.screenManager.SpriteBatch.End();

            // Switching back to the back buffer must come first: in XNA 4 a render target can't be
            // sampled as a texture while it is still bound for drawing.
            g.m_App.GraphicsDevice.SetRenderTarget(null);
            // The texture hookup is skipped while m_LCD2 is null. Otherwise the first renderable
            // mesh's effect, cast to DeferredObjectEffect, gets the page as its diffuse map. A
            // white emissive colour lights the screen by itself, with a little specular shine and
            // no transparency.
            if (g.m_App.m_LCD2 != null)
            {
                DeferredObjectEffect lcdEffect;
                lcdEffect = g.m_App.m_LCD2.RenderableMeshes[0].Effect as DeferredObjectEffect;

                lcdEffect.DiffuseMapTexture = g.m_App.m_LCD1RenderTarget;
                lcdEffect.SpecularAmount = 0.4f;
                lcdEffect.SpecularPower = 10;
                lcdEffect.EmissiveColor = new Vector3(1, 1, 1);
                lcdEffect.TransparencyMode = TransparencyMode.None;
            }
        }

        /// <summary>
        /// One input step for this terminal: HUD prompts matching m_LCDMenu are posted first, then
        /// UpdatePlayerUsingLCD runs, then the cursor that the current menu uses is moved.
        /// </summary>
        public void UpdateUsingLCD4()
        {
            // Only the X origin of the helmet keyboard is fixed here, at 60, before any key is
            // placed; the Y origin keeps whatever value it already holds.
            HELMET_KEYBOARD_POS.X = 60;
            string networkLink = "COMPUTER LINK ACTIVE";
            // The status line is centred: GetHudCentreX receives the text and hudFont, its result
            // is used as X, and Y is 90.
            g.m_App.AddHelmetMessage(HelmetMessage.TYPE.USING_LCD14, networkLink, new Vector2(g.m_App.GetHudCentreX(networkLink, g.m_App.hudFont), 90), 1, g.m_App.HUD_GREEN, SoundManager.SFX.TextPrompt, g.m_App.hudFont, true);

            if (m_LCDMenu == LCDMenu.NETWORKMENU)
            {
                // Until the password is answered, the letter keyboard and its prompts are posted.
                // Afterwards only an exit prompt is shown, at y = 360 rather than the usual 355.
                if (!m_NetworkPasswordAnswered)
                {
                    AddHelmetKeyboard();
                }
                else
                {
                    g.m_App.AddHelmetMessage(HelmetMessage.TYPE.USING_LCD12, "[B]-EXIT", new Vector2(30, 360), 1, g.m_App.HUD_GREEN, SoundManager.SFX.END, g.m_App.hudFont, true);
                }
            }
            else if (m_LCDMenu == LCDMenu.BRINGONLINE)
            {
                // The numeric pad reuses prompt types USING_LCD11 to USING_LCD13 at the same
                // heights as the list menus (335, 355, 375) but with number-entry wording.
                g.m_App.AddHelmetMessage(HelmetMessage.TYPE.USING_LCD11, "[A]-SELECT NUMBER", new Vector2(30, 335), 1, g.m_App.HUD_GREEN, SoundManager.SFX.END, g.m_App.hudFont, true);
                g.m_App.AddHelmetMessage(HelmetMessage.TYPE.USING_LCD12, "[B]-EXIT   [X]-DEL", new Vector2(30, 355), 1, g.m_App.HUD_GREEN, SoundManager.SFX.END, g.m_App.hudFont, true);
                g.m_App.AddHelmetMessage(HelmetMessage.TYPE.USING_LCD13, "LEFT STICK-MOVE CURSOR", new Vector2(30, 375), 1, g.m_App.HUD_GREEN, SoundManager.SFX.END, g.m_App.hudFont, true);

                // Keys sit on a 3 × 3 grid, 37 px apart across and 25 px apart down: 7-8-9 on top,
                // then 4-5-6, then 1-2-3. With X at 60, '9' lands at 60 + 74 = 134 and the '1' row
                // at Y + 50.
                float spacingX = 37;
                float spacingY = 25;

                g.m_App.AddHelmetMessage(HelmetMessage.TYPE.USING_LCD21, "7", new Vector2(HELMET_KEYBOARD_POS.X, HELMET_KEYBOARD_POS.Y), 1, g.m_App.HUD_GREEN, SoundManager.SFX.END, g.m_App.hudFont, true);
                g.m_App.AddHelmetMessage(HelmetMessage.TYPE.USING_LCD22, "8", new Vector2(HELMET_KEYBOARD_POS.X + spacingX, HELMET_KEYBOARD_POS.Y), 1, g.m_App.HUD_GREEN, SoundManager.SFX.END, g.m_App.hudFont, true);
                g.m_App.AddHelmetMessage(HelmetMessage.TYPE.USING_LCD23, "9", new Vector2(HELMET_KEYBOARD_POS.X + spacingX + spacingX, HELMET_KEYBOARD_POS.Y), 1, g.m_App.HUD_GREEN, SoundManager.SFX.END, g.m_App.hudFont, true);

                g.m_App.AddHelmetMessage(HelmetMessage.TYPE.USING_LCD24, "4", new Vector2(HELMET_KEYBOARD_POS.X, HELMET_KEYBOARD_POS.Y + spacingY), 1, g.m_App.HUD_GREEN, SoundManager.SFX.END, g.m_App.hudFont, true);
                g.m_App.AddHelmetMessage(HelmetMessage.TYPE.USING_LCD25, "5", new Vector2(HELMET_KEYBOARD_POS.X + spacingX, HELMET_KEYBOARD_POS.Y + spacingY), 1, g.m_App.HUD_GREEN, SoundManager.SFX.END, g.m_App.hudFont, true);
                g.m_App.AddHelmetMessage(HelmetMessage.TYPE.USING_LCD26, "6", new Vector2(HELMET_KEYBOARD_POS.X + spacingX + spacingX, HELMET_KEYBOARD_POS.Y + spacingY), 1, g.m_App.HUD_GREEN, SoundManager.SFX.END, g.m_App.hudFont, true);

                g.m_App.AddHelmetMessage(HelmetMessage.TYPE.USING_LCD27, "1", new Vector2(HELMET_KEYBOARD_POS.X, HELMET_KEYBOARD_POS.Y + spacingY + spacingY), 1, g.m_App.HUD_GREEN, SoundManager.SFX.END, g.m_App.hudFont, true);
                g.m_App.AddHelmetMessage(HelmetMessage.TYPE.USING_LCD28, "2", new Vector2(HELMET_KEYBOARD_POS.X + spacingX, HELMET_KEYBOARD_POS.Y + spacingY + spacingY), 1, g.m_App.HUD_GREEN, SoundManager.SFX.END, g.m_App.hudFont, true);
                g.m_App.AddHelmetMessage(HelmetMessage.TYPE.USING_LCD29, "3", new Vector2(HELMET_KEYBOARD_POS.X + spacingX + spacingX, HELMET_KEYBOARD_POS.Y + spacingY + spacingY), 1, g.m_App.HUD_GREEN, SoundManager.SFX.END, g.m_App.hudFont, true);
            }
            else
            {
                // Any other menu gets the generic list prompts.
                g.m_App.AddHelmetMessage(HelmetMessage.TYPE.USING_LCD11, "[A]-SELECT", new Vector2(30, 335), 1, g.m_App.HUD_GREEN, SoundManager.SFX.END, g.m_App.hudFont, true);
                g.m_App.AddHelmetMessage(HelmetMessage.TYPE.USING_LCD12, "[B]-EXIT", new Vector2(30, 355), 1, g.m_App.HUD_GREEN, SoundManager.SFX.END, g.m_App.hudFont, true);
                g.m_App.AddHelmetMessage(HelmetMessage.TYPE.USING_LCD13, "LEFT STICK-UP/DOWN", new Vector2(30, 375), 1, g.m_App.HUD_GREEN, SoundManager.SFX.END, g.m_App.hudFont, true);
            }

            // interact with LCD screen
            UpdatePlayerUsingLCD();
            // Total game time in seconds is compared against m_LCDCursorMoveTimer to rate-limit
            // cursor steps.
            float timeTotal = (float)g.m_App.m_GameTime.TotalGameTime.TotalSeconds;

            switch (m_LCDMenu)
            {
                case LCDMenu.MAIN_MENU4:
                    // A step happens only after the timer has passed and the stick is pushed
                    // beyond ±0.5 on Y. Each step sets the timer 0.25 s ahead, so a held stick
                    // moves at most four rows a second; a step at 10.0 s blocks the next until
                    // after 10.25 s. Both Y tests can't pass on the same call.
                    if (m_LCDCursorMoveTimer < timeTotal)
                    {
                        if (m_Movement.Y < -0.5f && m_LCDCursorRow > 0)
                        {
                            m_LCDCursorRow--;
                            m_LCDCursorMoveTimer = timeTotal + 0.25f;
                            // A move switches m_LCDCursorOn on, since the draw code shows '>' only
                            // while it is set, and restarts m_LCDCursorBlink from 0.
                            m_LCDCursorOn = true;
                            m_LCDCursorBlink = 0;
                            g.m_SoundManager.Play(SoundManager.SFX.DoorLock);
                        }
                        // The upper limit of 3 keeps this menu's rows at 0 to 3.
                        if (m_Movement.Y > 0.5f && m_LCDCursorRow < 3)
                        {
                            m_LCDCursorRow++;
                            m_LCDCursorMoveTimer = timeTotal + 0.25f;
                            m_LCDCursorOn = true;
                            m_LCDCursorBlink = 0;
                            g.m_SoundManager.Play(SoundManager.SFX.DoorLock);
                        }
                    }
                    break;
                case LCDMenu.NETWORKMENU:
                    // Until the password is answered, the stick drives the letter keyboard instead
                    // of the list cursor.
                    if (!m_NetworkPasswordAnswered)
                    {
                        UpdateHelmetKeyboardCursor(timeTotal);
                    }
                    else
                    {
                        if (m_LCDCursorMoveTimer < timeTotal)
                        {
                            if (m_Movement.Y < -0.5f && m_LCDCursorRow > 0)
                            {
                                m_LCDCursorRow--;
                                m_LCDCursorMoveTimer = timeTotal + 0.25f;
                                m_LCDCursorOn = true;
                                m_LCDCursorBlink = 0;
                                g.m_SoundManager.Play(SoundManager.SFX.DoorLock);
                            }
                            // Once the password is answered, this list offers only rows 0 and 1.
                            if (m_Movement.Y > 0.5f && m_LCDCursorRow < 1)
                            {
                                m_LCDCursorRow++;
                                m_LCDCursorMoveTimer = timeTotal + 0.25f;
                                m_LCDCursorOn = true;
                                m_LCDCursorBlink = 0;
                                g.m_SoundManager.Play(SoundManager.SFX.DoorLock);
                            }
                        }
                    }
                    break;
                case LCDMenu.PING:
                    if (m_LCDCursorMoveTimer < timeTotal)
                    {
                        if (m_Movement.Y < -0.5f && m_LCDCursorRow > 0)
                        {
                            m_LCDCursorRow--;
                            m_LCDCursorMoveTimer = timeTotal + 0.25f;
                            m_LCDCursorOn = true;
                            m_LCDCursorBlink = 0;
                            g.m_SoundManager.Play(SoundManager.SFX.DoorLock);
                        }
                        // This menu allows rows 0 to 4.
                        if (m_Movement.Y > 0.5f && m_LCDCursorRow < 4)
                        {
                            m_LCDCursorRow++;
                            m_LCDCursorMoveTimer = timeTotal + 0.25f;
                            m_LCDCursorOn = true;
                            m_LCDCursorBlink = 0;
                            g.m_SoundManager.Play(SoundManager.SFX.DoorLock);
                        }
                    }
                    break;
                case LCDMenu.BRINGONLINE:
                    {
                        // The numeric pad moves m_KeyboardRow and m_KeyboardCol, not
                        // m_LCDCursorRow, and leaves m_LCDCursorOn untouched. Row and column are
                        // tested in the same pass, so a diagonal push moves one step on each axis
                        // together.
                        if (m_LCDCursorMoveTimer < timeTotal)
                        {
                            if (m_Movement.Y < -0.5f && m_KeyboardRow > 0)
                            {
                                m_KeyboardRow--;
                                m_LCDCursorMoveTimer = timeTotal + 0.25f;
                                g.m_SoundManager.Play(SoundManager.SFX.DoorLock);
                            }
                            if (m_Movement.Y > 0.5f && m_KeyboardRow < 2)
                            {
                                m_KeyboardRow++;
                                m_LCDCursorMoveTimer = timeTotal + 0.25f;
                                g.m_SoundManager.Play(SoundManager.SFX.DoorLock);
                            }

                            // Every pad row has three keys, so the last column index is always 2.
                            int maxIndexInRow = 2;

                            if (m_Movement.X < -0.5f && m_KeyboardCol > 0)
                            {
                                m_KeyboardCol--;
                                m_LCDCursorMoveTimer = timeTotal + 0.25f;
                                g.m_SoundManager.Play(SoundManager.SFX.DoorLock);
                            }
                            if (m_Movement.X > 0.5f && m_KeyboardCol < maxIndexInRow)
                            {
                                m_KeyboardCol++;
                                m_LCDCursorMoveTimer = timeTotal + 0.25f;
                                g.m_SoundManager.Play(SoundManager.SFX.DoorLock);
                            }
                            // m_KeyboardCol is shared with the letter keyboard, where it can reach
                            // 9. Once the timer has passed, this clamp pulls such a leftover value
                            // back onto the pad, so 9 becomes 2.
                            if (m_KeyboardCol > maxIndexInRow)
                            {
                                m_KeyboardCol = maxIndexInRow;
                            }

                        }

                    }
                    break;
            }
        }

        // The rows of the helmet's letter keyboard
        string keyboard1 = "QWERTYUIOP";
        /// <summary>
        /// With keyboard1 and keyboard3, the lengths 10, 9 and 7 must match the loop counts in
        /// AddHelmetKeyboard and the column limits 9, 8 and 6 in UpdateHelmetKeyboardCursor.
        /// </summary>
        string keyboard2 = "ASDFGHJKL";
        string keyboard3 = "ZXCVBNM";

        /// <summary>
        /// The helmet's letter keyboard and its prompts.
        /// </summary>
        private void AddHelmetKeyboard()
        {
            // The same three prompt types as the numeric pad are posted, then one message per key.
            // HELMET_KEYBOARD_POS is the top-left key, and HELMET_KEYBOARD_Y is the distance
            // between rows.
            g.m_App.AddHelmetMessage(HelmetMessage.TYPE.USING_LCD11, "[A]-SELECT LETTER", new Vector2(30, 335), 1, g.m_App.HUD_GREEN, SoundManager.SFX.END, g.m_App.hudFont, true);
            g.m_App.AddHelmetMessage(HelmetMessage.TYPE.USING_LCD12, "[B]-EXIT   [X]-DEL", new Vector2(30, 355), 1, g.m_App.HUD_GREEN, SoundManager.SFX.END, g.m_App.hudFont, true);
            g.m_App.AddHelmetMessage(HelmetMessage.TYPE.USING_LCD13, "LEFT STICK-MOVE CURSOR", new Vector2(30, 375), 1, g.m_App.HUD_GREEN, SoundManager.SFX.END, g.m_App.hudFont, true);

            int i;
            // The helmet message types for this row start at USING_LCD40 and are offset by i.
            for (i = 0; i < 10; i++)
            {
                // Keys are 38 px apart, and Substring(i, 1) takes one letter. With X at 60, the
                // last key of this row (i = 9) lands at 60 + 9 × 38 = 402.
                g.m_App.AddHelmetMessage((HelmetMessage.TYPE)((int)HelmetMessage.TYPE.USING_LCD40 + i), keyboard1.Substring(i, 1), new Vector2(HELMET_KEYBOARD_POS.X + (38 * i), HELMET_KEYBOARD_POS.Y), 1, g.m_App.HUD_GREEN, SoundManager.SFX.END, g.m_App.hudFont, true);
            }

            // The second row has nine keys, with types counted from USING_LCD50, one row height
            // down. It is left-aligned with the first row, not staggered.
            for (i = 0; i < 9; i++)
            {
                g.m_App.AddHelmetMessage((HelmetMessage.TYPE)((int)HelmetMessage.TYPE.USING_LCD50 + i), keyboard2.Substring(i, 1), new Vector2(HELMET_KEYBOARD_POS.X + (38 * i), HELMET_KEYBOARD_POS.Y + HELMET_KEYBOARD_Y), 1, g.m_App.HUD_GREEN, SoundManager.SFX.END, g.m_App.hudFont, true);
            }

            // The third row has seven keys, with types counted from USING_LCD59, two row heights
            // down. The cast arithmetic relies on the enum values running consecutively after each
            // base member.
            for (i = 0; i < 7; i++)
            {
                g.m_App.AddHelmetMessage((HelmetMessage.TYPE)((int)HelmetMessage.TYPE.USING_LCD59 + i), keyboard3.Substring(i, 1), new Vector2(HELMET_KEYBOARD_POS.X + (38 * i), HELMET_KEYBOARD_POS.Y + HELMET_KEYBOARD_Y * 2), 1, g.m_App.HUD_GREEN, SoundManager.SFX.END, g.m_App.hudFont, true);
            }
        }

        /// <summary>
        /// Moves the letter keyboard's cursor with the left stick.
        /// </summary>
        private void UpdateHelmetKeyboardCursor(float timeTotal)
        {
            // All moves share one 0.25 s repeat timer. The row is updated before the column limit
            // is worked out, so the limit always belongs to the row the cursor ends on.
            if (m_LCDCursorMoveTimer < timeTotal)
            {
                if (m_Movement.Y < -0.5f && m_KeyboardRow > 0)
                {
                    m_KeyboardRow--;
                    m_LCDCursorMoveTimer = timeTotal + 0.25f;
                    g.m_SoundManager.Play(SoundManager.SFX.DoorLock);
                }
                if (m_Movement.Y > 0.5f && m_KeyboardRow < 2)
                {
                    m_KeyboardRow++;
                    m_LCDCursorMoveTimer = timeTotal + 0.25f;
                    g.m_SoundManager.Play(SoundManager.SFX.DoorLock);
                }

                // The limits are the last indices of keyboard1, keyboard2 and keyboard3, whose
                // lengths are 10, 9 and 7.
                int maxIndexInRow = 9;
                if (m_KeyboardRow == 1)
                {
                    maxIndexInRow = 8;
                }
                else if (m_KeyboardRow == 2)
                {
                    maxIndexInRow = 6;
                }

                if (m_Movement.X < -0.5f && m_KeyboardCol > 0)
                {
                    m_KeyboardCol--;
                    m_LCDCursorMoveTimer = timeTotal + 0.25f;
                    g.m_SoundManager.Play(SoundManager.SFX.DoorLock);
                }
                if (m_Movement.X > 0.5f && m_KeyboardCol < maxIndexInRow)
                {
                    m_KeyboardCol++;
                    m_LCDCursorMoveTimer = timeTotal + 0.25f;
                    g.m_SoundManager.Play(SoundManager.SFX.DoorLock);
                }
                // Clamping after a row change keeps the column on a real key. From row 0, column
                // 9, one step down gives row 1, column 8, and another gives row 2, column 6.
                if (m_KeyboardCol > maxIndexInRow)
                {
                    m_KeyboardCol = maxIndexInRow;
                }

            }
        }
    }

}
