/*
 * Runs the board map, where a cursor moves over a random path of tiles on a 10 by 6 grid.
 * createNewMap carves the path by OR-ing opening bits into each BoardTile, and stages then assign
 * stage data to the tiles. Tiles are revealed next to the cursor. A touch on a connected neighbour
 * starts a 60-frame glide, after which the game switches to state 1 with that tile's looks and
 * stage number. Each return re-enters init, where result keys pick a new game, a loaded save, a
 * step back or a cleared stage. Door tiles (stage 4) cost a key, and a stage 14 tile crowns the
 * player. setSlashgame must be called before init or update.
 */
using System;
using com.alrania.engine;
using com.alrania.engine.adapters;
using com.alrania.engine.util;
using com.alrania.engine.input;
using com.alrania.engine.gameobject;
using com.alrania.engine.statehandling;
using com.alrania.engine.font;
using com.alrania.games.knightslash.shop;
using com.alrania.engine.windowsystem;
using com.alrania.games.knightslash.popup;
using com.alrania.games.knightslash.stages;
using com.alrania.engine.script;

namespace com.alrania.games.knightslash.states
{
	public class BoardGame : State, ButtonActionReceiver
	{
		public const int PLATFORM_STAGE_LOOKS = 0;
		public const int PLATFORM_STAGE = 1;
		/// <summary>
		/// Pixel distance between neighbouring tiles; tile (x, y) is placed at (xx + 68x, yy +
		/// 68y).
		/// </summary>
		public const int TILE_SPACE = 68;
		public const int MAX_X = 10;
		public const int MAX_Y = 6;
		/// <summary>
		/// createNewMap steers the path end to this column and row, though it writes them as the
		/// literals 8 and 1.
		/// </summary>
		public const int END_X = 8;
		public const int END_Y = 1;

		/// <summary>
		/// Indexed [x][y], with MAX_X columns of six rows each.
		/// </summary>
		private BoardTile[][] tiles;
		private Engine engine;
		private Image2D vignette;
		private StateResult result = new StateResult (5);
		private Image2D bkg;
		private GameObject boardPieces;
		/// <summary>
		/// Frames left in the cursor glide. Nonzero blocks new board input, and reaching zero
		/// leaves for state 1.
		/// </summary>
		private int moving = 0;
		/// <summary>
		/// Board origin in pixels, so tile (0, 0) sits at (78, 70).
		/// </summary>
		private float xx = 78;
		private float yy = 70;
		private GameObject cursorObject;
		public V2int startPos = new V2int ();
		private V2int cursorPos = new V2int ();
		/// <summary>
		/// Per-frame cursor step: one sixtieth of the distance to the target tile.
		/// </summary>
		private V2 moveToDirection = new V2 ();
		/// <summary>
		/// Cursor tile before the last move; init returns the cursor here when result key 0 is 1.
		/// </summary>
		private V2int oldCursorPos = new V2int ();
		private int stageLooks;
		private int stageNumber;
		private SoundAdapter music;
		private Image2D[] tileImages = new Image2D[16];
		/// <summary>
		/// For a drawLine direction d, row 0 gives (d + 1) mod 4 and row 1 gives (d + 3) mod 4. For
		/// example, d = 0 maps to 1 or 3.
		/// </summary>
		private int[][] dirReverseTab;
		private GameObject diverse;
		private Stages stages;

		private SlashGame slashGame;
		private SimplePopup popup;
		private ColorFormatedText popupDoorUnlockedText = new ColorFormatedText ("<255,128,0>Door<255,255,255> Unlocked!");
		private ColorFormatedText popupNeedAKeyText = new ColorFormatedText ("Need a <255,128,0>Key!");
		private Buttons buttons;
		private Shop shop;
		private Help help;
		private Script script = new Script ();
		private SingelRowPopup singleRowPopup;
		private ColorFormatedText finalTitle = new ColorFormatedText ("Kings Crown!");
		private ColorFormatedText finalText = new ColorFormatedText ("You have been crowned <255,255,0>King!");
		private KnightButton shopButton;
		private KnightButton helpButton;
		private KnightSlash main;
		private bool playerIsKing;
		private FadedSquare fadedSquare;

