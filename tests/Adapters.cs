using com.alrania.engine.adapters;
using GameEngine2D.AdapterImpls;

/// <summary>
/// The engine reaches strings, number parsing and storage through StaticHolder; this fills it
/// with the front end's own adapters, as the Engine does at the start.
/// </summary>
public static class Adapters
{
    public static void Install()
    {
        if (StaticHolder.resources == null)
        {
            new StaticHolder(new AdapterCollectionImpl(null, new InputAdapter[0]));
        }
    }
}
