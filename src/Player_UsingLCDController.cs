/*
 * Draws the in-world LCD terminal screens and the helmet keypad overlay while the player is using
 * a terminal, and checks the codes typed into them. DrawLCD4 picks a screen from m_LCDMenu, draws
 * its text into an off-screen render target, then sets that target as the diffuse texture of the
 * LCD mesh's deferred effect. UpdateUsingSafe queues HUD messages for a 3x3 number pad and moves a
 * row/column cursor from stick input, throttled by a timer; the two cursor draw methods put a
 * blinking underscore on that cell. Each Check method compares a fixed-length byte buffer, filled
 * elsewhere, with fixed values. A match sets a flag that makes later calls return at once; a
 * mismatch clears the buffer and its index so entry starts again.
 */
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SynapseGaming.LightingSystem.Core;
using Microsoft.Xna.Framework.Input.Touch;
using SynapseGaming.LightingSystem.Lights;
using SynapseGaming.LightingSystem.Effects.Deferred;

namespace Saturn9
{
    // Drawing and code checks while the player is using an LCD terminal or keypad
    public partial class Player : Actor
    {
        /// <summary>
        /// Draws the current LCD menu into the LCD render target.
        /// </summary>
        public void DrawLCD4()
        {
            // Switches the first eight sampler slots to point sampling with clamping before any
            // drawing, so texture lookups in the draws below use these states rather than whatever
            // an earlier pass left bound.
            for (int i = 0; i < 8; i++)
                g.m_App.GraphicsDevice.SamplerStates[i] = SamplerState.PointClamp;

            // Everything drawn until SetRenderTarget(null) lands in m_LCD1RenderTarget, not the
            // back buffer. Clear runs after Begin, but SpriteBatch in its default mode only
            // submits at End, so the clear still reaches the target before any text does.
            g.m_App.GraphicsDevice.SetRenderTarget(g.m_App.m_LCD1RenderTarget);
            g.m_App.screenManager.SpriteBatch.Begin();
            // Clearing to transparent on every call wipes the previous frame's screen, so
            // switching menus leaves no stale lines behind.
            g.m_App.GraphicsDevice.Clear(ClearOptions.Target, Color.Transparent, 1f, 0);

            Color c = LCDGreen;

            // lineSpacing separates selectable rows and also positions the cursor;
            // lineSpacingSmall is the tighter step used for log prose.
            int lineSpacing = 40;
            int lineSpacingSmall = 32;

            SpriteFont font = g.m_App.lcdFont;

            // Only the menus listed here draw content. Any other m_LCDMenu value leaves the target
            // cleared and empty, yet the LCD effect below is still updated with it.
            switch (m_LCDMenu)
            {
                // Main Menu 4
                //
                case LCDMenu.MAIN_MENU4:
                    {
                        // Header at y=70. Items start at y=150 with the cursor at x=10 and the
                        // text at x=30. Cursor row r sits at y=150+40r, so row 0 lines up with the
                        // first log entry and row 3 with "Network Access". No clamp on
                        // m_LCDCursorRow happens here.
                        Vector2 XY = new Vector2(10, 70);
                        g.m_App.screenManager.SpriteBatch.DrawString(font, "NETWORK TERMINAL", XY + new Vector2(90, 0), c);
                        XY.Y += 80;

                        // The cursor is only drawn while m_LCDCursorOn is set; its row offset uses
                        // the same lineSpacing as the items below so the two stay aligned.
                        if (m_LCDCursorOn)
                            g.m_App.screenManager.SpriteBatch.DrawString(font, ">", XY + new Vector2(0, m_LCDCursorRow * lineSpacing), Color.White);

                        XY.X += 20;

                        g.m_App.screenManager.SpriteBatch.DrawString(font, "Captain Meyer Log Entry #4", XY, c);
                        XY.Y += lineSpacing;

                        g.m_App.screenManager.SpriteBatch.DrawString(font, "Dr Holtz Log Entry #4", XY, c);
                        XY.Y += lineSpacing;

                        g.m_App.screenManager.SpriteBatch.DrawString(font, "Engineer Simmons Log Entry #4", XY, c);
                        XY.Y += lineSpacing;

                        g.m_App.screenManager.SpriteBatch.DrawString(font, "Network Access", XY, c);
                        XY.Y += lineSpacing;

                        break;
                    }            

                // Log screens are static text with no cursor. They start at y=60 after the title
                // and step down by lineSpacingSmall per line.
                case LCDMenu.CAPTAIN4:
                    {
                        Vector2 XY = new Vector2(10, 10);
                        g.m_App.screenManager.SpriteBatch.DrawString(font, "CAPTAINS LOG #4", XY + new Vector2(100, 0), c);

                        XY.Y += 50;

                        g.m_App.screenManager.SpriteBatch.DrawString(font, "Simmons has attacked and killed Dr Holtz and", XY, c);
                        XY.Y += lineSpacingSmall;

                        g.m_App.screenManager.SpriteBatch.DrawString(font, "and Curtis! He seems to have contracted", XY, c);
                        XY.Y += lineSpacingSmall;
                        
                        g.m_App.screenManager.SpriteBatch.DrawString(font, "something that has changed him beyond all", XY, c);
                        XY.Y += lineSpacingSmall;

                        g.m_App.screenManager.SpriteBatch.DrawString(font, "recognition. He is currently hiding out in", XY, c);
                        XY.Y += lineSpacingSmall;

                        g.m_App.screenManager.SpriteBatch.DrawString(font, "the cargo hold.", XY, c);
                        XY.Y += lineSpacingSmall;

                        g.m_App.screenManager.SpriteBatch.DrawString(font, "No response yet to our SOS. So I guess I'll", XY, c);
                        XY.Y += lineSpacingSmall;

                        g.m_App.screenManager.SpriteBatch.DrawString(font, "have to get past him to repair the Lenndrive", XY, c);
                        XY.Y += lineSpacingSmall;

                        g.m_App.screenManager.SpriteBatch.DrawString(font, "myself, if I've got any hope of getting out of", XY, c);
                        XY.Y += lineSpacingSmall;

                        g.m_App.screenManager.SpriteBatch.DrawString(font, "here alive.", XY, c);                        

                        break;
                    }
                    

                case LCDMenu.HOLTZ4:
                    {
                        Vector2 XY = new Vector2(10, 10);
                        g.m_App.screenManager.SpriteBatch.DrawString(font, "DR HOLTZ LOG #4", XY + new Vector2(100, 0), c);

                        XY.Y += 50;

                        g.m_App.screenManager.SpriteBatch.DrawString(font, "I've holed myself up in the lab. Simmons has", XY, c);
                        XY.Y += lineSpacingSmall;

                        g.m_App.screenManager.SpriteBatch.DrawString(font, "gone crazy and - oh my god! - he killed", XY, c);
                        XY.Y += lineSpacingSmall;

                        g.m_App.screenManager.SpriteBatch.DrawString(font, "poor Sammuel.", XY, c);
                        XY.Y += lineSpacingSmall;

                        g.m_App.screenManager.SpriteBatch.DrawString(font, "Captain's no use at all.", XY, c);
                        XY.Y += lineSpacingSmall;

                        g.m_App.screenManager.SpriteBatch.DrawString(font, "My only hope is - what's that noise?!", XY, c);
                        XY.Y += lineSpacingSmall;

                        g.m_App.screenManager.SpriteBatch.DrawString(font, "<EOF>", XY, c);                        

                        break;
                    }

                // The title is followed only by an end-of-file marker.
                case LCDMenu.SIMMONS4:
                    {
                        Vector2 XY = new Vector2(10, 10);
                        g.m_App.screenManager.SpriteBatch.DrawString(font, "ENGINEER SIMMONS LOG #4", XY + new Vector2(100, 0), c);

                        XY.Y += 50;

                        g.m_App.screenManager.SpriteBatch.DrawString(font, "<EOF>", XY, c);

                        break;
                    }
                    

                // This screen has two views chosen by m_NetworkPasswordAnswered, which only
                // CheckNetworkPassword sets. Before that it shows the password prompt; afterwards
                // it shows the command list.
                case LCDMenu.NETWORKMENU:
                    {
                        Vector2 XY = new Vector2(10, 10);
                        if (!m_NetworkPasswordAnswered)
                        {
                            g.m_App.screenManager.SpriteBatch.DrawString(font, "NETWORK ACCESS", XY + new Vector2(150, 0), c);
                            XY.Y += 150;

                            g.m_App.screenManager.SpriteBatch.DrawString(font, "Enter password: ", XY, c);

                            // The entered slots are drawn 200 pixels right of the prompt through
                            // GetSlotText. For example, a seven-slot buffer with two filled
                            // entries shows those two characters followed by five "- "
                            // placeholders.
                            g.m_App.screenManager.SpriteBatch.DrawString(font, GetSlotText(m_NetworkPassword), XY + new Vector2(200, 0), c);
                        }
                        else
                        {                            
                            g.m_App.screenManager.SpriteBatch.DrawString(font, "NETWORK ACCESS", XY + new Vector2(150, 0), c);
                            XY.Y += 150;

                            g.m_App.screenManager.SpriteBatch.DrawString(font, "Network Commands:", XY, c);
                            XY.Y += lineSpacing;

                            // The first command row is at y=200 (10+150+40). Cursor row 0 points
                            // at "1. Ping Door" and row 1 at "2. Bring Door Online".
                            if (m_LCDCursorOn)
                                g.m_App.screenManager.SpriteBatch.DrawString(font, ">", XY + new Vector2(0, m_LCDCursorRow * lineSpacing), Color.White);

                            XY.X += 20;
                            
                            g.m_App.screenManager.SpriteBatch.DrawString(font, "1. Ping Door", XY, c);
                            XY.Y += lineSpacing;

                            g.m_App.screenManager.SpriteBatch.DrawString(font, "2. Bring Door Online", XY, c);
                            XY.Y += lineSpacing;                            
                        }
                        
                        break;
                    }

                // m_PingFrame is reset to 0 on every frame the door list is shown, so whichever
                // door is chosen next starts its reply animation from zero.
                case LCDMenu.PING:
                    {
                        Vector2 XY = new Vector2(10, 10);
                        g.m_App.screenManager.SpriteBatch.DrawString(font, "Send a Ping to a door:", XY + new Vector2(150, 0), c);

                        XY.Y += 150;

                        if (m_LCDCursorOn)
                            g.m_App.screenManager.SpriteBatch.DrawString(font, ">", XY + new Vector2(0, m_LCDCursorRow * lineSpacing), Color.White);

                        XY.X += 20;

                        g.m_App.screenManager.SpriteBatch.DrawString(font, "Door #1", XY, c);
                        XY.Y += lineSpacing;

                        g.m_App.screenManager.SpriteBatch.DrawString(font, "Door #2", XY, c);
                        XY.Y += lineSpacing;

                        g.m_App.screenManager.SpriteBatch.DrawString(font, "Door #3", XY, c);
                        XY.Y += lineSpacing;

                        g.m_App.screenManager.SpriteBatch.DrawString(font, "Door #4", XY, c);
                        XY.Y += lineSpacing;

                        g.m_App.screenManager.SpriteBatch.DrawString(font, "Door #5", XY, c);
                        XY.Y += lineSpacing;                        

                        m_PingFrame = 0;

                        break;
                    }

                case LCDMenu.PINGDOOR1:
                    {
                        // m_PingFrame rises once per DrawLCD4 call, so timing counts rendered
                        // frames, not seconds. A reply line appears after more than 10, 20 and 30
                        // frames, and the gray address line after more than 40. At frame 25, for
                        // example, the header and two replies are visible.
                        m_PingFrame++;

                        Vector2 XY = new Vector2(10, 10);
                        g.m_App.screenManager.SpriteBatch.DrawString(font, "Send a Ping to a door:", XY + new Vector2(150, 0), c);

                        XY.Y += 150;
                        XY.X += 20;

                        g.m_App.screenManager.SpriteBatch.DrawString(font, "Pinging Door 1 with 32 bytes of data.", XY, c);

                        if (m_PingFrame > 10)
                        {
                            XY.Y += lineSpacingSmall;
                            g.m_App.screenManager.SpriteBatch.DrawString(font, "Reply from 192.168.15.1 bytes = 32 time < 1 ms", XY, c);
                        }

                        if (m_PingFrame > 20)
                        {
                            XY.Y += lineSpacingSmall;
                            g.m_App.screenManager.SpriteBatch.DrawString(font, "Reply from 192.168.15.1 bytes = 32 time < 1 ms", XY, c);
                        }

                        if (m_PingFrame > 30)
                        {
                            XY.Y += lineSpacingSmall;
                            g.m_App.screenManager.SpriteBatch.DrawString(font, "Reply from 192.168.15.1 bytes = 32 time < 1 ms", XY, c);
                        }

                        if (m_PingFrame > 40)
                        {
                            XY.Y += lineSpacingSmall;
                            g.m_App.screenManager.SpriteBatch.DrawString(font, "IP Address = 192.168.15.1", XY, Color.Gray);
                        }

                        break;
                    }

                // Same frame thresholds and layout as door 1; only the door number and reply text
                // differ.
                case LCDMenu.PINGDOOR2:
                    {
                        m_PingFrame++;

                        Vector2 XY = new Vector2(10, 10);
                        g.m_App.screenManager.SpriteBatch.DrawString(font, "Send a Ping to a door:", XY + new Vector2(150, 0), c);

                        XY.Y += 150;
                        XY.X += 20;

                        g.m_App.screenManager.SpriteBatch.DrawString(font, "Ping Door 2 with 32 bytes of data.", XY, c);

                        if (m_PingFrame > 10)
                        {
                            XY.Y += lineSpacingSmall;
                            g.m_App.screenManager.SpriteBatch.DrawString(font, "Reply from 192.168.30.3 bytes = 32 time < 1 ms", XY, c);
                        }

                        if (m_PingFrame > 20)
                        {
                            XY.Y += lineSpacingSmall;
                            g.m_App.screenManager.SpriteBatch.DrawString(font, "Reply from 192.168.30.3 bytes = 32 time < 1 ms", XY, c);
                        }

                        if (m_PingFrame > 30)
                        {
                            XY.Y += lineSpacingSmall;
                            g.m_App.screenManager.SpriteBatch.DrawString(font, "Reply from 192.168.30.3 bytes = 32 time < 1 ms", XY, c);
                        }

                        if (m_PingFrame > 40)
                        {
                            XY.Y += lineSpacingSmall;
                            g.m_App.screenManager.SpriteBatch.DrawString(font, "IP Address = 192.168.30.3", XY, Color.Gray);
                        }

                        break;
                    }     

                // Same reply timing as the other doors, with this door's own reply text.
                case LCDMenu.PINGDOOR3:
                    {
                        m_PingFrame++;

                        Vector2 XY = new Vector2(10, 10);
                        g.m_App.screenManager.SpriteBatch.DrawString(font, "Send a Ping to a door:", XY + new Vector2(150, 0), c);

                        XY.Y += 150;
                        XY.X += 20;

                        g.m_App.screenManager.SpriteBatch.DrawString(font, "Ping Door 3 with 32 bytes of data.", XY, c);

                        if (m_PingFrame > 10)
                        {
                            XY.Y += lineSpacingSmall;
                            g.m_App.screenManager.SpriteBatch.DrawString(font, "Reply from 192.168.45.5 bytes = 32 time < 1 ms", XY, c);
                        }

                        if (m_PingFrame > 20)
                        {
                            XY.Y += lineSpacingSmall;
                            g.m_App.screenManager.SpriteBatch.DrawString(font, "Reply from 192.168.45.5 bytes = 32 time < 1 ms", XY, c);
                        }

                        if (m_PingFrame > 30)
                        {
                            XY.Y += lineSpacingSmall;
                            g.m_App.screenManager.SpriteBatch.DrawString(font, "Reply from 192.168.45.5 bytes = 32 time < 1 ms", XY, c);
                        }

                        if (m_PingFrame > 40)
                        {
                            XY.Y += lineSpacingSmall;
                            g.m_App.screenManager.SpriteBatch.DrawString(font, "IP Address = 192.168.45.5", XY, Color.Gray);
                        }

                        break;
                    }    

                // Same reply timing as the other doors, with this door's own reply text.
                case LCDMenu.PINGDOOR4:
                    {
                        m_PingFrame++;

                        Vector2 XY = new Vector2(10, 10);
                        g.m_App.screenManager.SpriteBatch.DrawString(font, "Send a Ping to a door:", XY + new Vector2(150, 0), c);

                        XY.Y += 150;
                        XY.X += 20;

                        g.m_App.screenManager.SpriteBatch.DrawString(font, "Ping Door 4 with 32 bytes of data.", XY, c);

                        if (m_PingFrame > 10)
                        {
                            XY.Y += lineSpacingSmall;
                            g.m_App.screenManager.SpriteBatch.DrawString(font, "Reply from 192.168.60.7 bytes = 32 time < 1 ms", XY, c);
                        }

                        if (m_PingFrame > 20)
                        {
                            XY.Y += lineSpacingSmall;
                            g.m_App.screenManager.SpriteBatch.DrawString(font, "Reply from 192.168.60.7 bytes = 32 time < 1 ms", XY, c);
                        }

                        if (m_PingFrame > 30)
                        {
                            XY.Y += lineSpacingSmall;
                            g.m_App.screenManager.SpriteBatch.DrawString(font, "Reply from 192.168.60.7 bytes = 32 time < 1 ms", XY, c);
                        }

                        if (m_PingFrame > 40)
                        {
                            XY.Y += lineSpacingSmall;
                            g.m_App.screenManager.SpriteBatch.DrawString(font, "IP Address = 192.168.60.7", XY, Color.Gray);
                        }

                        break;
                    }

                case LCDMenu.PINGDOOR5:
                    {
                        m_PingFrame++;

                        Vector2 XY = new Vector2(10, 10);
                        g.m_App.screenManager.SpriteBatch.DrawString(font, "Send a Ping to a door:", XY + new Vector2(150, 0), c);

                        XY.Y += 150;
                        XY.X += 20;

                        g.m_App.screenManager.SpriteBatch.DrawString(font, "Ping Door 5 with 32 bytes of data.", XY, c);

                        // Door 5 only answers once m_DoorCrewExitUnlocked is set, which
                        // CheckIPAddress does. Until then, a single timeout line appears after
                        // more than 30 frames, offset by the wider lineSpacing.
                        if (m_DoorCrewExitUnlocked)
                        {
                            if (m_PingFrame > 10)
                            {
                                XY.Y += lineSpacingSmall;
                                g.m_App.screenManager.SpriteBatch.DrawString(font, "Reply from 192.168.75.9 bytes = 32 time < 1 ms", XY, c);
                            }

                            if (m_PingFrame > 20)
                            {
                                XY.Y += lineSpacingSmall;
                                g.m_App.screenManager.SpriteBatch.DrawString(font, "Reply from 192.168.75.9 bytes = 32 time < 1 ms", XY, c);
                            }

                            if (m_PingFrame > 30)
                            {
                                XY.Y += lineSpacingSmall;
                                g.m_App.screenManager.SpriteBatch.DrawString(font, "Reply from 192.168.75.9 bytes = 32 time < 1 ms", XY, c);
                            }

                            if (m_PingFrame > 40)
                            {
                                XY.Y += lineSpacingSmall;
                                g.m_App.screenManager.SpriteBatch.DrawString(font, "IP Address = 192.168.75.9", XY, Color.Gray);
                            }
                        }
                        else
                        {
                            if (m_PingFrame > 30)
                            {
                                XY.Y += lineSpacing;
                                g.m_App.screenManager.SpriteBatch.DrawString(font, "Request timed out. Not online.", XY, c);
                            }
                        }

                        break;
                    }          

                // Prompts for the last part of a door address. The typed entries come from
                // m_IPAddress, and CheckIPAddress validates them.
                case LCDMenu.BRINGONLINE:
                    {                        
                        Vector2 XY = new Vector2(10, 10);
                        g.m_App.screenManager.SpriteBatch.DrawString(font, "Bring A Network Door Online", XY + new Vector2(150, 0), c);
                        XY.Y += 150;

                        if (m_LCDCursorOn)
                            g.m_App.screenManager.SpriteBatch.DrawString(font, ">", XY + new Vector2(0, m_LCDCursorRow * lineSpacing), Color.White);

                        XY.X += 20;

                        g.m_App.screenManager.SpriteBatch.DrawString(font, "Enter IP Address of Door to bring online:", XY, c);
                        XY.Y += lineSpacing;

                        // Builds the visible tail from three one-byte slots: slots 0 and 1 before
                        // a dot, slot 2 after it. A zero byte shows "*". For example, slots '1',
                        // '2', 0 give "12.*", drawn after the fixed "192.168." prefix. Non-zero
                        // bytes are decoded one byte at a time, so entries must be single-byte
                        // characters.
                        string Number = "";
                        for (int i = 0; i < 2; i++)
                        {
                            if (m_IPAddress[i] == 0)
                                Number += "*";
                            else
                                Number += Encoding.UTF8.GetString(m_IPAddress, i, 1);
                        }
                        Number += ".";
                        if (m_IPAddress[2] == 0)
                            Number += "*";
                        else
                            Number += Encoding.UTF8.GetString(m_IPAddress, 2, 1);

                        g.m_App.screenManager.SpriteBatch.DrawString(font, "192.168." + Number, XY, c);

                        break;
                    }
            }

            // End flushes the queued text into the render target. Setting the target back to null
            // restores the back buffer, so the filled target can then be sampled as a texture.
            g.m_App.screenManager.SpriteBatch.End();
            g.m_App.GraphicsDevice.SetRenderTarget(null);

            // Update renderable effect
            //
            if (g.m_App.m_LCD2 != null)
            {
                // Relies on the first renderable mesh of m_LCD2 carrying a DeferredObjectEffect.
                // The `as` cast yields null for any other effect type.
                DeferredObjectEffect ToUse = g.m_App.m_LCD2.RenderableMeshes[0].Effect as DeferredObjectEffect;
                // The freshly drawn render target becomes the screen's diffuse map, so the mesh
                // shows whichever menu was just drawn. The material values below are reapplied on
                // every call.
                ToUse.DiffuseMapTexture = g.m_App.m_LCD1RenderTarget;
                ToUse.SpecularAmount = 0.4f;
                ToUse.SpecularPower = 10f;
                ToUse.EmissiveColor = new Vector3(1.0f, 1.0f, 1.0f);
                ToUse.TransparencyMode = TransparencyMode.None;
            }
        }

