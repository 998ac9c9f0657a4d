/*
 * Runs a mission to stop a special beast, using the same name matching as the kill mission: it
 * counts matching creations and latches a flag on the first matching kill. Here status 2 needs
 * both a kill and a creation count equal to the stage total set by init, so success is reported
 * only after every expected instance has appeared. Status is 1 while fewer than the total have
 * been created. It is 0 once all have appeared with no kill, and also whenever the count goes past
 * the total.
 */
using com.alrania.engine.adapters;
using com.alrania.engine.util;
using com.alrania.games.beaststg.beastiary;

namespace com.alrania.games.beaststg.missions
{

	public class StopSpecialEnemyX : Mission
	{

		private string propertyName;
		private ColoredCharacterIntArray headline;
		private ColoredCharacterIntArray text;
		private bool killedOne;
		private Image2D icon;
		private MissionAward valueType;
		private int totalNumOnStage;
		private int numCreated;

		public StopSpecialEnemyX(Beast beast, MissionAward valueType)
		{
			this.valueType = valueType;
			this.icon = beast.getIcon();
			this.propertyName = beast.getGameObjectPropertyName();
			string name = beast.getName();
			string headline1 = "Preemptive Attack!";
			ColorFormatedText cft = new ColorFormatedText(headline1);
			this.headline = cft.getColoredText();
			string text1 = "Stop the <255,255,0>" + name + "<255,255,255> to slow down the invasion.";

			text1 = addReward(text1, valueType.getValue());
			cft = new ColorFormatedText(text1);
			this.text = cft.getColoredText();
		}

		private string addReward(string txts, int value2)
		{
			return valueType.addReward(txts, value2);
		}

		public void clear()
		{
			this.killedOne = false;
			this.numCreated = 0;

		}
		public ColoredCharacterIntArray getMissionHeadline()
		{
			return headline;
		}

		public ColoredCharacterIntArray getMissionText()
		{
			return text;
		}

		public void missionObjectKilled(string objectNameKilled, MissionManager manager)
		{
			if (killedOne)
			{
				return;
			}
			if (objectNameKilled.Equals(propertyName))
			{
				killedOne = true;
			}
		}

		public void missionObjectCreated(string objectNameCreated, MissionManager manager)
		{
			if (objectNameCreated.Equals(propertyName))
			{
				numCreated++;
			}
		}

		public int getFullfillmentStatus()
		{
			// Example: with a total of 2, one creation plus a kill still gives 1, and only the
			// second creation turns it into 2.
			if (numCreated == totalNumOnStage && killedOne)
			{
				return 2;
			}
			if (numCreated < totalNumOnStage)
			{
				return 1;
			}
			return 0;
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
			killedOne = false;

		}

		public string getName()
		{
			return propertyName;
		}

		public void missionObjectRemoved(string objectNameRemoved, MissionManager manager)
		{

		}
    }
}
