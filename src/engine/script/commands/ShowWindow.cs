/*
 * Script command that shows the window named by the property's text in the window collection. It
 * returns false, so ScriptHolder.runOnce goes straight on to the next command in the same step;
 * prepare has nothing to precompute.
 */
namespace com.alrania.engine.script.commands {
	using com.alrania.engine.gameobject;
	using com.alrania.engine.script.util;
	using com.alrania.engine.windowsystem;
	public class ShowWindow : ScriptCommand {
		private com.alrania.engine.windowsystem.WindowCollection windowCollection;
		public ShowWindow(com.alrania.engine.windowsystem.WindowCollection windowCollection) : base() {
			this.windowCollection = windowCollection;
		}
		public bool doAction(com.alrania.engine.script.util.Property property, com.alrania.engine.script.util.ValueInterface value, com.alrania.engine.gameobject.GameObject gameObject, com.alrania.engine.script.ScriptRunner scriptRunner, com.alrania.engine.script.ScriptHolder scriptHolder) {
			this.windowCollection.showWindow(property.getText(), true);
			return false;
		}
		public void prepare(com.alrania.engine.script.util.Property property, com.alrania.engine.script.util.ValueInterface value) {
		}
	}
}
