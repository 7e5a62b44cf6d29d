/*
 * Pumps the current thread's WPF dispatcher queue and then returns. DoEvents queues ExitFrames at
 * Background priority and pushes a nested frame; when the dispatcher reaches that callback it sets
 * the frame's Continue to false, which ends the nested loop.
 */
using LoggerLibrary;
using System;
using System.Security.Permissions;
using System.Windows.Threading;

namespace GarsaNex.LanteTro.PDF.UI
{
	public static class DispatcherHelper
	{
		[SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.UnmanagedCode)]
		public static void DoEvents()
		{
			ActionLogger.GetInstance.Log("CommonLook Editor", "DispatcherHelper", "DoEvents", "Begin");
			DispatcherFrame dispatcherFrame = new DispatcherFrame();
			// Background ranks below input and render priorities, so queued work of higher
			// priority runs before the frame is told to stop.
			Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, (DispatcherOperationCallback)ExitFrames, dispatcherFrame);
			try
			{
				// Blocks in a nested message loop until ExitFrames runs. PushFrame can throw
				// InvalidOperationException, for example while dispatcher processing is suspended;
				// that exception is swallowed and DoEvents simply returns.
				Dispatcher.PushFrame(dispatcherFrame);
			}
			catch (InvalidOperationException)
			{
			}
			ActionLogger.GetInstance.Log("CommonLook Editor", "DispatcherHelper", "DoEvents", "Finish");
		}

		private static object ExitFrames(object frame)
		{
			ActionLogger.GetInstance.Log("CommonLook Editor", "DispatcherHelper", "ExitFrames", "Begin");
			((DispatcherFrame)frame).Continue = false;
			ActionLogger.GetInstance.Log("CommonLook Editor", "DispatcherHelper", "ExitFrames", "Finish");
			return null;
		}
	}
}
