/*
 * Drives a room-based game as the engine's callback. The constructor maps enemy property names to
 * elements, and engineInitialized builds the rooms, minimap, player, coin template, fade and boss
 * weapons. mainCharacterUpdate stores button presses in flags that collisionOccured and
 * frameUpdate read later. Collisions are filtered by an element efficiency factor, and objectDead
 * dispatches on property name to rewards, door openings or dropped coins. draw shows either the
 * minimap or the HUD, and while the minimap is open the player and engine-controlled objects are
 * not updated.
 */
using System;

using com.alrania.engine;
using com.alrania.engine.adapters;
using com.alrania.engine.gameadapters;
using com.alrania.engine.gameobject;
using com.alrania.engine.gameobject.bulletscript;
using com.alrania.engine.input;
using com.alrania.engine.scene;
using com.alrania.engine.script;
using com.alrania.engine.transitions;
using com.alrania.engine.util;
using com.alrania.engine.windowsystem;
using com.alrania.games.kng.minimap;

using Color = com.alrania.engine.font.Font;

namespace com.alrania.games.kng
{
	public class KnightAndGrail : EngineCallback, WindowActionListener
	{
		private const int START_WORLD_NUMBER = 0;
		private const int START_ROOM_NUMBER = 0;
		private Rooms rooms;
		private Player player;
		private FadeBlackTransition fadeToBlack;
		private WindowsFocusGroupCollection windowsFocusGroupCollection;
		private RuneTexts runeTexts;
		private WindowBackground bkg19p, bkg29p;
		private String orbDestroyTextStr = "A Door Gets Unlocked";
		/// <summary>
		/// A frame countdown for the door message, set to 120 when a boss or orb dies and
		/// decremented in draw.
		/// </summary>
		private int orbDestroyText;
		private GameObject coinGameObject;
		private Script coinScript;
		private DiverseTexts diverseText;
		/// <summary>
		/// Set by actionFired on "game_over" and handled at the start of the next frameUpdate.
		/// </summary>
		private bool shouldRestartGame;
		private ElementHandling elementHandling;
		private MiniMap miniMap;
		private Image2D miniMapImage;
		private CharacterIntArray mapTitle;
		private BossWeapons bossWeapons;
		private BossUtils bossUtils;

		private int currentRuneNumber;
		/// <summary>
		/// Refreshed by each player-0 update outside minimap mode and read by collisionOccured.
		/// </summary>
		private bool runeButtonPressed;
		private bool mapButtonPressed;
		private bool minmapMode;
		/// <summary>
		/// Set when the player touches a rune and cleared after the prompt is drawn, so the prompt
		/// shows only in frames with a reported rune collision.
		/// </summary>
		private bool runeCollision;
		private GameObject runObject;
		/// <summary>
		/// Shared with Player, which receives this same vector twice.
		/// </summary>
		public V2 backgroundPosition = new V2();
		public V4 clippingArea = new V4 ();
		private V2 screenSizeInTiles = new V2();
		private GameObject gom;

		public KnightAndGrail(String showPressStartScreenText, bool showPressStartScreen)
		{
			elementHandling = new ElementHandling (50);
			// These names feed getCollisionEfficencyFactor, where a factor of 0 makes
			// collisionOccured return true and skip the hit.
			elementHandling.add ("bird.g2d", ElementHandling.LIGHTNING);
			elementHandling.add ("drop.g2d", ElementHandling.WATER);
			elementHandling.add ("face.g2d", ElementHandling.ICE);
			elementHandling.add ("fire.g2d", ElementHandling.FIRE);
			elementHandling.add ("fireball.g2d", ElementHandling.FIRE);
			elementHandling.add ("jumper.g2d", ElementHandling.WATER);
			elementHandling.add ("worm.g2d", ElementHandling.FIRE);
			elementHandling.add ("eye.g2d", ElementHandling.FIRE);
			elementHandling.add ("spear.g2d", ElementHandling.EARTH);
			elementHandling.add ("iceball.g2d", ElementHandling.ICE);
			elementHandling.add ("shadow_face.g2d", ElementHandling.FIRE);
		}

