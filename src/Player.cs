/*
 * Drives the first in-game computer terminal as part of the player. SetLCDMenu switches terminal
 * pages, undoing the old page's light or audio state and starting the new page's audio log or
 * password reset. UpdateUsingLCD1 shows the helmet prompts and moves the menu cursor. DrawLCD runs
 * each frame and draws into an off-screen render target through DrawLCD1 or DrawScreenSaver, then
 * puts that target on a screen mesh as its diffuse texture. The SOS pages run as a timed loop
 * inside DrawLCD1, and CheckPassword reads the buttons collected in m_Password to unlock the
 * security door.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Media;
using SynapseGaming.LightingSystem.Rendering;
using SynapseGaming.LightingSystem.Core;
using SynapseGaming.LightingSystem.Effects;
using SynapseGaming.LightingSystem.Effects.Deferred;
using SynapseGaming.LightingSystem.Lights;

namespace Saturn9
{
	public partial class Player : Actor
	{
        /// <summary>
        /// Returns at once when the page is unchanged, so choosing the page already shown does not
        /// reload or restart its audio log. Otherwise it tears down the old page in a first switch
        /// and sets up the new one in a second, so m_LCDMenu must still hold the old page when the
        /// first switch runs.
        /// </summary>
        public void SetLCDMenu(LCDMenu newMenu)
        {
            if (m_LCDMenu == newMenu) return;

            // clean up old menu
            switch (m_LCDMenu)
            {
                // DrawLCD1 changes m_LCDMenu directly as the SOS pages cycle, which does not go
                // through this method. Leaving any of these four pages from outside still has to
                // switch off the red glitch light that the loop may have turned on.
                case LCDMenu.SHOW_SOS:
                case LCDMenu.SHOW_SOS_GLITCH1:
                case LCDMenu.SHOW_SOS_GLITCH2:
                case LCDMenu.SHOW_SOS_GLITCH1_IN: // turn off glitch red light on white text
                    if (g.m_App.m_GameplayScreen != null && g.m_App.m_GameplayScreen.m_LCDRedLight != null) g.m_App.m_GameplayScreen.m_LCDRedLight.Enabled = false;
                    break;
                // Audio-log pages hand their display and the media player visualization back here.
                // The song itself is not stopped in this switch.
                case LCDMenu.CAPTAIN1: 
                case LCDMenu.HOLTZ1:   
                case LCDMenu.SIMMONS1: 
                case LCDMenu.CAPTAIN2: 
                case LCDMenu.HOLTZ2:   
                case LCDMenu.SIMMONS2: 
                case LCDMenu.CAPTAIN3: 
                case LCDMenu.HOLTZ3:
                case LCDMenu.CAPTAIN4:
                case LCDMenu.HOLTZ4:
                    m_ShowAudioDisplay = false;
                    MediaPlayer.IsVisualizationEnabled = false;
                    break;
                case LCDMenu.SCREENSAVER:   break;
                case LCDMenu.MAIN_MENU1:   break;
                case LCDMenu.SOSSYSTEM:   break;
                case LCDMenu.MAIN_MENU2:  break;
                case LCDMenu.DOORSYSTEM: break;
                case LCDMenu.DOORPASSWORD: break;
                case LCDMenu.SECURITYQUESTION: break;
                case LCDMenu.MAIN_MENU3: break;
            }

            // setup new menu
            m_LCDMenu = newMenu;
            // Pages not listed here, such as the main menus and the screensaver, need no setup
            // beyond storing the new value.
            switch (m_LCDMenu)
            {                             
                // Each audio-log page loads its song through the content manager, plays it at the
                // options music volume, and then shares the display and ambience setup. Volume is
                // set again on every page change, so a changed option takes effect on the next
                // log.
                case LCDMenu.CAPTAIN1:
                    m_AudioLog = g.m_App.Content.Load<Song>("Music/captain_log1");
                    MediaPlayer.Play(m_AudioLog);
                    MediaPlayer.Volume = g.m_App.m_OptionsMusicVol;
                    HandleAmbienceAndDisplay();
                    break;
                case LCDMenu.HOLTZ1:
                    m_AudioLog = g.m_App.Content.Load<Song>("Music/holtz_log1");
                    MediaPlayer.Play(m_AudioLog);
                    MediaPlayer.Volume = g.m_App.m_OptionsMusicVol;
                    HandleAmbienceAndDisplay();
                    break;
                case LCDMenu.SIMMONS1:
                    m_AudioLog = g.m_App.Content.Load<Song>("Music/engineer_log1");
                    MediaPlayer.Play(m_AudioLog);
                    MediaPlayer.Volume = g.m_App.m_OptionsMusicVol;
                    HandleAmbienceAndDisplay();
                    break;
                // The password pages start with all four slots empty and entry at the first slot,
                // so a half-entered code from an earlier visit is not carried over.
                case LCDMenu.SOSSYSTEM:   
                    ResetPassword();
                    break;
                case LCDMenu.CAPTAIN2:    
                    m_AudioLog = g.m_App.Content.Load<Song>("Music/captain_log2");
                    MediaPlayer.Play(m_AudioLog);
                    MediaPlayer.Volume = g.m_App.m_OptionsMusicVol;
                    HandleAmbienceAndDisplay();
                    break;
                case LCDMenu.HOLTZ2:
                    m_AudioLog = g.m_App.Content.Load<Song>("Music/holtz_log2");
                    MediaPlayer.Play(m_AudioLog);
                    MediaPlayer.Volume = g.m_App.m_OptionsMusicVol;
                    HandleAmbienceAndDisplay();
                    break;
                case LCDMenu.DOORPASSWORD: 
                    ResetPassword();
                    break;
                case LCDMenu.CAPTAIN3:
                    m_AudioLog = g.m_App.Content.Load<Song>("Music/captain_log3");
                    MediaPlayer.Play(m_AudioLog);
                    MediaPlayer.Volume = g.m_App.m_OptionsMusicVol;
                    HandleAmbienceAndDisplay();
                    break;
                case LCDMenu.HOLTZ3:
                    m_AudioLog = g.m_App.Content.Load<Song>("Music/holtz_log3");
                    MediaPlayer.Play(m_AudioLog);
                    MediaPlayer.Volume = g.m_App.m_OptionsMusicVol;
                    HandleAmbienceAndDisplay();
                    break;
                case LCDMenu.CAPTAIN4:
                    m_AudioLog = g.m_App.Content.Load<Song>("Music/captain_log4");
                    MediaPlayer.Play(m_AudioLog);
                    MediaPlayer.Volume = g.m_App.m_OptionsMusicVol;
                    HandleAmbienceAndDisplay();
                    break;
                case LCDMenu.HOLTZ4:
                    m_AudioLog = g.m_App.Content.Load<Song>("Music/holtz_log4");
                    MediaPlayer.Play(m_AudioLog);
                    MediaPlayer.Volume = g.m_App.m_OptionsMusicVol;
                    HandleAmbienceAndDisplay();
                    break;
                case LCDMenu.NETWORKMENU: 
                    ResetNetworkPassword();
                    break;
            }
        }

        /// <summary>
        /// Logs play once rather than loop. The looping ambience starts only when m_AmbienceSFX is
        /// null, so opening several logs in turn keeps one ambience loop instead of stacking a new
        /// one each time.
        /// </summary>
        private void HandleAmbienceAndDisplay()
        {
            MediaPlayer.IsRepeating = false;
            m_ShowAudioDisplay = true;
            MediaPlayer.IsVisualizationEnabled = true;
            if (m_AmbienceSFX == null) m_AmbienceSFX = g.m_SoundManager.PlayLooped(SoundManager.SFX.ShuttleAmbience);
        }

        /// <summary>
        /// Meant to be called each update while the player uses this terminal. Only the SOS control
        /// page gets the password prompt set.
        /// </summary>
        public void UpdateUsingLCD1()
        {
            AddLCDPrompts(m_LCDMenu == LCDMenu.SOSSYSTEM);
            UpdatePlayerUsingLCD();

            // Total game time in seconds is the clock that the cursor repeat timer is compared
            // against.
            float lTime = (float)g.m_App.m_GameTime.TotalGameTime.TotalSeconds;
           
            // which row are we highlighting
            switch (m_LCDMenu)
            {
                case LCDMenu.MAIN_MENU1:
                    // Four rows match the four entries drawn on MAIN_MENU1 in DrawLCD1, so the
                    // cursor row stays in 0 to 3. A new entry in that menu needs this count raised
                    // with it.
                    UpdateLCDCursor(4, lTime);
                    break;
            }
        }

        /// <summary>
        /// The helmet prompts of a terminal page, and the computer link message.
        /// </summary>
        private void AddLCDPrompts(bool bPassword)
        {
            // The password screens take password buttons rather than the stick, so they show a
            // different prompt set with no up/down hint.
            if (bPassword)
            {
                // Prompts sit at x 30, with rows 20 pixels apart from y 335 downward.
                g.m_App.AddHelmetMessage(HelmetMessage.TYPE.USING_LCD11, "[A][X][Y]-ENTER PASSWORD", new Vector2( 30, 335), 1f, g.m_App.HUD_GREEN, SoundManager.SFX.END, g.m_App.hudFont, true);
                g.m_App.AddHelmetMessage(HelmetMessage.TYPE.USING_LCD12, "[B]-EXIT",                new Vector2( 30, 355), 1f, g.m_App.HUD_GREEN, SoundManager.SFX.END, g.m_App.hudFont, true);
            }
            else
            {
                g.m_App.AddHelmetMessage(HelmetMessage.TYPE.USING_LCD11, "[A]-SELECT",              new Vector2( 30, 335), 1f, g.m_App.HUD_GREEN, SoundManager.SFX.END, g.m_App.hudFont, true);
                g.m_App.AddHelmetMessage(HelmetMessage.TYPE.USING_LCD12, "[B]-EXIT",                new Vector2( 30, 355), 1f, g.m_App.HUD_GREEN, SoundManager.SFX.END, g.m_App.hudFont, true);
                g.m_App.AddHelmetMessage(HelmetMessage.TYPE.USING_LCD13, "LEFT STICK-UP/DOWN",      new Vector2( 30, 375), 1f, g.m_App.HUD_GREEN, SoundManager.SFX.END, g.m_App.hudFont, true);
            }
            string s = "COMPUTER LINK ACTIVE";
            // The link message is centred across the HUD at y 90 by measuring the string in the
            // HUD font. It is the only prompt here that plays the text prompt sound.
            g.m_App.AddHelmetMessage(HelmetMessage.TYPE.USING_LCD14, s,                        new Vector2(g.m_App.GetHudCentreX(s, g.m_App.hudFont), 90), 1f, g.m_App.HUD_GREEN, SoundManager.SFX.TextPrompt, g.m_App.hudFont, true);
        }

        /// <summary>
        /// Moves the cursor over the lRows rows of a terminal menu with the left stick.
        /// </summary>
        private void UpdateLCDCursor(int lRows, float lTime)
        {
            // A move is allowed only once the timer is behind the game clock. Each move pushes the
            // timer 0.25 s ahead, so holding the stick steps about four rows a second. For
            // example, a move at 10.0 s blocks the next until after 10.25 s.
            if (m_LCDCursorMoveTimer < lTime)
            {
                // The stick has to pass 0.5 either way. The row stays between 0 and
                // lRows - 1, which matches the entries drawn in the menu.
                if (m_Movement.Y < -0.5f && m_LCDCursorRow>0) { m_LCDCursorRow--; m_LCDCursorMoveTimer = lTime + 0.25f; m_LCDCursorOn = true; m_LCDCursorBlink = 0; g.m_SoundManager.Play(SoundManager.SFX.HudCursorMove); }
                // Stick Y above 0.5 moves the cursor down a row, and below -0.5 moves it up. Each
                // move turns the cursor on and zeroes the blink count, so the cursor shows at once
                // on its new row instead of partway through a blink.
                if (m_Movement.Y > 0.5f && m_LCDCursorRow<lRows-1) { m_LCDCursorRow++; m_LCDCursorMoveTimer = lTime + 0.25f; m_LCDCursorOn = true; m_LCDCursorBlink = 0; g.m_SoundManager.Play(SoundManager.SFX.HudCursorMove); }
            }
        }

        /// <summary>
        /// Called each frame whether or not the player is at a terminal. The blink count therefore
        /// advances by draw calls, not by seconds.
        /// </summary>
        public void DrawLCD()
        {
            // Counts frames, and the cursor visibility toggles once the count goes past
            // LCD_CURSOR_BLINK_FRAMES.
            m_LCDCursorBlink++;
            // The cursor toggles after LCD_CURSOR_BLINK_FRAMES + 1 calls, which makes a full
            // on/off cycle twice that many frames.
            if (m_LCDCursorBlink > LCD_CURSOR_BLINK_FRAMES)
            {
                m_LCDCursorOn = !m_LCDCursorOn;
                m_LCDCursorBlink = 0;
            }

            // state
            switch (m_State)
            {
                case STATE.UsingLCD1:
                    DrawLCD1();
                    break;
                case STATE.UsingLCD2:
                    DrawLCD2();
                    break;
                case STATE.UsingLCD3:
                    DrawLCD3();
                    break;
                case STATE.UsingLCD4:
                    DrawLCD4();
                    break;
                default:
                    // When the player is not at a terminal, the first screen keeps being drawn
                    // while door 0 is locked, so the SOS loop keeps running. Once the door is
                    // unlocked the screensaver takes its place.
                    if (!m_Door0Unlocked) DrawLCD1();
                    else DrawScreenSaver();
                    break;
            }
        }

        // default "off" 
        public void DrawLCD1()
        {
            float lTime = (float)g.m_App.m_GameTime.TotalGameTime.TotalSeconds;

            // Point-clamp sampling is set on the first eight samplers so the sprite text is
            // sampled unfiltered when drawn into the render target.
            for (int iStates = 0; iStates < 8; iStates++) g.m_App.GraphicsDevice.SamplerStates[iStates] = SamplerState.PointClamp;
            g.m_App.GraphicsDevice.SetRenderTarget(g.m_App.m_LCD1RenderTarget);
            // Clear comes after Begin. With SpriteBatch's default deferred mode, nothing is drawn
            // until End, so the clear still lands before the sprites.
            g.m_App.screenManager.SpriteBatch.Begin();
            // A transparent clear leaves the target empty wherever the current page draws nothing,
            // as on the OFF page of the SOS loop.
            g.m_App.GraphicsDevice.Clear(ClearOptions.Target, Color.Transparent, 1.0f, 0);
            Vector2 v = new Vector2(0,0);
            Color LCD = LCDGreen;
            int lRowSpace = 40;
            int lRowSmallSpace = 32;
            SpriteFont s = g.m_App.lcdFont;
            switch (m_LCDMenu)
            {
                case LCDMenu.MAIN_MENU1:
                    // The title is drawn at x 100 and y 70, and the first entry at y 150. The
                    // cursor goes at y 150 + 40 × row, so row 3 sits at y 270 next to the fourth
                    // entry. Entry text is shifted 20 pixels right to leave room for the ">".
                    Vector2 lLCDRow = new Vector2(10, 70);
                    g.m_App.screenManager.SpriteBatch.DrawString(s, "MAIN SYSTEM MENU", lLCDRow + new Vector2(90, 0), LCD);
                    lLCDRow.Y += 80;
                    if (m_LCDCursorOn) g.m_App.screenManager.SpriteBatch.DrawString(s, ">", lLCDRow + new Vector2(0, m_LCDCursorRow * lRowSpace), Color.White);
                    lLCDRow.X += 20;
                    g.m_App.screenManager.SpriteBatch.DrawString(s, "Captain Meyer Log Entry #1", lLCDRow, LCD);
                    lLCDRow.Y += lRowSpace;
                    g.m_App.screenManager.SpriteBatch.DrawString(s, "Dr Holtz Log Entry #1", lLCDRow, LCD);
                    lLCDRow.Y += lRowSpace;
                    g.m_App.screenManager.SpriteBatch.DrawString(s, "Engineer Simmons Log Entry #1", lLCDRow, LCD);
                    lLCDRow.Y += lRowSpace;
                    g.m_App.screenManager.SpriteBatch.DrawString(s, "SOS System Control", lLCDRow, LCD);
                    break;
                case LCDMenu.CAPTAIN1: 
                    // Log pages begin at y 10 and place the body 50 pixels below the title. Each
                    // log case declares its own row vector because the cases share one switch
                    // scope.
                    Vector2 lRow = new Vector2(10, 10);
                    g.m_App.screenManager.SpriteBatch.DrawString(s, "CAPTAINS LOG #1", lRow + new Vector2(100, 0), LCD);
                    lRow.Y += 50;
                    g.m_App.screenManager.SpriteBatch.DrawString(s, "We arrived at the research site on schedule", lRow, LCD);
                    lRow.Y += lRowSmallSpace;
                    g.m_App.screenManager.SpriteBatch.DrawString(s, "and without incident.", lRow, LCD);
                    lRow.Y += lRowSmallSpace;
                    lRow.Y += lRowSmallSpace;
                    g.m_App.screenManager.SpriteBatch.DrawString(s, "Dr Amanda Holtz and her assistant Samuel", lRow, LCD);
                    lRow.Y += lRowSmallSpace;
                    g.m_App.screenManager.SpriteBatch.DrawString(s, "Curtis are already analyzing their first", lRow, LCD);
                    lRow.Y += lRowSmallSpace;
                    g.m_App.screenManager.SpriteBatch.DrawString(s, "batch of samples.", lRow, LCD);
                    lRow.Y += lRowSmallSpace;
                    lRow.Y += lRowSmallSpace;
                    g.m_App.screenManager.SpriteBatch.DrawString(s, "Engineer Frank Simmons has reported the", lRow, LCD);
                    lRow.Y += lRowSmallSpace;
                    g.m_App.screenManager.SpriteBatch.DrawString(s, "successful installation of the new O2", lRow, LCD);
                    lRow.Y += lRowSmallSpace;
                    g.m_App.screenManager.SpriteBatch.DrawString(s, "system.", lRow, LCD);
                    lRow.Y += lRowSmallSpace;
                    lRow.Y += lRowSmallSpace;
                    g.m_App.screenManager.SpriteBatch.DrawString(s, "I've requested an A.B. from the Company.", lRow, LCD);
                    lRow.Y += lRowSmallSpace;
                    g.m_App.screenManager.SpriteBatch.DrawString(s, "2 to 3 weeks should cover it.", lRow, LCD);
                    break;
                case LCDMenu.HOLTZ1: 
                    Vector2 lRow2 = new Vector2(10, 10);
                    g.m_App.screenManager.SpriteBatch.DrawString(s, "DR HOLTZ LOG #1", lRow2 + new Vector2(100, 0), LCD);
                    lRow2.Y += 50;
                    g.m_App.screenManager.SpriteBatch.DrawString(s, "We have arrived at the excavation site and ", lRow2, LCD);
                    lRow2.Y += lRowSmallSpace;
                    g.m_App.screenManager.SpriteBatch.DrawString(s, "collected as many samples as daylight would", lRow2, LCD);
                    lRow2.Y += lRowSmallSpace;
                    g.m_App.screenManager.SpriteBatch.DrawString(s, "allow. Samuel is cataloguing the first finds", lRow2, LCD);
                    lRow2.Y += lRowSmallSpace;
                    g.m_App.screenManager.SpriteBatch.DrawString(s, "and I'm putting them through the mass-spec. ", lRow2, LCD);
                    lRow2.Y += lRowSmallSpace;
                    g.m_App.screenManager.SpriteBatch.DrawString(s, "Initial results are promising. I'll write", lRow2, LCD);
                    lRow2.Y += lRowSmallSpace;
                    g.m_App.screenManager.SpriteBatch.DrawString(s, "up my prelim notes tonight.", lRow2, LCD);
                    lRow2.Y += lRowSmallSpace;
                    lRow2.Y += lRowSmallSpace;
                    g.m_App.screenManager.SpriteBatch.DrawString(s, "The rest of the crew seem ok - Captain's a bit", lRow2, LCD);
                    lRow2.Y += lRowSmallSpace;
                    g.m_App.screenManager.SpriteBatch.DrawString(s, "stand-offish when I complained about the", lRow2, LCD);
                    lRow2.Y += lRowSmallSpace;
                    g.m_App.screenManager.SpriteBatch.DrawString(s, "funny smell. The engineer fellow was a bit", lRow2, LCD);
                    lRow2.Y += lRowSmallSpace;
                    g.m_App.screenManager.SpriteBatch.DrawString(s, "more helpful - said not to worry as was the", lRow2, LCD);
                    lRow2.Y += lRowSmallSpace;
                    g.m_App.screenManager.SpriteBatch.DrawString(s, "new O2 system settling in.", lRow2, LCD);
                    break;
                case LCDMenu.SIMMONS1:   
                    Vector2 lRow3 = new Vector2(10, 10);
                    g.m_App.screenManager.SpriteBatch.DrawString(s, "ENGINEER SIMMONS LOG #1", lRow3 + new Vector2(100, 0), LCD);
                    lRow3.Y += 50;
                    g.m_App.screenManager.SpriteBatch.DrawString(s, "I replaced the old Antisept Aeration System", lRow3, LCD);
                    lRow3.Y += lRowSmallSpace;
                    g.m_App.screenManager.SpriteBatch.DrawString(s, "with brand new BiO2 aerators... those are a", lRow3, LCD);
                    lRow3.Y += lRowSmallSpace;
                    g.m_App.screenManager.SpriteBatch.DrawString(s, "million times better.", lRow3, LCD);
                    lRow3.Y += lRowSmallSpace;
                    g.m_App.screenManager.SpriteBatch.DrawString(s, "O2 levels now constant and I've installed", lRow3, LCD);
                    lRow3.Y += lRowSmallSpace;
                    g.m_App.screenManager.SpriteBatch.DrawString(s, "surplus tanks on all decks as back-up.", lRow3, LCD);
                    lRow3.Y += lRowSmallSpace;
                    lRow3.Y += lRowSmallSpace;
                    g.m_App.screenManager.SpriteBatch.DrawString(s, "The Combi-plex Unit in Lenndrive 1 is reading", lRow3, LCD);
                    lRow3.Y += lRowSmallSpace;
                    g.m_App.screenManager.SpriteBatch.DrawString(s, "a 0.003 differential from yesterday. Could", lRow3, LCD);
                    lRow3.Y += lRowSmallSpace;
                    g.m_App.screenManager.SpriteBatch.DrawString(s, "be a possible crack - worst case scenario -", lRow3, LCD);
                    lRow3.Y += lRowSmallSpace;
                    g.m_App.screenManager.SpriteBatch.DrawString(s, "so I'll do hourly checks.", lRow3, LCD);
                    lRow3.Y += lRowSmallSpace;
                    lRow3.Y += lRowSmallSpace;
                    g.m_App.screenManager.SpriteBatch.DrawString(s, "I've taken comms offline to rewire the", lRow3, LCD);
                    lRow3.Y += lRowSmallSpace;
                    g.m_App.screenManager.SpriteBatch.DrawString(s, "Anti-Stat. Will do a test message at 18:00 hours", lRow3, LCD);
                    break;
                case LCDMenu.SOSSYSTEM:   
                    // The status line is at y 110 and the instructions at y 174 and 206. The
                    // entered code sits at y 306, and the status word is placed 220 pixels right
                    // of the label.
                    Vector2 lRow4 = new Vector2(10, 10);
                    g.m_App.screenManager.SpriteBatch.DrawString(s, "SOS SECURITY SYSTEM", lRow4 + new Vector2(100, 0), LCD);
                    lRow4.Y += 100;
                    g.m_App.screenManager.SpriteBatch.DrawString(s, "Security Door Status:", lRow4, LCD);
                    if (m_Door0Unlocked) g.m_App.screenManager.SpriteBatch.DrawString(s, " UNLOCKED", lRow4 + new Vector2(220, 0), Color.White);
                    else g.m_App.screenManager.SpriteBatch.DrawString(s, "LOCKED", lRow4 + new Vector2(220, 0), Color.Red);
                    lRow4.Y += lRowSmallSpace;
                    lRow4.Y += lRowSmallSpace;
                    g.m_App.screenManager.SpriteBatch.DrawString(s, "Enter password below to disable the", lRow4, LCD);
                    lRow4.Y += lRowSmallSpace;
                    g.m_App.screenManager.SpriteBatch.DrawString(s, "security system.", lRow4, LCD);
                    lRow4.Y += 100;
                    // The code is rebuilt from m_Password on each draw, so entered buttons and
                    // resets show on the next frame.
                    g.m_App.screenManager.SpriteBatch.DrawString(s, GetPasswordText(m_Password), lRow4, LCD);
                    break;

                // glitch animating from sos
                case LCDMenu.SHOW_SOS: 
                    g.m_App.screenManager.SpriteBatch.Draw(g.m_App.m_SOSTexture, v, Color.White);
                    if (m_LCDTimer < lTime) {  m_LCDMenu = LCDMenu.SHOW_SOS_GLITCH1; m_LCDTimer = lTime + 0.1f; }
                    break;
                case LCDMenu.SHOW_SOS_GLITCH1: 
                    g.m_App.screenManager.SpriteBatch.Draw(g.m_App.m_SOS1Texture, v, Color.White);
                    if (m_LCDTimer < lTime) {  m_LCDMenu = LCDMenu.SHOW_SOS_GLITCH2; m_LCDTimer =  lTime + 0.1f; }
                    break;
                case LCDMenu.SHOW_SOS_GLITCH2: 
                    g.m_App.screenManager.SpriteBatch.Draw(g.m_App.m_SOS2Texture, v, Color.White);
                    // Leaving the last glitch frame blanks the screen and turns the red light off
                    // for the 1 s gap.
                    if (m_LCDTimer < lTime) { m_LCDMenu = LCDMenu.OFF; m_LCDTimer = lTime + 1.0f; if (g.m_App.m_GameplayScreen != null && g.m_App.m_GameplayScreen.m_LCDRedLight != null) g.m_App.m_GameplayScreen.m_LCDRedLight.Enabled = false;}
                    break;
                case LCDMenu.OFF: 
                    // The light comes back on as the SOS image fades in again, so it is lit from
                    // the second glitch-in frame until the next blank.
                    if (m_LCDTimer < lTime) { m_LCDMenu = LCDMenu.SHOW_SOS_GLITCH1_IN; m_LCDTimer = lTime + 0.1f;if (g.m_App.m_GameplayScreen != null && g.m_App.m_GameplayScreen.m_LCDRedLight != null) g.m_App.m_GameplayScreen.m_LCDRedLight.Enabled = true; }
                    break;
                case LCDMenu.SHOW_SOS_GLITCH1_IN: 
                    g.m_App.screenManager.SpriteBatch.Draw(g.m_App.m_SOS1Texture, v, Color.White);
                    if (m_LCDTimer < lTime) {  m_LCDMenu = LCDMenu.SHOW_SOS; m_LCDTimer =  lTime + 1.0f;  }
                    break;
            }
            // Ending the batch is what actually draws into the render target. Switching back to
            // the back buffer afterwards lets the target be read as a texture.
            g.m_App.screenManager.SpriteBatch.End();
            g.m_App.GraphicsDevice.SetRenderTarget(null);

            if (g.m_App.m_LCD1 != null)
            {
                // The finished render target becomes the diffuse map of the screen mesh's first
                // renderable mesh. A white emissive colour keeps the screen fully lit whatever the
                // scene lighting is.
                DeferredObjectEffect effect = g.m_App.m_LCD1.RenderableMeshes[0].Effect as DeferredObjectEffect;
                effect.DiffuseMapTexture = g.m_App.m_LCD1RenderTarget;
                effect.SpecularAmount = 0.4f;
                effect.SpecularPower = 10.0f;
                effect.EmissiveColor = new Vector3(1, 1, 1);
                effect.TransparencyMode = TransparencyMode.None;
            }
        }

        public void DrawScreenSaver()
        {
            for (int iStates = 0; iStates < 8; iStates++) g.m_App.GraphicsDevice.SamplerStates[iStates] = SamplerState.PointClamp;
            g.m_App.GraphicsDevice.SetRenderTarget(g.m_App.m_LCD1RenderTarget);
            g.m_App.screenManager.SpriteBatch.Begin();
            g.m_App.GraphicsDevice.Clear(ClearOptions.Target, Color.Transparent, 1.0f, 0);

            // The trail history shifts back one slot each call, from SCREENSAVER_TRAIL down to 1.
            // The position and rotation arrays therefore need SCREENSAVER_TRAIL + 1 entries, and
            // slot 0 is the newest head.
            for (int i=SCREENSAVER_TRAIL; i>0;i--)
            {
                m_LinePos[i] = m_LinePos[i-1];
                m_LineRot[i] = m_LineRot[i-1];
            }

            // The head moves 5 pixels in X and 6 in Y per frame. Direction flips only after
            // crossing 0 or 512, so the head can overshoot by one step. For example, X at 510
            // moving right becomes 515 and then turns back.
            m_LinePos[0].X += m_LineDir.X*5;
            if (m_LinePos[0].X > 512) m_LineDir.X = -1.0f;
            if (m_LinePos[0].X < 0) m_LineDir.X = 1.0f;
            m_LinePos[0].Y += m_LineDir.Y*6;
            if (m_LinePos[0].Y > 512) m_LineDir.Y = -1.0f;
            if (m_LinePos[0].Y < 0) m_LineDir.Y = 1.0f;

            // Adds 0.1 radian of spin per frame.
            m_LineRot[0] += 0.1f;
            // Only the first SCREENSAVER_TRAIL_DRAWN history entries are drawn. Alpha falls as 1 -
            // i/16, so entry 0 is opaque, entry 8 is half faded and entry 16 would be invisible.
            for (int i=0;i<SCREENSAVER_TRAIL_DRAWN;i++)
            {
                // SCREENSAVER_TRAIL_DRAWN is a dirty hack to leave trail
                g.m_App.screenManager.SpriteBatch.Draw(g.m_App.compassHTexture, 
                    new Rectangle((int)m_LinePos[i].X, (int)m_LinePos[i].Y, 100, 3),
                    new Rectangle(0, 0, 100, 2), Color.Green*(1.0f-(i/16.0f)), m_LineRot[i], Vector2.Zero, SpriteEffects.None, 0);
                // The blue copy mirrors the green one through the centre point (256, 256), at 512
                // - X and 512 - Y. With Vector2.Zero as the origin, both bars spin about their
                // top-left corner. The 100×2 source is stretched to 100×3.
                g.m_App.screenManager.SpriteBatch.Draw(g.m_App.compassHTexture, 
                    new Rectangle(512-(int)m_LinePos[i].X, 512-(int)m_LinePos[i].Y, 100, 3),
                    new Rectangle(0, 0, 100, 2), Color.LightBlue*(1.0f-(i/16.0f)), m_LineRot[i], Vector2.Zero, SpriteEffects.None, 0);
            }

            g.m_App.screenManager.SpriteBatch.End();
            g.m_App.GraphicsDevice.SetRenderTarget(null);

            if (g.m_App.m_LCD2 != null)
            {
                DeferredObjectEffect effect = g.m_App.m_LCD2.RenderableMeshes[0].Effect as DeferredObjectEffect;
                effect.DiffuseMapTexture = g.m_App.m_LCD1RenderTarget;
                effect.SpecularAmount = 0.4f;
                effect.SpecularPower = 10.0f;
                effect.EmissiveColor = new Vector3(1, 1, 1);
                effect.TransparencyMode = TransparencyMode.None;
            }
        }

        /// <summary>
        /// Does nothing once the door is unlocked. A match sets m_Door0Unlocked, which DrawLCD1
        /// shows as UNLOCKED and DrawLCD uses to switch to the screensaver. Any other code clears
        /// all four slots so entry starts over.
        /// </summary>
        private void CheckPassword()
        {
            if (m_Door0Unlocked) return ;
            // Y X X Y
            if (m_Password[0] == 3 && m_Password[1] == 2 && m_Password[2] == 2 && m_Password[3] == 3)
            {
                m_Door0Unlocked = true;
                g.m_SoundManager.Play(SoundManager.SFX.Unlock);
            }
            else ResetPassword();
        }

        /// <summary>
        /// Builds a readable code by turning each slot into a letter plus a space. For example,
        /// slots 3, 2, 0, 0 give "Y X - - ". A value outside 0 to 3 adds nothing, which shortens
        /// the string. Exactly four slots are read, so the array needs at least four.
        /// </summary>
        private string GetPasswordText(int[] lCodes)
        {
            string lPassword = "";
            for (int i=0;i<4;i++)
            {
                if (lCodes[i] == 0) lPassword += "- ";
                if (lCodes[i] == 1) lPassword += "A ";
                if (lCodes[i] == 2) lPassword += "X ";
                if (lCodes[i] == 3) lPassword += "Y ";
            }
            return lPassword;
        }

        /// <summary>
        /// Four is the code length that CheckPassword and GetPasswordText both expect. Zero marks
        /// an empty slot, shown as "-".
        /// </summary>
        private void ResetPassword()
        {
            for (int i = 0; i < 4; i++) m_Password[i] = 0;
            m_PasswordIndex = 0;        
        }
   }
}
