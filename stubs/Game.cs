// A stand-in for the game's own classes, which can't be had here: the biomes that creatures spawn in.
public class Heightmap
{
    [Flags]
    public enum Biome
    {
        Meadows = 1,
        Swamp = 2,
        BlackForest = 8,
        Plains = 16,
        Ocean = 256,
        Mistlands = 512
    }
}
