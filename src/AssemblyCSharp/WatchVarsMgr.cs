/*
 * Publishes frame-rate and memory readings to the debug console's watch table. The constructor
 * registers each watch object with DebugConsole.Instance once, under the name it was built with.
 * After that, Update is called each frame with the elapsed time. On frames whose count is a
 * multiple of _Interval, it refreshes the smoothed FPS value and the five memory strings, which
 * the console reads back through the registered objects.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	class WatchVarsMgr : Singleton<WatchVarsMgr>
	{
		const float _MBSize = 1024 * 1024;
		int _Interval = 10;
        float DeltaTime = 0.0f;

		//FPS
		WatchInt _FPS = new WatchInt("FPS");
		float time = 0.0f;
		//CPU
		WatchInt _CPU = new WatchInt("CPU");

		WatchString _TotalMemory = new WatchString("TotalMemory");
        WatchString _TotalReservedMemory = new WatchString("TotalReservedMemory");
        WatchString _TotalUnusedReservedMemory = new WatchString("TotalUnusedReservedMemory");
        WatchString _MonoHeapSize = new WatchString("MonoHeapSize");
        WatchString _MonoUsedSize = new WatchString("MonoUsedSize");

		public WatchVarsMgr()
		{
			DebugConsole.Instance.AddWatchVarToTable("FPS", _FPS);
			DebugConsole.Instance.AddWatchVarToTable("CPU", _CPU);
			DebugConsole.Instance.AddWatchVarToTable("TotalMemory", _TotalMemory);
            DebugConsole.Instance.AddWatchVarToTable("TotalReservedMemory", _TotalReservedMemory);
            DebugConsole.Instance.AddWatchVarToTable("TotalUnusedReservedMemory", _TotalUnusedReservedMemory);
            DebugConsole.Instance.AddWatchVarToTable("MonoHeapSize", _MonoHeapSize);
            DebugConsole.Instance.AddWatchVarToTable("MonoUsedSize", _MonoUsedSize);
        }


		public void Update(float fElapsed)
		{
			// With _Interval at 10, the readings change only on frames 10, 20, 30 and so on.
			if(Time.frameCount % _Interval == 0)
			{
				Update_FPS(fElapsed);
				Update_CPU(fElapsed);
				Update_Mem(fElapsed);
			}
		}

		void Update_FPS(float fElapsed)
		{
            // The guard keeps DeltaTime positive, so the division below never divides by zero.
            if (fElapsed > 0.0f)
            {
                // Moves the average 10% of the way toward the sampled frame time. For example,
                // 0.02 with 0.01 elapsed becomes 0.019, and 1 / 0.019 = 52.6 is truncated to 52.
                DeltaTime += (fElapsed - DeltaTime) * 0.1f;
                _FPS.Value = (int)(1 / DeltaTime);
            }
		}

		void Update_CPU(float fElapsed)
		{
			time += fElapsed;
			if(time > 1.0f)
			{

			}
		}

		void Update_Mem(float fElapsed)
		{
            // Bytes are divided by 1048576 and shown with two decimals, so 52428800 bytes reads
            // "50.00".
            _TotalMemory.Value = string.Format("{0:N2}", UnityEngine.Profiling.Profiler.GetTotalAllocatedMemory() / _MBSize) ;
            _TotalReservedMemory.Value = string.Format("{0:N2}", UnityEngine.Profiling.Profiler.GetTotalReservedMemory() / _MBSize);
            _TotalUnusedReservedMemory.Value = string.Format("{0:N2}", UnityEngine.Profiling.Profiler.GetTotalUnusedReservedMemory() / _MBSize);
            _MonoHeapSize.Value = string.Format("{0:N2}", UnityEngine.Profiling.Profiler.GetMonoHeapSize() / _MBSize);
            _MonoUsedSize.Value = string.Format("{0:N2}", UnityEngine.Profiling.Profiler.GetMonoUsedSize() / _MBSize);
        }
	}
}
