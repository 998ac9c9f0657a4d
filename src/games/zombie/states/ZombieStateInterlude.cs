/*
 * Shows the interlude screen before a stage. init clears the scene, works out which stage to show,
 * and places the player's torso and legs in screen space. update runs a frame counter that drives
 * the reload animation and a text shake until the button is pressed, and draw prints the stage
 * number and its quote. init must run before update or draw, because it sets stageResult,
 * stageNumber and the player objects they use.
 */
using com.alrania.engine.util;
using com.alrania.engine.font;
using com.alrania.engine;
using com.alrania.engine.input;
using com.alrania.engine.adapters;
using com.alrania.engine.gameobject;

namespace com.alrania.games.zombie.states
{
    public class ZombieStateInterlude : ZombieState
    {
        Font font;
        Font font6x10;

        private int stageNumber;
        private CharacterIntArray stageNumberText;
        private CharacterIntArray stageText;
        /// <summary>
        /// Holds one quote per stage. stageNumber indexes it directly, so it must stay within 0 to
        /// 10 or draw fails.
        /// </summary>
        private string[] stageTextArr;

        private ZombieStateResult stageResult;

        private Player player;
        private int clipAnimationCounter;

        /// <summary>
        /// Shake offsets for the red shadow of the stage title, refreshed every fifth frame.
        /// </summary>
        private int rand;
        private int rand2;

        private Zombie zombie;

        public ZombieStateInterlude(Zombie zombie, Engine engine, Player player)
        {
            this.zombie = zombie;

            this.player = player;

            font = engine.getFontCollection().getFont("font_dialog.png");
            font6x10 = engine.getFontCollection().getFont("font_6x10.png");

            stageNumberText = new CharacterIntArray(8);
            stageText = new CharacterIntArray(100);
            stageTextArr = new string[11];
            stageTextArr[0] = "\"I couldn't believe the horror that met me.\"";
            stageTextArr[1] = "\"Fat zombies puking projectiles...\"";
            stageTextArr[2] = "\"...and the skinny ones. Ah, the skinny ones.\"";
            stageTextArr[3] = "\"Even the dogs were affected.\"";
            stageTextArr[4] = "\"And outside school, it was even worse...\"";
            stageTextArr[5] = "\"...at least I could get myself lots of gold.\"";
            stageTextArr[6] = "\"They had really tried to stop them...\"";
            stageTextArr[7] = "\"...but some areas were too crowded.\"";
            stageTextArr[8] = "\"Barrels helps to keep the warmth.\"";
            stageTextArr[9] = "\"I have to cross the park.\"";
            stageTextArr[10] = "\"Since I've got nothing more to say, restarting game.\""; 
        }

        public void update(ZombieStateManager stateManager, Engine engine, WindowInputHelper[] InputAdapters)
        {
            clipAnimationCounter++;

            // Equality makes the clip animation start only once per interlude, on the 60th update
            // after init resets the counter.
            if (clipAnimationCounter == 60)
            {
                player.currentWeapon.setClipAnimation(player.playerTorso);
            }

            if (clipAnimationCounter % 5 == 0)
            {
                // Truncating the scaled random value and subtracting 3 gives the offset. For
                // example, 0.5 scales to 3.0, which gives 0.
                rand = (int)(StaticHolder.math.random() * 6) - 3;
                rand2 = (int)(StaticHolder.math.random() * 6) - 3;
            }

            if (InputAdapters[0].buttonUnrepeat[4])
            {
                // The result stored by init is handed on unchanged to state 1.
                stateManager.change(1, stageResult);
            }
        }

        public void init(Engine engine, ZombieStateResult result)
        {
            clipAnimationCounter = 0;

            engine.setNullScene();
            engine.gameObjectManager.clearAll();
            engine.particleEffectManager.clearAll();

            stageResult = result;
            stageNumber = stageResult.get(0);

            // A stage of -1 is treated as the first stage.
            if (stageNumber == -1)
            {
                stageNumber = 0;
            }
            int enter = stageResult.get(2);

            // When the third result value is 1, the stage comes from the continue data instead,
            // overriding the value above.
            if (enter == 1)
            {
                stageNumber = zombie.getContinueData().stage;
            }

            player.playerTorsoInit.position.x = 240;
            player.playerTorsoInit.position.y = 180;
            player.playerTorsoInit.relative.value = RelativeType.SCREEN;

            player.playerTorso = engine.gameObjectManager.addObject(2, player.playerTorsoInit, player.nullScript);
            player.playerLeg = engine.gameObjectManager.addObject(4, player.playerLegInit, player.nullScript);

            // The legs are aligned to the torso just added, one pixel to its left.
            player.playerLeg.position.y = player.playerTorso.position.y;
            player.playerLeg.position.x = player.playerTorso.position.x - 1;

            player.currentWeapon.setIdleAnimation(player.playerTorso);

            player.playerLeg.animationRunnerVariables.setAnimation(1);
            zombie.introMusic.play(1, true);

        }

        public void draw(Engine engine)
        {
            stageNumberText.reset();
            stageNumberText.add("Stage ");
            // Stages are stored from 0 but shown from 1, so stage 0 reads "Stage 1".
            stageNumberText.add(stageNumber + 1);

            stageText.reset();
            stageText.add(stageTextArr[stageNumber]);


            // The jittered dark red copy is drawn first, so the steady title lands on top of it.
            font.drawAnchoredText(240 + rand, 60 + rand2, stageNumberText, 2, Font.DARK_RED, Font.DARK_RED, 1, 2);
            font.drawAnchoredText(240, 60, stageNumberText, 0, Font.DARK_GRAY, Font.WHITE, 1, 2);

            font6x10.drawAnchoredText(240, 190, stageText, 1, Font.DARK_GRAY, Font.WHITE, 1, 2);

        }

        public void actionFired(ZombieStateManager stateManager, Engine engine, string action, string parameter, int controllerIndex)
        {

        }
    }
}
