/*
 * Translates each script line through the mapper and appends the resulting command, property and
 * value to the script in line order.
 */
using com.alrania.engine.script;

namespace com.alrania.engine.script.parser
{
	public class ScriptParser
	{
		public void parse(CommandMapper mapper, string[] scriptText, Script script)
		{
			for (int i = 0; i < scriptText.Length; i++)
			{
				CommandPropertyValue cpv = mapper.translate(scriptText[i]);
				script.add(cpv.command, cpv.property, cpv.value);
			}
		}
	}
}
