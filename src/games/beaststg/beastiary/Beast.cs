/*
 * Represents one bestiary entry: its name, description, icon and kill and encounter counts. An
 * entry matches a defeated or met enemy when the enemy has the same GameObjectProperties reference
 * and the same extraInteger. prepareToDraw must run before update or draw, because it spawns the
 * display object that those methods move and hold still. It places the object off screen, and draw
 * then lays out the panel and text and moves the object under them.
 */
using System;
using com.alrania.engine;
using com.alrania.engine.adapters;
using com.alrania.engine.font;
using com.alrania.engine.gameobject;
using com.alrania.engine.util;
using com.alrania.engine.windowsystem;
using com.alrania.engine.script;
namespace com.alrania.games.beaststg.beastiary
{

    public class Beast
    {
        /// <summary>
        /// Together with numEncountered, this is raised by the check methods or restored through
        /// the setters.
        /// </summary>
        private int numKilled;
        private int numEncountered;
        private GameObjectProperties gameObjectProperties;
        private ColoredCharacterIntArray description;
        private String name;
        private GameObject gameObjectToBeDrawn;
        private ColoredCharacterIntArray killedVsEncountered;
        private Image2D icon;
        private int animation;
        private Script script;
        private int extraInteger;

        public Beast(String name, String colorFormatedDescription, GameObjectProperties beetle, Image2D icon, 
            
            int animation, Script script, int extraInteger)
        {
            this.name = name;
            this.icon = icon;
            this.script = script;
            // The color-formatted description is parsed once, here, instead of on every draw.
            this.description = new ColorFormatedText(colorFormatedDescription).getColoredText();
            gameObjectProperties = beetle;
            this.animation = animation;
            this.extraInteger = extraInteger;
            killedVsEncountered = new ColoredCharacterIntArray(21);
        }

        public bool isUnlocked()
        {
            // An entry counts as unlocked after at least one kill. Encounters alone do not unlock
            // it.
            return numKilled != 0;
        }

        public void prepareToDraw(GameObject gameObject, GameObjectManager manager)
        {            
            gameObject.setProperties(gameObjectProperties);
            gameObject.relative.value = RelativeType.SCREEN;
            // x = -3000 keeps the new object off screen until draw gives it a real position.
            gameObject.position.x = -3000;
            gameObject.animationRunnerVariables.animation = animation;
            // Keeps the object returned by the manager, not the template that was passed in,
            // because the later position and speed changes must go to the live object.
            gameObjectToBeDrawn = manager.addObject(0, gameObject, script);
            // Rebuilds the ratio text on each call, for example "Kill Ratio 3/5" with the kills in
            // red and the encounters in light gray.
            killedVsEncountered.reset();
            killedVsEncountered.add("Kill Ratio ", Font.WHITE);
            killedVsEncountered.add(numKilled, Font.RED);
            killedVsEncountered.add("/", Font.WHITE);
            killedVsEncountered.add(numEncountered, Font.LIGHT_GRAY);
            gameObjectToBeDrawn.movement.speed = 0;
        }

        public void update()
        {
            // Sets the speed back to zero on every update so the displayed creature stays where
            // draw puts it.
            gameObjectToBeDrawn.movement.speed = 0;
        }

        public void draw(Font font, Font font2, int x, int y, int width,
             NinePatchBackground bkg)
        {
            // The panel begins 8 px left of x and is 16 px wider than the text width, so it leaves
            // a margin on both sides.
            bkg.draw(x - 8, y + 16, width + 16, 72, 0.8f);
            font2.drawAnchoredText(x, y, name, 2, Font.RED, Font.WHITE, 1, 0);
            font.drawText(x, y + 24, description, 1, width / 6, 1, Font.BLACK);
            font.drawText(x, y + 84 - 12, killedVsEncountered, 1, width / 6, 1, Font.BLACK);
            // Centers the creature horizontally in the panel, 212 px below y, under the texts.
            gameObjectToBeDrawn.position.x = x + width / 2;
            gameObjectToBeDrawn.position.y = y + 180 + 32;

        }

        public void checkIfKilled(GameObjectProperties gameObjectProperties, int extraInteger)
        {
            // Compares the properties by reference, so an equal but separate properties object
            // does not match.
            if (this.gameObjectProperties == gameObjectProperties && this.extraInteger == extraInteger)
            {
                numKilled++;
            }
        }

        public void checkIfEncountered(GameObjectProperties gameObjectProperties, int extraInteger)
        {
            if (this.gameObjectProperties == gameObjectProperties && this.extraInteger == extraInteger)
            {
                numEncountered++;
            }
        }

        public bool isNamed(String name)
        {
            // Calls Equals on the argument, so a null name throws NullReferenceException.
            return name.Equals(this.name);
        }

        public String getGameObjectPropertyName()
        {
            return gameObjectProperties.name;
        }

        public String getName()
        {
            return name;
        }

        public Image2D getIcon()
        {
            return icon;
        }

        public int getNumKilled()
        {
            return numKilled;
        }

        public int getNumEncountered()
        {
            return numEncountered;
        }

        public void setNumKilled(int num)
        {
            numKilled = num;
        }

        public void setNumEncountered(int num)
        {
            numEncountered = num;
        }
    }
}
