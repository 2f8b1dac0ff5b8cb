// Stand-in for the parts of XNA 4.0 that MonoGame.Framework.DesktopGL lacks: the GamerServices
// and Net namespaces (only named in using lines) and a MediaPlayer whose IsVisualizationEnabled
// can be set. Play, Volume and IsRepeating are handed on to MonoGame's MediaPlayer.
extern alias MonoGame;

namespace Microsoft.Xna.Framework.GamerServices { }

namespace Microsoft.Xna.Framework.Net { }

namespace Microsoft.Xna.Framework.Media
{
    internal static class MediaPlayer
    {
        public static bool IsVisualizationEnabled { get; set; }

        public static void Play(Song song)
        {
            MonoGame::Microsoft.Xna.Framework.Media.MediaPlayer.Play(song);
        }

        public static float Volume
        {
            get { return MonoGame::Microsoft.Xna.Framework.Media.MediaPlayer.Volume; }
            set { MonoGame::Microsoft.Xna.Framework.Media.MediaPlayer.Volume = value; }
        }

        public static bool IsRepeating
        {
            get { return MonoGame::Microsoft.Xna.Framework.Media.MediaPlayer.IsRepeating; }
            set { MonoGame::Microsoft.Xna.Framework.Media.MediaPlayer.IsRepeating = value; }
        }
    }
}
