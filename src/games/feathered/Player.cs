/*
 * Runs the player ship in a shooter: movement inside screen limits, held-button firing through the
 * current fire type, smart bombs, power levels earned from medals, lives, and HUD strings. The
 * constructor only prepares templates for the ship, its egg and the smart-bomb effect, plus the
 * three weapon objects. `init` or `recreate` must run before `update`, because they spawn the live
 * ship and egg through the game object manager. After each spawn, a 180-frame countdown in
 * `undead` first slides the ship in while input is locked, then lets it move while it blinks and
 * cannot be hit. Every HUD getter rebuilds one shared buffer, so each call overwrites the text
 * that the previous call returned.
 */
using com.alrania.engine;
using com.alrania.engine.adapters;
using com.alrania.engine.font;
using com.alrania.engine.gameobject;
using com.alrania.engine.input;
using com.alrania.engine.script;
using com.alrania.engine.util;
namespace com.alrania.games.feathered
{
	public class Player
	{
		/// <summary>
		/// One script instance is shared by the weapons and every object this class spawns.
		/// </summary>
		private Script script;
		private float speed = 3f;
		/// <summary>
		/// Templates passed to addObject; `player` and `mainEgg` are replaced by the spawned
		/// objects.
		/// </summary>
		private GameObject playerInit = new GameObject();
		private GameObject player = new GameObject();
		private GameObject eggInit = new GameObject();
		private GameObject mainEgg = new GameObject();
		private int lives = 2;
		private int bombs = 3;
		/// <summary>
		/// Frames that FIRE_2 has been held; a shot fires whenever this is a multiple of 4.
		/// </summary>
		private int firePressedCounter;
		private int pow;
		private int medal;
		private int score;
		/// <summary>
		/// Shared by every HUD getter; each one resets it first.
		/// </summary>
		private CharacterIntArray scoreArray = new CharacterIntArray(32, true);
		private FireType fireType;
		private FiretypeStraight fireTypeStraight;
		private FiretypeSpread fireTypeSpread;
		private FiretypeFourway fireTypeFourway;
		/// <summary>
		/// Frames left on the active smart bomb; 0 means none is running, which is required before
		/// another can start.
		/// </summary>
		private int smartBombGoing;
		private GameObject smartBombInit = new GameObject();
		private SoundAdapter smartBombExplosion;
		private SoundAdapter mainFire;
		private int time;
		/// <summary>
		/// Frames left of spawn protection; set to 180 by `init` and `recreate`.
		/// </summary>
		private int undead;
		private bool immobile;

		public Player(Engine engine, GameObjectPropertiesCollection gameObjectPropertiesCollection, SoundAdapter smartBombExplosion, SoundAdapter mainFire)
		{
            this.mainFire = mainFire;
            this.smartBombExplosion = smartBombExplosion;
            script = new Script();
            playerInit.setProperties(gameObjectPropertiesCollection.get("main.g2d"));
            playerInit.position.x = -140;
            playerInit.position.y = 96;
            playerInit.relative.value = RelativeType.SCREEN;
            eggInit.setProperties(gameObjectPropertiesCollection.get("main_egg.g2d"));
            eggInit.position.x = -120;
            eggInit.position.y = 96;
            eggInit.z += 0.1f;
            eggInit.relative.value = RelativeType.SCREEN;
            smartBombInit.setProperties(gameObjectPropertiesCollection.get("smart_bomb.g2d"));
            smartBombInit.position.x = 206;
            smartBombInit.position.y = 96;
            smartBombInit.z += 3;    // in front of everything
            smartBombInit.relative.value = RelativeType.SCREEN;

            // weapons
            fireTypeStraight = new FiretypeStraight(gameObjectPropertiesCollection, this, script);
            fireTypeSpread = new FiretypeSpread(gameObjectPropertiesCollection, this, script);
            fireTypeFourway = new FiretypeFourway(gameObjectPropertiesCollection, this, script);
            // This default only lasts until `init` with keepPower false, which sets the straight
            // weapon.
            fireType = fireTypeFourway;
		}

