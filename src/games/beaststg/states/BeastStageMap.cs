/*
 * A game state that shows the map for the current stage with a story caption. init restarts the
 * map music and stores the incoming StateResult. It takes the stage from slot 1, clears all
 * objects and bullet patterns, loads the scene and adds the map object, whose animation is set to
 * the stage. update switches to mission selection on input 4, passing the stored result on, and
 * scrolls the background. draw renders the headline, the panels, the caption for the stage and the
 * place names shifted by dx.
 */
using com.alrania.games.beaststg.music;
using com.alrania.engine.gameobject;
using com.alrania.engine;
using com.alrania.engine.scene;
using com.alrania.engine.script;
using com.alrania.engine.util;
using com.alrania.engine.statehandling;
using com.alrania.engine.windowsystem;
using com.alrania.engine.adapters;
using com.alrania.engine.font;
using com.alrania.engine.input;

namespace com.alrania.games.beaststg.states
{
    public class BeastStageMap : State
    {
        private Font font;
        private Font font16;
        private Player player;
        private int stage;
        private GameObject mapObj;
        /// <summary>
        /// This holds the values received in init and is passed on unchanged when the state
        /// changes.
        /// </summary>
        private StateResult result = new StateResult(5);
        private GameObjectInitsToKeepTrackOf gotkto = new GameObjectInitsToKeepTrackOf(1);
        private Script nullscript = new Script();
        /// <summary>
        /// Captions and panel heights exist for seven stages only, so stage must be 0 to 6 or draw
        /// indexes out of range.
        /// </summary>
        private ColoredCharacterIntArray[] stageText = new ColoredCharacterIntArray[7];
        private int[] stageTextHeight = new int[7];
        private string mapText = "Map of Pearls";
        private NinePatchBackground selectBkg;
        private CommonBackground commonBackground;
        private Image2D hudBkg;
        private SoundAdapter music;
        private MusicHandler musicHandler;
        private SoundAdapter changeSound;
        private int dx;

        public BeastStageMap(int dx, SoundAdapter changeSound, Engine engine, Font font, Font font16, Player player, CommonBackground commonBackground, NinePatchBackground selectBkg, Image2D hudBkg, MusicHandler musicHandler)
        {
            this.dx = dx;
            this.changeSound = changeSound;
            this.font = font;
            this.font16 = font16;
            this.player = player;
            this.commonBackground = commonBackground;
            this.selectBkg = selectBkg;
            this.hudBkg = hudBkg;
            // Each caption is set with its panel height; the longer captions get 64 instead of 56.
            stageText[0] = new ColorFormatedText("<255,255,0>Village by the Sea\n\n<255,255,255>My village was attacked first. I did everything in my power to defend it.").getColoredText();stageTextHeight[0] = 56;
            stageText[1] = new ColorFormatedText("<255,255,0>Flying Hive\n\n<255,255,255>The raids on the village kept coming. I decided to attack the source.").getColoredText();stageTextHeight[1] = 56;
            stageText[2] = new ColorFormatedText("<255,255,0>The Sands\n\n<255,255,255>Larger forces was on the move. I had to get the fight to him.").getColoredText();stageTextHeight[2] = 64;
            stageText[3] = new ColorFormatedText("<255,255,0>River Delta\n\n<255,255,255>I moved in to his territory and followed the river.").getColoredText();stageTextHeight[3] = 56;
            stageText[4] = new ColorFormatedText("<255,255,0>Mountain Pass\n\n<255,255,255>He had been alarmed by my presence. I moved even further into his territory.").getColoredText();stageTextHeight[4] = 64;
            stageText[5] = new ColorFormatedText("<255,255,0>Akoya\n\n<255,255,255>I decided to hit his capital village.").getColoredText();stageTextHeight[5] = 56;
            stageText[6] = new ColorFormatedText("<255,255,0>Mabe\n\n<255,255,255>We couldn't believe it. We had been played.").getColoredText();stageTextHeight[6] = 56;
            GameObjectProperties g2dProperties = engine.getGameObjectPropertiesCollection().get("maps.g2d");
            this.mapObj = new GameObject();
            this.mapObj.setProperties(g2dProperties);
            // The map object is placed in screen coordinates, centered horizontally at y 144.
            this.mapObj.relative.value = RelativeType.SCREEN;
            this.mapObj.position.x = BeastSTG.SCREEN_HALF_WIDTH;
            this.mapObj.position.y = 144;
            this.mapObj.z = 3.9f;
            this.musicHandler = musicHandler;
        }

