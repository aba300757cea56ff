using System.Collections;
using System.Collections.Generic;
using UnityEngine;

#if NETFX_CORE
using  Windows.UI.Core;
using Windows.UI.Xaml.Media.Imaging;
using System.Threading.Tasks;
#else
using ThreadTask = System.Threading.Tasks.Task;
#endif

namespace CielaSpike {
	/// <remarks>
	/// 	Markers for switching threads inside a coroutine.
	///		<para>1. yield return Ninja.JumpBack;</para>
	///		<para>2. yield return Ninja.JumpToUnity;</para>
	/// </remarks>
	public static class Ninja {

		public static readonly System.Object JumpToUnity;
		public static readonly System.Object JumpBack;

		static Ninja(){
			JumpToUnity = new System.Object();
			JumpBack = new System.Object();
		}
	}

	public static class ThreadNinjaMonoBehaviourExtensions {
		/// <summary>
		/// Starts the routine as a task coroutine.
		/// </summary>
		/// <returns>
		/// A <see cref="Coroutine"/>
		/// </returns>
		/// <param name='behaviour'>
		/// Behaviour.
		/// </param>
		/// <param name='routine'>
		/// Routine.
		/// </param>
		public static Coroutine StartCoroutineAsync(this MonoBehaviour behaviour, IEnumerator routine,out Task task) {
			task = new Task (routine);
			return behaviour.StartCoroutine (task);
		}

		public static Coroutine StartCoroutineAsync(this MonoBehaviour behaviour, IEnumerator routine) {
			Task task;
			return behaviour.StartCoroutineAsync (routine, out task);
		}
	}
}
