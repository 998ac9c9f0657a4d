/*
 * A stage mission: initialized with a total count, told by object name when mission objects are
 * created, killed or removed, and reporting fulfillment status and value. It also provides an
 * icon, headline, text, award type and name.
 */
using System.Runtime;
using com.alrania.engine.adapters;
using com.alrania.engine.util;
namespace com.alrania.games.beaststg.missions
{
	public interface Mission
	{
		Image2D getMissionIcon();
		ColoredCharacterIntArray getMissionHeadline();
		ColoredCharacterIntArray getMissionText();
		void init(int totalNumOnStage);
		/// <summary>
		/// The three event methods pass the MissionManager back in with the object name.
		/// </summary>
		void missionObjectKilled(string objectNameKilled, MissionManager manager);
		void missionObjectCreated(string objectNameCreated, MissionManager manager);
		void missionObjectRemoved(string objectNameCreated, MissionManager manager);
		int getFullfillmentStatus();
		void clear();
		int getFullfillmentValue();
		MissionAward getMissonValueType();
		string getName();
	}
}
