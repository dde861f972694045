using System;
using System.Drawing;
using System.Windows.Forms;
using Lanrolia.FlowFX;
using Renretro.Threading;

namespace Lanrolia.Example
{
	/// <summary>
	/// The library's example. The main form is the root FlowForm; its button goes Forward to
	/// numbered pages with the effect named on the command line (PfSlideEffect, GdFallEffect, ...).
	/// </summary>
	public class MainForm : FlowForm
	{
		private static Type effectType = typeof(NoEffect);
		private Label clock;
		private Threader threader;

		public MainForm()
		{
			Text = "Lanrolia";
			StartPosition = FormStartPosition.Manual;
			Bounds = new Rectangle(0, 0, 240, 320);
			BackColor = Color.LightSteelBlue;
			Add(this, new Label(), "Platform: " + Device.PlatformType, 10);
			clock = Add(this, new Label(), "", 40);
			Add(this, new Button(), "Forward", 80).Click += delegate { Open(this, 1); };

			// The tick comes on the Threader's own thread; Invoke brings it to the root's.
			threader = new Threader();
			threader.Interval = 1000;
			threader.ThreaderTick += delegate
			{
				FlowNavigator.Invoke(delegate { clock.Text = DateTime.Now.ToLongTimeString(); });
			};
			threader.Enabled = true;
		}

		internal static T Add<T>(Form form, T control, string text, int top) where T : Control
		{
			control.Text = text;
			control.Bounds = new Rectangle(10, top, 220, 30);
			form.Controls.Add(control);
			return control;
		}

		internal static void Open(FlowForm from, int number)
		{
			from.FlowNavigator.Forward(new PageForm(number), (Effect)Activator.CreateInstance(effectType));
		}

		protected override void OnLoad(EventArgs args)
		{
			base.OnLoad(args);
			// The GapiDraw effects open their display on this window.
			GapiDrawEffect.hh = Handle;
		}

		protected override void OnClosed(EventArgs args)
		{
			threader.Enabled = false;
			base.OnClosed(args);
		}

		[STAThread]
		static void Main(string[] args)
		{
			if (args.Length > 0)
				effectType = typeof(Effect).Assembly.GetType("Lanrolia.FlowFX." + args[0], true);
			Application.Run(new MainForm());
		}
	}

	/// <summary>
	/// A numbered page: Escape goes Back, one button goes Forward again and one goes Home.
	/// </summary>
	public class PageForm : FlowForm
	{
		public PageForm(int number)
		{
			Text = "Page " + number;
			StartPosition = FormStartPosition.Manual;
			Bounds = new Rectangle(0, 0, 240, 320);
			BackColor = number % 2 == 1 ? Color.Khaki : Color.PaleGreen;
			KeyPreview = true;
			MainForm.Add(this, new Label(), "Page " + number + " (Escape goes back)", 10);
			MainForm.Add(this, new Button(), "Forward", 40).Click += delegate { MainForm.Open(this, number + 1); };
			MainForm.Add(this, new Button(), "Home", 80).Click += delegate { FlowNavigator.Home(); };
		}
	}
}
