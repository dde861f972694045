/*
 * Event arguments that hold the Exception given to the constructor and return it through
 * Exception.
 */
namespace System.Threading 
{
	public class ThreadExceptionEventArgs : EventArgs
	{
		private Exception ex;
		public ThreadExceptionEventArgs(Exception t)
		{
			ex = t;
		}

		public Exception Exception
		{
			get
			{
				return ex;
			}
		}
	}
}
