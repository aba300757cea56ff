using System;
using System.Collections;
using UnityEngine;
using ThreadTask = System.Threading.Tasks.Task;

namespace CielaSpike {
	/// <summary>
	/// 	A routine run as a coroutine: on Unity's thread at first, on a background thread after
	/// 	<c>yield return Ninja.JumpBack</c>, and on Unity's thread again after
	/// 	<c>yield return Ninja.JumpToUnity</c>, until the routine ends.
	/// </summary>
	public class Task : IEnumerator {

		private IEnumerator routine;
		private ThreadTask background;
		private bool finished;
		private object current;

		public Task(IEnumerator routine) {
			this.routine = routine;
		}

		public object Current {
			get { return current; }
		}

		public bool MoveNext() {
			if (background != null) {
				// Waits a frame at a time until the background part jumps back or ends.
				if (!background.IsCompleted) {
					current = null;
					return true;
				}
				background.Wait();
				background = null;
				if (finished) {
					return false;
				}
			}

			while (routine.MoveNext()) {
				if (routine.Current == Ninja.JumpBack) {
					background = ThreadTask.Run(RunInBackground);
					current = null;
					return true;
				}
				if (routine.Current != Ninja.JumpToUnity) {
					current = routine.Current;
					return true;
				}
			}
			return false;
		}

		private void RunInBackground() {
			while (routine.MoveNext()) {
				if (routine.Current == Ninja.JumpToUnity) {
					return;
				}
			}
			finished = true;
		}

		public void Reset() {
			throw new NotSupportedException();
		}
	}
}