		public void createWindows(WindowCollection windowCollection, Engine engine) {
			windowsFocusGroupCollection = new WindowsFocusGroupCollection(30, this, windowCollection);
			BackgroundCollection bkgCollection = new BackgroundCollection(10);

			engine.windowLoader.load("windows/runes_w1.w2d", windowsFocusGroupCollection, windowCollection, engine.imageCollection, engine.getFontCollection(), engine.animatedObjects, engine.interpolationCollection, bkgCollection, engine.soundEffectCollection);
			engine.windowLoader.load("windows/diverse.w2d", windowsFocusGroupCollection, windowCollection, engine.imageCollection, engine.getFontCollection(), engine.animatedObjects, engine.interpolationCollection, bkgCollection, engine.soundEffectCollection);
			runeTexts = new RuneTexts ();
			diverseText = new DiverseTexts ();
			bkg19p = bkgCollection.get ("dialog_bkg_9p.png", engine.imageCollection, 0.9f);
			bkg29p = bkgCollection.get ("message_bkg_9p.png", engine.imageCollection, 0.9f);

			windowsFocusGroupCollection.focusFirst();
		}

		public void engineInitialized(Engine engine, AdapterCollection adapterCollection, GameObjectPropertiesCollection gameObjectPropertiesCollection) {

			mapTitle = new CharacterIntArray ("World Map");

			GameObjectInitsToKeepTrackOf gotkto = new GameObjectInitsToKeepTrackOf (20);

			// Objects with these property names are tracked by both Rooms and MiniMap, which get
			// this same list.
			gotkto.add ("orb.g2d");
			gotkto.add ("urn.g2d");
			gotkto.add ("shield_pickup.g2d");
			gotkto.add ("sword_pickup.g2d");
			gotkto.add ("abilities.g2d");
			gotkto.add ("boss_1.g2d");
			gotkto.add ("boss_door.g2d");

			rooms = new Rooms (engine, gameObjectPropertiesCollection, gotkto);
			rooms.currentWorld = START_WORLD_NUMBER;

			rooms.setNewRoom(START_ROOM_NUMBER, engine);
			backgroundPosition.y = 0;
			miniMapImage = engine.imageCollection.getImage ("unsourcedimages/minimap.png");
			miniMap = new MiniMap (rooms, engine, gotkto);

			player = new Player (engine, gameObjectPropertiesCollection, backgroundPosition, rooms, backgroundPosition);

			coinGameObject = new GameObject ();
			coinGameObject.setProperties (gameObjectPropertiesCollection.get ("coin.g2d"));
			coinScript = engine.getScriptCollection().get ("coin.txt");

			// The fade size of 352 by 192 matches the screen size used in draw, where 176 is half
			// of 352.
			fadeToBlack = new FadeBlackTransition(adapterCollection.getImage2DFactory().create("images/white32x32.png"), 352, 192);

			bossWeapons = new BossWeapons (gameObjectPropertiesCollection, engine.getScriptCollection ());
			bossUtils = new BossUtils ();
		}

		public void mainCharacterUpdate(int player, WindowInputHelper inputAdapter, Engine engine) {
			// Only player 0 is handled.
			if (player == 0) {
				// In minimap mode the player stands still and the rune flag keeps its last value,
				// but the map button is still read so the map can be closed.
				if (!minmapMode) {
					this.player.update (inputAdapter, backgroundPosition, engine, fadeToBlack);

					runeButtonPressed = inputAdapter.isPressedUnrepeated (8);
				}
				miniMap.playerPosCheck (this.player.getPosition (backgroundPosition), rooms.currentWorld, rooms.currentRoom);

				mapButtonPressed = inputAdapter.isPressedUnrepeated (9);
			}
		}

		public V2 getBackgroundPosition() {
			return backgroundPosition;
		}

		public V4 getClippingArea() {
			return clippingArea;
		}

		public bool emmiterCreated(int objectType, GameObject gameObject, Script script, GameObjectManager gameObjectManager, Engine engine, GameObject createdBy) {
			if ("explosion_small.g2d".Equals (gameObject.propertiesName)) {
				// If random returns values from 0 to 1, the angle shifts by -90 to +90; for
				// example, 0.25 gives -45.
				gameObject.movement.angle += (float)(StaticHolder.math.random () * 180.0) - 90f;
			}
			return false;
		}

		public GameObject emmiterWillCreate(Engine engine, GameObject gameObject, GameObject createdBy) {
			return null;
		}

