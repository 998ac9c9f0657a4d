/*
 * Holds named particle effect pools in two parallel arrays filled in load order, up to the
 * capacity given at construction. load reads the effect description through the resource loader
 * and builds a pool from it; activate starts every pool whose name matches, so two pools loaded
 * under the same name both fire. update, draw and clearAll act on the loaded pools only, and draw
 * passes the callback's background position to each.
 */
using System;
using com.alrania.engine.adapters;
using com.alrania.engine.gameadapters;

namespace com.alrania.engine.gameobject.particles
{
  public class ParticleEffectManager
  {
    private string[] name;
    private ParticleEffectPool[] effects;
    private int index;
    private EngineCallback engineCallback;
    
    public ParticleEffectManager(int capacity, EngineCallback engineCallback)
    {
      effects = new ParticleEffectPool[capacity];
      name = new string[capacity];
      this.engineCallback = engineCallback;
    }
    
    public void load(string effectName, string filename, int poolSize, int maxNumEmitters, ImageCollection imageCollection)
    {
      string text = StaticHolder.resources.loadTextFileAsString(filename);
      // Loading more effects than the capacity runs past the arrays' ends and throws.
      name[index] = effectName;
      effects[index] = new ParticleEffectPool(text, poolSize, maxNumEmitters, imageCollection);
      index++;
    }

    public void activate(string effectName, float x, float y, float z)
    {
      for (int a = 0; a < index; a++)
      {
        if (effectName.Equals(name[a]))
        {
          effects[a].activate(x, y, z);
        }
      }
    }
    
    public void clearAll()
    {
      for (int a = 0; a < index; a++)
      {
        effects[a].clear();
      }
    }
    
    public void update()
    {
      for (int a = 0; a < index; a++)
      {
        effects[a].update();
      }
    }

    public void draw()
    {
      for (int a = 0; a < index; a++)
      {
        effects[a].draw(engineCallback.getBackgroundPosition());
      }
    }
  }
}
