/*
 * Window component that renders a hiscore table under a centered headline and hosts a column of
 * buttons below it. The constructor derives the left edge, the row spacing and the button start
 * from the config and the font metrics. addButtons then places the buttons; it must be called
 * before draw, update, checkForInputAction or reset, all of which walk the children. update
 * advances the flashing highlight color, and draw refills three reusable character buffers for
 * each row.
 */
namespace com.alrania.engine.windowsystem {
	using com.alrania.engine.font;
	using com.alrania.engine.gameadapters;
	using com.alrania.engine.gameobject;
	using com.alrania.engine.input;
	using com.alrania.engine.util;
	public class WindowHiscoreList : WindowComponent {
		private com.alrania.engine.font.Font font;
		private com.alrania.engine.util.HiscoreEntry[] hiscoreList;
		private bool visible;
		private com.alrania.engine.font.Font headLineFont;
		private int x;
		private int y;
		private com.alrania.engine.util.Flash flashColor;
		private com.alrania.engine.util.EngineColor color;
		/// <summary>
		/// Reusable text buffers for the score digits, for rank and tag, and for stage and
		/// difficulty; each is reset before every row.
		/// </summary>
		private com.alrania.engine.util.CharacterIntArray score;
		private com.alrania.engine.util.ColoredCharacterIntArray posAndTag;
		private com.alrania.engine.util.CharacterIntArray stageAndDiff;
		private WindowHiscoreConfig config;
		private int ySpacing;
		private WindowComponent[] children;
		private int buttonYStart;
		private int buttonSpacingY;
		private int shadowSize = 1;
		public WindowHiscoreList(WindowHiscoreConfig config, com.alrania.engine.font.Font headLineFont, com.alrania.engine.util.HiscoreList hiscoreList, com.alrania.engine.font.Font font, com.alrania.engine.font.Font buttonFont) {
			this.score = new com.alrania.engine.util.CharacterIntArray(10);
			this.posAndTag = new com.alrania.engine.util.ColoredCharacterIntArray(30);
			this.stageAndDiff = new com.alrania.engine.util.CharacterIntArray(50);
			this.config = config;
			this.font = font;
			this.headLineFont = headLineFont;
			this.hiscoreList = hiscoreList.getList();
			this.flashColor = new com.alrania.engine.util.Flash(1f, 0.5f, 0);
			this.flashColor.set(config.flashColor);
			// Centers a block 30 characters wide: a 320-pixel screen with 8-pixel characters gives
			// x = (320 - 240) / 2 = 40.
			int totalFontWidthInCharacters = 30;
			this.x = (config.screenSize.x - (totalFontWidthInCharacters * font.characterWidth)) / 2;
			this.ySpacing = (int)(font.characterHeight * config.ySpacingInCharacters);
			// Buttons start below the last row: with headlineY 20, 10 entries, ySpacing 16 and
			// padding 8, that is 8 + 160 + 20 = 188.
			this.buttonYStart = config.buttonStartYinPixelsPadding + (this.ySpacing * hiscoreList.size()) + config.headlineY;
			this.score.setThousandSeparation(true);
			this.buttonSpacingY = buttonFont.characterHeight;
		}
		public void draw(int x, int y, float alpha, com.alrania.engine.gameadapters.EngineCallback engineCallback, com.alrania.engine.gameobject.GameObjectManager gameObjectManager) {
			if (!this.visible) {
				return;
			}
			this.headLineFont.drawAnchoredText(this.config.screenSize.x / 2, this.y + y + this.config.headlineY, this.config.headline, 1, com.alrania.engine.font.Font.BLACK, com.alrania.engine.font.Font.WHITE, alpha, 2);
			for (int i = 0; i < this.hiscoreList.Length; i++) {
				// Entries with a nonzero selectedProperty use the flashing color and a 3-pixel
				// shadow; all others are black with a 1-pixel shadow.
				if (this.hiscoreList[i].selectedProperty != 0) {
					this.color = this.flashColor.getColor();
					this.shadowSize = 3;
				} else {
					this.color = com.alrania.engine.font.Font.BLACK;
					this.shadowSize = 1;
				}
				this.posAndTag.reset();
				this.stageAndDiff.reset();
				this.score.reset();
				this.score.add(this.hiscoreList[i].score);
				// Ranks are shown 1-based.
				this.posAndTag.add(i + 1, com.alrania.engine.font.Font.LIGHT_BLUE);
				this.posAndTag.add(this.config.spaceCharacter, com.alrania.engine.font.Font.WHITE);
				this.posAndTag.add(this.hiscoreList[i].tag, com.alrania.engine.font.Font.WHITE);
				this.stageAndDiff.add(this.hiscoreList[i].stage);
				this.stageAndDiff.addSeveral(2, this.config.spaceCharacter);
				this.stageAndDiff.add(this.hiscoreList[i].difficulty);
				this.font.drawText(6, this.y + this.config.generalYpos + y + (i * this.ySpacing), this.posAndTag, this.shadowSize, this.color, alpha);
				// Stage and difficulty sit one character height below the rank line. The score
				// uses the rank line when sameRow is set and this second line otherwise, and it is
				// right-anchored 8 pixels from the screen edge.
				this.font.drawText(18, this.y + this.config.generalYpos + y + this.font.characterHeight + (i * this.ySpacing), this.stageAndDiff, this.shadowSize, this.color, com.alrania.engine.font.Font.ORANGE, alpha);
				this.font.drawAnchoredText(this.config.screenSize.x - 8, this.y + this.config.generalYpos + y + (this.config.sameRow ? 0 : this.font.characterHeight) + (i * this.ySpacing), this.score, this.shadowSize, this.color, com.alrania.engine.font.Font.YELLOW, alpha, 1);
			}
			for (int i = 0; i < this.children.Length; i++) {
				{
					int useX = this.x + x;
					int useY = this.y + y;
					// Centered children ignore the list offset and use the screen midpoint on that
					// axis; addButtons centers every button horizontally.
					if (this.children[i].isCenteredX()) {
						useX = this.config.screenSize.x / 2;
					}
					if (this.children[i].isCenteredY()) {
						useY = this.config.screenSize.y / 2;
					}
					this.children[i].draw(useX, useY, alpha, engineCallback, gameObjectManager);
				}
			}
		}
		public void setPosition(int x, int y) {
		}
		public void setSize(int w, int h) {
		}
		public void setBackground(WindowBackground background) {
		}
		public void setVisible(bool visible) {
			this.visible = visible;
		}
		public void setFocus(bool focus) {
		}
		public void update() {
			this.flashColor.update();
			for (int i = 0; i < this.children.Length; i++) {
				this.children[i].update();
			}
		}
		public com.alrania.engine.util.V2 getPosition() {
			return null;
		}
		public com.alrania.engine.util.V2 getSize() {
			return null;
		}
		public bool isCenteredX() {
			return false;
		}
		public bool isCenteredY() {
			return false;
		}
		public void setCenteredX(bool c) {
		}
		public void setCenteredY(bool c) {
		}
		public bool checkForInputAction(com.alrania.engine.input.WindowInputHelper input0, com.alrania.engine.input.WindowInputHelper input1) {
			if (!this.visible) {
				return false;
			}
			for (int i = 0; i < this.children.Length; i++) {
				this.children[i].checkForInputAction(input0, input1);
			}
			// Reports the input as handled whenever the list is visible, whatever the children
			// returned.
			return true;
		}
		public WindowComponent[] getChildren() {
			return this.children;
		}
		public void reset(com.alrania.engine.gameadapters.EngineCallback engineCallback) {
			for (int i = 0; i < this.children.Length; i++) {
				this.children[i].reset(engineCallback);
			}
		}
		public bool isVisible() {
			return this.visible;
		}
		public void addButtons(WindowComponent[] buttons) {
			this.children = buttons;
			for (int i = 0; i < buttons.Length; i++) {
				// Each button gets its own row, buttonSpacingY (the button font's character
				// height) apart. The x is 0 because horizontal centering is set just after.
				buttons[i].setPosition(0, this.buttonYStart + (i * this.buttonSpacingY));
				buttons[i].setCenteredX(true);
			}
		}
	}
}
