/*
 * Builds seven stages of eight missions each from beastiary entries and award objects, and keeps
 * one stage's MissionCollection as the running one. Game events about killed, removed and created
 * objects are forwarded to that stage's current mission, and the reward and status queries read
 * from it. The current mission is whichever one setActive last chose, so setActive should come
 * before setTotalNumberOfObjectsOnScreen and the event calls if they are meant to reach the chosen
 * mission. draw renders the mission-select screen: a grid of icons, a pulsing overlay on the
 * selected one, and the selected mission's headline and text. update drives that pulse.
 */
using System;

using com.alrania.engine.adapters;
using com.alrania.engine.windowsystem;
using com.alrania.engine.font;
using com.alrania.engine.scene;
using com.alrania.engine.util;
using com.alrania.games.beaststg.beastiary;
using com.alrania.games.beaststg.missions.awards;
using com.alrania.games.beaststg;
using com.alrania.engine;

namespace com.alrania.games.beaststg.missions
{
    public class MissionManager
    {
        /// <summary>
        /// Points at the stage in play. The constructor sets it to stage 0, and
        /// setCurrentRunningStage replaces it.
        /// </summary>
        private MissionCollection currentRunningStageMission;
        /// <summary>
        /// Holds one slot per stage, indexes 0 to 6, all filled in the constructor.
        /// </summary>
        private MissionCollection[] stageMissions = new MissionCollection[7];
        private NinePatchBackground selectBkg;
        private Image2D hudBkg;

        /// <summary>
        /// draw iterates over exactly this many missions, and every stage array below has eight
        /// entries, so the two must stay equal.
        /// </summary>
        private const int MISSIONS_PER_STAGE = 8;

        public const int SCORE = 0;
        public const int LIFE_PLUS_1 = 1;
        public const int BONUS_X_PLUS_5 = 2;
        public const int BOMB_PLUS2 = 3;
        public const int BONUS_X_HELD = 4;

        /// <summary>
        /// Sets how many icons go in each grid row of draw. With eight missions this gives two rows
        /// of four.
        /// </summary>
        public const int MISSIONS_PER_ROW = 4;

        private string selectMissionText = "Select Mission";
        private Image2D iconSelect;

        /// <summary>
        /// Starts at 0 and is moved by dir on each update, bouncing between minSelectAlpha and 1.
        /// </summary>
        private float selectAlpha;
        private float minSelectAlpha = 0.3f;
        private float dir = 0.025f;