		public BoardGame (KnightSlash main, Engine engine, GameObject diverse, Stages stages, GameObject boardPieces,
			Font largeFont, Font smallFont)
		{
			tiles = new BoardTile[MAX_X][];
			for (int i = 0; i < MAX_X; i++) {
				tiles [i] = new BoardTile[6];
			}
			dirReverseTab = new int[2][];
			dirReverseTab [0] = new int[4];
			dirReverseTab [1] = new int[4];
			dirReverseTab [0] [0] = 1;
			dirReverseTab [0] [1] = 2;
			dirReverseTab [0] [2] = 3;
			dirReverseTab [0] [3] = 0;
			dirReverseTab [1] [0] = 3;
			dirReverseTab [1] [1] = 0;
			dirReverseTab [1] [2] = 1;
			dirReverseTab [1] [3] = 2;

			this.main = main;
			this.engine = engine;
			this.stages = stages;
			V4 area = new V4 (0, 0, 800, 480);
			fadedSquare = new FadedSquare (engine.imageCollection.getImage ("unsourced/white32x32.png"), area, 0.5f, 4.0f);
			Image2D popupBkg = engine.imageCollection.getImage ("popup_9p.png");
			popup = new SimplePopup (new NinePatchBackground (popupBkg, "", 1), largeFont, smallFont, engine.interpolationCollection);
			singleRowPopup = new SingelRowPopup (new NinePatchBackground (engine.imageCollection.getImage ("singlerowpopup_9p.png"), "", 1),
				smallFont, engine.interpolationCollection);

			music = engine.musicCollection.get ("music/KnightSlashMenu.mp3");
			buttons = new Buttons (engine, 20, smallFont);
			shop = new Shop (main, engine, buttons, smallFont, fadedSquare);
			help = new Help (engine, fadedSquare, largeFont, smallFont);
			shopButton = new KnightButton (0, "Shop",
				engine.imageCollection.getImage ("button_9p.png"), smallFont, engine.interpolationCollection.interpolation (2));
			helpButton = new KnightButton (1, "Help",
				engine.imageCollection.getImage ("button_9p.png"), smallFont, engine.interpolationCollection.interpolation (1));

			// The path starts at column 0, row 4, and new games put the cursor back here.
			startPos.x = 0;
			startPos.y = 4;
			cursorPos.x = startPos.x;
			cursorPos.y = startPos.y;

			this.diverse = diverse;

			oldCursorPos.init (cursorPos);
			this.boardPieces = boardPieces;
			bkg = engine.imageCollection.getImage ("board_bkg.png");
			vignette = engine.imageCollection.getImage ("board_tile_vignette.png");

			// One image per opening mask from 0 to 15, with the file name built from the mask.
			for (int i = 0; i < 16; i++) {
				tileImages [i] = engine.imageCollection.getImage ("board_tile_" + i + ".png");
			}

			for (int i = 0; i < 6; i++) {
				for (int j = 0; j < MAX_X; j++) {
					tiles [j] [i] = new BoardTile (vignette);
					tiles [j] [i].setStageLooks (1);
				}
			}
		}

		public void initNewMap ()
		{
			for (int i = 0; i < 6; i++) {
				for (int j = 0; j < MAX_X; j++) {
					tiles [j] [i].reset ();
				}
			}
			// Carving must follow the reset, because fixType only ORs bits into the existing type.
			createNewMap ();
			stages.create (startPos, tiles);
			// createNewMap connects the start tile and its +x neighbour, which get looks 1 and 0.
			tiles [startPos.x] [startPos.y].setStageLooks (1);
			tiles [startPos.x + 1] [startPos.y].setStageLooks (0);
		}

