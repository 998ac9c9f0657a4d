/*
 * Spawns platforms, stars, diamonds and rockets from reused template objects, which are configured
 * in the constructor. Most spawned objects are recorded in a 50-slot ring buffer, which touch
 * checks, pause and explodeAll walk. update drives spawning from three counters: next for
 * platforms, diamondCounter for diamonds and rocketCounter for rockets. init seeds three starting
 * platforms and resets the counters. explodeAll clears the buffer and calls init again.
 */
namespace com.alrania.games.pig {
	using com.alrania.engine.adapters;
	using com.alrania.engine.gameobject;
	using com.alrania.engine.input;
	using com.alrania.engine.script;
	using com.alrania.engine.util;
	using com.alrania.engine;

	public class Platforms {
		private const float ENTER_Y = 900f;

		private const int TIME_IN_SECONDS_BEFORE_SINGLE_PLATFORMS = 180;

		private const int TIME_BEFORE_ROCKETS_APPEAR = 1800;

		private int objectsIndex = 0;
		private Engine engine;
		private int next = 0;

		private readonly int[] platformList = {
			0,
			1,
			2,
			3,
			4
		};

		private Script script = new Script();

		/// <summary>
		/// The write index wraps modulo 50, so the oldest entries are overwritten. Slots stay null
		/// until first filled.
		/// </summary>
		private readonly GameObject[] objects = new GameObject[50];

		private readonly float[] x = {
			0f,
			80f,
			160f,
			240f,
			320f,
			400f,
			480f
		};

		/// <summary>
		/// Each entry equals x[(i + 2) % 7], so a second platform lands two columns past the main
		/// one: main index 5 (400) pairs with 0.
		/// </summary>
		private readonly float[] xSecond = {
			160f,
			240f,
			320f,
			400f,
			480f,
			0f,
			80f
		};

		// * frames between platforms, moving to the next entry every three minutes */
		private readonly int[] distance = {
			128,
			128,
			128,
			128,
			160,
			160,
			160,
			160,
			192,
			192,
			192,
			192,
			224,
			224,
			224,
			224,
			256,
			256,
			256,
			256,
			288,
			288,
			288,
			288,
			320,
			320,
			320,
			320,
			320,
			320,
			320,
			320,
			320,
			320,
			320,
			320,
			320,
			320,
			320,
			320
		};

		private readonly GameObject platform1Init = new GameObject();
		private readonly GameObject starInit = new GameObject();
		private readonly GameObject starExplosionInit = new GameObject();
		private readonly GameObject rocketInit = new GameObject();

		private Script starScript;
		private int lastPos0 = -1;
		private int lastPos1 = -1;
		private int lastSecondPos0 = -1;
		private int lastSecondPos1 = -1;
		private int timer = 0;
		private bool paused = false;

		private Script diamondScript;
		private Script rocketScript;
		private int diamondCounter = 0;

		private Pig pig;
		private int rocketCounter = 0;
		public bool lastPressWasOnObject = false;

		public Platforms(Engine engine, Pig pig) {
			this.pig = pig;
			this.engine = engine;

			rocketInit.setProperties(engine.getGameObjectPropertiesCollection().get("rocket.g2d"));
			rocketInit.autoClipPadding = 256;
			rocketInit.position.x = 240f;
			rocketInit.position.y = 880f;

			starExplosionInit.setProperties(engine.getGameObjectPropertiesCollection().get("star.g2d"));
			starExplosionInit.autoClipPadding = 8;
			starExplosionInit.gravityRunner.active = true;

			rocketScript = engine.getScriptCollection().get("rocket.txt");
			diamondScript = engine.getScriptCollection().get("diamond.txt");
			starScript = engine.getScriptCollection().get("starexpl.txt");

			platform1Init.setProperties(engine.getGameObjectPropertiesCollection().get("platform1.g2d"));
			platform1Init.movement.angle = 90f;
			platform1Init.movement.speed = 1f;
			platform1Init.autoClipPadding = 64;

			starInit.setProperties(engine.getGameObjectPropertiesCollection().get("star.g2d"));
			starInit.movement.angle = 90f;
			starInit.movement.speed = 1f;
			starInit.animationRunnerVariables.animation = 0;
			starInit.autoClipPadding = 64;

			init();
		}

