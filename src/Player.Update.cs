/*
 * Runs the player's update for the current state and handles terminal and safe input, using only
 * the buttons first pressed this frame. GameplayScreen sets m_ButtonsPressed through Update, so
 * holding a button acts only once. Page navigation depends on the order of LCDMenu: a menu's rows
 * open the pages that follow it, and [B] steps back down the enum to the menu a page belongs to.
 * Per-terminal methods add their HUD prompts first, then run UpdatePlayerUsingLCD, then move the
 * cursor, so a page opened this frame gets its cursor update in the same frame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Saturn9
{
    public partial class Player : Actor
    {
        /// <summary>
        /// The player's update, with the buttons newly pressed this frame.
        /// </summary>
        public void Update(Buttons pressed)
        {
            // This is stored first so that IsPressed works in the state handlers called below.
            m_ButtonsPressed = pressed;
            switch (m_State)
            {
                case STATE.InGame: UpdateInGame(); break;
                case STATE.UsingLCD1: UpdateUsingLCD1(); break;
                case STATE.UsingLCD2: UpdateUsingLCD2(); break;
                case STATE.UsingLCD3: UpdateUsingLCD3(); break;
                case STATE.UsingLCD4: UpdateUsingLCD4(); break;
                case STATE.UsingSafe: UpdateUsingSafe(); break;
            }
        }

        private bool IsPressed(Buttons button)
        {
            return (m_ButtonsPressed & button) != 0;
        }

        /// <summary>
        /// At a trigger whose entity isn't complete, [A] starts using its terminal or the safe.
        /// </summary>
        private void UpdateInGame()
        {
            MiscTriggerEntity t;
            // The entity's name is built from the enum name, as "TriggerLCD2", which matches the
            // names GameplayScreen submits. Standing at no trigger, a missing entity or a
            // completed entity all give no prompt.
            if (m_NearTrigger == TRIGGERS.NONE || !g.m_App.sceneInterface.ObjectManager.Find<MiscTriggerEntity>("Trigger" + m_NearTrigger, false, out t) || t.m_Complete)
                return;

            string s = m_NearTrigger == TRIGGERS.Safe ? "[A]-USE KEYPAD" : "[A]-USE COMPUTER";
            // The prompt lasts 0.1 s and is replaced every frame, so it stays up while the player
            // is near and fades out soon after leaving.
            g.m_App.AddHelmetMessage(HelmetMessage.TYPE.USE_TRIGGER, s, new Vector2(g.m_App.GetHudCentreX(s, g.m_App.hudFont), 335), 0.1f, g.m_App.HUD_GREEN, SoundManager.SFX.END, g.m_App.hudFont, true);
            if (!IsPressed(Buttons.A)) return;

            // The cursor starts on the first row. The safe case changes only the state and keeps
            // the current menu.
            m_LCDCursorRow = 0;
            switch (m_NearTrigger)
            {
                case TRIGGERS.LCD1: m_State = STATE.UsingLCD1; SetLCDMenu(LCDMenu.MAIN_MENU1); break;
                case TRIGGERS.LCD2: m_State = STATE.UsingLCD2; SetLCDMenu(LCDMenu.MAIN_MENU2); break;
                case TRIGGERS.LCD3: m_State = STATE.UsingLCD3; SetLCDMenu(LCDMenu.MAIN_MENU3); break;
                case TRIGGERS.LCD4: m_State = STATE.UsingLCD4; SetLCDMenu(LCDMenu.MAIN_MENU4); break;
                case TRIGGERS.Safe: m_State = STATE.UsingSafe; break;
            }
        }

        public void UpdateUsingLCD2()
        {
            // On the security question the helmet keyboard replaces the usual LCD prompts until
            // the answer is right. After that, only [B]-EXIT is offered.
            if (m_LCDMenu != LCDMenu.SECURITYQUESTION)
                AddLCDPrompts(m_LCDMenu == LCDMenu.DOORPASSWORD);
            else
            {
                string s = "COMPUTER LINK ACTIVE";
                g.m_App.AddHelmetMessage(HelmetMessage.TYPE.USING_LCD14, s, new Vector2(g.m_App.GetHudCentreX(s, g.m_App.hudFont), 90), 1f, g.m_App.HUD_GREEN, SoundManager.SFX.TextPrompt, g.m_App.hudFont, true);
                if (!m_SecurityQuestionAnswered) AddHelmetKeyboard();
                else g.m_App.AddHelmetMessage(HelmetMessage.TYPE.USING_LCD12, "[B]-EXIT", new Vector2(30, 360), 1f, g.m_App.HUD_GREEN, SoundManager.SFX.END, g.m_App.hudFont, true);
            }
            UpdatePlayerUsingLCD();

            float lTime = (float)g.m_App.m_GameTime.TotalGameTime.TotalSeconds;
            // The row counts match the rows DrawLCD2 draws: four on the main menu and two on the
            // door system.
            if (m_LCDMenu == LCDMenu.MAIN_MENU2) UpdateLCDCursor(4, lTime);
            if (m_LCDMenu == LCDMenu.DOORSYSTEM) UpdateLCDCursor(2, lTime);
            if (m_LCDMenu == LCDMenu.SECURITYQUESTION && !m_SecurityQuestionAnswered) UpdateHelmetKeyboardCursor(lTime);
        }

        public void UpdateUsingLCD3()
        {
            AddLCDPrompts(false);
            UpdatePlayerUsingLCD();

            float lTime = (float)g.m_App.m_GameTime.TotalGameTime.TotalSeconds;
            if (m_LCDMenu == LCDMenu.MAIN_MENU3) UpdateLCDCursor(4, lTime);
            // The three rows open MEDICALNOTE1 to MEDICALNOTE3, which follow MEDICALNOTES in the
            // enum.
            if (m_LCDMenu == LCDMenu.MEDICALNOTES) UpdateLCDCursor(3, lTime);
        }

        /// <summary>
        /// The button input of a terminal or the safe: [A] opens the row under the cursor or
        /// enters a code, [X] and [Y] enter or delete one, [B] goes back a level.
        /// </summary>
        private void UpdatePlayerUsingLCD()
        {
            // The safe is checked first because [B] there leaves straight to the game, not through
            // LeaveLCDMenu.
            if (m_State == STATE.UsingSafe)
            {
                if (IsPressed(Buttons.B)) m_State = STATE.InGame;
                else if (EnterSlot(m_SafePassword, ref m_SafePasswordIndex, GetKeypadDigit())) CheckSafePassword();
                return;
            }
            // [B] is checked before any entry, so a back press wins over a code pressed in the
            // same frame.
            if (IsPressed(Buttons.B))
            {
                LeaveLCDMenu();
                return;
            }

            switch (m_LCDMenu)
            {
                case LCDMenu.SOSSYSTEM:
                    if (EnterPasswordCode()) CheckPassword();
                    break;
                case LCDMenu.DOORPASSWORD:
                    if (EnterPasswordCode()) CheckPassword2();
                    break;
                case LCDMenu.SECURITYQUESTION:
                    if (!m_SecurityQuestionAnswered && EnterSlot(m_SecurityQuestion, ref m_SecurityQuestionIndex, GetKeyboardLetter())) CheckSecurityQuestion();
                    break;
                case LCDMenu.NETWORKMENU:
                    if (!m_NetworkPasswordAnswered)
                    {
                        if (EnterSlot(m_NetworkPassword, ref m_NetworkPasswordIndex, GetKeyboardLetter())) CheckNetworkPassword();
                    }
                    else if (IsPressed(Buttons.A)) OpenLCDMenu(LCDMenu.PING + m_LCDCursorRow);
                    break;
                case LCDMenu.PING:
                    if (IsPressed(Buttons.A)) OpenLCDMenu(LCDMenu.PINGDOOR1 + m_LCDCursorRow);
                    break;
                case LCDMenu.BRINGONLINE:
                    if (EnterSlot(m_IPAddress, ref m_IPAddressIndex, GetKeypadDigit())) CheckIPAddress();
                    break;
                case LCDMenu.MAIN_MENU1:
                case LCDMenu.MAIN_MENU2:
                case LCDMenu.DOORSYSTEM:
                case LCDMenu.MAIN_MENU3:
                case LCDMenu.MEDICALNOTES:
                case LCDMenu.MAIN_MENU4:
                    // the rows open the pages that follow the menu
                    if (IsPressed(Buttons.A)) OpenLCDMenu(m_LCDMenu + 1 + m_LCDCursorRow);
                    break;
            }
        }

        /// <summary>
        /// [B]: a page goes back to its menu, a main menu leaves the terminal.
        /// </summary>
        private void LeaveLCDMenu()
        {
            switch (m_LCDMenu)
            {
                case LCDMenu.MAIN_MENU1:
                case LCDMenu.MAIN_MENU2:
                case LCDMenu.MAIN_MENU3:
                case LCDMenu.MAIN_MENU4:
                    m_State = STATE.InGame;
                    SetLCDMenu(LCDMenu.SHOW_SOS);
                    break;
                case LCDMenu.DOORPASSWORD:
                case LCDMenu.SECURITYQUESTION:
                    OpenLCDMenu(LCDMenu.DOORSYSTEM);
                    break;
                case LCDMenu.MEDICALNOTE1:
                case LCDMenu.MEDICALNOTE2:
                case LCDMenu.MEDICALNOTE3:
                    OpenLCDMenu(LCDMenu.MEDICALNOTES);
                    break;
                case LCDMenu.PING:
                case LCDMenu.BRINGONLINE:
                    OpenLCDMenu(LCDMenu.NETWORKMENU);
                    break;
                case LCDMenu.PINGDOOR1:
                case LCDMenu.PINGDOOR2:
                case LCDMenu.PINGDOOR3:
                case LCDMenu.PINGDOOR4:
                case LCDMenu.PINGDOOR5:
                    OpenLCDMenu(LCDMenu.PING);
                    break;
                default:
                    // a log or the menu on a main menu's last row
                    LCDMenu lMenu = m_LCDMenu;
                    while (lMenu != LCDMenu.MAIN_MENU1 && lMenu != LCDMenu.MAIN_MENU2 && lMenu != LCDMenu.MAIN_MENU3 && lMenu != LCDMenu.MAIN_MENU4) lMenu--;
                    OpenLCDMenu(lMenu);
                    break;
            }
        }

        private void OpenLCDMenu(LCDMenu lMenu)
        {
            // Every page opens with its cursor on the first row.
            m_LCDCursorRow = 0;
            SetLCDMenu(lMenu);
        }

        /// <summary>
        /// [A], [X] and [Y] put codes 1, 2 and 3 into the next of the four slots of m_Password;
        /// true when the fourth is filled.
        /// </summary>
        private bool EnterPasswordCode()
        {
            // When several buttons are pressed together, [A] wins over [X], and [X] over [Y].
            int lCode = IsPressed(Buttons.A) ? 1 : IsPressed(Buttons.X) ? 2 : IsPressed(Buttons.Y) ? 3 : 0;
            // Once all four slots are full, further presses do nothing until m_PasswordIndex is
            // reset elsewhere. Pressing [A], [X], [X], [Y] fills the slots as 1, 2, 2, 3 and
            // returns true on the fourth press.
            if (lCode == 0 || m_PasswordIndex == 4) return false;
            m_Password[m_PasswordIndex++] = lCode;
            return m_PasswordIndex == 4;
        }

        /// <summary>
        /// [A] puts the code under the cursor into the next slot, [X] deletes the last one; true
        /// when the last slot is filled.
        /// </summary>
        private bool EnterSlot(byte[] slots, ref int index, byte code)
        {
            // The deletion happens before the entry, so pressing [X] and [A] together replaces the
            // last code. With four slots full, [X] clears slot 3 and [A] refills it, which returns
            // true again.
            if (IsPressed(Buttons.X) && index > 0) slots[--index] = 0;
            if (!IsPressed(Buttons.A) || index == slots.Length) return false;
            slots[index++] = code;
            return index == slots.Length;
        }

        private byte GetKeyboardLetter()
        {
            string lRow = m_KeyboardRow == 0 ? keyboard1 : m_KeyboardRow == 1 ? keyboard2 : keyboard3;
            // The returned byte is the character at the cursor's column in the selected row
            // string.
            return (byte)lRow[m_KeyboardCol];
        }

        // 7 8 9 / 4 5 6 / 1 2 3
        private byte GetKeypadDigit()
        {
            // This returns the character code of the digit, not its numeric value. Row 0, column 0
            // gives '7'; row 1, column 1 gives '5'; row 2, column 2 gives '3'.
            return (byte)('7' - 3 * m_KeyboardRow + m_KeyboardCol);
        }
    }
}
