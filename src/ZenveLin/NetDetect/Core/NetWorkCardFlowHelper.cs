using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace ZenveLin.NetDetect.Core
{
	public class NetWorkPerformanceCounter
	{
		private PerformanceCounter performanceCounterSent;
		private PerformanceCounter performanceCounterReceived;

		public NetWorkPerformanceCounter(PerformanceCounter send,PerformanceCounter receive)
		{
			performanceCounterSent = send;
			performanceCounterReceived = receive;
		}
		public float SendRawValue
		{
			get
			{
				try
				{
					if (performanceCounterSent == null)
					{
						return 0.0f;
					}
					// The first NextValue on a rate counter returns 0, so the first sample after
					// start reads as no traffic.
					return performanceCounterSent.NextValue();
				}
				catch (Exception)
				{
					return 0.0f;
				}
			}
		}
		public float ReceiveRawValue
		{
			get
			{
				try
				{
					if (performanceCounterReceived == null)
					{
						return 0.0f;
					}
					return performanceCounterReceived.NextValue();
				}
				catch (Exception)
				{
					return 0.0f;
				}
			}
		}
	}

	public class NetWorkCardFlowHelper
	{
		private static List<NetWorkPerformanceCounter> m_lstPerformanceCounter = new List<NetWorkPerformanceCounter>();

		private static float m_ReceivedFlow = 0.0f;

		private static float m_SentFlow = 0.0f;

		public static float SendFlow
		{
			get
			{
				// The raw value is the bytes/sec sum over all adapters. Scaling by 0.01 turns 5000
				// into 50, which IsOnline compares against MinNetWorkCardFlow.
				return (float)(m_SentFlow * 0.01);
			}
		}

		public static float ReceiveFlow
		{
			get
			{
				return (float)(m_ReceivedFlow * 0.01);
			}
		}

		public static bool IsOnline()
		{
			return SendFlow > BrokenTimeHelper.MinNetWorkCardFlow || ReceiveFlow > BrokenTimeHelper.MinNetWorkCardFlow;
		}

		public static float MaxFlow()
		{
			return SendFlow > ReceiveFlow ? SendFlow : ReceiveFlow;
		}

		/// <summary>
		/// Creates one sent/received counter pair per adapter. A failure skips that adapter or
		/// leaves the list empty, in which case the sampling loop exits at once and both flows stay
		/// 0.
		/// </summary>
		static NetWorkCardFlowHelper()
		{
			try
			{
				PerformanceCounterCategory performanceCounterCategory = new PerformanceCounterCategory("Network Interface");
				string[] instanceNames = performanceCounterCategory.GetInstanceNames();
				foreach (string instanceName in instanceNames)
				{
					try
					{
						PerformanceCounter performanceCounterSent = new PerformanceCounter("Network Interface", "Bytes Sent/sec", instanceName);
						PerformanceCounter performanceCounterReceived = new PerformanceCounter("Network Interface", "Bytes Received/sec", instanceName);
						if (performanceCounterSent == null || performanceCounterReceived == null)
						{
							continue;
						}
						m_lstPerformanceCounter.Add(new NetWorkPerformanceCounter(performanceCounterSent,performanceCounterReceived));

					}
					catch (Exception)
					{

					}
				}
			}
			catch (Exception)
			{
			}
		}

		public static void ThreadRunFlowCheck()
		{
			ThreadHelper.Run(RunFlowCheckInfo);
		}

		private static bool m_isRunning = false;

		private static object m_isRunningLock = new object();

		/// <summary>
		/// The double-checked flag allows only one sampling loop. The flag is never cleared, so
		/// later calls return at once even after the loop has ended.
		/// </summary>
		private static void RunFlowCheckInfo()
		{
			if (m_isRunning)
			{
				return;
			}
			lock(m_isRunningLock)
			{
				if (m_isRunning)
				{
					return;
				}
				else
				{
					m_isRunning = true;
				}
			}

			if (m_lstPerformanceCounter == null || m_lstPerformanceCounter.Count <= 0)
			{
				return;
			}

			// Samples every 2 seconds and stops only when a sample returns false.
			while (true)
			{
				if (false == RunFlowCheckCoreOperation())
				{
					break;
				}

				ThreadHelper.Sleep(2000);
			}
		}

		private static bool RunFlowCheckCoreOperation()
		{
			try
			{
				float vTotalSendRaw = 0.0f;
				float vTotalReceRaw = 0.0f;
				foreach (var item in m_lstPerformanceCounter)
				{
					vTotalSendRaw += item.SendRawValue;
					vTotalReceRaw += item.ReceiveRawValue;
				}

				SetFlowRealValue(vTotalSendRaw, vTotalReceRaw);
				return true;
			}
			catch (Exception)
			{

			}
			return false;
		}

		private static void SetFlowRealValue(float send, float receive)
		{
			m_SentFlow = send;
			m_ReceivedFlow = receive;
		}
	}
}