		public void init() {
			this.add(0f, 600f, 0);

			this.add(160f, 600f, 1);

			this.add(
				440f,
				600f,
				5
			);

			lastSecondPos0 = -1;
			lastSecondPos1 = -1;
			lastPos0 = -1;
			lastPos1 = -1;
			// With next at 127, the first update raises it to 128, which is distance[0], so a
			// platform spawns at once.
			next = 127;
			timer = 0;
			diamondCounter = 0;
			rocketCounter = 0;
		}

		public void update(WindowInputHelper input) {
			if (paused) {
				return;
			}

			checkForPressesOnObjects(input);

			timer++;

			// * has platforms appear once distances are reached */
			next++;
			// distance index is timer / 10800, so it moves one entry every three minutes at 60
			// frames per second; after 120 minutes it stays on the last of the 40 entries.
			if (next == distance[System.Math.Min(timer / (60 * 60 * 3), distance.Length - 1)]) {
				// * choose a random platform index to appear */
				int indexMain = add();

				next = 0;
				// During the first 10800 ticks a second platform is always added; after that it
				// has a 30% chance.
				if (StaticHolder.math.random() < 0.3 || timer < 60 * 60 * 3) {
					this.add(xSecond[indexMain], ENTER_Y);
					lastSecondPos0 = (indexMain + 2) % this.x.Length;
					lastSecondPos1 = (indexMain + 3) % this.x.Length;
				}
				else {
					lastSecondPos0 = indexMain;
					lastSecondPos1 = indexMain;
				}

				lastPos0 = indexMain;
				// add() reads lastPos0 to avoid picking the same column twice in a row.
				lastPos1 = (indexMain + 1) % this.x.Length;
			}

			diamondCounter++;
			// Every 600 ticks a diamond enters at y 500 from the side away from the pig. If the
			// pig is right of 240, it starts at -50 with angle 180; otherwise it starts at 530
			// with angle 0.
			if (diamondCounter % (10 * 60) == 0) {
				starInit.position.x = 480 + 50;
				starInit.movement.angle = 0f;

				if (this.pig.getPositionX() > 240f) {
					starInit.position.x = -50f;
					starInit.movement.angle = 180f;
				}

				starInit.position.y = 500f;
				starInit.movement.speed = .5f;
				starInit.animationRunnerVariables.animation = 1;
				starInit.extraInteger = 5;

				objects[(objectsIndex++) % objects.Length] =
				  this.engine.gameObjectManager.addObject(5, starInit, diamondScript);
			}

			rocketCounter++;
			// Rockets start after 1800 ticks and then spawn on multiples of 700, so the first
			// comes at tick 2100, at x from 40 up to just under 440.
			if (rocketCounter > TIME_BEFORE_ROCKETS_APPEAR && rocketCounter % 700 == 0) {
				GameObject usedInit = rocketInit;
				usedInit.position.x = 40 + (int) (StaticHolder.math.random() * 400);
				objects[(objectsIndex++) % objects.Length] =
				  this.engine.gameObjectManager.addObject(0, usedInit, rocketScript);
			}
		}

		private void checkForPressesOnObjects(WindowInputHelper input) {
			// The flag is reset on every update, so it reflects only this frame's press.
			this.lastPressWasOnObject = false;
			for (int i = 0; i < this.objects.Length; i++) {
				if ((this.pig.touchButtonPressed(input, this.objects[i])) &&
				  "star.g2d".Equals(this.objects[i].propertiesName)) {
					this.pig.collisionWithStar(this.objects[i]);
					this.lastPressWasOnObject = true;
				}
			}
		}