        public MissionManager(Engine e, NinePatchBackground selectBkg, Image2D hudBkg, BeastiaryManager beastiary)
        {
            this.selectBkg = selectBkg;
            this.hudBkg = hudBkg;

            iconSelect = e.imageCollection.getImage("icon_select.png");

            // These four award objects are shared by every mission that uses them. Each ScoreAward
            // is created separately with its own point value.
            MissionAward bomb = new BombAward();
            MissionAward life = new LifeAward();
            MissionAward bonusx = new BonusXAward();
            MissionAward bonusheld = new BonusHeldAward();

            // A mission's position in each array is its grid slot in draw and the index that
            // setActive expects.
            Mission[] stage0 = new Mission[]{
                new KillEnemyX(beastiary.getBeast("Cavus"), new ScoreAward(500)),
                new KillEnemyX(beastiary.getBeast("Vires"), new ScoreAward(1000)),
                new SpareAllEnemyX(beastiary.getBeast("Cassidini"), bonusheld),
                new KillEnemyX(beastiary.getBeast("Coccineus"), bomb),
                new KillAllEnemyX(beastiary.getBeast("Lucanidae"), new ScoreAward(5500)),
                new KillAllEnemyX(beastiary.getBeast("Sphaeridium"), life),
                new KillAllEnemyX(beastiary.getBeast("Cyanea"), bonusx),
                new StopSpecialEnemyX(beastiary.getBeast("Regina Partum I"), new ScoreAward(12000))
            };

            Mission[] stage1 = new Mission[]{
                new KillEnemyX(beastiary.getBeast("Cavus"), new ScoreAward(500)),
                new KillEnemyX(beastiary.getBeast("Coccineus"), new ScoreAward(3000)),
                new SpareAllEnemyX(beastiary.getBeast("Cavus"), life),
                new KillAllEnemyX(beastiary.getBeast("Sphaeridium"), bonusheld),
                new FreeAll(beastiary.getBeast("Caged Aurum"), new ScoreAward(8000)),
                new KillAllEnemyX(beastiary.getBeast("Cyanea"), bomb),
                new KillAllEnemyX(beastiary.getBeast("Concha"), bonusx),
                new KillAllEnemyX(beastiary.getBeast("Vires"), new ScoreAward(12000))
            };

            Mission[] stage2 = new Mission[]{
                new KillEnemyX(beastiary.getBeast("Coccineus"), new ScoreAward(2500)),
                new KillEnemyX(beastiary.getBeast("Sphaeridium Plus"), new ScoreAward(3000)),
                new KillEnemyX(beastiary.getBeast("Cassidini"), new ScoreAward(4500)),
                new KillAllEnemyX(beastiary.getBeast("Sphaeridium"), bomb),
                new FreeAll(beastiary.getBeast("Caged Aurum"), new ScoreAward(8000)),
                new KillAllEnemyX(beastiary.getBeast("Cyanea"), bonusheld),
                new KillAllEnemyX(beastiary.getBeast("Concha"), bonusx),
                new StopSpecialEnemyX(beastiary.getBeast("Regina Partum II"), life)
            };

            Mission[] stage3 = new Mission[]{
                new KillEnemyX(beastiary.getBeast("Coccineus"), new ScoreAward(2500)),
                new KillEnemyX(beastiary.getBeast("Sphaeridium Plus"), new ScoreAward(3000)),
                new KillAllEnemyX(beastiary.getBeast("Sphaeridium"), new ScoreAward(6000)),
                new KillEnemyX(beastiary.getBeast("Anguem"), new ScoreAward(6500)),
                new FreeAll(beastiary.getBeast("Caged Aurum"), new ScoreAward(8000)),
                new KillAllEnemyX(beastiary.getBeast("Cyanea"), life),
                new SpareAllEnemyX(beastiary.getBeast("Water Hazard"), bonusx),
                new KillAllEnemyX(beastiary.getBeast("Vires"), new ScoreAward(12000))
            };

            stageMissions[0] = new MissionCollection(stage0);
            stageMissions[1] = new MissionCollection(stage1);
            stageMissions[2] = new MissionCollection(stage2);
            stageMissions[3] = new MissionCollection(stage3);

            Mission[] stage4 = new Mission[]{
                new KillEnemyX(beastiary.getBeast("Coccineus"), new ScoreAward(3500)),
                new KillEnemyX(beastiary.getBeast("Vires"), new ScoreAward(4000)),
                new KillAllEnemyX(beastiary.getBeast("Lucanidae"), bonusheld),
                new KillEnemyX(beastiary.getBeast("Anguem"), new ScoreAward(6500)),
                new FreeAll(beastiary.getBeast("Caged Aurum"), new ScoreAward(8000)),
                new KillAllEnemyX(beastiary.getBeast("Sphaeridium"), life),
                new KillAllEnemyX(beastiary.getBeast("Concha"), bonusx),
                new StopSpecialEnemyX(beastiary.getBeast("Regina Partum III"), new ScoreAward(12000))
            };

            stageMissions[4] = new MissionCollection(stage4);

            Mission[] stage5 = new Mission[]{
                new KillEnemyX(beastiary.getBeast("Coccineus"), new ScoreAward(4000)),
                new KillEnemyX(beastiary.getBeast("Vires"), new ScoreAward(4500)),
                new KillAllEnemyX(beastiary.getBeast("Sphaeridium"), bonusx),
                new KillEnemyX(beastiary.getBeast("Anguem"), new ScoreAward(6500)),
                new FreeAll(beastiary.getBeast("Caged Aurum"), new ScoreAward(8000)),
                new KillAllEnemyX(beastiary.getBeast("Lucanidae"), bonusheld),
                new KillAllEnemyX(beastiary.getBeast("Cassidini"), new ScoreAward(11500)),
                new SpareAllEnemyX(beastiary.getBeast("Sphaeridium Plus"), new ScoreAward(12000))
            };

            stageMissions[5] = new MissionCollection(stage5);

            Mission[] stage6 = new Mission[]{
                new KillAllEnemyX(beastiary.getBeast("Wing"), new ScoreAward(4500)),
                new KillAllEnemyX(beastiary.getBeast("Psyg"), new ScoreAward(5000)),
                new KillAllEnemyX(beastiary.getBeast("Vires"), new ScoreAward(5500)),
                new KillAllEnemyX(beastiary.getBeast("Cavus"), new ScoreAward(8000)),
                new KillAllEnemyX(beastiary.getBeast("Lucanidae"), new ScoreAward(8500)),
                new KillAllEnemyX(beastiary.getBeast("Cavus"), new ScoreAward(11500)),
                new KillAllEnemyX(beastiary.getBeast("Cyanea Plus"), bonusx),
                new StopSpecialEnemyX(beastiary.getBeast("Regina Partum IV"), new ScoreAward(12000))
            };

            stageMissions[6] = new MissionCollection(stage6);

            currentRunningStageMission = stageMissions[0];
        }

        public void setCurrentRunningStage(int stage)
        {
            // Valid stages are 0 to 6. Any other value throws an IndexOutOfRangeException on the
            // array.
            currentRunningStageMission = stageMissions[stage];
        }

        public void setTotalNumberOfObjectsOnScreen(Scene scene)
        {
            // Asks the scene how many objects carry the current mission's name and hands that
            // count to the mission's init.
            int numObjects = scene.getNumOfObject(currentRunningStageMission.getCurrentMission().getName());
            currentRunningStageMission.getCurrentMission().init(numObjects);
        }

