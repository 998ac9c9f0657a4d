using com.alrania.engine.util;

namespace com.alrania.games.zombie {

    /// <summary>
    /// Floating score popup that rises half a pixel per update and fades out over 60 updates.
    /// </summary>
    public class ScoreDisplay {

        /** The position. */
        private V2 pos = new V2();

        /** The score. */
        private int score;

        /** The multiplier. */
        private int multiplier;

        /** The counter. */
        private int counter;

        /** The active. */
        public bool active;

        /**
         * Inits the display.
         *
         * @param pos the pos
         * @param score the score
         * @param multiplier the multiplier
         */
        public void init(V2 pos, int score, int multiplier) {
            this.active = true;
            this.pos.init(pos);
            this.score = score;
            this.multiplier = multiplier;
            // Lifetime in updates; it also drives the fade, since draw uses counter / 60 as alpha.
            this.counter = 60;
        }

        /**
         * Draw.
         *
         * @param font the font
         * @param cia the cia
         */
        public void draw(com.alrania.engine.font.Font font, CharacterIntArray cia) {
            cia.reset();
            cia.add(score);
            // The multiplier suffix is shown only above 1, so a plain score prints as just the
            // number.
            if (multiplier > 1) {
                cia.add(" x");
                cia.add(multiplier);
            }
            // Centers the text on pos, assuming a fixed-width font: 6 characters at width 6 give
            // an 18 px left offset.
            int halfWidth = cia.size() * font.characterWidth / 2;
            // Only a multiplier of exactly 16 is drawn in red.
            if (multiplier == 16) {
                font.drawText((int)pos.x - halfWidth, (int)pos.y, cia, 1, com.alrania.engine.font.Font.RED, com.alrania.engine.font.Font.WHITE, counter / 60f);
            } else {
                font.drawText((int)pos.x - halfWidth, (int)pos.y, cia, 1, com.alrania.engine.font.Font.BLACK, com.alrania.engine.font.Font.WHITE, counter / 60f);
            }
        }

        /**
         * Update.
         */
        public void update() {
            pos.y -= 0.5f;
            counter--;
            // Becomes inactive exactly when counter reaches 0, which happens after 60 updates from
            // init.
            if (counter == 0) {
                active = false;
            }
        }

    }
}
