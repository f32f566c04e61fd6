using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using AnarchyEngine.Core.Storage;
using AnarchyEngine.Core.HighScores;
using AnarchyEngine.Core.GameScreen;
using AnarchyEngine.Core.Controller;

namespace AnarchyEngine.Core.Game
{
    /// <summary>
    /// provides a framework to build your own game
    /// </summary>
    public class clsGameBase : Microsoft.Xna.Framework.Game
    {
        #region nested structures

        /// <summary>
        /// Pairs a loaded sound effect with the id it was requested under, which is also its asset
        /// name.
        /// </summary>
        public struct stSound
        {
            public SoundEffect sfx;
            public string id;

            public stSound(string id, SoundEffect sfx)
            {
                this.id = id;
                this.sfx = sfx;
            }
        }
        #endregion

        #region member variables

        // properties
        protected GraphicsDeviceManager myGraphics;
        protected SpriteBatch mySpriteBatch;
        protected SpriteFont myFont;

        protected StorageDeviceManager myStorageDeviceManager;
        protected clsGameScreenManager myGameScreens;
        protected clsController myController;

        /// <summary>
        /// Key of the screen being loaded behind the loading screen; an empty string means no load
        /// is in progress.
        /// </summary>
        protected string myScreenBusyLoading = "";
        protected System.Type myLoadingScreenType;

        /// <summary>
        /// Public so the device handlers and games can reach the storage field directly.
        /// </summary>
        public HighscoreComponent myHighScoreComponent;

        #endregion

        #region data
        public List<stSound> mySounds = new List<stSound>();
        public string LoadingMessage = "";
        #endregion

        #region getters & setters
        public GraphicsDeviceManager GraphicsDeviceManager
        {
            get
            {
                return myGraphics;
            }
        }

        public SpriteBatch SpriteBatch
        {
            get
            {
                return mySpriteBatch;
            }
        }

        public SpriteFont SpriteFont
        {
            get
            {
                return myFont;
            }
        }

        public clsGameScreenManager GameScreens
        {
            get
            {
                return myGameScreens;
            }
        }

        public clsController Controller
        {
            get
            {
                return myController;
            }
        }

        public System.Type LoadingScreenType
        {
            get
            {
                return myLoadingScreenType;
            }
            set
            {
                myLoadingScreenType = value;
            }
        }

        public StorageDeviceManager StorageDeviceManager
        {
            get
            {
                return myStorageDeviceManager;
            }
        }
        #endregion

        #region methods

        protected override void Initialize()
        {
            base.Initialize();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            base.LoadContent();
            mySpriteBatch = new SpriteBatch(GraphicsDevice);

            // load default font
            myFont = Content.Load<SpriteFont>(@"Core\Fonts\fontDefault");

            myGameScreens = new clsGameScreenManager();
            myGameScreens.Game = this;

            // create controller
            myController = new clsController();
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // Runs registered components, such as storage and high scores, before input and
            // screens.
            base.Update(gameTime);

            // poll controller
            myController.Poll();

            // update screens
            string[] keys = myGameScreens.Objects();
            // Objects() may return null when no screens exist, so both loops guard for it.
            if (keys != null)
            {
                for (int i = 0; i <= keys.GetUpperBound(0); i++)
                {
                    // Hidden screens neither update nor draw, but they stay in the manager.
                    if (myGameScreens.Object(keys[i]).State != enGameScreenState.Hidden)
                        myGameScreens.Object(keys[i]).Update(gameTime);

                    // Finished screens are removed after their last update, so their keys in this
                    // array no longer resolve.
                    if (myGameScreens.Object(keys[i]).State == enGameScreenState.Done)
                        myGameScreens.Remove(keys[i]);
                }
            }

            // Once the target screen starts fading in, the loading screen is told to fade out and
            // the busy flag is cleared.
            if (myScreenBusyLoading != "" && myGameScreens.Object(myScreenBusyLoading).State == enGameScreenState.FadeIn)
            {
                myGameScreens.Object("LOADING").State = enGameScreenState.FadeOut;
                myScreenBusyLoading = "";
            }
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);

            // permit each screen to initialise its drawing phase
            string[] keys = myGameScreens.Objects();
            if (keys != null)
            {
                // Pass one lets each visible screen render to its own output; pass two composites
                // them.
                for (int i = 0; i <= keys.GetUpperBound(0); i++)
                {
                    if (myGameScreens.Object(keys[i]).State != enGameScreenState.Hidden)
                        myGameScreens.Object(keys[i]).Draw(gameTime);
                }

                // Cleared only after all screens have drawn, so their outputs are kept and the
                // back buffer is built from them.
                GraphicsDevice.Clear(Color.Black);
                mySpriteBatch.Begin(SpriteBlendMode.AlphaBlend);

                // compile final output using screens AlphaBlend method
                for (int i = 0; i <= keys.GetUpperBound(0); i++)
                {
                    if (myGameScreens.Object(keys[i]).State != enGameScreenState.Hidden)
                    {
                        try
                        {
                            // Screens are layered in key order, with their fade value as alpha; a
                            // screen whose output is not ready is skipped by the empty catch.
                            SpriteBatch.Draw(myGameScreens.Object(keys[i]).OutPut, new Vector2(0, 0), new Color(1f, 1f, 1f, myGameScreens.Object(keys[i]).Fade));
                        }
                        catch
                        {
                        }
                    }
                }

                mySpriteBatch.End();
            }
        }

