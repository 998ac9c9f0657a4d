/*
 * A mission that is won by killing every instance of one beast type during a stage. Kills are
 * counted only for objects whose property name matches the beast's. A matching object that is
 * removed marks the mission failed. Status is 0 when failed, 2 when kills equal the total given to
 * init, and 1 otherwise. The headline and the description, with the reward appended by the award,
 * are built once in the constructor.
 */
using System;
using com.alrania.games.beaststg.beastiary;
using com.alrania.engine.adapters;
using com.alrania.engine.util;

namespace com.alrania.games.beaststg.missions
{
    public class KillAllEnemyX : Mission
    {
        private String propertyName;
        private ColoredCharacterIntArray headline;
        private ColoredCharacterIntArray text;
        private int numCreated=0;
        private int numKilled = 0;
        private Image2D icon;
        private MissionAward valueType;
        private int totalNumOnStage=0;
        private bool failed = false;

        public KillAllEnemyX(Beast beast, MissionAward valueType)
        {
            this.valueType = valueType;
            icon = beast.getIcon();
            this.propertyName = beast.getGameObjectPropertyName();

            String name = beast.getName();
             String text = "Extermination!";
            ColorFormatedText f =new ColorFormatedText(text);
            this.headline = f.getColoredText();

            // The angle-bracket tags set RGB colors: the beast name appears in yellow with an "s"
            // appended, and the rest in white.
            String txts = "Kill all <255,255,0>" + name + "s <255,255,255>during the stage.";
            txts = addReward(txts, valueType.getValue());
            f = new ColorFormatedText(txts);
            this.text = f.getColoredText();
        }

        private string addReward(String txts, int value2)
        {
            return valueType.addReward(txts, value2);
        }
        
        /// <summary>
        /// clear resets the counters and failure but not totalNumOnStage. init sets the total and
        /// clears failure but not the counters, so a fresh stage needs both.
        /// </summary>
        public void clear()
        {
            numCreated = 0;
            numKilled = 0;
            this.failed = false;
        }

        public com.alrania.engine.util.ColoredCharacterIntArray getMissionHeadline()
        {
            return headline;
        }

        public com.alrania.engine.util.ColoredCharacterIntArray getMissionText()
        {
            return text;
        }

        public void missionObjectKilled(String objectNameKilled, MissionManager manager)
        {
            if (objectNameKilled.Equals(propertyName))
                numKilled++;
        }

        public void missionObjectCreated(String objectNameCreated, MissionManager manager)
        {
            if (objectNameCreated.Equals(propertyName))
                numCreated++;
        }

        public int getFullfillmentStatus()
        {
            if (failed)
                return 0;
            // This is an exact equality test, so a total of 0 with no kills already reports
            // complete.
            if (numKilled == totalNumOnStage)
                return 2;
            else
                return 1;
        }

        public int getFullfillmentValue()
        {
            return valueType.getValue();
        }

        public Image2D getMissionIcon()
        {
            return icon;
        }

        public MissionAward getMissonValueType()
        {
            return valueType;
        }

        public void init(int totalNumOnStage)
        {
            this.totalNumOnStage = totalNumOnStage;
            this.failed = false;
        }

        public string getName()
        {
            return propertyName;
        }

        public void missionObjectRemoved(string objectNameRemoved, MissionManager manager)
        {
            // Failure is sticky until clear or init runs, even if the kill count later matches the
            // total.
            if (objectNameRemoved.Equals(propertyName))
                this.failed = true;
        }
    }
}