		private void createNewMap ()
		{
			// The first segment runs two steps in +x, from (0, 4) to (2, 4). Each loop pass then
			// draws two random segments of 1 to 2 steps, the second turned by dirReverseTab.
			V2int endPos = drawLine (startPos, 0, 2);
			int numLines = 30;
			for (int i = 0; i < numLines; i++) {
				int dir = (int)(StaticHolder.math.random () * 4);
				endPos = drawRandomLengthLine (endPos, dir);
				int dir2 = (int)(StaticHolder.math.random () * 2);
				endPos = drawRandomLengthLine (endPos, dirReverseTab [dir2] [dir]);
			}

			// With rows only 0 to 5, endPos.y is below 8, so this else branch runs whenever x is
			// at most 8. It pulls x up to 8, taking zero steps when x is already 8.
			if (endPos.x > 8) {
				endPos = drawLine (endPos, 1, endPos.x - 8);
			} else if (endPos.y < 8) {
				endPos = drawLine (endPos, 0, 8 - endPos.x);
			}
			// After x reaches 8, y is moved to 1, so the path ends at (8, 1).
			if (endPos.y > 1) {
				endPos = drawLine (endPos, 3, endPos.y - 1);
			} else if (endPos.y < 1) {
				endPos = drawLine (endPos, 2, 1 - endPos.y);
			}
			setTileImages ();
		}

		private void setTileImages ()
		{
			for (int i = 0; i < 6; i++) {
				for (int j = 0; j < MAX_X; j++) {
					int type = tiles [j] [i].getType ();
					// Mask 0 marks a tile the path never touched. Such a tile keeps a null image,
					// so BoardTile.draw shows only the vignette.
					if (type != 0) {
						tiles [j] [i].setImage (tileImages [type]);
					}
				}
			}
		}

		/// <summary>
		/// Directions are 0 for +x, 1 for -x, 2 for +y and 3 for -y. Each step ORs a bit into the
		/// new tile facing back and the opposite bit into the previous tile, so both ends of a link
		/// agree. Bit 1 opens toward lower x, 4 toward higher x, 2 toward lower y and 8 toward
		/// higher y. Example: from (2, 4), direction 0, num 2 adds 4 to (2, 4), sets (3, 4) to 1|4
		/// and (4, 4) to 1, and returns (4, 4).
		/// </summary>
		private V2int drawLine (V2int pos, int dir, int num)
		{
			V2int posRet = new V2int ();
			posRet.x = pos.x;
			posRet.y = pos.y;
			if (dir == 0) {
				// Steps stop at the grid edge, so the returned position may be fewer than num
				// tiles away.
				for (int i = pos.x; i <= pos.x + num && i < MAX_X; i++) {
					if (i != pos.x) {
						fixTileType (i, pos.y, 1);
						fixTileType (i - 1, pos.y, 4);
					}
					posRet.x = i;
				}
			}
			if (dir == 1) {
				// Because the test is i > 0, lines in -x never enter column 0; only the start tile
				// lies there.
				for (int i = pos.x; i >= pos.x - num && i > 0; i--) {
					if (i != pos.x) {
						fixTileType (i, pos.y, 4);
						fixTileType (i + 1, pos.y, 1);
					}
					posRet.x = i;
				}
			}
			if (dir == 2) {
				for (int i = pos.y; i <= pos.y + num && i < MAX_Y; i++) {
					if (i != pos.y) {
						fixTileType (pos.x, i, 2);
						fixTileType (pos.x, i - 1, 8);
					}
					posRet.y = i;
				}
			}
			if (dir == 3) {
				for (int i = pos.y; i >= pos.y - num && i >= 0; i--) {
					if (i != pos.y) {
						fixTileType (pos.x, i, 8);
						fixTileType (pos.x, i + 1, 2);
					}
					posRet.y = i;
				}
			}
			return posRet;
		}

