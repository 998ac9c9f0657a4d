/*
 * Remembers which scene object inits are tracked and whether each has been destroyed or picked up.
 * Each add takes one slot, and adding more than the capacity throws.
 */
namespace com.alrania.engine.scene
{
  public class TrackedGameObjectInits
  {
    
    private int index;
    private bool[] destroyedOrPickedUp;
    private int[] indicies;
    
    public TrackedGameObjectInits(int numberOfTrackedGameObjects)
    {
      destroyedOrPickedUp = new bool[numberOfTrackedGameObjects];
      indicies = new int[numberOfTrackedGameObjects];
    }
    
    public void add(int gameObjectInitIndex)
    {
      indicies[index++] = gameObjectInitIndex; 
    }
    
    /// <summary>
    /// Untracked indices always reset; a tracked index resets until markDestroyed has been called
    /// for it.
    /// </summary>
    public bool shouldReset(int gameObjectInitIndex)
    {
      for (int a = 0; a < index; a++)
      {
        if (indicies[a] == gameObjectInitIndex)
        {
          return !destroyedOrPickedUp[a];
        }
      }
      return true;
    }
    
    /// <summary>
    /// Marks every tracked entry with this index, including duplicates; untracked indices are
    /// ignored.
    /// </summary>
    public void markDestroyed(int gameObjectInitIndex)
    {
      for (int a = 0; a < index; a++)
      {
        if (indicies[a] == gameObjectInitIndex)
        {
          destroyedOrPickedUp[a] = true;
        }
      }
    }
    
  }
}
