/*
 * Static helpers for type lookup by name across loaded assemblies, a random pick, and delegate
 * calls that skip null, where the CallOnce forms clear their target before calling it.
 */
using System;

using System.Collections.Generic;


using Object = System.Object;

using Random = UnityEngine.Random;

public static class Util {

	/// <summary>
	/// Returns the first match by full type name in assembly order, or null when no assembly has
	/// it.
	/// </summary>
	static public Type SearchClass(string theClass) {
		Type calc = null;
		foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies()) {
			calc = assembly.GetType(theClass);
			if (calc != null)
				break;
		}
		return calc;
	}

	public static class Random {

		static public T GetRandom<T>(params T[] types) {

			// Fully qualified because inside Util the name Random means this nested class. Range
			// with ints excludes the upper bound, and an empty array makes the index fail.
			return types[UnityEngine.Random.Range(0, types.Length)];

		}

	}

	public static class Action {


		static public void Call(System.Action action) {

			if (action != null) action();

		}

		static public void Call(List<System.Action> actions) {

			if (actions != null)

				foreach (var action in actions) {

					if (action != null)

						action();

				}

		}

		static public void CallOnce(ref System.Action action) {

			if (action != null) {

				var temp = action;

				// Cleared before the call, so a handler that assigns a new delegate keeps it for
				// the next call.
				action = null;

				Call(temp);

			}

		}


		static public void CallOnce(ref List<System.Action> actions) {

			if (actions != null) {

				var temp = new List<System.Action>(actions);

				// Handlers added during the call stay in the list for next time, since only the
				// copy is called.
				actions.Clear();

				Call(temp);

			}

		}


		static public void Call<T>(System.Action<T> action, T value) {

			if (action != null)

				action(value);

		}


		static public void Call<T>(List<System.Action<T>> actions, T value) {

			if (actions != null) {

				foreach (var action in actions) {

					action(value);

				}

			}
		}

		static public void CallOnce<T>(ref System.Action<T> action, T value) {

			if (action != null) {

				System.Action<T> temp = action;

				action = null;

				Call(temp, value);

			}

		}


		static public void CallOnce<T>(ref List<System.Action<T>> actions, T value) {

			if (actions != null) {

				List<System.Action<T>> temp = new System.Collections.Generic.List<System.Action< T >>(actions);

				actions.Clear();

				Call(temp, value);

			}

		}

	}

}