		private void fixTileType (int x, int y, int j)
		{
			// Coordinates outside the 10 by 6 grid are ignored.
			if (x < 0 || y < 0 || x >= MAX_X || y >= 6) {
				return;
			}
			tiles [x] [y].fixType (j);
		}

		private V2int drawRandomLengthLine (V2int pos, int dir)
		{
			// Length is 1 or 2 steps.
			int num = 1 + (int)(StaticHolder.math.random () * 2);
			return drawLine (pos, dir, num);
		}

		public void update (StateManager stateManager, Engine engine, WindowInputHelper[] inputAdapters)
		{
			popup.update ();
			singleRowPopup.update ();
			buttons.update ();
			shopButton.update ();
			helpButton.update ();
			shop.update ();
			help.update (inputAdapters [0]);
			// Once crowned, no board, shop or help input is taken.
			if (!playerIsKing) {
				// Board input runs unless this frame has a fresh touch (input 14) that the Buttons
				// widget consumed.
				if (!inputAdapters [0].isPressedUnrepeated (14) || !buttons.pressed ((int)(inputAdapters [0].getLastTouch ().x),
					(int)(inputAdapters [0].getLastTouch ().y))) {
					if (!shop.isActive () && !help.isActive ()) {
						// A button is re-created at the right edge whenever it is inactive and
						// neither panel is open.
						if (!shopButton.isActive ()) {
							shopButton.init (744, 24, this);
						}
						if (!helpButton.isActive ()) {
							helpButton.init (744, 94, this);
						}
						checkBoardInput (stateManager, inputAdapters);
						if (inputAdapters [0].isPressedUnrepeated (14)) {
							if (shopButton.checkAction ((int)(inputAdapters [0].getLastTouch ().x),
								(int)(inputAdapters [0].getLastTouch ().y))) {
								shop.show ();
								popup.clear ();
								singleRowPopup.clear ();
							}
							if (helpButton.checkAction ((int)(inputAdapters [0].getLastTouch ().x),
								(int)(inputAdapters [0].getLastTouch ().y))) {
								help.show ();
								popup.clear ();
								singleRowPopup.clear ();
							}
						}
					}
				}
			}

			// Input 7 closes an open shop or help panel first. Only with neither open does it
			// leave for state 2 with an empty result.
			if (inputAdapters [0].isPressedUnrepeated (7)) {
				if (shop.isActive ()) {
					shop.setActive (false);
				} else if (help.isActive ()) {
					help.setActive (false);
				} else {
					result.reset ();
					stateManager.change (2, result);
				}
			}

			// After 60 steps the cursor object reaches the target. State 1 then gets the target
			// tile's looks under key 0 and its stage number under key 1.
			if (moving > 0) {
				moving--;
				cursorObject.position.add (moveToDirection);
				if (moving == 0) {
					result.reset ();
					result.add (BoardGame.PLATFORM_STAGE_LOOKS, stageLooks);
					result.add (BoardGame.PLATFORM_STAGE, stageNumber);
					stateManager.change (1, result);
				}
			}
			// Tiles update every frame so newly revealed tiles finish their fade-in.
			for (int i = 0; i < 6; i++) {
				for (int j = 0; j < MAX_X; j++) {
					tiles [j] [i].update ();
				}
			}
		}