        private string GetSlotText(byte[] slots)
        {
            string Number = "";
            // The password slots hold one byte each. A zero byte means the
            // slot is still empty and is shown as "- ". Any other byte is decoded
            // as a single UTF-8 character, so entries must be single-byte ASCII
            // codes.
            for (int i = 0; i < slots.Length; i++)
            {
                if (slots[i] == 0)
                    Number += "- ";
                else
                    Number += Encoding.UTF8.GetString(slots, i, 1);
            }
            return Number;
        }

        /// <summary>
        /// Called while the player uses the safe keypad. It queues the control hints, the title,
        /// the current entry and nine digit labels as helmet messages, then handles cursor
        /// movement.
        /// </summary>
        public void UpdateUsingSafe()
        {
            // The keypad's left edge is forced to 60 on every call. Only the Y part of
            // HELMET_KEYBOARD_POS comes from elsewhere.
            HELMET_KEYBOARD_POS.X = 60;

            g.m_App.AddHelmetMessage(HelmetMessage.TYPE.USING_LCD11, "[A]-SELECT NUMBER", new Vector2(30, 335), 1f, g.m_App.HUD_GREEN, SoundManager.SFX.END, g.m_App.hudFont, true);
            g.m_App.AddHelmetMessage(HelmetMessage.TYPE.USING_LCD12, "[B]-EXIT   [X]-DEL", new Vector2(30, 355), 1f, g.m_App.HUD_GREEN, SoundManager.SFX.END, g.m_App.hudFont, true);
            g.m_App.AddHelmetMessage(HelmetMessage.TYPE.USING_LCD13, "LEFT STICK-MOVE CURSOR", new Vector2(30, 375), 1f, g.m_App.HUD_GREEN, SoundManager.SFX.END, g.m_App.hudFont, true);

            string text = "KEYPAD LINK ACTIVE";
            g.m_App.AddHelmetMessage(HelmetMessage.TYPE.USING_LCD14, text, new Vector2(g.m_App.GetHudCentreX(text, g.m_App.hudFont), 90), 1f, g.m_App.HUD_GREEN, SoundManager.SFX.TextPrompt, g.m_App.hudFont, true);

            // The entry line is rebuilt from m_SafePassword on every call and centred at y=110, so
            // it shows each digit as soon as it is stored. Empty slots appear as "- ".
            text = GetSlotText(m_SafePassword);
            g.m_App.AddHelmetMessage(HelmetMessage.TYPE.USING_LCD15, text, new Vector2(g.m_App.GetHudCentreX(text, g.m_App.hudFont), 110), 1f, g.m_App.HUD_GREEN, SoundManager.SFX.END, g.m_App.hudFont, true);

            float xSpace = 37;
            float ySpace = 25;

            // 7 8 9
            // 4 5 6
            // 1 2 3
            g.m_App.AddHelmetMessage(HelmetMessage.TYPE.USING_LCD21, "7", new Vector2(HELMET_KEYBOARD_POS.X, HELMET_KEYBOARD_POS.Y), 1f, g.m_App.HUD_GREEN, SoundManager.SFX.END, g.m_App.hudFont, true);
            // Digits are laid out 37 pixels apart horizontally and 25 vertically from the keypad
            // origin. For example, "5" sits at (60+37, Y+25), which is column 1, row 1 of the
            // cursor grid.
            g.m_App.AddHelmetMessage(HelmetMessage.TYPE.USING_LCD22, "8", new Vector2(HELMET_KEYBOARD_POS.X + xSpace, HELMET_KEYBOARD_POS.Y), 1f, g.m_App.HUD_GREEN, SoundManager.SFX.END, g.m_App.hudFont, true);
            g.m_App.AddHelmetMessage(HelmetMessage.TYPE.USING_LCD23, "9", new Vector2(HELMET_KEYBOARD_POS.X + xSpace + xSpace, HELMET_KEYBOARD_POS.Y), 1f, g.m_App.HUD_GREEN, SoundManager.SFX.END, g.m_App.hudFont, true);

            g.m_App.AddHelmetMessage(HelmetMessage.TYPE.USING_LCD24, "4", new Vector2(HELMET_KEYBOARD_POS.X, HELMET_KEYBOARD_POS.Y + ySpace), 1f, g.m_App.HUD_GREEN, SoundManager.SFX.END, g.m_App.hudFont, true);
            g.m_App.AddHelmetMessage(HelmetMessage.TYPE.USING_LCD25, "5", new Vector2(HELMET_KEYBOARD_POS.X + xSpace, HELMET_KEYBOARD_POS.Y + ySpace), 1f, g.m_App.HUD_GREEN, SoundManager.SFX.END, g.m_App.hudFont, true);
            g.m_App.AddHelmetMessage(HelmetMessage.TYPE.USING_LCD26, "6", new Vector2(HELMET_KEYBOARD_POS.X + xSpace + xSpace, HELMET_KEYBOARD_POS.Y + ySpace), 1f, g.m_App.HUD_GREEN, SoundManager.SFX.END, g.m_App.hudFont, true);

            g.m_App.AddHelmetMessage(HelmetMessage.TYPE.USING_LCD27, "1", new Vector2(HELMET_KEYBOARD_POS.X, HELMET_KEYBOARD_POS.Y + ySpace + ySpace), 1f, g.m_App.HUD_GREEN, SoundManager.SFX.END, g.m_App.hudFont, true);
            g.m_App.AddHelmetMessage(HelmetMessage.TYPE.USING_LCD28, "2", new Vector2(HELMET_KEYBOARD_POS.X + xSpace, HELMET_KEYBOARD_POS.Y + ySpace + ySpace), 1f, g.m_App.HUD_GREEN, SoundManager.SFX.END, g.m_App.hudFont, true);
            g.m_App.AddHelmetMessage(HelmetMessage.TYPE.USING_LCD29, "3", new Vector2(HELMET_KEYBOARD_POS.X + xSpace + xSpace, HELMET_KEYBOARD_POS.Y + ySpace + ySpace), 1f, g.m_App.HUD_GREEN, SoundManager.SFX.END, g.m_App.hudFont, true);

            // Runs the shared LCD-use update before the keypad cursor is moved.
            UpdatePlayerUsingLCD();

            // The cursor only moves once game time passes m_LCDCursorMoveTimer. Each step pushes
            // the timer 0.25 s ahead, so a held stick moves at most four cells per second. The
            // ±0.5 thresholds act as a dead zone.
            float TimeNow = (float)g.m_App.m_GameTime.TotalGameTime.TotalSeconds;
            if (m_LCDCursorMoveTimer < TimeNow)
            {
                // Negative stick Y decrements the row, moving toward row 0, which holds 7 8 9. The
                // row stays within 0..2 because each step checks the bound first.
                if (m_Movement.Y < -0.5f && m_KeyboardRow > 0)
                {
                    m_KeyboardRow--;
                    m_LCDCursorMoveTimer = TimeNow + .25f;
                    g.m_SoundManager.Play(SoundManager.SFX.ButtonNavigation);
                }
                if (m_Movement.Y > 0.5f && m_KeyboardRow < 2)
                {
                    m_KeyboardRow++;
                    m_LCDCursorMoveTimer = TimeNow + .25f;
                    g.m_SoundManager.Play(SoundManager.SFX.ButtonNavigation);
                }

                // Columns are limited to 0..2. The vertical and horizontal checks are separate
                // ifs, so a diagonal push can change both row and column in the same step.
                int maxCol = 2;
                if (m_Movement.X < -0.5f && m_KeyboardCol > 0)
                {
                    m_KeyboardCol--;
                    m_LCDCursorMoveTimer = TimeNow + .25f;
                    g.m_SoundManager.Play(SoundManager.SFX.ButtonNavigation);
                }
                if (m_Movement.X > 0.5f && m_KeyboardCol < maxCol)
                {
                    m_KeyboardCol++;
                    m_LCDCursorMoveTimer = TimeNow + .25f;
                    g.m_SoundManager.Play(SoundManager.SFX.ButtonNavigation);
                }
                if (m_KeyboardCol > maxCol) m_KeyboardCol = maxCol;
            }
        }

