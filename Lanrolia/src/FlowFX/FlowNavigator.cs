using System;
using Microsoft.WindowsCE.Forms;
using System.Runtime.InteropServices;
using System.Collections;
using System.Windows.Forms;

namespace Lanrolia.FlowFX {
	/// <summary>
	/// Keeps FlowForms on a stack with the root at the bottom. The top of the stack is Current.
	/// </summary>
	public sealed class FlowNavigator {

		private FlowForm root;
		private Stack stack;

		[DllImport("coredll")]
		private static extern int GetWindowText(IntPtr hWnd, System.Text.StringBuilder sb, int maxCount);

		[DllImport("coredll.dll")]
		private static extern bool IsWindow(IntPtr handle);

		[DllImport("coredll.dll")]
		private static extern bool IsWindowVisible(IntPtr handle);

		[DllImport("coredll")]
		private static extern IntPtr GetForegroundWindow();

		[DllImport("coredll")]
		private static extern IntPtr GetWindow(IntPtr ptr, GW GW);

		public enum GW {
			HWNDFIRST= 0,
			HWNDLAST= 1,
			HWNDNEXT= 2,
			HWNDPREV= 3,
			OWNER= 4,
			CHILD= 5
		} 

		/// <summary>
		/// Creates an instance of the FlowNavigator class.
		/// </summary>
		/// <param name="root">The FlowForm to set as the root.</param>
		public FlowNavigator(FlowForm root) {
			stack= new Stack();
			rootView(root);
		}

		/// <summary>
		/// Sets the root FlowForm.
		/// </summary>
		/// <param name="view">The FlowForm to set as the root.</param>
		private void rootView(FlowForm view) {
			root= view;
			stack.Push(view);
			root.Activated+= new EventHandler(rootActivated);
		}

		/// <summary>
		/// Navigates back to the previous FlowForm.
		/// </summary>
		public void Back() {
			try {
				// The root is never popped, so Back does nothing when only the root remains.
				if (stack.Count > 1) {
					FlowForm form= (FlowForm)stack.Pop();
					form.FlowClose(false);
					Activate();
				}
			} catch (Exception) {
			}
		}

		/// <summary>
		/// Navigates back to the home FlowForm.
		/// </summary>
		private void backHome() {
			try {
				// Pops only one form, not every form down to the root. When only the root is left,
				// it re-activates it instead.
				if (stack.Count > 1) {
					((FlowForm)stack.Pop()).FlowClose(true);
				}
				else {
					Activate();
				}
			} catch (Exception) {
			}
		}

		/// <summary>
		/// Pops the top form without calling FlowClose on it, then activates the new top.
		/// </summary>
		internal void ForceBack() {
			try {
				if (stack.Count > 1) {
					stack.Pop();
					Activate();
				}
			} catch (Exception) {
			}
		}

		/// <summary>
		/// Navigates forward to the specified FlowForm.
		/// </summary>
		/// <param name="view">The FlowForm to navigate to.</param>
		public void Forward(FlowForm view) {
			Forward(view, new NoEffect());
		}

		/// <summary>
		/// Navigates forward to the specified FlowForm using the specified effect.
		/// </summary>
		/// <param name="view">The FlowForm to navigate to.</param>
		/// <param name="effect">The FlowFX.Effect to use to smooth the transition.</param>
		public void Forward(FlowForm view, Effect effect) {
			try {
				MainMenu m = null;
				if (Current != null) {
					m = Current.Menu;
				}

				// last must be read before the push, because after the push Current returns the
				// new view.
				FlowForm last = Current;
				stack.Push(view);

				try {
					effect.Swap(last, Current, true);
				} catch (Exception e){
					System.Windows.Forms.MessageBox.Show(e.Message);
				}

				// The previous form's title is saved and blanked while the new view is shown.
				// Activate restores it from realText.
				last.realText = last.Text;
				last.Text = string.Empty;

				// ShowDialog blocks until the new view closes. Everything below runs after it
				// returns.
				DialogResult r = view.ShowDialog();

				// On Abort the reverse effect is skipped, and backHome pops the view instead.
				if (r != DialogResult.Abort) {
					try {
						effect.Swap(view, Current, false);
					} catch (Exception){
					}
				}

				if (r == DialogResult.Abort) {
					backHome();
				}
			} catch (Exception e) {
				System.Windows.Forms.MessageBox.Show(e.Message);
			}
		}

		/// <summary>
		/// Hides all managed FlowForm instances.
		/// </summary>
		public void HideAll() {
			try {
				// Stack.ToArray returns the top form first, so walking backwards hides the root
				// first and the top form last.
				object[] formList= stack.ToArray();
				for (int i=formList.Length-1; i >= 0; i--) {
					((FlowForm)formList[i]).Hide();
				}
			} catch (Exception) {
			}
		}

		/// <summary>
		/// Navigates back one step towards home, then makes the root FlowForm the active instance.
		/// </summary>
		public FlowForm Home() {
			backHome();
			// The root is activated even when backHome left a deeper form on top. The return value
			// is that top form, not necessarily the root.
			root.Activate();
			return Current;
		}

		/// <summary>
		/// Invokes the specified method on the root FlowForm.
		/// </summary>
		/// <param name="method"></param>
		public void Invoke(EventHandler method) {
			try {
				if (root != null) {
					root.Invoke(method);
				}
			} catch ( System.ObjectDisposedException) {
			}
		}

		/// <summary>
		/// Restores the title that Forward blanked. Failures, such as an empty stack, are
		/// swallowed.
		/// </summary>
		private void Activate() {
			try {
				FlowForm form= Current;
				form.Text= form.realText;
				form.Activate();
			} catch (Exception) {
			}
		}

		private void rootActivated(object src, EventArgs ea) {
			FlowForm form = Current;
			IntPtr handle= GetForegroundWindow();
			// Activates Current only when it is not already the foreground window.
			if (handle != form.Handle) form.Activate();
		}

		/// <summary>
		/// Returns the current FlowForm.
		/// </summary>
		public FlowForm Current {
			get {
				try {
					// Returns null on an empty stack instead of letting Peek throw.
					if (stack.Count == 0) {
						return(null);
					}
					return (FlowForm)stack.Peek();
				} catch (Exception) {
					return null;
				}
			}
		}
	}
}
