using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Lanrolia.FlowFX;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A page as an app writes one: a FlowForm filling the 240x320 screen in one colour.
/// </summary>
public class Page : FlowForm
{
	public Page(string text, Color color)
	{
		Text = text;
		BackColor = color;
		StartPosition = FormStartPosition.Manual;
		Bounds = new Rectangle(0, 0, 240, 320);
	}

	public void PressEscape()
	{
		OnKeyPress(new KeyPressEventArgs((char)27));
	}
}

/// <summary>
/// The app's UI thread: the first FlowForm made is the root, run by Application.Run as an app's
/// Main does. Tests hand work to that thread and wait on it.
/// </summary>
public static class Ui
{
	public static readonly Page Root;
	public static readonly Thread Thread;

	static Ui()
	{
		ManualResetEvent shown = new ManualResetEvent(false);
		Page root = null;
		Thread = new Thread(() =>
		{
			root = new Page("Root", Color.Blue);
			root.Shown += (s, e) => shown.Set();
			Application.Run(root);
		});
		Thread.IsBackground = true;
		Thread.Start();
		Assert.True(shown.WaitOne(10000), "the root form was not shown");
		Root = root;
	}

	public static FlowNavigator Navigator
	{
		get { return Root.FlowNavigator; }
	}

	public static T Run<T>(Func<T> work)
	{
		return (T)Root.Invoke(work);
	}

	public static void Run(Action work)
	{
		Root.Invoke(work);
	}

	/// <summary>
	/// Starts Forward on the UI thread; the event is set when Forward returns, after the page has
	/// closed and the closing swap has run.
	/// </summary>
	public static ManualResetEvent Forward(FlowForm view, Effect effect)
	{
		ManualResetEvent done = new ManualResetEvent(false);
		Root.BeginInvoke((Action)(() =>
		{
			Navigator.Forward(view, effect);
			done.Set();
		}));
		WaitFor(() => view.Visible && Navigator.Current == view);
		return done;
	}

	public static void WaitFor(Func<bool> condition)
	{
		DateTime end = DateTime.Now.AddSeconds(20);
		while (!Run(condition))
		{
			Assert.True(DateTime.Now < end, "timed out");
			Thread.Sleep(20);
		}
	}

	public static void Wait(ManualResetEvent done)
	{
		Assert.True(done.WaitOne(20000), "Forward did not return");
	}
}
