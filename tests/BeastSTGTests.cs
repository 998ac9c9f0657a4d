/*
 * Tests BeastSTG's missions, beast unlocking and award codes by calling them directly, with no
 * running game. The constructor installs the adapters, and `BeastOf` builds a beast whose target
 * is a properties name. A test calls `init` on a mission with a target count. It then feeds it
 * spawn, kill and removal events by properties name and reads `getFullfillmentStatus` after each.
 */
using System;
using com.alrania.engine.adapters;
using com.alrania.engine.gameobject;
using com.alrania.games.beaststg.beastiary;
using com.alrania.games.beaststg.missions;
using com.alrania.games.beaststg.missions.awards;
using Xunit;

public class BeastSTGTests
{
    public BeastSTGTests()
    {
        // `Install` only builds the holder while `StaticHolder.resources` is null, so every test
        // class can call it.
        Adapters.Install();
    }

    // Mission status: 0 failed, 1 running, 2 fulfilled.
    private static Beast BeastOf(string propertiesName, GameObjectProperties properties = null, int extraInteger = 0)
    {
        // A test may pass its own properties object so it can hand that same object to
        // `checkIfEncountered` and `checkIfKilled` later; either way its name is set here.
        properties = properties ?? new GameObjectProperties();
        properties.name = propertiesName;
        return new Beast("Cavus", "A beast.", properties, null, 0, null, extraInteger);
    }

    [Fact]
    public void KillEnemyX_IsMetByOneKillOfItsTarget_AndFailsOnceAllHaveSpawnedUnkilled()
    {
        Mission mission = new KillEnemyX(BeastOf("small.g2d"), new ScoreAward(500));
        mission.clear();
        mission.init(2);
        // With `init(2)`, the first spawn leaves the mission running, and a kill of another name
        // ("other.g2d") changes nothing.
        mission.missionObjectCreated("small.g2d", null);
        mission.missionObjectKilled("other.g2d", null);
        Assert.Equal(1, mission.getFullfillmentStatus());
        mission.missionObjectCreated("small.g2d", null);
        // Both targets have now spawned and none is killed, giving 0. The kill below still lifts
        // it to 2, so this failure is not final.
        Assert.Equal(0, mission.getFullfillmentStatus());
        mission.missionObjectKilled("small.g2d", null);
        Assert.Equal(2, mission.getFullfillmentStatus());
    }

    [Fact]
    public void KillAllEnemyX_NeedsEveryTargetKilled_AndOneThatLeavesFailsIt()
    {
        Mission mission = new KillAllEnemyX(BeastOf("small.g2d"), new ScoreAward(500));
        mission.init(2);
        // One kill of two leaves it running (1), and the second kill meets it (2).
        mission.missionObjectKilled("small.g2d", null);
        Assert.Equal(1, mission.getFullfillmentStatus());
        mission.missionObjectKilled("small.g2d", null);
        Assert.Equal(2, mission.getFullfillmentStatus());

        mission.clear();
        mission.init(2);
        // Second round on the same object after `clear` and `init`: one target killed and the
        // other removed unkilled gives 0.
        mission.missionObjectKilled("small.g2d", null);
        mission.missionObjectRemoved("small.g2d", null);
        Assert.Equal(0, mission.getFullfillmentStatus());
    }

    [Fact]
    public void SpareAllEnemyX_FailsForGoodOnAKill_AndIsMetWhenAllLeaveUnharmed()
    {
        Mission mission = new SpareAllEnemyX(BeastOf("small.g2d"), new BonusHeldAward());
        mission.init(2);
        // Removals without a kill count towards sparing: one of two removed leaves it running, and
        // both removed meet it.
        mission.missionObjectRemoved("small.g2d", null);
        Assert.Equal(1, mission.getFullfillmentStatus());
        mission.missionObjectRemoved("small.g2d", null);
        Assert.Equal(2, mission.getFullfillmentStatus());

        // Re-initialised without `clear`: after the kill, the two removals that met the mission in
        // the first round leave it at 0.
        mission.init(2);
        mission.missionObjectKilled("small.g2d", null);
        mission.missionObjectRemoved("small.g2d", null);
        mission.missionObjectRemoved("small.g2d", null);
        Assert.Equal(0, mission.getFullfillmentStatus());
    }

    [Fact]
    public void Beast_UnlocksOnlyOnAKillOfTheSamePropertiesAndExtraInteger()
    {
        GameObjectProperties queen = new GameObjectProperties();
        Beast beast = BeastOf("queen_birth_1.g2d", queen, 2);
        // An encounter alone does not unlock the beast.
        beast.checkIfEncountered(queen, 2);
        // Same properties object but `extraInteger` 1 instead of 2: no unlock.
        beast.checkIfKilled(queen, 1);
        // A fresh properties object with the right `extraInteger` (2): still no unlock; only the
        // call below, matching both, unlocks.
        beast.checkIfKilled(new GameObjectProperties(), 2);
        Assert.False(beast.isUnlocked());
        beast.checkIfKilled(queen, 2);
        Assert.True(beast.isUnlocked());
    }

    [Fact]
    public void AwardTypes_AreTheCodesTheBonusCountPaysOut()
    {
        // BonusCount pays the reward by the type number the award reports.
        Assert.Equal(MissionManager.SCORE, new ScoreAward(500).getType());
        Assert.Equal(MissionManager.LIFE_PLUS_1, new LifeAward().getType());
        Assert.Equal(MissionManager.BONUS_X_PLUS_5, new BonusXAward().getType());
        Assert.Equal(MissionManager.BOMB_PLUS2, new BombAward().getType());
        Assert.Equal(MissionManager.BONUS_X_HELD, new BonusHeldAward().getType());
    }
}
