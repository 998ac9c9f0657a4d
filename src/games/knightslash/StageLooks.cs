/*
 * Builds a stage's platforms from a list of platform combos and draws its background. Combos are
 * registered with addCombo, and setOffset and setScript then change the combo added last, so they
 * must follow it. add picks a random combo and places it; the choice is remembered so
 * addFirstInLastComboOnly can extend the same combo. init picks a random background tint, used
 * only when drawing the scrolling background.
 */
using com.alrania.engine;
using com.alrania.engine.adapters;
using com.alrania.engine.gameobject;
using com.alrania.engine.script;
using com.alrania.engine.util;

namespace com.alrania.games.knightslash
{
public class StageLooks
{
	private const int MAX_NUM_COMBOS = 20;
	private int comboIndex;
	private PlatformCombo[] combos = new PlatformCombo[MAX_NUM_COMBOS];
	private Image2D backgroundImage;
	private GameObject platformInit = new GameObject();
	private Engine engine;
	private float r;
	private float g;
	private float b;
	private bool intro;
	private V2 pos = new V2();
	private Image2D backgroundFadeImage;
	private Script script = new Script();
	private int lastComboNumber;
	private bool scrollingBkg;

	public StageLooks(Image2D backgroundImage, Image2D backgroundFadeImage, Engine engine, bool scrollingBkg)
	{
		this.scrollingBkg = scrollingBkg;
		this.backgroundImage = backgroundImage;
		this.engine = engine;
		this.backgroundFadeImage = backgroundFadeImage;
		this.platformInit.setProperties(engine.getGameObjectPropertiesCollection().get("platforms.g2d"));

		// Platforms stay alive up to 320 units past the clip edge.
		this.platformInit.autoClipPadding = 320;
	}

	public void setAsIntroStage()
	{
		this.intro = true;
	}

	public void init()
	{
		// Each tint channel lies in 0.3 to 1.0, so the background is never fully dark.
		this.r = 0.3f + (float)(StaticHolder.math.random() * 0.7f);
		this.g = 0.3f + (float)(StaticHolder.math.random() * 0.7f);
		this.b = 0.3f + (float)(StaticHolder.math.random() * 0.7f);
	}

	public void addCombo(int pf0, int pf1, int pf2, int pickupAndEnemyPosition)
	{
		this.combos[this.comboIndex++] = new PlatformCombo(pf0, pf1, pf2, pickupAndEnemyPosition);
	}

	public void setOffset(float pf0, float pf1, float pf2)
	{
		// Applies to the most recently added combo; calling it before any addCombo indexes -1.
		this.combos[this.comboIndex - 1].setYOffset(0, pf0);
		this.combos[this.comboIndex - 1].setYOffset(1, pf1);
		this.combos[this.comboIndex - 1].setYOffset(2, pf2);
	}

	public void setScript(int index, Script script)
	{
		this.combos[this.comboIndex - 1].setScriptFor(index, script);
	}

	public int add(int x, int y, PlatformSpecial special, bool removable)
	{
		// Uniform pick over all combos added so far; an intro stage leaves out the last added
		// combo.
		int comboNumber = (int)(StaticHolder.math.random() * this.comboIndex);

		if (this.intro)
		{
			comboNumber = (int)(StaticHolder.math.random() * (this.comboIndex - 1));
		}

		// Remembered for addFirstInLastComboOnly.
		this.lastComboNumber = comboNumber;

		return this.add(comboNumber, x, y, special, removable);
	}

	public void draw(V2 backgroundPosition)
	{
		if (this.scrollingBkg)
		{
			this.pos.init(backgroundPosition);

			// The position wraps every 800 units and is then halved, so the background scrolls at
			// half speed through 0 to 400. Example: x 1000 wraps to 200, halves to 100, and the
			// tiles land at -100, 300 and 700.
			this.pos.x = this.pos.x % 800;
			this.pos.x = this.pos.x / 2;

			// Three tiles 400 apart in each of two rows, y 0 and 240, so the wrapped offset always
			// has a tile covering the view.
			this.backgroundImage.draw(0 - this.pos.x, 0, -this.backgroundImage.getWidth() / 2, -this.backgroundImage.getHeight() / 2,  0, 1, 1, 1, 1, 1, 0, this.r, this.g, this.b, false);
			this.backgroundImage.draw(400 - this.pos.x, 0, -this.backgroundImage.getWidth() / 2, -this.backgroundImage.getHeight() / 2,  0, 1, 1, 1, 1, 1, 0, this.r, this.g, this.b, false);
			this.backgroundImage.draw( 800 - this.pos.x, 0, -this.backgroundImage.getWidth() / 2, -this.backgroundImage.getHeight() / 2,  0, 1, 1, 1, 1, 1, 0, this.r, this.g, this.b, false);

			this.backgroundImage.draw(0 - this.pos.x, 240, -this.backgroundImage.getWidth() / 2, -this.backgroundImage.getHeight() / 2,  0, 1, 1, 1, 1, 1, 0, this.r, this.g, this.b, false);
			this.backgroundImage.draw(400 - this.pos.x, 240, -this.backgroundImage.getWidth() / 2, -this.backgroundImage.getHeight() / 2,  0, 1, 1, 1, 1, 1, 0, this.r, this.g, this.b, false);
			this.backgroundImage.draw(800 - this.pos.x, 240, -this.backgroundImage.getWidth() / 2, -this.backgroundImage.getHeight() / 2,  0, 1, 1, 1, 1, 1, 0, this.r, this.g, this.b, false);

			// The fade image is drawn last, on top of the tinted tiles.
			this.backgroundFadeImage.draw(0, 0, -this.backgroundFadeImage.getWidth() / 2, -this.backgroundFadeImage.getHeight() / 2,  0, 1, 1, 1, 1, 1, 0.010f, 1, 1, 1, false);
		}
		else
		{
			// Without scrolling, one untinted image is drawn.
			this.backgroundImage.draw(0, 0, -this.backgroundImage.getWidth() / 2, -this.backgroundImage.getHeight() / 2,  0, 1, 1, 1, 1, 1, 0, 1, 1, 1, false);
		}
	}

	public int add(int comboNumber, int x, int y, PlatformSpecial special, bool removable)
	{
		this.combos[comboNumber].add(x, y, this.engine, this.platformInit, this.script, special, removable);

		// y is returned unchanged.
		return y;
	}

	public void addFirstInLastComboOnly(int x, int y)
	{
		this.combos[this.lastComboNumber].addFirst(x, y, this.engine, this.platformInit, this.script);
	}

	public int getNextY(float lastPosY)
	{
		if (this.intro)
		{
			return (int)lastPosY;
		}

		// The next platform row is offset by -80, 0, 80 or 160 from the last one, chosen at
		// random; intro stages keep the same y.
		return (int)lastPosY - 80 + (int)(StaticHolder.math.random() * 4) * 80;
	}
}
}
