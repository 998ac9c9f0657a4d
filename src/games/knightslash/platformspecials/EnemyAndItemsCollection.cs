/*
 * Builds one instance of each platform special at construction, all sharing the given engine, and
 * exposes them as public fields so stages can fill their random tables from them. Key is the only
 * one given the pickups object; the others get the enemies object, and only some of them get the
 * script. dragon and smallDragon are both Dragon objects whose constructor calls differ only in
 * the last argument. nullSpecial is built on its own with no engine.
 */
using Microsoft.Xna.Framework;
using com.alrania.engine;
using com.alrania.engine.gameobject;
using com.alrania.engine.script;
using com.alrania.games.knightslash.platformspecials;

namespace com.alrania.games.knightslash.platformspecials{

public class EnemyAndItemsCollection{
	public PlatformSpecial chest;
	public PlatformSpecial frog;
	public PlatformSpecial spider;
	public PlatformSpecial key;
	public PlatformSpecial axe;
	public PlatformSpecial spear;
	public PlatformSpecial spike;
	public PlatformSpecial brick;
	public PlatformSpecial mist;
	public PlatformSpecial dragon;
	public PlatformSpecial dragonFire;
	public PlatformSpecial bat;
	public PlatformSpecial smallDragon;
	public PlatformSpecial ladyBug;
	public PlatformSpecial nullSpecial = new NullSpecial();
	
	public EnemyAndItemsCollection(Engine engine, GameObject enemies, GameObject pickups, Script script){
		chest = new Chest(engine, enemies, script);
		frog = new Frog(engine, enemies, script);
		spider = new Spider(engine, enemies, script);
		key = new Key(engine, pickups, script);
		axe = new Axe(engine, enemies);
		spear = new Spear(engine, enemies);
		spike = new Spike(engine, enemies, script);
		brick = new Brick(engine, enemies);
		mist = new Mist(engine, enemies);
		dragon = new Dragon(engine, enemies, true);
		dragonFire = new DragonFire(engine, enemies, script);
		bat = new Bat(engine, enemies);
		smallDragon = new Dragon(engine, enemies, false);
		ladyBug = new LadyBug(engine, enemies);
	}
}
}
