namespace WildGlow
{
    internal static class MoteMotion
    {
        // A fixed pseudo-random value in [0, 1) for each integer, the same on every run and machine.
        internal static float Hash(int n)
        {
            unchecked { uint h = (uint)n * 0x9E3779B9u; h ^= h >> 16; h *= 0x85EBCA6Bu; h ^= h >> 13; h *= 0xC2B2AE35u; h ^= h >> 16; return (h >> 8) / 16777216f; }
        }
    }
}
