namespace Saturn9
{
    /// <summary>
    /// The game's globals.
    /// </summary>
    public static class g
    {
        public static App m_App;
        public static SoundManager m_SoundManager;
        public static ItemManager m_ItemManager;
    }
}
