/*
 * Loads scripts by filename on first request, parses them through a shared CommandMapper, and
 * caches them in fixed arrays of 100 slots. Placeholder names return a shared empty script.
 */
using System;

using com.alrania.engine.adapters;
using com.alrania.engine.audio;
using com.alrania.engine.gameobject;
using com.alrania.engine.script.parser;
using com.alrania.engine.util;
using com.alrania.engine.windowsystem;

namespace com.alrania.engine.script
{
	public class ScriptCollection
	{
		private int MAX_SCRIPTS;
		
		private ScriptParser scriptParser;
		
		private AdapterCollection adapterCollection;
		
		private Script[] scripts;
		private String[] scriptNames;
		private int index;
		
		public Script nullScript;
		
		private CommandMapper mapper;
		
		public ScriptCollection(AdapterCollection adapterCollection, SoundEffectCollection sounds, WindowCollection windowCollection, GameObjectManager gameObjectManager)
		{
			MAX_SCRIPTS = 100;
			nullScript = new Script();
			scripts = new Script[MAX_SCRIPTS];
			scriptNames = new String[MAX_SCRIPTS];
			scriptParser = new ScriptParser();
			this.adapterCollection = adapterCollection;
			mapper = new CommandMapper(adapterCollection.getResources(), sounds, windowCollection, gameObjectManager);
		}

		public Script get(String filename)
		{
			// These placeholder names never trigger a load; all of them share one empty Script.
			if("null".Equals(filename) || "-select script-".Equals(filename) || "-script-".Equals(filename))
				return nullScript;
			// Linear search, so repeated requests for one name return the same Script instance.
			for(int i = 0; i < index; i++)
			{
				if(filename.Equals(scriptNames[i]))
					return scripts[i]; 
			}
			// A new name is loaded from "scripts/", parsed, and stored in the next free slot.
			Script script = new Script();
			string[] scriptRows = adapterCollection.getResources().loadScript("scripts/" + filename);
         	scriptParser.parse(mapper, scriptRows, script);
			scripts[index] = script;
			scriptNames[index] = filename;
			index++;
			return script;
		}
	}
}