		public void objectCreated(GameObject gameObject, GameObject createdBy, Engine engine) {
			if ("flare.g2d".Equals(gameObject.propertiesName)) {
				gameObject.z -= 0.2f;
			}
			if ("shield_pickup.g2d".Equals(gameObject.propertiesName) || "sword_pickup.g2d".Equals(gameObject.propertiesName)) {
				// Pickups store their animation index at creation, and objectDead later hands it
				// to setShield or setSword.
				gameObject.extraInteger = gameObject.animationRunnerVariables.animation;
			} else if ("boss_1.g2d".Equals (gameObject.propertiesName)) {
				bossWeapons.reset ();
			}
		}

		public bool collisionOccured(GameObject gameObject1, GameObject gameObject2, Engine engine) {
			// The rune check comes first and tests only gameObject2; returning true here skips any
			// hit.
			if ("rune.g2d".Equals (gameObject2.propertiesName)) {
				runeCollision = true;
				runObject = gameObject2;

				// The rune window opens only if the button was pressed in the same frame the
				// player touches the rune.
				if (runeButtonPressed) {
					currentRuneNumber = gameObject2.extraInteger;
					engine.windowCollection.showWindow ("rune_w1", true);
				}
				return true;
			}

			if ("main.g2d".Equals(gameObject1.propertiesName)) {

				if ("minecart.g2d".Equals(gameObject2.propertiesName)) {
					// Touching a minecart sets its first script variable instead of hurting the
					// player.
					gameObject2.scriptHolder [0].variable0 = 1;
				} else {
					if (player.playerHitNonMoveCounter > 0) {
						return true; // if player is flashing dead then dont collide
					}

					int i = elementHandling.getCollisionEfficencyFactor (player.playerElementHandling.getShieldElement (), gameObject2.propertiesName);
					if (i == 0) {
						return true;
					}
				}
				return false;
			} else if ("main_sword.g2d".Equals(gameObject2.propertiesName)) {

				// Here the sword is gameObject2, and the factor comes from the sword's element and
				// the other object's name.
				int i = elementHandling.getCollisionEfficencyFactor (player.playerElementHandling.getSwordElement (), gameObject1.propertiesName);
				if (i == 0) {
					return true;
				}

				gameObject2.dead = true;
				// The sword is marked dead and its energy is scaled by the factor; for example, a
				// factor of 2 doubles it.
				gameObject2.energy *= i;
                return false;
			}
			return false;
		}

		public void objectDead(GameObject go, Engine e) {
			if ("boss_1.g2d".Equals(go.propertiesName)) {
				bossUtils.openClosedOffRoom (e);
				e.gameObjectManager.smartBomb (99999, 0, null, true);
				e.gameObjectManager.smartBomb (99999, 4, null, true);
				// frameUpdate updates boss weapons only while event 0 is nonzero, so zeroing it
				// stops them.
				e.getGlobalEvents ().setEvent (0, 0); // stop boss
				rooms.openDoorWithNumber (5);

				orbDestroyText = 120;
			} else if ("orb.g2d".Equals(go.propertiesName)) {
				rooms.dragonOrbDestroyed(go.extraInteger, e);
				orbDestroyText = 120;
			} else if ("main_sword.g2d".Equals(go.propertiesName)) {
				player.swordDead(e);
			} else if ("main.g2d".Equals (go.propertiesName)) {
				player.gotHit (e);
			} else if ("shield_pickup.g2d".Equals (go.propertiesName)) {
				// Each pickup is deactivated before its stored extraInteger is passed to the
				// player.
				go.active = false;
				player.setShield(go.extraInteger);
			} else if ("sword_pickup.g2d".Equals (go.propertiesName)) {
				go.active = false;
				player.setSword(go.extraInteger, e);
			} else if ("abilities.g2d".Equals (go.propertiesName)) {
				go.active = false;
				player.activateAbility (go.extraInteger);
			} else if ("coin.g2d".Equals (go.propertiesName)) {
				player.coinColected (e);
			} else if ("fire.g2d".Equals (go.propertiesName) || "fireball.g2d".Equals (go.propertiesName)) {
				// no coins
			} else {
				// The coin moves in the direction the object faced: 180 when mirrored (x == -1),
				// otherwise 0, at speed 0.2.
				float angle = go.mirrored.x == -1 ? 180 : 0;
				createCoin (go, e, 0.2f, angle);

				if ("urn.g2d".Equals (go.propertiesName)) {
					// Urns in animation 0 drop four more coins, two in each direction, each at a
					// random speed.
					if (go.animationRunnerVariables.animation == 0) {
						createCoin (go, e, (float)StaticHolder.math.random (), 180);
						createCoin (go, e, (float)StaticHolder.math.random (), 180);
						createCoin (go, e, (float)StaticHolder.math.random (), 0);
						createCoin (go, e, (float)StaticHolder.math.random (), 0);
					}
				}
			}
		}

