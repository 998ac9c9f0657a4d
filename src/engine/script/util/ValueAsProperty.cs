/*
 * Read-only adapter that lets a Property be used wherever a ValueInterface is expected. Each
 * getter asks the property to fill one reusable Value for the given object, holder and runner,
 * then converts that Value; the setters do nothing.
 */
namespace com.alrania.engine.script.util {
	using com.alrania.engine.gameobject;
	using com.alrania.engine.script;
	public class ValueAsProperty : ValueInterface {
		private Value v;
		private Property property;
		public ValueAsProperty(Property property) : base() {
			this.property = property;
			// This scratch value is overwritten on every read, so each call reflects the
			// property's state at that moment.
			this.v = new Value(-1);
		}
		public float getFloatValue(com.alrania.engine.gameobject.GameObject gameObject, com.alrania.engine.script.ScriptHolder scriptHolder, com.alrania.engine.script.ScriptRunner scriptRunner) {
			this.property.get(this.v, gameObject, scriptHolder, scriptRunner);
			return this.v.getFloatValue(gameObject, scriptHolder, scriptRunner);
		}
		public void setFloatValue(float floatValue) {
			// Can't set
		}
		public int getIntValue(com.alrania.engine.gameobject.GameObject gameObject, com.alrania.engine.script.ScriptHolder scriptHolder, com.alrania.engine.script.ScriptRunner scriptRunner) {
			this.property.get(this.v, gameObject, scriptHolder, scriptRunner);
			return this.v.getIntValue(gameObject, scriptHolder, scriptRunner);
		}
		public void setIntValue(int intValue) {
			// Can't set
		}
		public bool asBooleanValue(com.alrania.engine.gameobject.GameObject gameObject, com.alrania.engine.script.ScriptHolder scriptHolder, com.alrania.engine.script.ScriptRunner scriptRunner) {
			this.property.get(this.v, gameObject, scriptHolder, scriptRunner);
			return this.v.asBooleanValue(gameObject, scriptHolder, scriptRunner);
		}
		public void setBooleanValue(bool booleanValue) {
			// Can't set
		}
	}
}
