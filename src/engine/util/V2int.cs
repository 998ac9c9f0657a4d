/*
 * A mutable integer x/y pair; the copy constructor and init copy both values from another
 * instance, which must be non-null.
 */
namespace com.alrania.engine.util
{
    public class V2int
    {
        public int x = 0;
        public int y = 0;

        public V2int()
        {

        }

        public V2int(V2int init)
        {
            this.x = init.x;
            this.y = init.y;
        }

        public void init(V2int init)
        {
            this.x = init.x;
            this.y = init.y;
        }
    }
}
