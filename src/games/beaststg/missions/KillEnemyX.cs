/*
 * Runs a mission to kill at least one of a given beast. The constructor builds a colored headline
 * and a mission text that includes the reward. The mission manager then passes in the names of
 * created and killed objects, which are compared with the beast's game-object property name.
 * Status is 2 once a matching kill is seen, 0 when there has been no kill and the creation count
 * has reached the stage total set by init, and 1 otherwise. Both init and clear reset the kill
 * flag, but only clear zeroes the count and only init sets the total.
 */
using com.alrania.engine.adapters;
using com.alrania.engine.util;
using com.alrania.games.beaststg.beastiary;

namespace com.alrania.games.beaststg.missions
{

	public class KillEnemyX : Mission
	{

		private string propertyName;
		private ColoredCharacterIntArray headline;
		private ColoredCharacterIntArray text;
		private bool fullfilled;
		private Image2D icon;
		private MissionAward valueType;
		private int totalNumOnStage;
		private int numCreated;

		public KillEnemyX(Beast beast, MissionAward valueType)
		{
			this.valueType = valueType;
			this.icon = beast.getIcon();
			this.propertyName = beast.getGameObjectPropertyName();
			string name = beast.getName();
			string headline1 = "Sniper Mission!";
			ColorFormatedText cft = new ColorFormatedText(headline1);
			this.headline = cft.getColoredText();
			string text1 = "Kill at least one <255,255,0>" + name + " <255,255,255>during the stage.";
			// The award object adds its reward wording before the string is parsed, so that
			// wording becomes part of the colored text.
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
			this.fullfilled = false;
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
			if (fullfilled)
			{
				return;
			}
			if (objectNameKilled.Equals(propertyName))
			{
				fullfilled = true;
			}
		}

		public void missionObjectCreated(string objectNameCreated, MissionManager manager)
		{
			if (objectNameCreated.Equals(propertyName))
			{
				this.numCreated++;
			}
		}

		public int getFullfillmentStatus()
		{
			if (fullfilled)
			{
				return 2;
			}
			// Example: with a stage total of 3, three matching creations and no kill give 0, while
			// two creations give 1.
			if (totalNumOnStage == numCreated)
			{
				return 0;
			}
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
			fullfilled = false;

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