		private void checkBoardInput (StateManager stateManager, WindowInputHelper[] inputAdapters)
		{
			if (moving != 0) {
				return;
			}
			if (inputAdapters [0].isPressedUnrepeated (14)) {
				// Column is (tx - 46) / 68 truncated; tx = 150 gives 104 / 68, so column 1.
				// Truncation toward zero also maps touches from just past -22 up to 46 onto column
				// 0.
				int posX = (int)((inputAdapters [0].getLastTouch ().x - xx + 32f) / TILE_SPACE);
				int posY = (int)((inputAdapters [0].getLastTouch ().y - yy + 32f) / TILE_SPACE);
				// Door and crown tiles are handled first and consume the touch without moving the
				// cursor.
				if (checkIfDoorAndUnlocking (posX, posY)) {
					return;
				}
				if (!isValidCoordinates (posX, posY)) {
					return;
				}
				if (posX == cursorPos.x && posY == cursorPos.y) {
					return;
				}
				if (!tiles [posX] [posY].isVisible ()) {
					return;
				}
				// dir is the opening bit the target needs toward the cursor, the same mask test
				// used when revealing tiles.
				int dir = isAdjacentToCursor (posX, posY);
				int type = dir;
				if (dir == -1 || !tiles [posX] [posY].canMove (type)) {
					return;
				}

				// The cursor position changes before the glide, while oldCursorPos keeps the
				// former tile for init to restore.
				oldCursorPos.x = cursorPos.x;
				oldCursorPos.y = cursorPos.y;
				cursorPos.x = posX;
				cursorPos.y = posY;
				stageLooks = tiles [posX] [posY].getStageLooks ();
				stageNumber = tiles [posX] [posY].getStageNumber ();
				moving = 60;
				moveToDirection.x = xx + posX * TILE_SPACE;
				moveToDirection.y = yy + posY * TILE_SPACE;
				moveToDirection.sub (cursorObject.position);
				// Dividing by 60 matches moving, so the sixtieth add ends on the target.
				moveToDirection.divide (60f);
			}
		}

		private bool checkIfDoorAndUnlocking (int posX, int posY)
		{
			// The door branches don't test adjacency, so any visible door tile reacts to a touch;
			// only stage 14 requires an adjacent tile.
			if (isValidCoordinates (posX, posY) && tiles [posX] [posY].isVisible ()) {
				// Combined with the inner test, this path runs only for stage 4 with at least one
				// key.
				if (tiles [posX] [posY].getStageNumber () != 4 || slashGame.getKeys () > 0) {
					if (tiles [posX] [posY].getStageNumber () == 4) {
						slashGame.useKey ();
						singleRowPopup.set (popupDoorUnlockedText.getColoredText (), 400, 80, 60);
						stages.randomizeNewExceptDoor (xx, yy, this.engine, posX, posY, tiles);
						createKeyUnlockEffect (posX, posY);
						return true;
					}
				}
				if (tiles [posX] [posY].getStageNumber () == 4 && slashGame.getKeys () == 0) {
					singleRowPopup.set (popupNeedAKeyText.getColoredText (), 400, 80, 60);
					return true;
				}
				if (isAdjacentToCursor (posX, posY) != -1 && tiles [posX] [posY].getStageNumber () == 14) {
					// After the crown, playerIsKing stops all further board input in update, and
					// the save is cleared.
					popup.set (finalTitle.getColoredText (), finalText.getColoredText (), 400, 100, 99999);
					playerIsKing = true;
					shopButton.deActivate ();
					helpButton.deActivate ();
					main.saveStateHandler.clear ();
					activateFinalPic ();
					return true;
				}
			}
			return false;
		}

		private void activateFinalPic ()
		{
			// Like the two effect methods below, this rewrites every field of the shared diverse
			// template that it depends on before addObject. The picture sits at the centre of the
			// 800 by 480 area.
			diverse.animationRunnerVariables.animation = 4;
			diverse.position.init (400f, 240f);
			diverse.movement.speed = 0;
			diverse.scale.x = 1f;
			diverse.scale.y = 1f;
			diverse.gravityRunner.active = false;
			diverse.relative.value = RelativeType.SCREEN;
			GameObject objectInit = engine.gameObjectManager.addObject (20, 4, diverse, this.script, null);
			objectInit.z = 4;
		}

		private bool isValidCoordinates (int x, int y)
		{
			if (x < 0 || x >= MAX_X || y < 0 || y >= MAX_Y) {
				return false;
			}
			return true;
		}

