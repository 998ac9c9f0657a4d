/*
 * Spawns 16 shield objects at the queen's position and moves them on each update along a rotating
 * circle around that stored position. The circle's radius grows by one per update until it reaches
 * 60. Each shield's id is recorded at spawn, so a shield that was removed or whose slot now holds
 * another object is no longer moved.
 */
using com.alrania.engine;
using com.alrania.engine.adapters;
using com.alrania.engine.gameobject;
using com.alrania.engine.script;
using com.alrania.engine.util;

namespace com.alrania.games.beaststg.states.queen
{
	public class QueenBirthHandler
	{
		public const int NUM_IN_SHIELD = 16;
		public const int DIST_FROM_QUEEN = 60;

		private Engine engine;
		private GameObject queenBirthInit;
		private int counter;
		private GameObject[] shields = new GameObject[NUM_IN_SHIELD];
		private int[] shieldId = new int[NUM_IN_SHIELD];
		private Script nullscript = new Script();

		private V2 queenPosition = new V2();

		public QueenBirthHandler(Engine e){
			this.engine = e;
			queenBirthInit = new GameObject ();
			queenBirthInit.setProperties (e.getGameObjectPropertiesCollection ().get ("queen_birth_shield.g2d"));
			queenBirthInit.relative.value = RelativeType.WORLD;
			queenBirthInit.autoClipPadding = 120;
		}

		public void init(V2 position, int stage) {
			queenPosition.init (position);
			counter = 0;

			queenBirthInit.position.init (position);

			for (int i=0;i<NUM_IN_SHIELD;i++){
				shields [i] = engine.gameObjectManager.addObject (0, queenBirthInit, nullscript);
				// addObject can return null, and that slot is then skipped by isStillActive.
				if (shields [i] != null) {
					shieldId [i] = shields [i].id;
				}
			}
		}

		public void update() {
			for (int i = 0; i < NUM_IN_SHIELD; i++) {
				if (isStillActive (i)) {
					// Each shield gets an angle offset 22 units from its neighbour; for example,
					// with i = 2 and counter = 10, f = 44, the radius v = 10 and x = sin(54) * 10.
					float f = 22 * i;
					float v = (counter < DIST_FROM_QUEEN) ? counter : DIST_FROM_QUEEN;

					float x = StaticHolder.math.sin (f + counter) * v;
					float y = StaticHolder.math.cos (f + counter) * v;

					shields [i].position.x = queenPosition.x + x;
					shields [i].position.y = queenPosition.y + y;
				}
			}
			counter++;
		}

		private bool isStillActive(int i) {
			// The id comparison detects a GameObject that has been reused for a different object
			// since this shield was spawned.
			return shields[i] != null && shields[i].active && shields[i].id == shieldId[i] && !shields[i].dead;
		}
	}
}