		/// <summary>
		/// One template object is reused, and its position and movement are overwritten before each
		/// addObject call.
		/// </summary>
		private void createCoin(GameObject go, Engine e, float speed, float angle) {
			coinGameObject.position.x = go.position.x;
			coinGameObject.position.y = go.position.y;
			coinGameObject.movement.speed = speed;
			coinGameObject.movement.angle = angle;
			gom = e.gameObjectManager.addObject (5, coinGameObject, coinScript);

            // The jump strength is random from 0 up to 3.5 when random is in the range 0 to 1.
            gom.gravityRunner.initiateJump (gom, (float)StaticHolder.math.random () * 3.5f, true);
		}

		public bool frameUpdate(Engine engine, WindowInputHelper[] inputAdapters) {
			// Restart clears the play buttons, calls showWindow with an empty name, returns to the
			// start world and room, and resets the background and the player; it returns early, so
			// the map toggle and boss weapons wait until the next frame.
			if (shouldRestartGame) {
				inputAdapters [0].clearGamePlayButtons ();
				shouldRestartGame = false;
				engine.windowCollection.showWindow ("", true);
				rooms.currentWorld = START_WORLD_NUMBER;
				rooms.setNewRoom (START_ROOM_NUMBER, engine);

				backgroundPosition.x = 0;
				backgroundPosition.y = 0;
				player.restartPlayer (engine, backgroundPosition.x);

				return true;
			}

			// Each unrepeated press of the map button flips minmap mode.
			if (minmapMode) {
				if (mapButtonPressed) {
					minmapMode = false;
				}
			} else {
				if (mapButtonPressed) {
					minmapMode = true;
				}
			}


			if (engine.getGlobalEvents ().getEvent (0) != 0) {
				// Event 1 is passed through to the boss weapons unchanged.
				bossWeapons.update (engine.getGlobalEvents ().getEvent (1), engine);
			}

			return true;
		}

		public void draw(Engine engine) {
			com.alrania.engine.font.Font font = engine.getFontCollection().getFont("font.png");

			// The countdown runs only while draw is called: the text is fully opaque until the
			// last 30 frames and then fades, so at 15 alpha = 1 - 15/30 = 0.5.
			if (orbDestroyText > 0) {
				orbDestroyText--;

				float alpha = 1;
				if (orbDestroyText <= 30) {
					alpha = 1 - (30 - orbDestroyText) / 30f;
				}

				int textwidth = font.getWidth (orbDestroyTextStr);
				int x = 176;
				int y = 16;
				// The message is centred on x = 176; with a text width of 100 the box starts at
				// 126 and is 116 wide, and the text starts at 134.
				int hw = textwidth / 2;
				bkg29p.draw (x - hw, y, textwidth + 16, 24, alpha);
				font.drawText (x + 8 - hw, y + 8, orbDestroyTextStr, 1, alpha);
			}

			if (minmapMode) {
				bkg19p.draw (8, 8, 336, 180, 0.8f);
				miniMap.draw (miniMapImage);
				miniMap.drawPlayerPos (player.getPosition (backgroundPosition), rooms.currentWorld, rooms.currentRoom, miniMapImage);

				font.drawAnchoredText (176, 16, mapTitle, 1, Color.BLACK, Color.WHITE, 1, 2);
			} else {

				float alpha = 1;
				// The room-name box in the bottom right fades only while the player is in the
				// right half and near the bottom; the argument equals screen y - 168.
				if (player.getPositionInScreenSpace (backgroundPosition).x > 176)	{
					alpha = getPosYAlpha (player.getPositionInScreenSpace (backgroundPosition).y-192+24);
				}
				int textwidth = font.getWidth (rooms.getRoomName ());
				int x = 336 - textwidth - 8;
				// The box sits 20 pixels plus one character height above the bottom edge at 192.
				int y = 192 - font.characterHeight - 4 - 8 - 8;
				bkg19p.draw (x, y, textwidth + 16, 24, alpha);
				font.drawText (x + 8, y + 8, rooms.getRoomName (), 1, alpha);

				if (runeCollision) {
					// The prompt is placed relative to the rune in screen space by subtracting the
					// background offset.
					font.drawText ((int)runObject.position.x - 28 - (int)backgroundPosition.x, (int)runObject.position.y - 32 - (int)backgroundPosition.y, "Press |", 1);
					runeCollision = false;
				}

				alpha = 1;
				// The energy box at the bottom left fades in the same way when the player is in
				// the left half.
				if (player.getPositionInScreenSpace (backgroundPosition).x < 176)	{
					alpha = getPosYAlpha (player.getPositionInScreenSpace (backgroundPosition).y-192+24);
				}
				x = 8;
				y = 164;
				bkg19p.draw (x, y, 80, 24, alpha);
				this.player.drawEnergy (engine, alpha);
				this.player.drawCoins (engine, alpha);
			}
		}
			