        public void DrawHelmetKeypad()
        {
            // The cursor cell is found from the column times 38 and the row times
            // HELMET_KEYBOARD_Y, then drawn 3 pixels lower so it sits under the digit. It is drawn
            // on a random half of calls, so it flickers irregularly rather than blinking on a
            // fixed period. SpriteBatch.DrawString needs an active Begin, so callers must draw
            // inside a batch.
            Vector2 XY = HELMET_KEYBOARD_POS + new Vector2(m_KeyboardCol * 38f, m_KeyboardRow * HELMET_KEYBOARD_Y);

            if (g.m_App.m_Rand.NextDouble() < 0.5f)
                g.m_App.screenManager.SpriteBatch.DrawString(g.m_App.hudFont, "_", XY + new Vector2(0, 3), Color.White);
        }

        public void DrawHelmetKeyboardCursor()
        {
            // Hides the keyboard cursor once the security question has been solved or the network
            // password accepted, since those menus no longer take typed input.
            if (m_LCDMenu == LCDMenu.SECURITYQUESTION && m_SecurityQuestionAnswered)
                return;            
            if (m_LCDMenu == LCDMenu.NETWORKMENU && m_NetworkPasswordAnswered) 
                return;

            // Same placement and random 50% blink as DrawHelmetKeypad.
            Vector2 XY = HELMET_KEYBOARD_POS + new Vector2(m_KeyboardCol * 38f, m_KeyboardRow * HELMET_KEYBOARD_Y);

            if (g.m_App.m_Rand.NextDouble() < 0.5f)
                g.m_App.screenManager.SpriteBatch.DrawString(g.m_App.hudFont, "_", XY + new Vector2(0, 3), Color.White);
        }

