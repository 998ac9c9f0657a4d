/*
 * Keeps a fixed-size list of obstacle areas with their positions, filled by add after reset, and
 * tests a point against every added area but one.
 */
namespace com.alrania.engine.gameobject.obstacles
{
  using com.alrania.engine.obstacles;
  using com.alrania.engine.util;

  
  public class ObstacleHandler
  {
    /// <summary>
    /// Preallocated V2 instances; add copies x and y into them, so the caller's V2 can be reused.
    /// </summary>
    private V2[] positions;
    private ObstacleArea[] areas;
    private int index;
    public ObstacleHandler( int capacity )
    {
      this.areas = new ObstacleArea[capacity];
      this.positions = new V2[capacity];
      for ( int a = 0; a < capacity; ++a )
      {
        positions[ a ] = new V2();
      }
    }
    
    /// <summary>
    /// Only rewinds the count; old entries are ignored and later overwritten by add.
    /// </summary>
    public void reset()
    {
      this.index = 0;
    }
    
    /// <summary>
    /// Returns the slot used, which can be passed back as positionIndex to skip that obstacle;
    /// adding more than capacity before reset throws IndexOutOfRangeException.
    /// </summary>
    public int add( V2 position, ObstacleArea obstacleArea )
    {
      this.areas[ index ] = obstacleArea;
      positions[ index ].x = position.x;
      positions[ index ].y = position.y;
      return index++;
    }
    
    public bool isWithinObstacle( V2 position, int positionIndex )
    {
      for ( int a = 0; a < this.index; ++a )
      {
        if ( a!=positionIndex && areas[ a ].isWithinObstacle( position, positions[ a ] ) )
          return true;
      }
      return false;
    }
  }
}
