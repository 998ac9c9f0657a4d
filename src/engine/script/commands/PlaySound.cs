/*
 * A script command that plays the sound effect named by the property's text, with arguments 50 and
 * false, and returns false. prepare looks up the same sound ahead of playback.
 */
using com.alrania.engine.audio;
using com.alrania.engine.gameobject;
using com.alrania.engine.script.util;

namespace com.alrania.engine.script.commands
{
	public class PlaySound : ScriptCommand
	{
		private SoundEffectCollection sounds;
		
		public PlaySound(SoundEffectCollection sounds)
		{
			this.sounds = sounds;
		}
		
		public virtual bool doAction(Property property, ValueInterface value, com.alrania.engine.gameobject.GameObject gameObject, ScriptRunner scriptRunner, ScriptHolder scriptHolder)
		{
			sounds.get(property.getText()).play(50, false);
			return false;
		}

		public virtual void prepare(Property property, ValueInterface value)
		{
			sounds.get(property.getText());
		}
	}
}
