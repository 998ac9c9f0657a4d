/*
 * A window button that shows a color-formatted label, optionally over a background box, and
 * reports key presses and touches to a WindowActionListener. The constructor measures the label
 * with the font and sizes the box to the text; setPosition and setSize then place the box. draw
 * records where the box was drawn, and the touch hit test uses that spot. reset chooses the text
 * to draw, either the parsed label or, for labels containing "${", text from the engine callback,
 * so reset has to run before draw.
 */
using System;
using com.alrania.engine.adapters;
using com.alrania.engine.font;
using com.alrania.engine.gameobject;
using com.alrania.engine.gameadapters;
using com.alrania.engine.util;
using com.alrania.engine.input;

namespace com.alrania.engine.windowsystem
{
    public class WindowButton : WindowComponent
    {
        private WindowActionListener listener;
        private bool visible = true;
        public WindowBackground background;
        public Font font;
        public ColoredCharacterIntArray label;
        private V2 textPosition;
        private V2 position;
        private V2 size;
        private V2 textSize;
        private bool centeredX, centeredY;
        private bool inputFocused;
        public String groupName;
        public String action, parameter;
        private bool textFromCallback;
        /// <summary>
        /// The text actually drawn. It stays null until reset assigns it.
        /// </summary>
        private ColoredCharacterIntArray finalText = null;
        private Flash focusColor;
        public bool isBackButton;
        public string labelName;
        /// <summary>
        /// Top-left corner of the box from the last draw, used by isTouchOnText.
        /// </summary>
        private int touchTextX0;
        private int touchTextY0;

        public WindowButton(String label, WindowActionListener listener, Font font, String action, String parameter)
        {
            position = new V2();
            size = new V2();
            textPosition = new V2();
            textSize = new V2();
            this.listener = listener;
            this.font = font;
            this.labelName = label;
            ColorFormatedText colorFormatedText = new ColorFormatedText(label, true);
            this.label = colorFormatedText.getColoredText();
            size.x = font.getWidth(label);
            size.y = font.getHeight(label);
            textSize.x = size.x;
            textSize.y = size.y;
            this.action = action;
            this.parameter = parameter;
            this.isBackButton = false;
            // A label equal to BACK in any of these three spellings marks the button as a back
            // button.
            if ("BACK".Equals(label) || "back".Equals(label) || "Back".Equals(label)) {
                this.isBackButton = true;
            }
            // Labels containing "${" are not drawn as written; reset fetches their text through
            // engineCallback.getText, passing the raw label.
            this.textFromCallback = StaticHolder.stringFunctions.contains(label, "${");
        }

        public void update()
        {
            if (!visible) return;
            // focusColor must have been set through setFocusColor before a focused button updates
            // or draws.
            if (inputFocused)
            {
                focusColor.update();
            }
        }
        
        public void draw(int x, int y, float alpha, EngineCallback engineCallback, GameObjectManager gameObjectManager)
        {
            if (!visible) return;
            int xx = x;
            int yy = y;
            int xt = x;
            int yt = y;
            // On a centered axis, x and y are the centre of both the box and the text; otherwise
            // the stored offsets are added. For example, with x 100, a centered box 80 wide and
            // text 40 wide, the box starts at 60 and the text at 80.
            if (centeredX)
            {
                xx -= (int)(size.x / 2);
                xt -= (int)(textSize.x / 2);
            }
            else
            {
                xx += (int)position.x;
                xt += (int)textPosition.x;
            }
            if (centeredY)
            {
                yy -= (int)(size.y / 2);
                yt -= (int)(textSize.y / 2);
            }
            else
            {
                yy += (int)position.y;
                yt += (int)textPosition.y;
            }
            if (background != null)
            {
                background.draw(xx, yy, (int)size.x, (int)size.y, alpha);
            }
            // Focused text is drawn in the flashing focus color, all other text in black.
            if (inputFocused)
            {
                font.drawText(xt, yt, finalText, 3, focusColor.getColor(), alpha);
            }
            else
            {
                font.drawText(xt, yt, finalText, 1, Font.BLACK, alpha);
            }
            touchTextX0 = xx;
            touchTextY0 = yy;
        }

