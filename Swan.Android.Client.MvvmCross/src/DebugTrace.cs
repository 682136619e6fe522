/*
 * IMvxTrace implementation whose three Trace overloads all have empty bodies, so any MvvmCross
 * trace output routed to it is discarded.
 */
using System;
using Cirrious.CrossCore.Platform;

namespace Swan.Android.Client.MvvmCross
{
	public class DebugTrace
		: IMvxTrace
	{
		public void Trace(MvxTraceLevel level, string tag, Func<string> message)
		{
		}

		public void Trace(MvxTraceLevel level, string tag, string message)
		{
		}

		public void Trace(MvxTraceLevel level, string tag, string message, params object[] args)
		{
		}
	}
}
