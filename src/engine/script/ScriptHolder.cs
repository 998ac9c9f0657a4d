/*
 * Holds the run state of one script for one game object and steps it with runOnce. runOnce calls
 * script.run command by command until a command returns true, then leaves the program counter on
 * the following command for the next call. Block commands call blockStart and blockEnd to repeat a
 * section, using start PCs and countdown timers kept per depth. skipNextBlock makes runOnce
 * execute the next block with an empty object and then restore the five variables.
 */
namespace com.alrania.engine.script {
	using com.alrania.engine.gameobject;
	public class ScriptHolder {
		public const int MAX_BLOCK_NESTLING = 10;
		public static com.alrania.engine.script.ScriptRunner emptyScritpRunner;
		public static com.alrania.engine.gameobject.GameObject empty;
		public com.alrania.engine.script.Script script;
		public int programCounter;
		public int[] blockStartsPC;
		public int[] blockStartsTimer;
		public int lastLoopTimeInit;
		/// <summary>
		/// Block depth counters, one per skip level. backToCurrentNestlingIndex picks the active
		/// one, and reset marks unused levels -1. Four slots allow at most three nested
		/// skipNextBlock calls.
		/// </summary>
		private int[] backToCurrentNestling;
		private int backToCurrentNestlingIndex;
		public float variable0;
		public float variable1;
		public float variable2;
		public float variable3;
		public float variable4;
		private float variable0bu;
		private float variable1bu;
		private float variable2bu;
		private float variable3bu;
		private float variable4bu;
		public ScriptHolder() : base() {
			this.backToCurrentNestling = new int[4];
			this.blockStartsPC = new int[com.alrania.engine.script.ScriptHolder.MAX_BLOCK_NESTLING];
			this.blockStartsTimer = new int[com.alrania.engine.script.ScriptHolder.MAX_BLOCK_NESTLING];
			this.reset();
		}
		public void init(com.alrania.engine.script.Script script) {
			this.script = script;
			this.programCounter = 0;
			this.variable0 = 0;
			this.variable1 = 0;
			this.variable2 = 0;
			this.variable3 = 0;
			this.variable4 = 0;
			this.reset();
		}
		public void runOnce(com.alrania.engine.script.ScriptRunner scriptRunner, com.alrania.engine.gameobject.GameObject gameObject) {
			if (this.script == null) {
				return;
			}
			// Commands that return false let the loop continue within the same call; a true return
			// ends this step.
			while (!this.script.run(this.programCounter, scriptRunner, gameObject, this)) {
				this.programCounter++;
				// A pending skip still runs the skipped commands, with empty or emptyScritpRunner,
				// until blockEnd brings the depth at this skip level back to the level below. The
				// variables are restored afterward, so the skipped block leaves them unchanged.
				if (this.backToCurrentNestlingIndex > 0) {
					this.backupVars();
					this.script.run(this.programCounter, scriptRunner, empty, this);
					while (this.backToCurrentNestling[this.backToCurrentNestlingIndex - 1] != this.backToCurrentNestling[this.backToCurrentNestlingIndex]) {
						this.programCounter++;
						this.script.run(this.programCounter, emptyScritpRunner, empty, this);
					}
					this.programCounter++;
					this.backToCurrentNestling[this.backToCurrentNestlingIndex] = -1;
					this.backToCurrentNestlingIndex--;
					this.restoreVars();
				}
			}
			this.programCounter++;
		}
		private void restoreVars() {
			this.variable0 = this.variable0bu;
			this.variable1 = this.variable1bu;
			this.variable2 = this.variable2bu;
			this.variable3 = this.variable3bu;
			this.variable4 = this.variable4bu;
		}
		private void backupVars() {
			this.variable0bu = this.variable0;
			this.variable1bu = this.variable1;
			this.variable2bu = this.variable2;
			this.variable3bu = this.variable3;
			this.variable4bu = this.variable4;
		}
		public void blockStart() {
			this.blockStartsTimer[this.backToCurrentNestling[this.backToCurrentNestlingIndex]] = this.lastLoopTimeInit;
			this.blockStartsPC[this.backToCurrentNestling[this.backToCurrentNestlingIndex]++] = this.programCounter + 1;
		}
		/// <summary>
		/// Example: lastLoopTimeInit 3 gives timers 2, 1 and 0 on successive ends, so the body runs
		/// three times; with 0 it runs once. Jumping to start minus one works because runOnce
		/// increments the counter after the command, and incrementing the depth again re-enters the
		/// block.
		/// </summary>
		public void blockEnd() {
			this.blockStartsTimer[--this.backToCurrentNestling[this.backToCurrentNestlingIndex]]--;
			if (this.blockStartsTimer[this.backToCurrentNestling[this.backToCurrentNestlingIndex]] > 0) {
				this.programCounter = this.blockStartsPC[this.backToCurrentNestling[this.backToCurrentNestlingIndex]++] - 1;
			} else {
				if (this.blockStartsTimer[this.backToCurrentNestling[this.backToCurrentNestlingIndex]] < -1) {
					this.programCounter = this.blockStartsPC[this.backToCurrentNestling[this.backToCurrentNestlingIndex]] - 3;
				}
			}
		}
		public void reset() {
			this.programCounter = 0;
			this.backToCurrentNestlingIndex = 0;
			this.backToCurrentNestling[0] = 0;
			this.backToCurrentNestling[1] = -1;
			this.backToCurrentNestling[2] = -1;
			this.backToCurrentNestling[3] = -1;
			this.lastLoopTimeInit = 0;
		}
		public void skipNextBlock(ScriptRunner scriptRunner) {
			this.backToCurrentNestlingIndex++;
			this.backToCurrentNestling[this.backToCurrentNestlingIndex] = this.backToCurrentNestling[this.backToCurrentNestlingIndex - 1];
		}
	}
}
