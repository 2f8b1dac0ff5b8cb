/*
 * Loads one sound for each SFX value before END and plays sounds either once or looped. END only
 * sizes the array and has no sound of its own, so callers pass it to mean no sound.
 */
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

namespace Saturn9
{
    public class SoundManager
    {
        // END passes for no sound
        public enum SFX { ButtonNavigation, CorrectCode, DoorLock, HudCursorMove, ShuttleAmbience, TextPrompt, Unlock, END }

        SoundEffect[] m_Sounds = new SoundEffect[(int)SFX.END];

        public SoundManager(ContentManager content)
        {
            // The asset name comes from the enum name, for example "Sounds/DoorLock".
            for (int i = 0; i < m_Sounds.Length; i++)
                m_Sounds[i] = content.Load<SoundEffect>("Sounds/" + (SFX)i);
        }

        public void Play(SFX sfx)
        {
            m_Sounds[(int)sfx].Play();
        }

        public SoundEffectInstance PlayLooped(SFX sfx)
        {
            // The caller keeps the returned instance so that it can stop the loop later.
            SoundEffectInstance instance = m_Sounds[(int)sfx].CreateInstance();
            instance.IsLooped = true;
            instance.Play();
            return instance;
        }
    }
}
