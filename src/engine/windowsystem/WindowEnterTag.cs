/*
 * On-screen name entry: a grid of character cells, a cursor moved by input, and an 8-character tag
 * under construction. The grid has nine rows of ten characters, coded START onward, plus a tenth
 * row with two action cells: column 0 deletes and column 1 finishes. checkForInputAction moves the
 * cursor and applies the selection. On finish it hides the component and fires doneActionParamter
 * to the listener. getTagText returns the tag as a string. Most of the layout methods of the
 * WindowComponent interface do nothing here.
 */
using System;
using com.alrania.engine.gameadapters;
using com.alrania.engine.input;
using com.alrania.engine.adapters;
using com.alrania.engine.util;
using Microsoft.Xna.Framework.Graphics;
using com.alrania.engine.font;
using com.alrania.engine.gameobject;

namespace com.alrania.engine.windowsystem
{
	public class WindowEnterTag : WindowComponent
	{
		private const int X = 0;
		private const int Y = 1;
		private const int MAX_CHARACTERS = 90;
		private const int EXTRA_CHARACTERS = 2;
		private const int START = 33;
		private const int CHARACTERS_IN_TAG = 8;
    private int screenWidth;
    private int screenHeight;
    private string doneActionParamter;
    private bool visible;
    private int cursorX;
    private int cursorY;
    private int charactersPerRow;
    private int charactersPerColumn;
    private Font font;
    private int fontWidth;
    private int fontHeight;
    private Flash flashColor;
    private int realX;
    private int realY;
    private int tagY;
    /// <summary>
    /// Character codes of the tag; unfilled slots hold 95.
    /// </summary>
    private int[] tag = new int[CHARACTERS_IN_TAG];
    private int tagIndex;
    private Font fontBig;
    private int enterTagY;
    private bool quitAndSave;
    private Image2D marker;
    
    private WindowActionListener windowActionListener;
    				
    public WindowEnterTag(Image2D marker, WindowActionListener windowActionListener,
                          int screenWidth, int screenHeight, string doneActionParamter, Font font, Font fontBig)
    {
      this.marker = marker;
      this.windowActionListener = windowActionListener;
      this.screenHeight = screenHeight;
      this.screenWidth = screenWidth;
      this.doneActionParamter = doneActionParamter;
      this.font = font;
      this.fontBig = fontBig;
      charactersPerRow = 10;
      charactersPerColumn = 9;
      flashColor = new Flash(1f, 0f, 0f);
      // Cells are twice the font's character width wide and three times that width tall.
      fontWidth = (font.characterWidth * 4) / 2;
      fontHeight = (font.characterWidth * 6) / 2;
      // Centres the grid; for example, characterWidth 8 gives 16-pixel cells and a 160-pixel grid,
      // so on a 640-wide screen it starts at x 240.
      realX = screenWidth / 2 - (fontWidth * charactersPerRow) / 2;
      realY = screenHeight / 2 - (fontHeight * charactersPerColumn) / 2;
      // The heading sits two cell heights above the grid. The tag line sits at grid row ten, just
      // below the action row.
      enterTagY = realY - (fontHeight * 2);
      tagY = realY + (fontHeight * charactersPerColumn) + (fontHeight);

      for (int a = 0; a < CHARACTERS_IN_TAG; a++)
      {
        tag[a] = 95;
      }

      reset(null);
    }
    
    public void draw(int x, int y, float alpha, EngineCallback engineCallback, GameObjectManager gameObjectManager)
    {
      if (!visible)
      {
        return;
      }

      // The passed x and y are replaced by the centred grid origin computed in the constructor.
      x = realX;
      y = realY;

      fontBig.drawAnchoredText(screenWidth / 2, enterTagY,
                               "Enter Name", 2,
                               Font.BLACK, Font.WHITE,
                               1f, 2);


      for (int a = 0; a < charactersPerColumn; a++)
      {
        for (int b = 0; b < charactersPerRow; b++)
        {
          // Cell code is START plus the row-major cell index, so row a, column b shows code START
          // + b + 10a.
          int c = START + b + a * charactersPerRow;
          if (c < START + MAX_CHARACTERS)
          {
            if (cursorX == b && cursorY == a)
            {
              font.drawCharacter(x + b * fontWidth, y + a * fontHeight, c, 3, flashColor.getColor(), Font.WHITE, 1f);
            }
            else
            {
              font.drawCharacter(x + b * fontWidth, y + a * fontHeight, c, 1, Font.BLACK, Font.LIGHT_GRAY, 1f);
            }
          }
        }
      }

      // The marker is drawn half a character in from the cursor cell's corner.
      int mx = x + cursorX * fontWidth + font.characterWidth / 2;
      int my = y + cursorY * fontHeight + font.characterHeight / 2;
      marker.draw(mx, my, 0, 0, 0, 1, 1, 1, 1, 1, 4, 1, 1, 1, false);

      // The two action cells sit in the extra row below the grid, at columns 0 and 1.
      int ii = 0;
      int yy = charactersPerColumn;
      drawSpecialCharacter(x, y, ii, yy, 114);

      int iii = 1;
      int yyy = charactersPerColumn;
      drawSpecialCharacter(x, y, iii, yyy, 115);

      for (int a = 0; a < CHARACTERS_IN_TAG; a++)
      {
        if (a == tagIndex)
        {
          // The tag is centred on the screen, one big-font character width per slot, and the slot
          // being edited flashes.
          fontBig.drawCharacter((a * fontBig.characterWidth) + screenWidth / 2 - (CHARACTERS_IN_TAG * fontBig.characterWidth) / 2, tagY, tag[a],
                                2, flashColor.getColor(), Font.WHITE, 1f);
        }
        else
        {
          fontBig.drawCharacter((a * fontBig.characterWidth) + screenWidth / 2 - (CHARACTERS_IN_TAG * fontBig.characterWidth) / 2, tagY,
                                tag[a], 2,
                                Font.BLACK, Font.WHITE, 1f);
        }
      }
    }

