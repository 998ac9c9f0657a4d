/*
 * Floating score popup that rises half a pixel per update and fades out linearly over its
 * lifetime, drawn centered on its start x.
 */
using com.alrania.engine.font;
using com.alrania.engine.util;
namespace com.alrania.games.flowers{
	public class ScoreFlash{
		V2 pos = new V2();
		CharacterIntArray scoreCIA = new CharacterIntArray(5);
		public int time;
		float alpha;
		int initTime;
		public void init(int time, int score, V2 pos){
			this.time = time;
			initTime = time;
			this.pos.init(pos);
			this.alpha = 1f;
			scoreCIA.reset();
			scoreCIA.add(score);
		}
		
		public void update(){
			if(time > 0){
				time--;
				pos.y -= 0.5f;
				// For example, init(20, ...) gives alpha 19/20 after one update and reaches 0 at
				// the end.
				alpha = (float)time/(float)initTime;
			}
		}
		
		public void draw(Font font){
			if(time > 0){
				font.drawText((int)pos.x-( ( (scoreCIA.size()) *(6)/ 2)) , (int)pos.y, scoreCIA, 1, alpha);
			}
		}
	}
}