        private void CheckSecurityQuestion()
        {
            // Once solved, later checks return at once, so the buffer is neither compared nor
            // cleared again.
            if (m_SecurityQuestionAnswered) return;

            // All seven entries must match fixed byte values in order. The buffer must hold at
            // least seven elements, or indexing throws.
            if (m_SecurityQuestion[0] == 78 &&
                m_SecurityQuestion[1] == 79 &&
                m_SecurityQuestion[2] == 79 &&
                m_SecurityQuestion[3] == 68 &&
                m_SecurityQuestion[4] == 76 &&
                m_SecurityQuestion[5] == 69 &&
                m_SecurityQuestion[6] == 83)
            {
                m_SecurityQuestionAnswered = true;

                g.m_SoundManager.Play(SoundManager.SFX.CorrectCode);
            }
            else
            {
                // A wrong answer raises m_SecurityQuestionWrong and clears every entry, so the
                // player must type the whole answer again.
                m_SecurityQuestionWrong = true;

                ResetSecurityQuestion();
            }
        }

        private void ResetSecurityQuestion()
        {
            // Zeroes all seven slots (zero counts as empty) and returns the index to slot 0, so
            // the next entry is written at the start.
            for (int i = 0; i < 7; i++)
                m_SecurityQuestion[i] = 0;

            m_SecurityQuestionIndex = 0;
        }