		/// <summary>
		/// Call once per frame after `init` or `recreate`. The steps run in this order: spawn
		/// countdown, input (skipped while immobile), idle animation, then smart-bomb ticking.
		/// </summary>
		public void update(WindowInputHelper inputAdapter, Engine engine)
		{
			if (undead > 0)
			{
                undead--;
                // Counting down from 180, the values 179 through 140 give 40 sliding frames at +6
                // pixels each, 240 pixels in total, with the egg kept on the ship. From 139 down,
                // control returns.
                if (undead < 140) {
                    // normal operation
                    immobile = false;
                }
                else {
                    // This is the last sliding frame, where the egg switches to animation 1.
                    if (undead == 140) {
                        mainEgg.animationRunnerVariables.setAnimation(1);
                    }
                    // undead operation
                    player.position.x += 6;
                    mainEgg.position.x = player.position.x;
                    mainEgg.position.y = player.position.y;

                }

				if (undead == 0)
				{
					player.collisionActive = true;
					player.alpha = 1f;
				}
				else
				{
					// undead % 4 cycles 0 to 3, so alpha steps through 0.2, 0.4, 0.6 and 0.8 to
					// make the ship blink.
					player.alpha = 0.2f + 0.2f * (undead % 4);
				}
			}

			bool moveAnimation = false;
			if (!immobile)
			{
				if (inputAdapter.isPressed(WindowInputHelper.LEFT))
				{
					moveAnimation = true;
					// If both LEFT and RIGHT are held, both moves apply and cancel out, and the
					// RIGHT animation wins because it is set last.
					player.animationRunnerVariables.setAnimation(2, 0, 1);
					// Each bound is checked before the step, so the ship can end up to `speed`
					// pixels past 8, 344 or 184.
					if (player.position.x > 8)
					{
						player.position.x -= speed;
					}
				}
				if (inputAdapter.isPressed(WindowInputHelper.RIGHT))
				{
					moveAnimation = true;
					player.animationRunnerVariables.setAnimation(3, 0, 3);
					if (player.position.x < 344)
					{
						player.position.x += speed;
					}
				}
				if (inputAdapter.isPressed(WindowInputHelper.UP))
				{
					if (player.position.y > 8)
					{
						player.position.y -= speed;
					}
				}
				if (inputAdapter.isPressed(WindowInputHelper.DOWN))
				{
					if (player.position.y < 184)
					{
						player.position.y += speed;
					}
				}
				// Needs a bomb left, no bomb running and a fresh press, so holding the button
				// fires only one bomb. The ship becomes unhittable for the bomb's 60 frames.
				if ((bombs > 0) && (smartBombGoing == 0) && (inputAdapter.isPressedUnrepeated(WindowInputHelper.FIRE_1)))
				{

				    smartBombExplosion.play(0, false);
                    smartBombGoing = 60;
					player.collisionActive = false;
                    engine.gameObjectManager.addObject(4, smartBombInit, script);
                    bombs--;
				}
				if (inputAdapter.isPressed(WindowInputHelper.FIRE_2))
				{
					// The counter is 0 on the first held frame, so a shot fires at once and then
					// on frames 4, 8 and so on. Releasing the button resets it, so each new press
					// fires immediately.
					if ((firePressedCounter % 4) == 0)
					{
                        mainFire.play(0, false);
                        fireType.fire(pow, engine);
					}
					firePressedCounter++;
				}
				else
				{
					firePressedCounter = 0;
				}
			}

			if (!moveAnimation)
			{
                player.animationRunnerVariables.setAnimation(0, 0, 0);
			}

			// This clears enemies (type 1) and type 0 objects within 200 every frame the bomb
			// lasts, and turns collision back on when it ends unless the player is still invulnerable.
			if (smartBombGoing > 0)
			{
				smartBombGoing--;
				// While spawn protection is still running, collision stays off here and is
				// restored when `undead` reaches 0.
				if (smartBombGoing == 0 && undead == 0)
				{
					player.collisionActive = true;
				}
                engine.gameObjectManager.smartBomb(200, 1, player, true);
                engine.gameObjectManager.smartBomb(200, 0, player, true);
			}
		}

		public V2 getPos()
		{
			return player.position;
		}

		/// <summary>
		/// At maximum power a medal is worth 1000 points instead. Otherwise medals count toward the
		/// current weapon's threshold for the level, and reaching it raises `pow` by one and
		/// restarts the count.
		/// </summary>
		public void medalPickedUp()
		{
			if (powerAtMax())
			{
				addScore(1000);
				medal = 0;
				return;
			}

			medal++;
			if (medal >= fireType.getMedalsForPowerLevel(pow))
			{
				medal = 0;
				pow++;
			}
		}

		public void addScore(int value)
		{
			score += value;
		}