		public void pause(bool pause) {
			this.paused = pause;
			for (int i = 0; i < this.objects.Length; i++) {
				if ((this.objects[i] != null) && this.objects[i].active) {
					// Resuming sets the speed of every tracked active object to 1, whatever speed
					// it had before pausing, so a diamond moving at 0.5 comes back at 1.
					this.objects[i].movement.speed = (pause ? (0) : (1));
				}
			}
		}

		public void add(float x, float y, int animation) {
			this.platform1Init.position.x = x;
			this.platform1Init.position.y = y;
			this.platform1Init.animationRunnerVariables.animation = animation;
			this.objects[(this.objectsIndex++) % this.objects.Length] =
			  this.engine.gameObjectManager.addObject(0, this.platform1Init, this.script);
		}

		public void add(float x, float y) {
			// The animation type is one of the five platformList entries, 0 to 4.
			int type = platformList[(int) (StaticHolder.math.random() * platformList.Length)];
			add(x, y, type);
		}

		public int add() {
			int index = (int) (StaticHolder.math.random() * this.x.Length);

			// This avoids repeating the last main column: with lastPos0 at 6 and a pick of 6, the
			// index wraps to 0.
			if (index == this.lastPos0) {
				index++;
				index %= this.x.Length;
			}

			int type = this.platformList[(int) (StaticHolder.math.random() * this.platformList.Length)];
			float tempX = this.x[index];

			this.add(tempX, ENTER_Y, type);

			// A star sits on the platform 80% of the time. It is shifted 40 toward the centre on
			// the edge columns, so index 0 puts it at 40 and index 6 at 440.
			if (StaticHolder.math.random() < .8) {
				this.starInit.position.x = tempX;
				this.starInit.movement.angle = 90f;
				this.starInit.movement.speed = 1f;
				this.starInit.animationRunnerVariables.animation = 0;
				this.starInit.extraInteger = 1;

				if (index == 0) {
					this.starInit.position.x += 40f;
				}

				if (index == (this.x.Length - 1)) {
					this.starInit.position.x -= 40f;
				}

				this.starInit.position.y = ENTER_Y;
				this.objects[(this.objectsIndex++) % this.objects.Length] =
				  this.engine.gameObjectManager.addObject(5, this.starInit, this.script);
			}

			return index;
		}

		private void createStarExplosions(Engine engine, GameObject gameObject) {
			// Sixteen particles are spawned per object. They are not recorded in objects, so pause
			// and explodeAll never reach them.
			for (int i = 0; i < 16; i++) {
				this.initStarExplosion(gameObject.position);
				engine.gameObjectManager.addObject(4, this.starExplosionInit, this.starScript);
			}
		}

		private void initStarExplosion(V2 position) {
			this.starExplosionInit.position.init(position);
			// Offsets fall in x [-60, 60) and y [-32, 80) around the object, and scale falls in
			// [0.25, 0.65).
			this.starExplosionInit.position.x += (-60f + ((float) StaticHolder.math.random() * 120f));
			this.starExplosionInit.position.y += (-32f + ((float) StaticHolder.math.random() * 112f));
			this.starExplosionInit.movement.angle = ((float) StaticHolder.math.random() * 360f);
			this.starExplosionInit.movement.speed = ((float) StaticHolder.math.random() * 5f);
			float scaleV = .25f + ((float) StaticHolder.math.random() * .4f);
			this.starExplosionInit.scale.x = scaleV;
			this.starExplosionInit.scale.y = scaleV;
		}

		public void explodeAll() {
			for (int i = 0; i < this.objects.Length; i++) {
				if ((this.objects[i] != null) && this.objects[i].active) {
					this.createStarExplosions(this.engine, this.objects[i]);
					this.objects[i].active = false;
				}
			}

			// Slots are nulled after the explosions so that the platforms init spawns start from
			// an empty buffer; objectsIndex keeps counting on.
			for (int i = 0; i < this.objects.Length; i++) {
				this.objects[i] = null;
			}

			this.init();
		}
	}
}
