/*
 * Manages one wingman plane spawned from a screen-relative template. init places it at yPosition +
 * 120 beside the main plane, and update eases it to its x offset at 0.5 and up to yPosition at 2
 * per update. If the main plane is gone, inactive, dead or its id differs, update kills the
 * wingman; setLeaving instead releases it into world coordinates. init must run before update,
 * kill or setLeaving, since plane is set only there.
 */
using com.alrania.engine;
using com.alrania.engine.gameobject;
using com.alrania.engine.script;
using com.alrania.engine.util;
namespace com.alrania.games.twintigershark
{
	public class HelperPlane
	{
		private const float SPEED = 0.5f;
		
		private Engine engine;
		
		private GameObject mainPlane;
		
		private int mainPlaneId;
		
		private GameObject planeInit;
		
		private GameObject plane;
		
		private float xOffset;
		
		private float yPosition;
		
		private Script script;
		
		public bool leaving;
		
		private TwinTigerShark tts;
		
		public HelperPlane(Engine engine, TwinTigerShark tts)
		{
			this.engine = engine;
			planeInit = new GameObject();
			planeInit.setProperties(engine.getGameObjectPropertiesCollection().get("main_helper_plane.g2d"));
			planeInit.relative.value = RelativeType.SCREEN;
			planeInit.z = 3;
			script = new Script();

			this.tts = tts;
		}
		
		public void init(GameObject mainPlane, float xOffset, float yPosition)
		{
			leaving = false;
			this.xOffset = xOffset;
			this.yPosition = yPosition;
			this.mainPlane = mainPlane;
			this.mainPlaneId = mainPlane.id;
			planeInit.position.y = yPosition + 120;
			planeInit.position.x = mainPlane.position.x + xOffset;
			plane = engine.gameObjectManager.addObject(2, planeInit, script);
		}
		
		public void kill()
		{
			plane.dead = true;
			plane.animationRunnerVariables.setAnimation(1);
		}
		
		public void update()
		{
			// The id check means a main plane object whose id has changed also counts as gone.
			if ((this.mainPlane == null) || (!mainPlane.active) || (mainPlane.dead) || (mainPlane.id != this.mainPlaneId))
			{
				kill();
				return;
			}
			if (leaving)
			{
				// While leaving it stops following. Right of x = 160 it turns 0.5 per update until
				// rotation reaches 145.
				if (plane.position.x > 160)
				{
					if (plane.rotation < 145)
					{
						plane.movement.angle += SPEED;
						plane.rotation += SPEED;

					}

				}
				else if (plane.rotation < 35)
				{
					plane.movement.angle -= SPEED;
					plane.rotation -= SPEED;
				}
				return;
			}
			else
			{
				if (plane.position.x > mainPlane.position.x + xOffset)
				{
					plane.position.x -= SPEED;
				}
				else if (plane.position.x < mainPlane.position.x + xOffset)
				{
					plane.position.x += SPEED;
				}
				if (plane.position.y > yPosition)
				{
					plane.position.y -= 2;
				}
			}
		}
		
		public void clear()
		{
			if ((plane != null) && (plane.active))
			{
				plane.active = false;
			}
		}
		
		public GameObject getGameObject()
		{
			if (isActive())
			{
				return plane;
			}
			return null;
		}
		
		public bool isActive()
		{
			// Once this is false, getGameObject returns null, so a dead or leaving wingman is
			// never handed out.
			return (plane != null) && (plane.active) && (!plane.dead) && (!leaving);
		}
		
		public void setLeaving()
		{
			leaving = true;
			plane.movement.angle = 90;
			plane.movement.speed = 2;
			plane.autoClip = true;
			plane.relative.setNew(RelativeType.WORLD, plane, tts.getBackgroundPosition());
		}
	}
}
