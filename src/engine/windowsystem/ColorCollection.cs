/*
 * Caches colors parsed from "r, g, b" text with parts from 0 to 255, keeping names and colors in
 * parallel arrays filled in order.
 */
using System;
using com.alrania.engine.util;
using com.alrania.engine.adapters;

namespace com.alrania.engine.windowsystem
{
	public class ColorCollection
	{
		private EngineColor[] colors;
		private string[] colorNames;
		private int index;

		public ColorCollection
			(int capacity)
		{
			colors = new EngineColor[capacity];
			colorNames = new string[capacity];
		}

		public EngineColor get(string colorAsText){
			for(int i = 0;i < colorNames.Length; i++){
				// Empty slots hold null and never match; a miss parses the text into the next slot
				// and advances index.
				if(colorAsText.Equals(colorNames[i])){
						return colors[i];
				}
			}
			this.colorNames[ index ] = colorAsText;
			this.colors [ index ] = this.createColorOf(colorAsText);
			return colors[index++];
		}

		private EngineColor createColorOf(string colorAsText){
			EngineColor color = new EngineColor();
			string[] colorValues = StaticHolder.stringFunctions.split(colorAsText, ",");
			int r = StaticHolder.resources.parseIntFromString( StaticHolder.stringFunctions.removeWhitespaces(colorValues[0]));
			int g = StaticHolder.resources.parseIntFromString(  StaticHolder.stringFunctions.removeWhitespaces(colorValues[1]));
			int b = StaticHolder.resources.parseIntFromString(  StaticHolder.stringFunctions.removeWhitespaces(colorValues[2]));
			
			// Scales each part to 0..1, so 255 gives 1 and 51 gives 0.2.
			color.r = (float)r  / 255;
			color.g = (float)g  / 255;
			color.b = (float)b / 255;
			return color;
		}
	}
}
