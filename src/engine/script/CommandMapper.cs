/*
 * Turns one script row into a command, a target property and a value. A static table holds 46
 * known property names and an instance table holds 18 command keywords. translate finds the first
 * keyword the row contains and parses the last token as a number, falling back to a property
 * reference. It then resolves the second token to a known property name. StaticHolder must already
 * be set up, because every string operation goes through it.
 */
using System;

using com.alrania.engine.adapters;
using com.alrania.engine.audio;
using com.alrania.engine.gameobject;
using com.alrania.engine.gameobject.animation;
using com.alrania.engine.script.commands;
using com.alrania.engine.script.util;
using com.alrania.engine.util;
using com.alrania.engine.windowsystem;

namespace com.alrania.engine.script
{
	public class CommandMapper
	{
		/// <summary>
		/// Static, so each new CommandMapper refills it; propertiesLength must equal the number of
		/// names assigned below, or the fill overruns or leaves null entries.
		/// </summary>
		public static String[] properties;
		public static int propertiesLength = 46;
		
		public StringCommand[] scriptCommands;
		
		private Resources resources;
		private GameObjectManager gameObjectManager;
		
		public CommandMapper(Resources resources, SoundEffectCollection sounds, WindowCollection windowCollection, GameObjectManager gameObjectManager)
		{
			properties = new String[propertiesLength];
			int index = 0;
			
			properties[index++] = "world_pos_x";
			properties[index++] = "world_pos_y";
			properties[index++] = "speed";
			properties[index++] = "facing";
			properties[index++] = "direction";
			properties[index++] = "aim";
			properties[index++] = "animation_mirror_x";
			properties[index++] = "animation_mirror_y";
			properties[index++] = "animation";
			properties[index++] = "forced_jump";
			properties[index++] = "jump";
			properties[index++] = "drop";
			properties[index++] = "event_0";
			properties[index++] = "event_1";
			properties[index++] = "event_2";
			properties[index++] = "event_3";
			properties[index++] = "event_4";
			properties[index++] = "camera_move";
			properties[index++] = "gravity";
			properties[index++] = "var_0";
			properties[index++] = "var_1";
			properties[index++] = "var_2";
			properties[index++] = "var_3";
			properties[index++] = "var_4";
			properties[index++] = "pos_z";
			properties[index++] = "inside_screen";
			properties[index++] = "camera_x";
			properties[index++] = "camera_y";
			properties[index++] = "bkg_collision";
			properties[index++] = "main_x";
			properties[index++] = "main_y";
			properties[index++] = "relative_screen";
			properties[index++] = "alpha";
			properties[index++] = "main_1";
			properties[index++] = "main_2";
			properties[index++] = "main_any";
			properties[index++] = "main_closest";
			properties[index++] = "scale";
			properties[index++] = "shadow_x";
			properties[index++] = "shadow_y";
			properties[index++] = "shadow";
			properties[index++] = "bullet_pattern";
			properties[index++] = "pos_x";
			properties[index++] = "pos_y";
			properties[index++] = "extra_integer";
			properties[index++] = "collision";
					
			// Matching is by containment and the first hit wins, so order matters: "add_random" is
			// listed before "add", which keeps a row containing add_random from being taken as
			// add.
			scriptCommands = new StringCommand[18];
			this.resources = resources;
			this.gameObjectManager = gameObjectManager;
			int command_index = 0;
			scriptCommands[command_index++] = new StringCommand("add_random", new AddRandom());
			scriptCommands[command_index++] = new StringCommand("set", new Set());
			scriptCommands[command_index++] = new StringCommand("add", new Add());
			scriptCommands[command_index++] = new StringCommand("sub", new Sub());
			scriptCommands[command_index++] = new StringCommand("frame", new Frame());
			scriptCommands[command_index++] = new StringCommand("loop", new Loop());
			scriptCommands[command_index++] = new StringCommand("{", new BlockStart());
			scriptCommands[command_index++] = new StringCommand("}", new BlockEnd());
			scriptCommands[command_index++] = new StringCommand("remove", new Remove());
			scriptCommands[command_index++] = new StringCommand("while_equals", new WhileEquals());
			scriptCommands[command_index++] = new StringCommand("if_equals", new IfEquals());
			scriptCommands[command_index++] = new StringCommand("if_greater", new IfGreater());
			scriptCommands[command_index++] = new StringCommand("if_less", new IfLess());
			scriptCommands[command_index++] = new StringCommand("if_distance_less", new IfDistanceToLess());
			scriptCommands[command_index++] = new StringCommand("mul", new Multiplicate());
			scriptCommands[command_index++] = new StringCommand("play_sound", new PlaySound(sounds));
			scriptCommands[command_index++] = new StringCommand("show_window", new ShowWindow(windowCollection));
			scriptCommands[command_index++] = new StringCommand("print", new DebugPrinter());

		}
		
