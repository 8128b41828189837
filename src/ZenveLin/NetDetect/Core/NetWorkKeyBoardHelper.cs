using System;
using System.Runtime.InteropServices;

namespace ZenveLin.NetDetect.Core
{
	public class NetWorkKeyBoardHelper
	{
		[DllImport("user32.dll")]
		private static extern bool GetLastInputInfo(ref LASTINPUTINFO plii);

		public struct LASTINPUTINFO
		{
			[MarshalAs(UnmanagedType.U4)]
			public int cbSize;

			[MarshalAs(UnmanagedType.U4)]
			public uint dwTime;

			public static readonly int SizeOf = Marshal.SizeOf(typeof(LASTINPUTINFO));
		}

		public static uint GetLastInputTime()
		{
			uint returnValue = 0;
			LASTINPUTINFO vLastInputInfo = new LASTINPUTINFO();
			// cbSize must be set before the call, otherwise GetLastInputInfo returns false and the
			// idle time reads as 0.
			vLastInputInfo.cbSize = Marshal.SizeOf(vLastInputInfo);
			vLastInputInfo.dwTime = 0;
			uint vCurrentTick = (uint)Environment.TickCount;
			if (GetLastInputInfo(ref vLastInputInfo))
			{
				uint vLastInputTick = vLastInputInfo.dwTime;
				// Unsigned subtraction wraps, so the difference stays correct after the tick count
				// rolls over. For example, 2500 ms idle returns 2 seconds.
				returnValue = vCurrentTick - vLastInputTick;
			}
			if (returnValue > 0)
			{
				return (returnValue / 1000);
			}
			return 0;
		}
	}
}
