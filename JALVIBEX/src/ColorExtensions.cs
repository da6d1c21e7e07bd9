using UnityEngine;

public static class ColorExtensions
{
    /// <summary>
    /// Returns a hex value from a given Color32
    /// </summary>
    /// <returns>The hex value of the <see cref="UnityEngine.Color32"/>.</returns>
    /// <param name="color">The <see cref="UnityEngine.Color32"/> to get the hex for.</param>
    public static int ToHex (this Color32 color)
    {
        int hex = 0x0;
        // Alpha is dropped: (255,128,0,any) gives 0xFF8000, which is 16744448.
        hex |= color.r << 16 | color.g << 8 | color.b << 0;

        return hex;
    }
    
    /// <summary>
    /// Converts a hex value to an opaque <see cref="UnityEngine.Color32"/>
    /// </summary>
    /// <returns>The <see cref="UnityEngine.Color32"/>.</returns>
    /// <param name="hex">The hex value to convert.</param>
    public static Color32 FromHex (int hex)
    {
        // Only the low 24 bits are read and alpha is always 255, so a round trip loses alpha.
        byte r = (byte)((hex >> 16) & 0xFF);
        byte g = (byte)((hex >> 8) & 0xFF);
        byte b = (byte)((hex >> 0) & 0xFF);

        return new Color32(r, g, b, 255);
    }
}
