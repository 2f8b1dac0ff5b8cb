using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Saturn9
{
    public partial class Player : Actor
    {
        // The pages of the terminals. Each menu's rows open the pages that follow it, in the order
        // they are drawn.
        public enum LCDMenu
        {
            OFF, SHOW_SOS, SHOW_SOS_GLITCH1, SHOW_SOS_GLITCH2, SHOW_SOS_GLITCH1_IN, SCREENSAVER,
            MAIN_MENU1, CAPTAIN1, HOLTZ1, SIMMONS1, SOSSYSTEM,
            MAIN_MENU2, CAPTAIN2, HOLTZ2, SIMMONS2, DOORSYSTEM, DOORPASSWORD, SECURITYQUESTION,
            MAIN_MENU3, CAPTAIN3, HOLTZ3, SIMMONS3, MEDICALNOTES, MEDICALNOTE1, MEDICALNOTE2, MEDICALNOTE3,
            MAIN_MENU4, CAPTAIN4, HOLTZ4, SIMMONS4, NETWORKMENU, PING, BRINGONLINE,
            PINGDOOR1, PINGDOOR2, PINGDOOR3, PINGDOOR4, PINGDOOR5,
        }

        public enum STATE { InGame, UsingLCD1, UsingLCD2, UsingLCD3, UsingLCD4, UsingSafe }

        // Each trigger but NONE is the entity named "Trigger" and its name.
        public enum TRIGGERS { NONE, LCD1, LCD2, LCD3, LCD4, Safe }

        // the frames between blinks of the terminal cursor
        public const int LCD_CURSOR_BLINK_FRAMES = 15;
        // the screensaver trail: the positions kept after the head, and the slots drawn, head included
        public const int SCREENSAVER_TRAIL = 15;
        public const int SCREENSAVER_TRAIL_DRAWN = 12;
        // no hit zone, for a use that isn't a hit
        public const int HITZONE_NONE = 0;

        public STATE m_State = STATE.InGame;
        public TRIGGERS m_NearTrigger = TRIGGERS.NONE;
        // left stick; Y < 0 is up
        public Vector2 m_Movement;
        // the buttons newly pressed this frame
        public Buttons m_ButtonsPressed;

        public LCDMenu m_LCDMenu = LCDMenu.SHOW_SOS;
        public Song m_AudioLog;
        public SoundEffectInstance m_AmbienceSFX;
        public bool m_ShowAudioDisplay;
        public int m_LCDCursorRow;
        public float m_LCDCursorMoveTimer;
        public bool m_LCDCursorOn;
        public int m_LCDCursorBlink;
        public float m_LCDTimer;
        public Color LCDGreen = new Color(80, 230, 80);

        // codes 0 empty, 1 A, 2 X, 3 Y
        public int[] m_Password = new int[4];
        public int m_PasswordIndex;
        public bool m_Door0Unlocked;
        public bool m_Door1Unlocked;
        public bool m_DoorCrewExitUnlocked;

        // the screensaver's head and trail
        public Vector2[] m_LinePos = new Vector2[SCREENSAVER_TRAIL + 1];
        public float[] m_LineRot = new float[SCREENSAVER_TRAIL + 1];
        public Vector2 m_LineDir = new Vector2(1, 1);

        public Vector2 HELMET_KEYBOARD_POS = new Vector2(60, 230);
        public const float HELMET_KEYBOARD_Y = 25;
        public int m_KeyboardRow;
        public int m_KeyboardCol;
        public int m_PingFrame;

        // character codes, 0 empty
        public byte[] m_NetworkPassword = new byte[7];
        public int m_NetworkPasswordIndex;
        public bool m_NetworkPasswordAnswered;
        public byte[] m_SecurityQuestion = new byte[7];
        public int m_SecurityQuestionIndex;
        public bool m_SecurityQuestionAnswered;
        public bool m_SecurityQuestionWrong;
        public byte[] m_SafePassword = new byte[4];
        public int m_SafePasswordIndex;
        public bool m_SafeOpened;
        public byte[] m_IPAddress = new byte[3];
        public int m_IPAddressIndex;
    }
}
