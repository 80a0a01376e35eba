// Stand-in for Unity's Profiler: memory figures from the .NET runtime, and a size estimate per object.
using System;

namespace UnityEngine.Profiling
{
    public static class Profiler
    {
        // Managed bytes in use.
        public static long GetMonoUsedSize()
        {
            return GC.GetTotalMemory(false);
        }

        // Managed heap committed by the GC.
        public static long GetMonoHeapSize()
        {
            return Math.Max(GC.GetGCMemoryInfo().TotalCommittedBytes, GetMonoUsedSize());
        }

        // The process's working set.
        public static long GetTotalReservedMemory()
        {
            return Math.Max(Environment.WorkingSet, GetMonoHeapSize());
        }

        // Committed heap the GC is not using.
        public static long GetTotalUnusedReservedMemory()
        {
            return GetMonoHeapSize() - GetMonoUsedSize();
        }

        public static long GetTotalAllocatedMemory()
        {
            return GetTotalReservedMemory() - GetTotalUnusedReservedMemory();
        }

        // RGBA textures, about 32 bytes a vertex, a small constant for other objects.
        public static int GetRuntimeMemorySize(Object o)
        {
            if (o == null)
            {
                return 0;
            }
            Texture texture = o as Texture;
            if (texture != null)
            {
                return texture.width * texture.height * 4;
            }
            Mesh mesh = o as Mesh;
            if (mesh != null)
            {
                return mesh.vertexCount * 32;
            }
            return 256;
        }
    }
}