        /// <summary>
        /// loading screen can only be added once
        /// scan stack for existing loading screen objects
        /// </summary>
        /// <returns></returns>
        public bool CanLoadScreen()
        {
            // With no screens, Objects() gives null and there is no loading screen either.
            string[] screenKeys = myGameScreens.Objects();
            if (screenKeys == null)
                return true;
            for (int i = 0; i <= screenKeys.GetUpperBound(0); i++)
            {
                if (screenKeys[i] == "LOADING")
                    return false;
            }
            return true;
        }


        public void LoadScreen(string gameScreenKey, System.Type gameScreenType, object[] gameScreenParameters)
        {
            // A second request is ignored while a load is in progress.
            if (myScreenBusyLoading == "")
            {
                // Both screens are added together; Update later fades the loading screen out when
                // the target screen fades in.
                myGameScreens.Add("LOADING", myLoadingScreenType, null);
                myGameScreens.Add(gameScreenKey, gameScreenType, gameScreenParameters);
                myScreenBusyLoading = gameScreenKey;
            }
        }

        public void LoadScreen(string gameScreenKey, System.Type gameScreenType)
        {
            LoadScreen(gameScreenKey, gameScreenType, null);
        }

        public SoundEffectInstance PlaySound(string id)
        {
            try
            {
                stSound gameSound = GetSound(id);
                // Any failure, such as a missing asset, returns null instead of throwing.
                SoundEffectInstance sfx = gameSound.sfx.CreateInstance();
                sfx.Play();
                return sfx;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Linear search over a cache; on a miss the asset is loaded from the sound folder once and
        /// kept for later calls.
        /// </summary>
        private stSound GetSound(string id)
        {
            int i;
            for (i = 0; i < mySounds.Count; i++)
            {
                if (mySounds[i].id == id)
                {
                    return mySounds[i];
                }
            }

            stSound gameSound = new stSound();
            gameSound.id = id;
            gameSound.sfx = Content.Load<SoundEffect>(@"Audio\SFX\" + id);
            mySounds.Add(gameSound);
            return gameSound;
        }


        #endregion

        #region constructors

        public clsGameBase() :
            base()
        {

            myGraphics = new GraphicsDeviceManager(this);
            myGraphics.PreferredBackBufferWidth = 800;
            myGraphics.PreferredBackBufferHeight = 600;
            // Frames are not tied to the display refresh.
            myGraphics.SynchronizeWithVerticalRetrace = false;

            Content.RootDirectory = "Content";

            // Create the gamer services component
            Components.Add(new GamerServicesComponent(this));

            // CREATE THE STORAGE DEVICE COMPONENT
            // Wire events to handle selecting, canceling, and disconnecting storage devices.
            myStorageDeviceManager = new StorageDeviceManager(this);
            myStorageDeviceManager.DeviceSelected += new EventHandler(DeviceSelected);
            myStorageDeviceManager.DeviceSelectorCanceled += new EventHandler<StorageDeviceEventArgs>(DeviceSelectorCanceled);
            myStorageDeviceManager.DeviceDisconnected += new EventHandler<StorageDeviceEventArgs>(DeviceDisconnected);

            // Add the storage device manager component to the list of application components.
            // This enables it to interact with the storage selection device without
            // any further work on our behalf.
            Components.Add(myStorageDeviceManager);

            // Create the highscore component.
            myHighScoreComponent = new HighscoreComponent(this, null, "Nebulon");

            // Add the highscore component to the list of application components.
            Components.Add(myHighScoreComponent);

        }

        void DeviceSelected(object sender, EventArgs e)
        {
            // Set the highscorecomponent manager storage device.
            myHighScoreComponent.storage_ = myStorageDeviceManager.Device;
        }


        void DeviceDisconnected(object sender, StorageDeviceEventArgs e)
        {
            // Delay reconnection a little to avoid
            // floating point exception
            Thread.Sleep(500);
            // After the delay, the player is asked again to choose a device.
            e.EventResponse = StorageDeviceSelectorEventResponse.Prompt;
        }

        void DeviceSelectorCanceled(object sender, StorageDeviceEventArgs e)
        {
            // Delay reconnection a little to avoid
            // floating point exception
            Thread.Sleep(500);
            e.EventResponse = StorageDeviceSelectorEventResponse.Prompt;
        }

        #endregion

    }
}
