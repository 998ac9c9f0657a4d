/*
 * Plays a list of bullet patterns in order through one BulletPatternRunner and keeps each
 * sequence's progress in a BulletPatternSequenceVariables. init must run before update. update
 * then moves to the next pattern after its delay, and at the end of the list it restarts or stops.
 */
using com.alrania.engine.util;

namespace com.alrania.engine.gameobject.bulletscript
{
    public class BulletPatternSequenceRunner
    {
        private BulletPatternRunner bulletPatternRunner;

        public BulletPatternSequenceRunner()
        {
            bulletPatternRunner = new BulletPatternRunner();
        }

        public void init(BulletPatternInitVariables init, BulletPatternSequenceVariables variables, bool loop)
        {
            variables.init.init(init);
            variables.active = true;
            variables.index = 0;
            variables.sequence = init.bulletPatternSequence;
            variables.delayCounter = init.bulletPatternSequence.getDelay(0);
            variables.loopSequensce = loop;
            variables.pos.x = init.position.x;
            variables.pos.y = init.position.y;
            variables.angle = init.angle;
            variables.gameObject = init.gameObject;
            // Stored so that update can tell whether the owning object has since taken a different
            // id.
            variables.gameObjectId = init.gameObject.id;
            bulletPatternRunner.init(variables.bulletPatternObject, variables.sequence.get(0));
        }

        public void update(FireCallBack fireCallBack, BulletPatternSequenceVariables variables, V2 backgroundPosition, GameObject aimObject)
        {
            if (!variables.active)
            {
                return;
            }

            // The sequence ends as soon as its owner is dead, inactive or carries a different id.
            if (variables.gameObject.dead ||
                !variables.gameObject.active ||
                variables.gameObject.id != variables.gameObjectId)
            {
                variables.active = false;
                return;
            }

            if (bulletPatternRunner.update(variables.bulletPatternObject, fireCallBack, variables, backgroundPosition, aimObject))
            {
                // The delay counts only the updates where the runner returns true; with a delay of
                // 3, the third such update moves on.
                variables.delayCounter--;
                if (variables.delayCounter <= 0)
                {
                    variables.index++;
                    variables.delayCounter = variables.sequence.getDelay(variables.index);
                    BulletPattern next = variables.sequence.get(variables.index);
                    // A null pattern is treated as the end of the sequence. Looping re-runs init
                    // from the stored init values, which resets the index, delay, position and
                    // angle.
                    if (next != null)
                    {
                        bulletPatternRunner.init(variables.bulletPatternObject, next);
                    }
                    else if (variables.loopSequensce)
                    {
                        init(variables.init, variables, true);
                    }
                    else
                    {
                        variables.active = false;
                    }
                }
            }
        }
    }
}