        public void update(StateManager stateManager, Engine engine, WindowInputHelper[] inputAdapters)
        {
            if (inputAdapters[0].isPressedUnrepeated(4))
            {
                changeSound.play(1, false);
                // The stored result goes to mission selection, so the stage number carries over.
                stateManager.change(BeastSTG.STATE_MISSIONSELECTION, result);
            }
            commonBackground.update(-0.5f);
        }

        public void init(Engine engine, StateResult result)
        {
            this.musicHandler.stop();
            this.musicHandler.play(MusicHandler.MAP_SONG);
            // The incoming values are stored in this state's own result object.
            this.result.set(result);
            this.stage = result.get(1);
            // Objects are cleared before the scene loads, and the map object is added afterwards
            // so that the clearing does not remove it.
            engine.gameObjectManager.clearAll();
            engine.gameObjectManager.clearBulletPatterns();
            engine.loadAndShowScene("ship_select.s2d", gotkto);
            this.commonBackground.setAtMiddleBottom();
            // The animation index equals the stage, so the maps object needs one animation per
            // stage.
            this.mapObj.animationRunnerVariables.animation = (stage);
            engine.gameObjectManager.addObject(4, mapObj, nullscript);
        }

        public void draw(Engine engine)
        {
            int y = 44;
            // The headline background moves left by 3 pixels per character. The 13-character "Map
            // of Pearls" gives SCREEN_HALF_WIDTH - 7 - 39.
            this.hudBkg.draw(BeastSTG.SCREEN_HALF_WIDTH - 7 - 3 * (mapText.Length), y - 5, -hudBkg.getWidth() / 2, -hudBkg.getHeight() / 2, 0, 1, 1, 0.6f, 1f, 1f, 4f, 1f, 1f, 1f, false);
            font.drawAnchoredText(BeastSTG.SCREEN_HALF_WIDTH, y, mapText, 1
                , Font.RED, Font.WHITE, 1f, 2);
            // The map panel is 176 pixels wide, so subtracting half of that centers it on the
            // screen.
            this.selectBkg.draw(BeastSTG.SCREEN_HALF_WIDTH - 88, 56, 3.8f, 176, 176, 0.8f);
            // The caption panel leaves an 8-pixel margin on each side, and its height comes from
            // the current stage's entry.
            this.selectBkg.draw(8, 232, 3.8f, BeastSTG.SCREEN_WIDTH - 16, stageTextHeight[stage], 0.8f);
            // The text starts 16 pixels in, and the width argument is the screen width minus 16 on
            // each side, divided by 6.
            font.drawText(16, 240, stageText[stage], 1,
                (BeastSTG.SCREEN_WIDTH-(32))/6, 1f, Font.BLACK);

            // The place names are offset by dx, so they move sideways together.
            font.drawText(126+dx, 128, "Akoya", 0, Font.BLACK, Font.DARK_GRAY, 0.5f);
            font.drawText(34+dx, 160, "Keshi", 0, Font.BLACK, Font.DARK_GRAY, 0.5f);
            font.drawText(76+dx, 72, "Mabe", 0, Font.BLACK, Font.DARK_GRAY, 0.5f);
        }

        public void actionFired(StateManager stateManager, Engine engine, string action, string parameter, int controllerIndex)
        {

        }
    }
}