		/// <summary>
		/// Gives "1p " followed by the score.
		/// </summary>
		public CharacterIntArray getScoreHud()
		{
			scoreArray.reset();
			scoreArray.add("1p ");
			scoreArray.add(score);
			return scoreArray;
		}

		public CharacterIntArray getLivesHud()
		{
			scoreArray.reset();
			for (int i = 0; i < lives; i++)
			{
				scoreArray.add(";");   // 4x4, = LIVE
			}
			return scoreArray;
		}

		public CharacterIntArray getBombsHud()
		{
			scoreArray.reset();
			for (int i = 0; i < bombs; i++)
			{
				scoreArray.add(":");
			}
			return scoreArray;
		}

		public CharacterIntArray getLivesAndBombsHud()
		{
			scoreArray.reset();
			for (int i =0; i < lives; i++)
			{
				scoreArray.add(";<");   // 4x4, = LIVE
			}
			for (int i = 0; i < bombs; i++)
			{
				scoreArray.add(":");
			}
			return scoreArray;
		}

		/// <summary>
		/// Builds "Pow: MAX" or "Pow: level - (medals/needed)", followed by a counter. `time` grows
		/// on every call to this method, so the last number is calls divided by 60.
		/// </summary>
		public CharacterIntArray getPowerHud()
		{
			scoreArray.reset();
			scoreArray.add("Pow: ");
            if (powerAtMax())
            {
                scoreArray.add("MAX");
            }
            else
            {
                scoreArray.add(pow);
                scoreArray.add(" - (");
                scoreArray.add(medal);
                scoreArray.add("/");
                scoreArray.add(fireType.getMedalsForPowerLevel(pow));
                scoreArray.add(")");
            }
			scoreArray.add(" - ");
			scoreArray.add(time++ / 60);
			return scoreArray;
		}

        public bool powerAtMax()
        {
            // What counts as maximum depends on the current weapon, so switching weapons can
            // change the answer for the same `pow`.
            return fireType.isMax(pow);
        }

		/// <summary>
		/// Lives start at 2, so the third loss reaches -1 and ends the game. Any other loss lowers
		/// power by one level (not below 0), clears the medal count and refills bombs to 3.
		/// </summary>
		public bool lostLifeAndIsGameOver()
		{
			lives--;
			if (lives == -1)
			{
				return true;
			}
			medal = 0;
			pow--;
			if (pow < 0)
			{
				pow = 0;
			}
			bombs = 3;

			return false;
		}

		/// <summary>
		/// The clearing uses the old ship object as its centre, so it must run before `player` is
		/// replaced. The ship then respawns with input locked and collision off for the 180-frame
		/// countdown.
		/// </summary>
		public void recreate(Engine e)
		{
			// remove objects close to the player first
			e.gameObjectManager.smartBomb(150, 1, player, false);
            player = e.gameObjectManager.addObject(2, playerInit, script);
            // z 0.2 puts the ship just behind the egg, whose template z was raised by 0.1 in the
            // constructor.
            player.z = 0.2f;
            mainEgg = e.gameObjectManager.addObject(4, eggInit, script);
			player.collisionActive = false;
			undead = 180;
			immobile = true;
		}

		/// <summary>
		/// With keepPower true, weapon, power, score, lives and bombs carry over; only the ship and
		/// egg are spawned again.
		/// </summary>
		public void init(Engine engine, bool keepPower)
		{
			// player
			undead = 180;
			immobile = true;
            player = engine.gameObjectManager.addObject(2, playerInit, script);
            player.z = 0.2f;
			// egg
			mainEgg = engine.gameObjectManager.addObject(4, eggInit, script);
			if (!keepPower)
			{
				fireType = fireTypeStraight;
				medal = 0;
				pow = 0;
				score = 0;
				lives = 2;
				bombs = 3;
			}
		}

		public GameObject getPlayerObject()
		{
			return player;
		}

		public void weaponPickedUp(Engine e, GameObject go)
		{
			// Values other than 0, 1 and 2 leave the weapon unchanged, but the smartBomb call
			// below still runs.
			if (go.extraInteger == 0)
			{
				// straight
				fireType = fireTypeStraight;
			}
			else if (go.extraInteger == 1)
			{
				// spread
				fireType = fireTypeSpread;
			}
			else if (go.extraInteger == 2)
			{
				// four way
				fireType = fireTypeFourway;
			}
            e.gameObjectManager.smartBomb(200, 5, null, false);
		}

        public int getNumberOfBombs()
        {
            return bombs;
        }

        public int getNumberOfLives()
        {
            return lives;
        }
	}

}
