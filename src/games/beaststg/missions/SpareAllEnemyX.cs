/*
 * Tracks a mission in which no object with the beast's property name may be killed during a stage.
 * init sets the number of such objects on the stage. Kills and removals reported by the manager
 * then update two flags. getFullfillmentStatus turns these into 0, 1 or 2.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using com.alrania.engine.adapters;
using com.alrania.engine.input;
using com.alrania.games.beaststg.beastiary;
using com.alrania.engine.util;
using com.alrania.engine.gameobject;

namespace com.alrania.games.beaststg.missions
{
	public class SpareAllEnemyX : Mission
	{
		private string propertyName;
		private ColoredCharacterIntArray headline;
		private ColoredCharacterIntArray text;
		private bool killedOne;
		private Image2D icon;
		private MissionAward valueType;
		private int totalNumOnStage;
		private int numRemoved; 
		
		public SpareAllEnemyX (Beast beast, MissionAward valueType)
		{
			this.valueType = valueType;
			icon = beast.getIcon ();
			propertyName = beast.getGameObjectPropertyName();
			string characterName = beast.getName();
			ColorFormatedText cft = new ColorFormatedText ("Harmless!");
			headline = cft.getColoredText();
			string txts = "Not a single <255,255,0>" + characterName + " <255,255,255>must be harmed during the stage.";
			txts = addReward (txts, valueType.getValue ());
			cft = new ColorFormatedText (txts);
			text = cft.getColoredText();
		}
		
		private string addReward (string txts, int value2)
		{
			return valueType.addReward (txts, value2);
		}
		
		public void clear ()
		{
			killedOne = false;
		}

		public ColoredCharacterIntArray getMissionHeadline ()
		{
			return headline;
		}

		public ColoredCharacterIntArray getMissionText ()
		{
			return text;
		}

		/// <summary>
		/// Once a kill has been seen the flag stays set until clear or init, and later kills are
		/// ignored.
		/// </summary>
		public void missionObjectKilled (string objectNameKilled, MissionManager manager)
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

		public void missionObjectCreated (string objectNameCreated, MissionManager manager)
		{
		}

		/// <summary>
		/// Returns 0 after a kill and 2 when every object was removed without a kill. Otherwise it
		/// returns 1; with a total of 3, three removals and no kill give 2.
		/// </summary>
		public int getFullfillmentStatus ()
		{
			if (killedOne)
			{
				return 0;
			}
			if (numRemoved == totalNumOnStage)
			{
				return 2;
			}
			return 1;
		}

		public int getFullfillmentValue ()
		{
			return valueType.getValue ();
		}	

		public Image2D getMissionIcon ()
		{
			return icon;
		}

		public MissionAward getMissonValueType ()
		{
			return valueType;
		}

		/// <summary>
		/// Resets both counters; clear resets only the kill flag and keeps numRemoved.
		/// </summary>
		public void init (int totalNumOnStage)
		{
			this.totalNumOnStage = totalNumOnStage;
			this.killedOne = false;
			numRemoved = 0;
		}

		public string getName()
		{
			return propertyName;
		}

		/// <summary>
		/// Removals are no longer counted after a kill, because status 0 already wins.
		/// </summary>
		public void missionObjectRemoved (string objectNameRemoved, MissionManager manager)
		{
			if (killedOne)
			{	
				return;
			}

			if (objectNameRemoved.Equals(propertyName))
			{
				numRemoved += 1;
			}	
		}	
	}
}