		/// <summary>
		/// Maps an offset to an alpha: below 0 it is 1, above 8 it is 0, and in between it falls
		/// linearly; for example, screen y 172 gives f = 4 and alpha 0.5.
		/// </summary>
		private float getPosYAlpha(float f) {
			if (f > 8) {
				return 0;
			} else if (f < 0) {
				return 1;
			} else {
				return 1 - f / 8;
			}
		}

		public void drawPressStartScreen(Engine engine) {
		}

		public bool shouldQuit() {
			return false;
		}

		public bool willDrawLayer(BackgroundLayerData backgroundLayerData) {
			// Layers 3 and 4 are never drawn.
			if (backgroundLayerData.layerIndex == 3 || backgroundLayerData.layerIndex == 4) {
				return false;
			}
			return true;
		}

		public ColoredCharacterIntArray getText(string text) {
			if ("${map_button}".Equals (text)) {
				return toCCIA("_");
			} else if ("${rune_text}".Equals (text)) {
				return toCCIA(runeTexts.getText(currentRuneNumber));
			} else if ("${rune_title}".Equals (text)) {
				return toCCIA(runeTexts.getTitle(currentRuneNumber));
			} else if ("${game_over_text}".Equals (text)) {
				return toCCIA(diverseText.gameOver);
			} else {
				// Any unknown token is shown as a visible error text.
				return toCCIA("BUG IN SCRIPT");
			}
		}

		private ColoredCharacterIntArray toCCIA(String txt) {
			// The array is sized to the text length, and all of it is white.
			ColoredCharacterIntArray message = new ColoredCharacterIntArray (txt.Length);
			message.add (txt, Color.WHITE);
			return message;
		}

		public V2 getScreenSizeInTiles() {
			// The fixed 22 by 12 is written into one shared vector on each call.
			screenSizeInTiles.x = 22;
			screenSizeInTiles.y = 12;
			return screenSizeInTiles;
		}

		public void gotFocused(WindowComponent component) {
		}

		public void gotPressed(WindowButton component, int button, int controllerIndex) {
		}

		public void actionFired(string action, String parameter, int controllerIndex) {
			// Only the parameter matters; the action name is ignored.
			if ("game_over".Equals (parameter)) {
				shouldRestartGame = true;
			}
		}

		public void removed(GameObject go, Engine e) {
			// Removing the sword is handled the same way as its death.
			if ("main_sword.g2d".Equals(go.propertiesName)) {
				player.swordDead (e);
			}
		}

		public bool shouldEngineControlledObjectAndBackgroundBeUpdated() {
			// Engine-controlled objects and the background pause while the minimap is shown.
			return !minmapMode;
		}

		public V2 getPlayerPosInScreenSpace ()
		{
			return player.getPositionInScreenSpace(backgroundPosition);
		}

		public Script getBulletPatternScript(int type) {
			return null;
		}

		public GameObject getBulletPatternGameObject(int type, float x, float y) {
			return null;
		}

		public GameObject getPlayerObjectForAim(GameObject gameObject) {
			return null;
		}

		public bool emmiterWillCreateBulletPattern(BulletPatternInitVariables bulletPatternInitVariables) {
			return true;
		}


		public bool shouldRunShowingWindow ()
		{
			return false;
		}

		public void energyDecrease (int[] energyDecreses)
		{
		}

		public void fireBulletPattern (int bulletPattern, GameObject gameObject)
		{
		}

		public void quickInit ()
		{
		}
	}
}