    /// <summary>
    /// x and y here are cell coordinates; the cell is highlighted when the cursor is on it.
    /// </summary>
    private void drawSpecialCharacter(int sx, int sy, int x, int y, int character)
    {
      if (cursorX == x && cursorY == y)
      {
        font.drawCharacter(sx + x * fontWidth, sy + y * fontHeight, START + character,
                           3, flashColor.getColor(), Font.WHITE, 1f);
      }
      else
      {
        font.drawCharacter(sx + x * fontWidth, sy + y * fontHeight, START + character,
                           1, Font.BLACK, Font.LIGHT_GRAY, 1f);
      }
    }
    
    public void setPosition(int x, int y)
    {
    }
    
    public void setSize(int w, int h)
    {
    }

    public void setBackground(WindowBackground background)
    {
    }
    
    public void setVisible(bool visible)
    {
      this.visible = visible;
    }
    
    public void setFocus(bool focus)
    {
    }
    
    public void update()
    {
      flashColor.update();
    }


    public com.alrania.engine.util.V2 getPosition()
    {
      return null;
    }
    
    public com.alrania.engine.util.V2 getSize()
    {
      return null;
    }
    
    public bool isCenteredX()
    {
      return false;
    }
    
    public bool isCenteredY()
    {
      return false;
    }
    
    public void setCenteredX(bool c)
    {
    }
    
    public void setCenteredY(bool c)
    {
    }
    
    /// <summary>
    /// Returns true whenever visible, whether or not any input was handled. Buttons 3 and 2 move
    /// the cursor one column right and left, buttons 0 and 1 move it one row up and down, and
    /// button 4 applies the selected cell.
    /// </summary>
    public bool checkForInputAction(WindowInputHelper input0, WindowInputHelper input1)
    {
      if (!visible)
      {
        return false;
      }

      if (input0.isPressedUnrepeated(3))
      {
        move(0, 1);
      }
      if (input0.isPressedUnrepeated(2))
      {
        move(0, -1);
      }
      if (input0.isPressedUnrepeated(0))
      {
        move(1, -1);
      }
      if (input0.isPressedUnrepeated(1))
      {
        move(1, 1);
      }

      if (input0.isPressedUnrepeated(4))
      {
        setTagCharacter();
      }

      // Checked after the input so that a finish selected in this same call closes the window at
      // once.
      if (quitAndSave)
      {
        visible = false;
        quitAndSave = false;
        windowActionListener.actionFired("action", doneActionParamter, 0);
      }

      return true;
    }

    private void setTagCharacter()
    {
      // Row-major cell index: row 9, column 0 gives 90, the delete cell, and row 9, column 1 gives
      // 91, the finish cell.
      int c = cursorX + cursorY * charactersPerRow;

      if (c == 91)
      {
        quitAndSave = true;
        return;
      }
      if (c == MAX_CHARACTERS)
      {
        // Delete clears the current slot and, if there is one, also steps back to the previous
        // slot and clears it.
        tag[tagIndex] = 95;

        if (tagIndex > 0)
        {
          tagIndex--;
          tag[tagIndex] = 95;
        }
        return;
      }

      // After the eighth character the index is held at the last slot, so further characters
      // overwrite it.
      tag[tagIndex++] = START + c;

      if (tagIndex == CHARACTERS_IN_TAG)
      {
        tagIndex = CHARACTERS_IN_TAG - 1;
      }
    }

    /// <summary>
    /// Direction 0 moves the column and direction 1 the row. Columns wrap modulo 10 and rows wrap
    /// modulo 10, counting the action row.
    /// </summary>
    private void move(int direction, int num)
    {
      if (direction == 0)
      {
        cursorX += num;
        if (cursorX >= charactersPerRow)
        {
          cursorX -= charactersPerRow;
        }
        if (cursorX < 0)
        {
          cursorX += charactersPerRow;
        }
      }
      if (direction == 1)
      {
        cursorY += num;
        if (cursorY >= charactersPerColumn + 1)
        {
          cursorY -= charactersPerColumn + 1;
        }
        if (cursorY < 0)
        {
          cursorY += charactersPerColumn + 1;
        }
      }

      // Keeps the cursor out of the empty part of the action row. For example, moving to row 9
      // from column 7 gives index 97, which is at least 92, so the column becomes 92 - 90 - 1 = 1,
      // the finish cell.
      if (cursorX + cursorY * charactersPerRow >= MAX_CHARACTERS + EXTRA_CHARACTERS)
      {
        cursorX = (MAX_CHARACTERS + EXTRA_CHARACTERS) - cursorY * charactersPerRow - 1;
      }
    }
    
    public WindowComponent[] getChildren()
    {
      return null;
    }
    
    /// <summary>
    /// Resets the cursor and tag position only; characters already entered stay in the tag.
    /// </summary>
    public void reset(EngineCallback engineCallback)
    {
      tagIndex = 0;
      cursorX = 0;
      cursorY = 0;
    }

    public bool isVisible()
    {
      return visible;
    }

    public String getTagText()
    {
      string s = "";

      // Every slot is cast to a char, so the result is always 8 characters long and includes
      // unfilled 95 slots.
      for (int a = 0; a < CHARACTERS_IN_TAG; a++)
      {
        s += (char)tag[a];
      }

      return s;
    }
  }
}
