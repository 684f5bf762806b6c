/*
 * Polls a shared socket message flag a configured number of times, sleeping between checks, then
 * hands a result list to the caller's handler.
 */
using System;
using System.Collections.Generic;
using MILELOR.Common;
using log4net;

namespace MILELOR.MainFrame
{
	public class ServiceCommon
	{
		private static readonly ILog logger = LogManager.GetLogger(typeof(xfrmMain));

		public static bool DatabaseLock = false;

		public static readonly int ThreadPollingMilliSeconds = Convert.ToInt32(ConfigHelper.ConfigGetValue("ThreadPollingMilliSeconds", ConfigHelper.ConfigType.Application));

		public static readonly int ThreadPollingTimes = Convert.ToInt32(ConfigHelper.ConfigGetValue("ThreadPollingTimes", ConfigHelper.ConfigType.Application));

		public static void Start<T>(Action<List<T>> handle) where T : class, new()
		{
			int attempt = 0;
			// With a setting of 3 attempts at 500 ms, waiting lasts at most about 1.5 s; zero or
			// negative attempts skip straight to the null handler call.
			while (attempt < ThreadPollingTimes)
			{
				attempt++;
				if (!SocketCommon.CurrentTaskSocketMessage.async)
				{
					logger.InfoFormat("第{0}次尝试", attempt);
					System.Threading.Thread.Sleep(ThreadPollingMilliSeconds);
				}
				else
				{
					// The handler gets a fresh, empty list only when the async flag turned true
					// during polling.
					handle(new List<T>());
					return;
				}
			}
			// A null list tells the handler that every attempt passed without the flag becoming
			// true.
			handle(null);
		}
	}
}
