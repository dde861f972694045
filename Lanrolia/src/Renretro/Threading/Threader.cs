using System.Threading;

namespace Renretro.Threading 
{
	public delegate void ThreaderTickHandler(object sender);

	/// <summary>
	/// Background timer: raises ThreaderTick on a worker thread every Interval milliseconds while
	/// Enabled is true.
	/// </summary>
	public class Threader
	{
		public event ThreaderTickHandler ThreaderTick;
		private bool workerThreadDone = true;
		private AutoResetEvent workerThreadTerminated;
		private Thread worker;
		private int interval;

		public Threader()
		{
			workerThreadTerminated = new AutoResetEvent(false);
		}

		public int Interval
		{
			get
			{
				return interval;
			}
			set
			{
				interval = value;
			}
		}

		/// <summary>
		/// Setting false blocks the caller until the worker exits, which can take up to one sleep
		/// slice, about a second at most. A tick handler that sets it false returns at once, and
		/// the worker exits after the handler.
		/// </summary>
		public bool Enabled
		{
			get
			{
				return !workerThreadDone;
			}
			set
			{
				if (value) 
				{
					if (workerThreadDone)
					{
						workerThreadDone = false;
						// Only one worker runs at a time because a new thread starts only when the
						// previous one has been marked done.
						worker = new Thread(new ThreadStart(MyWorkerThread));
						workerThreadTerminated.Reset();
						worker.Start();
					}
				}
				else
				{
					if (!workerThreadDone)
					{
						workerThreadDone = true;
						if (Thread.CurrentThread != worker)
							workerThreadTerminated.WaitOne();
					}
				}
			}
		}

		private void MyWorkerThread()
		{
			while (!workerThreadDone)
			{
				// Long intervals sleep in one-second slices, the last one the remainder, so that
				// disabling is noticed within a second instead of after the whole interval.
				if (interval > 1000)
				{
					for (int i = 0; i < interval; i += 1000)
					{
						Thread.Sleep(System.Math.Min(1000, interval - i));
						if (workerThreadDone)
						{
							break;
						}
					}
				}
				else
				{
					Thread.Sleep(interval);
				}
				if (workerThreadDone)
				{
					break;
				}
				// Handlers run on the worker thread, not the UI thread.
				if (ThreaderTick != null)
					ThreaderTick(this);
			}
			// Releases the caller waiting in the Enabled setter.
			workerThreadTerminated.Set();
		}
	}
}
