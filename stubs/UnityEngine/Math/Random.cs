// Stand-in for the engine's Random: a xorshift128 generator of its own. InitState(seed) gives a
// repeatable sequence; without it the sequence is seeded from the clock, as a fresh run would be.
using System;

namespace UnityEngine
{
    public static class Random
    {
        static uint s0, s1, s2, s3;

        static Random() { InitState(Environment.TickCount); }

        public static void InitState(int seed)
        {
            // Spread the seed over the four words (never all zero).
            uint v = (uint)seed;
            s0 = v; s1 = s0 * 1812433253u + 1u; s2 = s1 * 1812433253u + 1u; s3 = s2 * 1812433253u + 1u;
            if ((s0 | s1 | s2 | s3) == 0u) s3 = 1u;
        }

        static uint Next()
        {
            uint t = s0 ^ (s0 << 11);
            s0 = s1; s1 = s2; s2 = s3;
            s3 = s3 ^ (s3 >> 19) ^ t ^ (t >> 8);
            return s3;
        }

        // 0..1, both ends included.
        public static float value => (Next() & 0x7FFFFFu) / 8388607f;

        // min inclusive, max inclusive.
        public static float Range(float min, float max) => min + (max - min) * value;

        // min inclusive, max exclusive; min when they are equal; (max, min] when min is greater.
        public static int Range(int min, int max)
        {
            if (min == max) return min;
            long span = (long)max - min;
            if (span > 0) return (int)(min + (long)(Next() % (ulong)span));
            return (int)(min - (long)(Next() % (ulong)(-span)));
        }
    }
}
