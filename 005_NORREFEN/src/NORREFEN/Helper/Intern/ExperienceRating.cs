/*
 * Eight score categories, numbered 0 to 7, with SystemScore as the default.
 */
namespace NORREFEN.Helper.Intern
{
    public enum ExperienceRating
    {
        SystemScore,
        MemoryScore,
        CpuScore,
        CpuSubAggScore,
        VideoEncodeScore,
        GraphicsScore,
        GamingScore,
        DiskScore
    }
}