		private int isAdjacentToCursor (int touchX, int touchY)
		{
			// Returns the opening bit the touched tile needs: 1 for +x, 4 for -x, 2 for +y, 8 for
			// -y, or -1 for diagonals and anything farther. The cursor's own tile reaches the
			// first branch and yields 8.
			if (touchX - cursorPos.x < -1 || touchX - cursorPos.x > 1) {
				return -1;
			}
			if (touchY - cursorPos.y < -1 || touchY - cursorPos.y > 1) {
				return -1;
			}
			if (touchX == cursorPos.x) {
				if (touchY > cursorPos.y) {
					return 2;
				} else {
					return 8;
				}
			}
			if (touchY == cursorPos.y) {
				if (touchX > cursorPos.x) {
					return 1;
				} else {
					return 4;
				}
			}
			return -1;
		}

		public void init (Engine engine, StateResult result)
		{
			playerIsKing = false;
			// A 1 under key 1 starts a new game, under key 2 continues from the save, and under
			// key 0 restores the previous tile. Anything else re-randomizes first when key 3 is 1,
			// then clears the stage at the cursor and saves.
			if (result.get (BoardGame.PLATFORM_STAGE) == 1) {
				cursorPos.x = startPos.x;
				cursorPos.y = startPos.y;
				initNewMap ();
				slashGame.initNewGame ();
			} else if (result.get (2) == 1) {
				main.saveStateHandler.load ();
				slashGame.continueGame ();
				// Images are rebuilt from the tile masks, which BoardTile.setData does not touch.
				setTileImages ();
			} else if (result.get (BoardGame.PLATFORM_STAGE_LOOKS) == 1) {
				cursorPos.x = oldCursorPos.x;
				cursorPos.y = oldCursorPos.y;
			} else {
				if (result.get (3) == 1) {
					stages.reRandomAfterSlayedDragon (tiles);
					// The start tile becomes stage 14, the tile that crowns the player when
					// touched from an adjacent tile.
					tiles [startPos.x] [startPos.y].setStageNumber (14);
					tiles [startPos.x + 1] [startPos.y].setStageLooks (1);
				}
				stages.clear (cursorPos, tiles);
				main.saveStateHandler.save ();
			}
			popup.clear ();
			singleRowPopup.clear ();
			engine.musicCollection.stopAll ();
			music.play (1, true);
			// All objects are cleared before the cursor piece and icons are added; in the reverse
			// order they would be wiped.
			engine.gameObjectManager.clearAll ();
			// For example, cursor (2, 4) gives (78 + 136, 70 + 272) = (214, 342).
			float x = xx + cursorPos.x * BoardGame.TILE_SPACE;
			float y = yy + cursorPos.y * BoardGame.TILE_SPACE;
			boardPieces.position.x = x;
			boardPieces.position.y = y;
			boardPieces.animationRunnerVariables.animation = 0;
			cursorObject = engine.gameObjectManager.addObject (4, boardPieces, script);
			determineVisibleTiles ();
			stages.addIcons (xx, yy, engine, tiles);
		}

		private void determineVisibleTiles ()
		{
			// The cursor tile is always shown. Each neighbour appears only if its opening faces
			// the cursor, using the same bits as isAdjacentToCursor.
			tiles [cursorPos.x] [cursorPos.y].setVisible (true);
			setVisibleTile (cursorPos.x + 1, cursorPos.y, 1);
			setVisibleTile (cursorPos.x - 1, cursorPos.y, 4);
			setVisibleTile (cursorPos.x, cursorPos.y + 1, 2);
			setVisibleTile (cursorPos.x, cursorPos.y - 1, 8);
		}

		private void setVisibleTile (int x, int y, int type)
		{
			if (isValidCoordinates (x, y)) {
				// Already visible tiles return false, so the ray effect plays only on first
				// reveal.
				bool tileSet = tiles [x] [y].setVisibleIfCanMove (type);
				if (tileSet) {
					createRayEffect (x, y);
				}
			}
		}