        private void CheckPassword2()
        {
            // After the door is unlocked, further checks do nothing.
            if (m_Door1Unlocked) return;

            // Compares each of the four entries with the raw value 2, not a character code, unlike
            // the character comparisons in CheckIPAddress.
            if (m_Password[0] == 2 && m_Password[1] == 2 && m_Password[2] == 2 && m_Password[3] == 2)
            {
                m_Door1Unlocked = true;
                g.m_SoundManager.Play(SoundManager.SFX.CorrectCode); 
            }
            else
            {
                // Any mismatch clears the entry through ResetPassword so input restarts.
                ResetPassword();
            }
        }

        private void ResetSafe()
        {
            // Clears the four safe slots to zero (shown as "- ") and resets the index so the next
            // digit goes to slot 0.
            for (int i = 0; i < 4; i++)
                m_SafePassword[i] = 0;
            m_SafePasswordIndex = 0;
        }

        private void CheckSafePassword()
        {
            // Once the safe is open, further checks return immediately and never reset the entered
            // digits.
            if (m_SafeOpened) return;

            // The four entries are compared in order against fixed byte values.
            if (m_SafePassword[0] == 49 &&
                m_SafePassword[1] == 56 &&
                m_SafePassword[2] == 55 &&
                m_SafePassword[3] == 55)
            {
                m_SafeOpened = true;                
                
                // Opens the safe's scene item if one is found; if none is found the item step is
                // skipped, but the rest of the success path still runs.
                Item item = g.m_ItemManager.FindObjectByType((int)Item.ItemType.Safe);
                if (item != null)
                    item.PeerUseSafe(0, HITZONE_NONE);

                // Play Audio
                g.m_SoundManager.Play(SoundManager.SFX.CorrectCode);

                // Leaves the keypad by returning the player to normal play and clearing the nearby
                // trigger.
                m_State = STATE.InGame;
                m_NearTrigger = TRIGGERS.NONE;

                // Find Trigger and disable it
                string TriggerName = "TriggerSafe";
                MiscTriggerEntity t;
                // Looks up the safe trigger by name and marks it complete only if it is found.
                if (g.m_App.sceneInterface.ObjectManager.Find<MiscTriggerEntity>(TriggerName, false, out t))
                    t.m_Complete = true;

                // Makes the paper item found by the SafeTextPaper type visible once the safe
                // opens. Its visibility is set to render, cast shadows and lighting, and take part
                // in the depth pre-pass.
                Item item2 = g.m_ItemManager.FindObjectByType((int)Item.ItemType.SafeTextPaper);
                if (item2 != null)
                {
                    item2.m_SceneObject.Visibility = ObjectVisibility.Render | ObjectVisibility.RenderShadowsAndLights | ObjectVisibility.DepthPrePass;
                }
                
            }
            else
            {
                // A wrong code clears all four slots so the player starts over.
                ResetSafe();
            }
        }

