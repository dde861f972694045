/*
 * Checks that FlowNavigator shows pages over the root and unwinds them on Escape, Home, Close and
 * Back, restoring the root's title. It also checks that HideAll hides every form, that Invoke runs
 * on the root's thread, and that Threader ticks on a worker and stops when disabled.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using Lanrolia.FlowFX;
using Renretro.Threading;
using Xunit;

public class NavigationTests
{
	[Fact]
	public void ForwardShowsThePageAndEscapeGoesBack()
	{
		Page page = Ui.Run(() => new Page("One", Color.Red));
		// A page uses the root's navigator.
		Assert.Same(Ui.Navigator, page.FlowNavigator);
		ManualResetEvent done = Ui.Forward(page, new NoEffect());
		// The root's title is blank while a page is shown.
		Assert.Equal("", Ui.Run(() => Ui.Root.Text));

		Ui.Run(page.PressEscape);
		Ui.Wait(done);
		Assert.Same(Ui.Root, Ui.Navigator.Current);
		Assert.Equal("Root", Ui.Run(() => Ui.Root.Text));
		// Going back hides the page and puts "Root" back as the root's title.
		Assert.False(Ui.Run(() => page.Visible));
	}

	[Fact]
	public void HomeUnwindsEveryPage()
	{
		Page one = Ui.Run(() => new Page("One", Color.Red));
		Page two = Ui.Run(() => new Page("Two", Color.Lime));
		ManualResetEvent oneDone = Ui.Forward(one, new NoEffect());
		// Two's Forward starts while one's has not yet returned.
		ManualResetEvent twoDone = Ui.Forward(two, new NoEffect());
		Assert.Equal("", Ui.Run(() => one.Text));

		Ui.Run(() => Ui.Navigator.Home());
		// Two's Forward returns first, then one's.
		Ui.Wait(twoDone);
		Ui.Wait(oneDone);
		Assert.Same(Ui.Root, Ui.Navigator.Current);
		Assert.Equal("Root", Ui.Run(() => Ui.Root.Text));
		Assert.False(Ui.Run(() => one.Visible || two.Visible));
	}

	[Fact]
	public void ClosingAPageItselfPopsIt()
	{
		Page page = Ui.Run(() => new Page("One", Color.Red));
		ManualResetEvent done = Ui.Forward(page, new NoEffect());
		// Closing the page directly also makes its Forward return.
		Ui.Run(page.Close);
		Ui.Wait(done);
		Assert.Same(Ui.Root, Ui.Navigator.Current);
		Assert.Equal("Root", Ui.Run(() => Ui.Root.Text));
	}

	[Fact]
	public void BackAtTheRootStaysThere()
	{
		// Back with no page open leaves the root current and visible.
		Ui.Run(() => Ui.Navigator.Back());
		Assert.Same(Ui.Root, Ui.Navigator.Current);
		Assert.True(Ui.Run(() => Ui.Root.Visible));
	}

	[Fact]
	public void HideAllHidesEveryPage()
	{
		Page page = Ui.Run(() => new Page("One", Color.Red));
		ManualResetEvent done = Ui.Forward(page, new NoEffect());
		Ui.Run(() => Ui.Navigator.HideAll());
		// HideAll hides the root as well as the page.
		Assert.False(Ui.Run(() => page.Visible || Ui.Root.Visible));

		// Back still unwinds the hidden page, and the root has to be shown again by hand.
		Ui.Run(() => Ui.Navigator.Back());
		Ui.Wait(done);
		Ui.Run(Ui.Root.Show);
		Assert.Same(Ui.Root, Ui.Navigator.Current);
	}

	[Fact]
	public void InvokeRunsOnTheRootsThread()
	{
		Thread ran = null;
		// Invoke is called from the test thread, and ran is read right after it returns.
		Ui.Navigator.Invoke((sender, e) => ran = Thread.CurrentThread);
		Assert.Same(Ui.Thread, ran);
	}

	[Fact]
	public void ThreaderTicksOnItsWorkerUntilDisabled()
	{
		Threader threader = new Threader();
		threader.Interval = 20;
		int ticks = 0;
		Thread worker = null;
		// The count uses Interlocked because the ticks arrive on the worker thread.
		threader.ThreaderTick += sender => { worker = Thread.CurrentThread; Interlocked.Increment(ref ticks); };
		threader.Enabled = true;
		Thread.Sleep(300);
		threader.Enabled = false;
		int stopped = ticks;
		Thread.Sleep(100);

		// 300 ms at 20 ms intervals must give at least three ticks.
		Assert.True(stopped >= 3, "ticks: " + stopped);
		Assert.NotSame(Thread.CurrentThread, worker);
		Assert.False(threader.Enabled);
		// No tick may arrive once Enabled has been set to false.
		Assert.Equal(stopped, ticks);

		// A long interval is slept in one-second slices, so disabling returns within about one.
		threader.Interval = 60000;
		threader.Enabled = true;
		Stopwatch watch = Stopwatch.StartNew();
		threader.Enabled = false;
		// Stopping must not wait out the full 60-second interval.
		Assert.True(watch.ElapsedMilliseconds < 3000, "took " + watch.ElapsedMilliseconds);
		Assert.Equal(stopped, ticks);

		// A handler may turn the Threader off from its own worker.
		ManualResetEvent returned = new ManualResetEvent(false);
		threader.Interval = 20;
		// This handler is added to the counting one, which keeps running.
		threader.ThreaderTick += sender => { threader.Enabled = false; returned.Set(); };
		threader.Enabled = true;
		// Three seconds are allowed for the tick to turn the Threader off.
		Assert.True(returned.WaitOne(3000), "turning it off from a tick did not return");
		Assert.False(threader.Enabled);
	}
}