		private void createRayEffect (float x, float y)
		{
			diverse.animationRunnerVariables.animation = 1;
			diverse.position.init (xx + x * 68, yy + y * 68);
			diverse.movement.speed = 0;
			diverse.scale.x = 1f;
			diverse.scale.y = 1f;
			diverse.gravityRunner.active = false;
			diverse.relative.value = RelativeType.SCREEN;
			engine.gameObjectManager.addObject (20, 4, diverse, this.script, null);
		}

		private void createKeyUnlockEffect (float x, float y)
		{
			diverse.animationRunnerVariables.animation = 1;
			diverse.position.init (xx + x * 68, yy + y * 68);
			diverse.movement.speed = 0;
			// This is a smaller version of the reveal ray, placed at z 2.
			diverse.scale.x = 0.7f;
			diverse.scale.y = 0.7f;
			diverse.gravityRunner.active = false;
			diverse.relative.value = RelativeType.SCREEN;
			GameObject objectInit=engine.gameObjectManager.addObject (4, diverse, this.script);
			objectInit.z=2;
		}

		public void draw (Engine engine)
		{
			bkg.draw (0f, 0f, -bkg.getWidth () / 2, -bkg.getHeight () / 2, 0f, 1, 1, 1f, 1f, 1f, 0, 1f, 1f, 1f, false);
			for (int y = 0; y < 6; y++) {
				for (int x = 0; x < MAX_X; x++) {
					float xPos = xx + x * TILE_SPACE;
					float yPos = yy + y * TILE_SPACE;
					tiles [x] [y].draw (xPos, yPos);
				}
			}
			// While crowned, the dimming square is drawn over the tiles and before the popups.
			if (playerIsKing) {
				fadedSquare.draw ();
			}
			popup.draw ();
			shopButton.draw ();
			helpButton.draw ();
			shop.draw ();
			help.draw ();
			buttons.draw ();
			singleRowPopup.draw ();
		}

		public void actionFired (StateManager stateManager, Engine engine, String action,
		                         String parameter, int controllerIndex)
		{
		}

		public void setSlashgame (SlashGame slashGame)
		{
			this.slashGame = slashGame;
		}

		public bool buttonPressed (int id)
		{
			// Opening one panel deactivates the other panel's button; the return value is always
			// true.
			if (id == 0) {
				helpButton.deActivate ();
				shop.show ();
			}
			if (id == 1) {
				shopButton.deActivate ();
				help.show ();
			}
			return true;
		}

		public void saveTiles ()
		{
			// Tiles are written row by row (y outer, x inner), one newline-terminated line each,
			// 60 in all. loadTiles reads them back in the same order.
			string res = "";
			for (int y = 0; y < 6; y++) {
				for (int x = 0; x < MAX_X; x++) {
					res += tiles [x] [y].getSaveText ();
				}
			}
			// Cursor position is stored as "x;y", for example "3;2".
			String res2 = cursorPos.x + ";" + cursorPos.y;
			StaticHolder.resources.saveString (res, "tiles");
			StaticHolder.resources.saveString (res2, "playerpos");
		}

		public void loadTiles ()
		{
			String res = StaticHolder.resources.loadString ("tiles");
			String[] rows = StaticHolder.stringFunctions.split (res, "\n");
			int tileNum = 0;
			for (int y = 0; y < 6; y++) {
				for (int x = 0; x < MAX_X; x++) {
					// Expects at least 60 lines in saveTiles' order, and hands each line's fields
					// to setData.
					String[] tileData = StaticHolder.stringFunctions.split (rows [tileNum++], ";");
					tiles [x] [y].setData (tileData);
				}
			}
			String res2 = StaticHolder.resources.loadString ("playerpos");
			String[] playerPos = StaticHolder.stringFunctions.split (res2, ";");
			cursorPos.x = StaticHolder.resources.parseIntFromString (playerPos [0]);
			cursorPos.y = StaticHolder.resources.parseIntFromString (playerPos [1]);
		}
	}
}
