/*
 * A window that draws a background and child components at an offset from its parent, fading in
 * and out. setVisible starts the fade, and update steps alpha by 0.05 per call, so a full fade
 * takes about 20 updates; a fade-out ends by hiding the window. Children get input only while the
 * window is fully opaque, and the first one that handles it ends the search.
 */
using com.alrania.engine.input;
using com.alrania.engine.util;
using com.alrania.engine.gameadapters;
using com.alrania.engine.gameobject;

namespace com.alrania.engine.windowsystem
{
	public class Window:WindowComponent
	{
		public string name;
		public WindowBackground background = null;
		
		private V2 position;
		private V2 size;
		bool centeredX = false;
		bool centeredY = false;

		WindowComponent[] children;


		bool visible = false;
		float alpha;
		float alphaDir;

		public Window(int x, int y, WindowComponent[] children){
			this.position = new V2();
			this.position.x = x;
			this.position.y = y;
			this.size = new V2();
			this.children = children;
		}

		public Window(int x, int y, WindowComponent component)
		{
			this.position = new V2();
			this.position.x = x;
			this.position.y = y;
			this.size = new V2();
			this.children = new WindowComponent[1];
		    children[0] = component;
		}

		public void update(){
			if(!this.visible){
				return;
			}
			// After a fade-out passes 0, alpha is clamped and visible is cleared, so update and
			// draw stop.
			this.alpha += 0.05f * this.alphaDir;
			if(this.alpha > 1){
				this.alpha = 1;
			}
			if(this.alpha < 0){
				this.alpha = 0;
				this.visible = false;
			}
			if(this.children != null){
				for(int i = 0; i < this.children.Length;i++){
					this.children[i].update();
				}
			}
		}

		public void draw(int x, int y, float a, EngineCallback engineCallback, GameObjectManager gameObjectManager){
			if(!this.visible){
				return;
			}
			if(this.background != null){
				// Alpha multiplies down the tree: 0.5 here under a parent passing 0.5 draws at
				// 0.25.
				this.background.draw((int) this.position.x + x,(int) this.position.y + y, (int) this.size.x, (int) this.size.y,a * this.alpha);
			}

			if(this.children == null){
				return;
			}

			for(int i = 0; i < this.children.Length;i++){
				int x1 =(int) this.position.x + x;
				int y1 =(int) this.position.y + y;
				// Centered children start at this window's midpoint, for example 100 pixels right
				// for width 200.
				if(this.children[i].isCenteredX()){
					x1 += (int)(this.size.x / 2);
				}
				if(this.children[i].isCenteredY()){
					y1 += (int)(this.size.y / 2);
				}
				this.children[i].draw(x1,y1,a * this.alpha, engineCallback, gameObjectManager);
			}
		}

		public void setPosition(int x, int y){
			this.position.x = x;
			this.position.y = y;
		}

		public void setBackground(WindowBackground background){
			this.background = background;
		}

		public void setSize(int w, int h){
			this.size.x = w;
			this.size.y = h;
		}

		public bool isCenteredX(){
			return this.centeredX;
		}
		
		public bool isCenteredY(){
			return this.centeredY;
		}

		public bool checkForInputAction(WindowInputHelper input0, WindowInputHelper input1){
			// Input is blocked during either fade.
			if(!this.visible || this.alpha < 1){
				return false;
			}
			if(this.children == null){
				return false;
			}
			for(int i = 0; i < this.children.Length; i++){
				if(this.children[i].checkForInputAction(input0, input1)){
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Hiding leaves visible true so the fade-out is still drawn; update clears it at the end.
		/// </summary>
		public void setVisible(bool visible){
			if(visible){
				this.visible = true;
				this.alphaDir = 1;
				this.alpha = 0;
			}else{
				this.alphaDir = -1;
				this.alpha = 1;
			}
		}

		public void setFocus(bool focus){

		}

		public V2 getPosition(){
			return this.position;
		}

		public V2 getSize(){
			return this.size;
		}

		public void setCenteredX(bool c){
			this.centeredX = c;
		}
		
		public void setCenteredY(bool c){
			this.centeredY = c;
		}

        public WindowComponent[] getChildren()
        {
            return children;
        }

		/// <summary>
		/// Resets every child and starts its fade-in; with any child present, this window's alpha
		/// drops to 0 while its fade direction is kept.
		/// </summary>
		public void reset( EngineCallback engineCallback){
			if(this.children == null){
				return;
			}
			for(int i = 0; i < this.children.Length;i++){
				this.children[i].reset(engineCallback);
				this.children[i].setVisible(true);
				this.alpha = 0;
			}
		}

		public bool isVisible(){
			return this.visible;
		}
	}
}