        public void draw(int dx, int y, Font font, Font font16, int selected)
        {
            // Both the grid and the headline are indented 16 from dx.
            int x = dx + 16;
            y += 44;
            // Shifts the backdrop left by 3 for each heading character, plus 7. With the 14
            // characters of "Select Mission" that lands at SCREEN_HALF_WIDTH - 49.
            hudBkg.draw(BeastSTG.SCREEN_HALF_WIDTH - 7 - 3 * selectMissionText.Length, y - 5, -hudBkg.getWidth() / 2, -hudBkg.getHeight() / 2, 0, 1, 1, 0.6f, 1, 1, 4, 1, 1, 1, false);
            font.drawAnchoredText(BeastSTG.SCREEN_HALF_WIDTH, y, selectMissionText, 1, Font.RED, Font.WHITE, 1, 2);
            int i = 36;
            y += 44 - 4;
            for (int a = 0; a < MISSIONS_PER_STAGE; a++)
            {
                float c = a == selected ? 1f : 0.5f;
                // With i = 36 and four per row, (192 - 144) / 2 = 24 and (36 - 32) / 2 = 2, so xa
                // = dx + column * 36 + 42. For example, mission 5 sits in column 1 of row 1, at dx
                // + 78 and 52 below the grid's y.
                float xa = dx + (a % MISSIONS_PER_ROW) * i + 16 + ((192 - MISSIONS_PER_ROW * i) / 2) + (i - 32) / 2;
                float ya = (a / MISSIONS_PER_ROW) * i + y + 16;
                currentRunningStageMission.getMissions()[a].getMissionIcon().draw(xa, ya, 0, 0, 0, 1, 1, c, 1, 1, 4, 1, 1, 1, false);
                if (a == selected)
                {
                    // The overlay's alpha is the icon's alpha times selectAlpha, so it pulses
                    // while update runs.
                    iconSelect.draw(xa, ya, 0, 0, 0, 1, 1, c * selectAlpha, 1, 1, 4, 1, 1, 1, false);
                }
            }

            // The description panel sits at a fixed y of 240, whatever y was passed in, and x - dx
            // is always 16.
            y = 240;
            selectBkg.draw(x - dx - 8, y + 8, BeastSTG.SCREEN_WIDTH - 16, 84, 1);
            font16.drawAnchoredText(x - dx, y - 8, currentRunningStageMission.getMissions()[selected].getMissionHeadline().getCharacterIntArray(), 1, Font.RED, Font.WHITE, 1, 0);
            font.drawText(x - dx, y + 16 + 12, currentRunningStageMission.getMissions()[selected].getMissionText(), 1, (BeastSTG.SCREEN_WIDTH - 32) / 6, 1, Font.BLACK);
        }

        public void update()
        {
            // Trace from the start: 0 + 0.025 is below 0.3, so the value clamps to 0.3 and dir
            // turns to -0.025. The next step gives 0.275, which clamps again and turns dir back to
            // +0.025. After that it climbs to 1 and bounces.
            selectAlpha += dir;
            if (selectAlpha > 1)
            {
                selectAlpha = 1;
                dir *= -1;
            }
            if (selectAlpha < minSelectAlpha)
            {
                selectAlpha = minSelectAlpha;
                dir *= -1;
            }
        }

        public void missionObjectKilled(String objectNameKilled)
        {
            // Passes this manager along so that the mission can call back into it.
            currentRunningStageMission.getCurrentMission().missionObjectKilled(objectNameKilled, this);
        }

        public void missionObjectRemoved(String objectNameRemoved)
        {
            currentRunningStageMission.getCurrentMission().missionObjectRemoved(objectNameRemoved, this);
        }

        public void missionObjectCreated(String objectNameCreated)
        {
            currentRunningStageMission.getCurrentMission().missionObjectCreated(objectNameCreated, this);
        }

        public int getMissionReward()
        {
            // A reward is returned only while the status equals 2. Every other status yields 0.
            if (currentRunningStageMission.getCurrentMission().getFullfillmentStatus() == 2)
            {
                return currentRunningStageMission.getCurrentMission().getFullfillmentValue();
            }
            return 0;
        }

        public int getFullfillmentStatus()
        {
            return currentRunningStageMission.getCurrentMission().getFullfillmentStatus();
        }

        /// <summary>
        /// Selects the mission by index within the running stage and clears its progress. Indexes
        /// outside 0 to 7 throw on the next getCurrentMission.
        /// </summary>
        public void setActive(int selected)
        {
            currentRunningStageMission.setCurrent(selected);
            currentRunningStageMission.getCurrentMission().clear();
        }

        public int getNumberOfMissions()
        {
            return MISSIONS_PER_STAGE;
        }

        public MissionAward getMissionType()
        {
            return currentRunningStageMission.getCurrentMission().getMissonValueType();
        }
    }

    /// <summary>
    /// Holds a stage's mission array, not a copy, and the index of the running mission, which
    /// defaults to 0 until setCurrent is called.
    /// </summary>
    public class MissionCollection
    {
        private Mission[] missions;
        private int currentRunning;

        public MissionCollection(Mission[] missions)
        {
            this.missions = missions;
        }

        public void setCurrent(int currentRunning)
        {
            this.currentRunning = currentRunning;
        }

        public Mission[] getMissions()
        {
            return missions;
        }

        public Mission getCurrentMission()
        {
            return missions[currentRunning];
        }
    }
}
