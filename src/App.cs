/*
 * Sets up the window and content, builds a scene holding two terminal screens, a safe and a hidden
 * note, and passes each frame's input and drawing to the gameplay screen. LoadContent loads fonts,
 * textures and sounds and creates the 512 by 512 render target for the terminal pages before it
 * builds the level, because the level's objects use that content. HUD messages are kept in a
 * dictionary with one entry per TYPE. AddHelmetMessage sets or refreshes an entry, and
 * DrawHelmetMessages draws the entries still due and drops those that have expired. Both methods
 * time messages by the game time that Update stores in m_GameTime.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SynapseGaming.LightingSystem.Core;
using SynapseGaming.LightingSystem.Effects.Deferred;
using SynapseGaming.LightingSystem.Rendering;

namespace Saturn9
{
    /// <summary>
    /// The game: its content, its scene and the helmet's HUD.
    /// </summary>
    public class App : Game
    {
        public GraphicsDeviceManager graphics;
        public ScreenManager screenManager;
        public SceneInterface sceneInterface;
        public GameplayScreen m_GameplayScreen;
        /// <summary>
        /// Holds the last frame's time so the HUD methods can read it without being passed it.
        /// Before the first Update it reads zero.
        /// </summary>
        public GameTime m_GameTime = new GameTime();
        public float m_OptionsMusicVol = 0.8f;
        public Random m_Rand = new Random();

        public Color HUD_GREEN = new Color(90, 255, 90);
        public SpriteFont hudFont;
        public SpriteFont lcdFont;
        public Texture2D m_SOSTexture;
        public Texture2D m_SOS1Texture;
        public Texture2D m_SOS2Texture;
        public Texture2D compassHTexture;

        public RenderTarget2D m_LCD1RenderTarget;
        public SceneObject m_LCD1;
        public SceneObject m_LCD2;

        /// <summary>
        /// Holds one message for each TYPE. A new message of a TYPE already shown either refreshes
        /// the entry or is ignored.
        /// </summary>
        Dictionary<HelmetMessage.TYPE, HelmetMessage> m_HelmetMessages = new Dictionary<HelmetMessage.TYPE, HelmetMessage>();

        public App()
        {
            // This is set before anything else, because GameplayScreen and Player reach the game
            // through g.m_App.
            g.m_App = this;
            graphics = new GraphicsDeviceManager(this);
            // These are only preferred sizes. GetHudCentreX centres text on the device's viewport,
            // not on these values.
            graphics.PreferredBackBufferWidth = 1024;
            graphics.PreferredBackBufferHeight = 640;
            Content.RootDirectory = "Content";
        }

        protected override void LoadContent()
        {
            screenManager = new ScreenManager(GraphicsDevice);
            hudFont = Content.Load<SpriteFont>("Fonts/hudFont");
            lcdFont = Content.Load<SpriteFont>("Fonts/lcdFont");
            m_SOSTexture = Content.Load<Texture2D>("Textures/sos");
            m_SOS1Texture = Content.Load<Texture2D>("Textures/sos1");
            m_SOS2Texture = Content.Load<Texture2D>("Textures/sos2");
            compassHTexture = Content.Load<Texture2D>("Textures/compassH");
            g.m_SoundManager = new SoundManager(Content);
            // This one target is shared by the terminal pages. DrawLCD2 draws into it every frame
            // and then gives it to LCD2 as its texture.
            m_LCD1RenderTarget = new RenderTarget2D(GraphicsDevice, 512, 512);
            // This runs last because the level's objects are built from the fonts, textures and
            // sound manager loaded above.
            LoadLevel();
        }

        /// <summary>
        /// Fills the scene and starts the game in it.
        /// </summary>
        public void LoadLevel()
        {
            // The level isn't written: its screens, safe and note stand where the scene draws them flat.
            sceneInterface = new SceneInterface();
            // The screens start with no texture. DrawLCD2 later sets LCD2's diffuse map to the
            // render target.
            m_LCD1 = AddSceneObject("LCD1", new Rectangle(450, 130, 280, 280), null, Color.White);
            m_LCD2 = AddSceneObject("LCD2", new Rectangle(740, 130, 280, 280), null, Color.White);
            g.m_ItemManager = new ItemManager();
            SceneObject paper = AddSceneObject("SafeTextPaper", new Rectangle(670, 480, 110, 60), compassHTexture, Color.LightYellow);
            paper.Visibility = ObjectVisibility.None;
            g.m_ItemManager.Add(new Item((int)Item.ItemType.SafeTextPaper, paper));
            g.m_ItemManager.Add(new Item((int)Item.ItemType.Safe, AddSceneObject("Safe", new Rectangle(650, 440, 150, 140), compassHTexture, Color.SlateGray)));

            // This must come after sceneInterface exists, because the constructor submits a light
            // and the trigger entities to its ObjectManager.
            m_GameplayScreen = new GameplayScreen();
        }

        SceneObject AddSceneObject(string name, Rectangle bounds, Texture2D texture, Color colour)
        {
            // Each object gets its own effect, so when DrawLCD2 changes one screen's texture, no
            // other object changes with it.
            DeferredObjectEffect effect = new DeferredObjectEffect();
            effect.DiffuseMapTexture = texture;
            effect.EmissiveColor = colour.ToVector3();
            SceneObject sceneObject = new SceneObject(name, bounds, effect);
            // Submitting the object is what lets ObjectManager.Find locate it and lets Render draw
            // it.
            sceneInterface.ObjectManager.Submit(sceneObject);
            return sceneObject;
        }

        protected override void Update(GameTime gameTime)
        {
            // The time is stored before input is handled, so any HUD message added during this
            // frame's input is timed from the current frame.
            m_GameTime = gameTime;
            m_GameplayScreen.HandleInput(Keyboard.GetState(), GamePad.GetState(PlayerIndex.One));
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            m_GameplayScreen.Draw();
            base.Draw(gameTime);
        }

        /// <summary>
        /// Shows a message on the HUD for the given time, in place of the one already shown of its
        /// TYPE when bReplace is set. Its sound plays when it first shows.
        /// </summary>
        public void AddHelmetMessage(HelmetMessage.TYPE type, string text, Vector2 pos, float time, Color colour, SoundManager.SFX sfx, SpriteFont font, bool bReplace)
        {
            HelmetMessage message;
            // An existing message stays unchanged unless bReplace is set. Callers that repeat a
            // message every frame pass true so that its end time keeps moving forward.
            if (m_HelmetMessages.TryGetValue(type, out message) && !bReplace) return;
            if (message == null)
            {
                message = new HelmetMessage();
                m_HelmetMessages[type] = message;
                if (sfx != SoundManager.SFX.END) g.m_SoundManager.Play(sfx);
            }
            message.m_Text = text;
            message.m_Pos = pos;
            // The end time is absolute. At 12.5 s with a time of 0.1, the message lasts until 12.6
            // s, so a message refreshed every frame disappears a tenth of a second after its last
            // refresh.
            message.m_EndTime = (float)m_GameTime.TotalGameTime.TotalSeconds + time;
            message.m_Colour = colour;
            message.m_Font = font;
        }

        public void DrawHelmetMessages()
        {
            float time = (float)m_GameTime.TotalGameTime.TotalSeconds;
            // The loop works on a copy made with ToList, so expired entries can be removed from
            // the dictionary inside it.
            foreach (KeyValuePair<HelmetMessage.TYPE, HelmetMessage> pair in m_HelmetMessages.ToList())
            {
                // This must run between SpriteBatch.Begin and End, as it does in
                // GameplayScreen.Draw.
                if (pair.Value.m_EndTime < time) m_HelmetMessages.Remove(pair.Key);
                else screenManager.SpriteBatch.DrawString(pair.Value.m_Font, pair.Value.m_Text, pair.Value.m_Pos, pair.Value.m_Colour);
            }
        }

        public float GetHudCentreX(string text, SpriteFont font)
        {
            // The result is half the width left over beside the text. On a viewport 1024 wide,
            // text measuring 200 starts at x = 412.
            return (GraphicsDevice.Viewport.Width - font.MeasureString(text).X) / 2;
        }
    }
}
