/*
 * Tracks a mission to free every object of one beast type during a stage. Kill, creation and
 * removal notifications count only when the object name equals the beast's property name. The
 * counts are compared with the stage total passed to init. init must run before status checks; it
 * clears the failed flag but not the counters, which clear resets.
 */
using com.alrania.engine.adapters;
using System;
using com.alrania.games.beaststg.beastiary;
using com.alrania.engine.util;

namespace com.alrania.games.beaststg.missions
{
  public class FreeAll:Mission
    {
      /// <summary>
      /// Status codes returned by getFullfillmentStatus.
      /// </summary>
      private const int FAILED = 0;
      private const int TODO = 1;
      private const int FULFILLED = 2;

      private String propertyName;
      private ColoredCharacterIntArray headline;
      private ColoredCharacterIntArray text;
      private int numCreated;
      private int numKilled;
      private Image2D icon;
      private MissionAward award;
      private int totalNumOnStage;
      private bool failed;

      public FreeAll(Beast beast,MissionAward award)
      {
          this.award = award;
          icon = beast.getIcon();
          propertyName = beast.getGameObjectPropertyName();

          String name = beast.getName();

          String headlineString ="Liberation!";
          ColorFormatedText headlineS = new ColorFormatedText(headlineString);
          this.headline = headlineS.getColoredText();

          // Mission text with colour markup around the beast name, followed by whatever the award
          // appends.
          String text = "Free all <255,255,0>"+name+"s <255,255,255> during the stage.";
          text=addReward(text,award.getValue());              

          ColorFormatedText cft = new ColorFormatedText(text);
          this.text = cft.getColoredText();
      }

      private string addReward(string txts, int value2)
      {
          return award.addReward(txts, value2);
      }

      public void clear()
      {
          numCreated = 0;
          numKilled = 0;
      }

      public ColoredCharacterIntArray getMissionHeadline()
      {
          return headline;
      }

      public ColoredCharacterIntArray getMissionText()
      {
          return text;
      }

      public void missionObjectKilled(String objectNameKilled, MissionManager manager)
      {
          if (objectNameKilled.Equals(propertyName))
          {
              numKilled++;
          }
      }

      public void missionObjectCreated(String objectNameCreated,MissionManager manager)
      {
          if (objectNameCreated.Equals(propertyName))
          {
              numCreated++;
          }
      }

      /// <summary>
      /// A removal fails the mission outright. Otherwise, all objects killed means fulfilled, and
      /// all objects created without all killed means failed. Example: a total of 5 with 5 killed
      /// is fulfilled even if 5 were created; 5 created and 3 killed is failed.
      /// </summary>
      public int getFullfillmentStatus()
      {
          if (failed) return FAILED;

          if (numKilled == totalNumOnStage)
              return FULFILLED;
          if (numCreated == totalNumOnStage)
              return FAILED;
          return TODO;                
      }

      public int getFullfillmentValue()
      {
          int val = award.getValue();
          return val;
      }

      public Image2D getMissionIcon()
      {
          return icon;
      }

      public MissionAward getMissonValueType()
      {
          return award;
      }

      public void init(int totalNumOnStage)
      {
          this.totalNumOnStage = totalNumOnStage;
          failed = false;
      }

      public String getName()
      {
          return this.propertyName;
      }

      /// <summary>
      /// Any removal of a matching object sets failed, which stays set until init.
      /// </summary>
      public void missionObjectRemoved(string objectNameRemoved, MissionManager manager)
      {
          if (objectNameRemoved.Equals(propertyName))
          {
              failed = true;
          }
      }
    }
}
