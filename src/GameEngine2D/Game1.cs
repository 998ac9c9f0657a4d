/*
 * Hosts the engine in an XNA Game. The constructor sets a 1280x720 back buffer and builds two
 * input adapters and the adapter collection. LoadContent hands the sprite batches to Image2DImpl,
 * creates a 224x352 render target and starts the engine. Each Draw polls input, ticks the engine,
 * renders it into the small target and scales or rotates that onto the back buffer, while Update
 * only sweeps finished sounds and updates gamer services. Players claim a pad by pressing Start on
 * it. Engine logic advances only while the window is active, a pad is connected and, once claimed,
 * player one's pad is still connected.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using com.alrania.games;
using com.alrania.engine.input;
using com.alrania.engine;
using com.alrania.engine.gameadapters;
using GameEngine2D.AdapterImpls;
using Texture2D = Microsoft.Xna.Framework.Graphics.Texture2D;

namespace GameEngine2D
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Game
    {
        public GraphicsDeviceManager graphics;
        public SpriteBatch spriteBatch;
        public SpriteBatch additiveSpriteBatch;
        Engine engine;
        EngineCallback engineCallback;

        /// <summary>
        /// Back buffer size, switched between 1280x720 and 640x480 by changeAspect; the upright
        /// path in Draw scales the engine frame to its height.
        /// </summary>
        int bufferWidth = 1280;
        int bufferHeight = 720;
        /// <summary>
        /// Fixed engine resolution; the engine always draws into tempScreen at this size before it
        /// is scaled.
        /// </summary>
        const int engineBufferWidth = 224;
        const int engineBufferHeight = 352;
        
        Texture2D frame;
        RenderTarget2D tempScreen;
        Rectangle rect;
        Rectangle fullScreenRect;
        Rectangle frameRect;
        public bool wallPaperOn = true;

        public bool fullScreen = false;

        /// <summary>
        /// Start at twice the engine size, 448x704; the upright path in Draw recomputes them each
        /// frame from the buffer height.
        /// </summary>
        int windowSizeW = engineBufferWidth * 2;
        int windowSizeH = engineBufferHeight * 2;
        Vector2 windowCenter = new Vector2();

        int fullScreenWindowSizeW = 1280;
        int fullScreenWindowSizeH = 720;
        InputAdapterImpl[] input;
        
        /// <summary>
        /// Per player slot: whether a pad is claimed, its PlayerIndex, and its loop number 0 to 3.
        /// The loop number stays -1 until the slot is claimed and keeps the other slot from taking
        /// the same pad.
        /// </summary>
        bool[] controllerSelected = new bool[2];
        PlayerIndex[] controllerSelectedIndex = new PlayerIndex[2];
        int[] controllerSelectedIntIndex = { -1, -1 };

        public 	AdapterCollectionImpl adapterCollection;

        private GamerServicesComponent gsc;

        public Game1(bool simulateTrial)
        {
            // Added to Components but also updated by hand in Update, which does not call
            // base.Update.
            gsc = new GamerServicesComponent(this);
            Components.Add(gsc);

            if (simulateTrial)
            {
                Guide.SimulateTrialMode = true;
            }
            this.input = new InputAdapterImpl[2];
            // Centers the window rect: (1280 - 448) / 2 = 416 and (720 - 704) / 2 = 8.
            rect = new Rectangle((bufferWidth - windowSizeW) / 2, (bufferHeight - windowSizeH) / 2, windowSizeW, windowSizeH);
            fullScreenRect = new Rectangle((bufferWidth - fullScreenWindowSizeW) / 2, (bufferHeight - fullScreenWindowSizeH) / 2, fullScreenWindowSizeW, fullScreenWindowSizeH);
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
            windowCenter.X = windowSizeW / 2;
            windowCenter.Y = windowSizeH / 2;

            graphics.PreferredBackBufferWidth = bufferWidth;
            graphics.PreferredBackBufferHeight = bufferHeight;
            graphics.ApplyChanges();
            input[0] = new InputAdapterImpl();
            input[1] = new InputAdapterImpl();
            adapterCollection = new AdapterCollectionImpl(this, input);
        }

	    public void setWallPaper(bool value)
	    {
	        wallPaperOn = value;
	    }

        private bool fourThree = false;

        /// <summary>
        /// Toggles between 640x480 and 1280x720 buffers and applies the change at once; the upright
        /// path in Draw resizes rect again on the next frame.
        /// </summary>
        public void changeAspect()
        {
            fourThree = !fourThree;
            if (fourThree)
            {
                bufferWidth = 640;
                bufferHeight = 480;
                windowSizeW = 640;
                windowSizeH = 480;
            }
            else
            {
                bufferWidth = 1280;
                bufferHeight = 720;
                windowSizeW = 1280;
                windowSizeH = 720;
            }
            rect = new Rectangle((bufferWidth - windowSizeW) / 2, (bufferHeight - windowSizeH) / 2, windowSizeW, windowSizeH);
            graphics.PreferredBackBufferWidth = bufferWidth;
            graphics.PreferredBackBufferHeight = bufferHeight;
            graphics.ApplyChanges();
        }
        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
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
            spriteBatch = new SpriteBatch(GraphicsDevice);
            additiveSpriteBatch = new SpriteBatch(GraphicsDevice);
            // Image2DImpl draws through these static references, so they are set before the engine
            // is created below.
            Image2DImpl.gd = GraphicsDevice;
            Image2DImpl.SpriteBatch = spriteBatch;
            Image2DImpl.AdditiveSpriteBatch = additiveSpriteBatch;
            // Offscreen target at engine resolution; every frame the engine draws here first, then
            // the target is scaled onto the screen.
            tempScreen = new RenderTarget2D(GraphicsDevice, engineBufferWidth, engineBufferHeight,
                false,  SurfaceFormat.Color, DepthFormat.Depth24);
            frame = Content.Load<Texture2D>("resources/xbox_frame");
            frameRect = new Rectangle(0, 0, bufferWidth, bufferHeight);

            // The start call picks the game and platform from GameStart constants and returns the
            // callback the Engine drives; reload repeats the same two steps.
            engineCallback = new GameStart().start
				(
                    GameStart.BEAST_STG,
                    GameStart.XBOX,
                    "press start button",
				    true,
				    engineBufferWidth,
				    engineBufferHeight);
            engine = new Engine(adapterCollection,engineCallback);
            
        }

        private void reload()
        {
            engineCallback = new GameStart().start(
                GameStart.BEAST_STG,
                GameStart.XBOX,
                "press start button",
                true,
                engineBufferWidth,
                engineBufferHeight);
            engine = new Engine(adapterCollection, engineCallback);
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // Engine ticks run from Draw, not here; this only frees stopped effect slots.
            SoundAdapterImpl.update();
            // base.Update is not called, so components are not updated automatically and the gamer
            // services component is updated directly.
            gsc.Update(gameTime);
        }

        public bool isInTrialMode()
        {
            return Guide.IsTrialMode;
        }

        private bool tate = false;
        private float tateDegrees;
        /// <summary>
        /// A nonzero rotation turns on rotated drawing with angle 360 - rotation, so 90 becomes 270
        /// degrees; zero returns to upright scaled drawing.
        /// </summary>
        public void changeScreenConfig(bool fullscreeen, float rotation)
        {
            this.tateDegrees = rotation;
            this.tate = false;
            if (this.tateDegrees != 0)
            {
                this.tateDegrees = 360 - rotation;
                this.tate = true;
            }
            
        }

        /// <summary>
        /// Looks for a gamer signed in on the pad claimed by player slot index who may purchase
        /// content. It opens the marketplace for that gamer only in trial mode with the guide
        /// closed; true means it was shown.
        /// </summary>
        public bool buyGame(int index)
        {
           
            bool found = false;
            PlayerIndex pi = PlayerIndex.One;
            foreach (SignedInGamer p in SignedInGamer.SignedInGamers)
            {
                if (p.PlayerIndex == controllerSelectedIndex[index])
                {
                    if (p.Privileges.AllowPurchaseContent)
                    {
                        found = true;
                        pi = p.PlayerIndex;
                        break;
                    }
                }
            }
            
            if (found)
            {
                if (Guide.IsTrialMode && !Guide.IsVisible)
                {
                    Guide.ShowMarketplace(pi);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Buttons are cleared every frame because the readers below only OR pressed states in,
        /// which also merges pad and keyboard.
        /// </summary>
        private void clearInput(int index)
        {
            input[index].fireButton1 = false;
            input[index].fireButton2 = false;
            input[index].fireButton3 = false;
            input[index].fireButton4 = false;
            input[index].fireButton5 = false;
            input[index].fireButton6 = false;
            input[index].fireButton7 = false;
            input[index].fireButton8 = false;
            input[index].startButton = false;
            input[index].backButton = false;
            input[index].leftButton = false;
            input[index].rightButton = false;
            input[index].upButton = false;
            input[index].downButton = false;
        }

        private void checkInput(PlayerIndex playerIndex, int index)
        {
            
            GamePadCapabilities gpc = GamePad.GetCapabilities(playerIndex);

            // Guitar-type pads are ignored entirely, including vibration.
            if (gpc.GamePadType == GamePadType.Guitar || GamePad.GetCapabilities(playerIndex).GamePadType == GamePadType.AlternateGuitar)
            {
                return;
            }

            GamePadState state = GamePad.GetState(playerIndex);

            input[index].gamePadIndex = playerIndex;
            input[index].fireButton1 |= state.Buttons.A == ButtonState.Pressed;
            input[index].fireButton2 |= state.Buttons.B == ButtonState.Pressed;
            input[index].fireButton3 |= state.Buttons.X == ButtonState.Pressed;
            input[index].fireButton4 |= state.Buttons.Y == ButtonState.Pressed;
            input[index].fireButton5 |= state.Buttons.LeftShoulder == ButtonState.Pressed;
            input[index].fireButton6 |= state.Buttons.RightShoulder == ButtonState.Pressed;
            // Analog inputs count as pressed past a threshold: triggers above 0.1, and the left
            // stick beyond 0.4 on an axis, which then acts like the d-pad.
            input[index].fireButton7 |= state.Triggers.Left > 0.1;
            input[index].fireButton8 |= state.Triggers.Right > 0.1;

            input[index].startButton |= state.Buttons.Start == ButtonState.Pressed;
            input[index].backButton |= state.Buttons.Back == ButtonState.Pressed;
            input[index].leftButton |= state.DPad.Left == ButtonState.Pressed;
            input[index].rightButton |= state.DPad.Right == ButtonState.Pressed;
            input[index].upButton |= state.DPad.Up == ButtonState.Pressed;
            input[index].downButton |= state.DPad.Down == ButtonState.Pressed;

            input[index].leftButton |= state.ThumbSticks.Left.X < -0.4f;
            input[index].rightButton |= state.ThumbSticks.Left.X > 0.4f;
            input[index].upButton |= state.ThumbSticks.Left.Y > 0.4f;
            input[index].downButton |= state.ThumbSticks.Left.Y < -0.4f;

            // Draw clamps strength to 0 or more before this runs, so the motor is set on every
            // frame the slot is polled, including 0 to stop rumble.
            if (input[index].vibrationStrength >= 0)
            {
                GamePad.SetVibration(playerIndex, input[index].vibrationStrength, 0);
            }
        }

        /// <summary>
        /// Keyboard feeds player slot 0 only: arrows move, Z to N are fire buttons 1 to 6, and A is
        /// start.
        /// </summary>
        private void checkKeyboardInput(int index)
        {
            input[index].leftButton |= Keyboard.GetState().IsKeyDown(Keys.Left);
            input[index].rightButton |= Keyboard.GetState().IsKeyDown(Keys.Right);
            input[index].upButton |= Keyboard.GetState().IsKeyDown(Keys.Up);
            input[index].downButton |= Keyboard.GetState().IsKeyDown(Keys.Down);
            input[index].fireButton1 |= Keyboard.GetState().IsKeyDown(Keys.Z);
            input[index].fireButton2 |= Keyboard.GetState().IsKeyDown(Keys.X);
            input[index].fireButton3 |= Keyboard.GetState().IsKeyDown(Keys.C);
            input[index].fireButton4 |= Keyboard.GetState().IsKeyDown(Keys.V);
            input[index].fireButton5 |= Keyboard.GetState().IsKeyDown(Keys.B);
            input[index].fireButton6 |= Keyboard.GetState().IsKeyDown(Keys.N);
            input[index].startButton |= Keyboard.GetState().IsKeyDown(Keys.A);
        }


        /// <summary>
        /// Recounted each Draw; -10 marks player one's pad as gone. At most three more pads can add
        /// to it, so the total stays at or below -7, which stops engine updates.
        /// </summary>
        int numActiveControllers;
        PlayerIndex index;

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            // Draw runs the whole frame in order: input polling, engine tick, then rendering, so
            // the engine sees this frame's input.
            clearInput(0);
            clearInput(1);

            // The 0.01 decay below can push strength negative; clamping here keeps SetVibration at
            // 0 or more.
            if (input[0].vibrationStrength <= 0)
            {
                input[0].vibrationStrength = 0;
            }
            if (input[1].vibrationStrength <= 0)
            {
                input[1].vibrationStrength = 0;
            }
            index = PlayerIndex.One;
            numActiveControllers = 0;
            // Walks PlayerIndex One to Four; index and i advance together, so i is the pad's
            // number 0 to 3.
            for (int i = 0; i < 4; i++)
            { 
                GamePadState state = GamePad.GetState(index);
                if (state.IsConnected)
                {
                    numActiveControllers++;
                    for(int j = 0; j < 2; j++){
                        
                        if (controllerSelected[j])
                        {
                            if (controllerSelectedIndex[j] == index)
                            {
                                // The gamertag of whoever is signed in on that pad becomes the
                                // slot's name.
                                if (SignedInGamer.SignedInGamers[index] != null)
                                    adapterCollection.resources.name[j] = SignedInGamer.SignedInGamers[index].Gamertag;
                                checkInput(index, j);

                            }
                        }
                        else if (!controllerSelected[j] && controllerSelectedIntIndex[(j + 1) % 2] != i)
                        {
                            // An unclaimed slot takes a pad on Start unless the other slot holds
                            // it. Slot 0 is checked first, so one Start press on a free pad claims
                            // it for slot 0, and slot 1 then skips that pad.
                            input[j].startButton |= state.Buttons.Start == ButtonState.Pressed;
                            if (input[j].startButton)
                            {
                                controllerSelectedIndex[j] = index;
                                controllerSelected[j] = true;
                                controllerSelectedIntIndex[j] = i;
                            }
                        }

                    }
                }
                else
                {
                    // Only the loss of player one's claimed pad stops the engine; slot 1's pad may
                    // disconnect without this effect.
                    if (controllerSelected[0] && index == controllerSelectedIndex[0])
                    {
                        numActiveControllers = -10;
                    }
                }
                index++;

            }

            checkKeyboardInput(0);


            // Rumble fades by 0.01 per frame, so a strength of 0.5 runs about 50 frames.
            input[0].vibrationStrength-= 0.01f;
            input[1].vibrationStrength-= 0.01f;

            // Engine logic pauses while the window is inactive or no usable pad counts, but
            // drawing continues, so the last frame stays on screen. A true result from update ends
            // the game.
            if (IsActive && numActiveControllers > 0)
            {
                if (engine.update())
                {
                    this.Exit();
                    return;
                }
            }

            GraphicsDevice.SetRenderTarget(tempScreen);
            GraphicsDevice.Clear(Color.Black);
            // Both batches sort front to back and stay open together while the engine draws; the
            // additive batch ends last, so its sprites land over the alpha-blended ones.
            additiveSpriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.Additive, SamplerState.PointClamp, DepthStencilState.None, RasterizerState.CullNone);
            spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.AlphaBlend, SamplerState.PointClamp, DepthStencilState.None, RasterizerState.CullNone);
            engine.draw();
            spriteBatch.End();
            additiveSpriteBatch.End();
            // Image2DImpl's depth counter restarts each frame.
            Image2DImpl.zOrderCounter = 0;
            // Back to the real back buffer for the scaled copy.
            GraphicsDevice.SetRenderTarget(null);
            GraphicsDevice.Clear(Color.Black);

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, DepthStencilState.None, RasterizerState.CullNone);

            if (fullScreen)
            {
                // Stretches the engine frame over the full 1280x720 rect, without keeping its
                // aspect ratio.
                spriteBatch.Draw(tempScreen, fullScreenRect, Color.White);
            }
            else
            {
           
                // Rotated drawing puts rect at the buffer center with width and height swapped and
                // its origin at the engine frame's center, so the frame turns about the screen
                // middle. At 1280x720 that is position 640,360 and size 720x1280.
                if (tate)
                {
                    
                    
                    this.windowSizeW = this.bufferWidth;
                    this.windowSizeH = this.bufferHeight;
                    this.rect.X = this.bufferWidth / 2;
                    this.rect.Y = this.bufferHeight / 2;
                    this.rect.Width = this.bufferHeight;
                    this.rect.Height = this.bufferWidth;
                    windowCenter.X = engineBufferWidth / 2;
                    windowCenter.Y = engineBufferHeight / 2;
                    spriteBatch.Draw(tempScreen, rect, null, Color.White, MathHelper.ToRadians(this.tateDegrees), this.windowCenter, SpriteEffects.None, 0);
                }
                else
                {
                    // Fits the frame to the buffer height: 720 / 352 is about 2.045, giving
                    // 458x720 drawn at x = (1280 - 458) / 2 = 411.
                    float multiple = (float)bufferHeight / (float) engineBufferHeight;

                    windowSizeW = (int)((float)engineBufferWidth * multiple);
                    windowSizeH = (int)((float)engineBufferHeight * multiple);
                    rect.X = (bufferWidth - windowSizeW) / 2;
                    rect.Y = (bufferHeight - windowSizeH) / 2;
                    rect.Width = windowSizeW;
                    rect.Height = windowSizeH;

                    // The wallpaper goes first: both lie at depth 0, so the picture is drawn over it.
                    if (this.wallPaperOn)
                    {
                        spriteBatch.Draw(frame, frameRect, Color.White);
                    }
                    spriteBatch.Draw(tempScreen, rect, Color.White);
                }
            }
            
            spriteBatch.End();
        }
    }
}