        private void CheckNetworkPassword()
        {
            // After acceptance, NETWORKMENU shows the command list and further checks return
            // immediately.
            if (m_NetworkPasswordAnswered) return;

            // Seven entries must match fixed byte values in order; the buffer must hold at least
            // seven elements.
            if (m_NetworkPassword[0] == 77 &&
                m_NetworkPassword[1] == 65 &&
                m_NetworkPassword[2] == 82 &&
                m_NetworkPassword[3] == 73 &&
                m_NetworkPassword[4] == 76 &&
                m_NetworkPassword[5] == 89 &&
                m_NetworkPassword[6] == 78)
            {
                m_NetworkPasswordAnswered = true;

                g.m_SoundManager.Play(SoundManager.SFX.CorrectCode);
            }
            else
            {
                // On a mismatch the buffer is cleared and the prompt goes back to seven empty
                // placeholders.
                ResetNetworkPassword();
            }
        }

        private void ResetNetworkPassword()
        {
            // Zeroes the seven network slots and resets the index so typing restarts at slot 0.
            for (int i = 0; i < 7; i++)
                m_NetworkPassword[i] = 0;

            m_NetworkPasswordIndex = 0;
        }

        private void ResetIPAddress()
        {
            // Clears the three address slots so BRINGONLINE shows "*.*" placeholders again, and
            // resets the index to the first slot.
            for (int i = 0; i < 3; i++)
                m_IPAddress[i] = 0;

            m_IPAddressIndex = 0;
        }

        private void CheckIPAddress()
        {
            // Once the crew exit door is unlocked, later checks do nothing.
            if (m_DoorCrewExitUnlocked) return;

            // The slots hold character codes, so they are compared with character literals. Slots
            // 0 and 1 form the part before the dot in the BRINGONLINE display and slot 2 the part
            // after it, matching the reply address shown for door 5.
            if (m_IPAddress[0] == '7' &&
                m_IPAddress[1] == '5' &&
                m_IPAddress[2] == '9')
            {
                // Setting this flag is what makes the door 5 ping screen show replies instead of a
                // timeout. The player is then returned to normal play and the nearby trigger is
                // cleared.
                m_DoorCrewExitUnlocked = true;

                g.m_SoundManager.Play(SoundManager.SFX.CorrectCode);

                m_State = STATE.InGame;
                m_NearTrigger = TRIGGERS.NONE;
            }
            else
            {                
                // A wrong address clears all three slots and the index, so the address must be
                // typed in full again.
                ResetIPAddress();
            }
        }
    }
}