		/// <summary>
		/// The value is built first because getProperty takes it; prepare runs only when a command
		/// matched, and a null command is returned as is.
		/// </summary>
		public CommandPropertyValue translate(String row)
		{
			CommandPropertyValue commandPropertyValue = new CommandPropertyValue();
			commandPropertyValue.command = getCommand(row);
			commandPropertyValue.value = getValue(row);
			commandPropertyValue.property = getProperty(row, commandPropertyValue.value);
			if(commandPropertyValue.command != null) {
				commandPropertyValue.command.prepare(commandPropertyValue.property, commandPropertyValue.value);
			}
			return commandPropertyValue;
		}
		
		/// <summary>
		/// Example: "set speed 2.5" parses the text from the last space as 2.5 and returns a Value.
		/// For "set speed var_0" parsing fails, the row splits into three tokens, and the value
		/// reads property var_0. A row without a space, or one that does not split into exactly
		/// three tokens, gets a property built from the whole row.
		/// </summary>
		private ValueInterface getValue(String row)
		{
			int index = StaticHolder.stringFunctions.getLastIndexOf(" ", row);
			if(index != -1) {
				String valueString = StaticHolder.stringFunctions.getSubstring(index, row);
				float value = resources.parseFloatFromString(valueString);
				if(!resources.wasParsError()) {
					return new Value(value);
				}
			}
			String propertyString = row;
			String[] args = StaticHolder.stringFunctions.split(propertyString, " ");
			if(args.Length != 3) {
				return new ValueAsProperty(new Property(propertyString, new Value(0), gameObjectManager));
			}
			propertyString = args[2];
			
			ValueAsProperty property = new ValueAsProperty(new Property(propertyString, new Value(0), gameObjectManager));
			return property;
		}
		
		/// <summary>
		/// For three-token rows, the known names are scanned in table order and the first one
		/// contained in both the row and the second token wins. A token "shadow_x" therefore
		/// matches shadow_x before the shorter "shadow" later in the table. Unknown three-token
		/// rows keep args[1] as given; two-token rows get a property without a value; anything else
		/// gets an empty name with a null value.
		/// </summary>
		private Property getProperty(String row, ValueInterface value)
		{
			String str = row;			
			String[] args = StaticHolder.stringFunctions.split(str, " ");				
			for(int i = 0; i < propertiesLength; i++) {
				if(StaticHolder.stringFunctions.contains(row, properties[i]) && args.Length == 3) {
					string arg = StaticHolder.stringFunctions.split(str, " ")[1];
					if(StaticHolder.stringFunctions.contains(arg, properties[i])) {
						return new Property(properties[i], value, gameObjectManager);
					}
				}
			}
			if(args.Length == 3) {
				return new Property(args[1], value, gameObjectManager);
			} else if(args.Length == 2) {
				return new Property(args[1]);
			}
			return new Property("", null, gameObjectManager);			
		}
		
		/// <summary>
		/// Returns the first keyword contained anywhere in the row, or null when none is contained.
		/// </summary>
		private ScriptCommand getCommand(String row)
		{
			for(int i = 0; i < scriptCommands.Length; i++){
				if(StaticHolder.stringFunctions.contains(row, scriptCommands[i].commmandName)) {
					return scriptCommands[i].command;
				}
			}
			return null;
		}
	}
}
