/*
 * Describes one game object to be spawned in a scene: where to find its properties and script,
 * where and how it starts, and the rule that activates it. The activation type takes one of the
 * first four constants, and the camera side is a bit mask built from the direction flags.
 */
using System;
using com.alrania.engine.gameobject;
using com.alrania.engine.util;
using com.alrania.engine.script;

namespace com.alrania.engine.scene
{
  public class GameObjectInit
  {
    
    public const int CAMERA_POS = 0;
    public const int TIME = 1;
    public const int EVENT = 2;
    public const int EVENT_TO_CAMERA_POS = 3;
    
    /// <summary>
    /// These are single bits, so sides combine with OR; ALL is 1|2|4|8, which is 15.
    /// </summary>
    public const int LEFT = 1;
    public const int RIGHT = 2;
    public const int UP = 4;
    public const int DOWN = 8;
    
    public const int ALL = 15;

    public bool activated;
    public GameObjectProperties gameObjectProperties;
    public Script script;
    public String gameObjectFilename;
    public String scriptFilename;
    public bool mirroredX;
    public bool mirroredY;
    public int animation;
    public V2 startPosition;
    public bool relativeToScreen;
    public float direction;
    public float speed;
    public float rotation;
    public float activationPadding = 32;
    public int activationType;
    public int activationCameraSide = ALL;
    public int activationTime;
    public int extraInteger;
    /// <summary>
    /// The tracker and index that can record this object as destroyed or picked up; the index
    /// defaults to -1.
    /// </summary>
    public TrackedGameObjectInits destroyedOrPickedUpTracker;
    public int destroyedOrPickedUpTrackerIndex = -1;
    
    public GameObjectInit()
    {
      startPosition = new V2();
    }
  }
}