        public void setPosition(int x, int y)
        {
            position.x = x;
            position.y = y;
            textPosition.x = x;
            textPosition.y = y;
        }

        public void setBackground(WindowBackground background)
        {
            this.background = background;
        }

        /// <summary>
        /// Grows or shrinks the box around its centre while the text keeps its old position. With a
        /// text width of 40 and w 100, dx is 30, so the box moves 30 to the left. Call it after
        /// setPosition, because setPosition puts box and text back on the same point. Each call
        /// works from the current size.
        /// </summary>
        public void setSize(int w, int h)
        {
            int dx = (w - (int)size.x) / 2;
            int dy = (h - (int)size.y) / 2;
            textPosition.x = position.x;
            textPosition.y = position.y;
            position.x -= dx;
            position.y -= dy;
            size.x = w;
            size.y = h;
        }

        public bool isCenteredX()
        {
            return centeredX;
        }

        public bool isCenteredY()
        {
            return centeredY;
        }

        /// <summary>
        /// Button 14 is handled first, using the last touch position. A touch inside the last drawn
        /// box sends key 4 as input 0, clears button 14 on input0 and returns true; a touch outside
        /// returns false without checking keys. Otherwise only a focused button forwards the first
        /// unrepeated key, from input0 as player 0 or else from input1 as player 1.
        /// </summary>
        public bool checkForInputAction(WindowInputHelper input0, WindowInputHelper input1)
        {
            bool buttonPressed = false;
            if (!visible) return buttonPressed;
            int key = input0.getFirstPressedUnrepeatButton();
            int key2 = input1.getFirstPressedUnrepeatButton();            
            if (input0.isPressedUnrepeated(14))
            {
                if (isTouchOnText(input0.getLastTouch())) {
                    listener.gotPressed(this, 4, 0);
                    input0.setButtonPressed(14, false);
                    return true;
                }
                return false;
            }
            if (!inputFocused) return buttonPressed;
            if (key != -1)
            {
                listener.gotPressed(this, key, 0);
                buttonPressed = true;
            }
            else if (key2 != -1)
            {
                listener.gotPressed(this, key2, 1);
                buttonPressed = true;
            }
            return buttonPressed;
        }

        private bool isTouchOnText(V2 touchPos)
        {
            // The bounds are half-open: a box at x 60 that is 80 wide accepts touch x from 60 to
            // 139.
            if (touchPos.x >= touchTextX0 && touchPos.x < touchTextX0 + size.x
                && touchPos.y >= touchTextY0 && touchPos.y < touchTextY0 + size.y)
                return true;
            return false;
        }

        public void setVisible(bool visible)
        {
            this.visible = visible;
        }

        public void setFocus(bool focus)
        {
            // The listener is told only when focus is gained, not when it is lost.
            inputFocused = focus;
            if (focus)
            {
                listener.gotFocused(this);
            }
        }

        /// <summary>
        /// Returns the button's own V2, so changes made by the caller move the button.
        /// </summary>
        public V2 getPosition()
        {
            return position;
        }

        public V2 getSize()
        {
            return size;
        }

        public void setCenteredX(bool c)
        {
            centeredX = c;
        }

        public void setCenteredY(bool c)
        {
            centeredY = c;
        }

        public WindowComponent[] getChildren()
        {
            // A button has no child components.
            return null;
        }

        public void reset(EngineCallback engineCallback)
        {
            if (textFromCallback)
            {
                finalText = engineCallback.getText(labelName);
                // Callback text can change its width, so the text size is measured again from the
                // resolved text. A box size set by setSize is kept.
                bool sized = size.x != textSize.x || size.y != textSize.y;
                textSize.x = font.getWidth(finalText.getCharacterIntArray());
                textSize.y = font.getHeight("");
                if (!sized)
                {
                    size.x = textSize.x;
                    size.y = textSize.y;
                }
            }
            else
            {
                // Plain labels reuse the text parsed in the constructor.
                finalText = label;
            }
        }

        public bool isVisible()
        {
            return visible;
        }

        public void setFocusColor(Flash focusColor)
        {
            this.focusColor = focusColor;
        }

    }
}
