/*
 * Converts primitive values to and from bytes in little-endian order whatever the host's byte
 * order, so bytes written on one machine read back the same on another. Writers take
 * System.BitConverter's host-order bytes and pass them through CheckEndianness, which reverses
 * them on a big-endian host. Readers decode in host order, then on a big-endian host undo it with
 * the matching ReverseBytes overload, which re-encodes the value, reverses its bytes and decodes
 * again.
 */
using System;

public static class JALVIBEXBitConverter
{
    // — Writing functions — //
    private static byte[] CheckEndianness( byte[] v )
    {
        // The array is reversed in place and the same instance returned; every caller passes a new
        // array from BitConverter.GetBytes, so no shared data changes.
        if( !BitConverter.IsLittleEndian ) Array.Reverse( v );
        return v;
    }

    /// <summary>
    /// Sizes follow BitConverter: 1 byte for bool; 2 for char, short and ushort; 4 for int, uint
    /// and float; 8 for the rest. GetBytes(1) gives 01 00 00 00 on any host; a big-endian host's 00
    /// 00 00 01 is reversed here.
    /// </summary>
    public static byte[] GetBytes( bool   v ) { return CheckEndianness( BitConverter.GetBytes( v ) ); }
    public static byte[] GetBytes( char   v ) { return CheckEndianness( BitConverter.GetBytes( v ) ); }
    public static byte[] GetBytes( short  v ) { return CheckEndianness( BitConverter.GetBytes( v ) ); }
    public static byte[] GetBytes( ushort v ) { return CheckEndianness( BitConverter.GetBytes( v ) ); }
    public static byte[] GetBytes( int    v ) { return CheckEndianness( BitConverter.GetBytes( v ) ); }
    public static byte[] GetBytes( uint   v ) { return CheckEndianness( BitConverter.GetBytes( v ) ); }
    public static byte[] GetBytes( long   v ) { return CheckEndianness( BitConverter.GetBytes( v ) ); }
    public static byte[] GetBytes( ulong  v ) { return CheckEndianness( BitConverter.GetBytes( v ) ); }
    public static byte[] GetBytes( float  v ) { return CheckEndianness( BitConverter.GetBytes( v ) ); }
    public static byte[] GetBytes( double v ) { return CheckEndianness( BitConverter.GetBytes( v ) ); }


    // — Reading functions — //
    public static bool   ToBoolean( byte[] bytes, int startIndex ) 
    { 
        // A bool is a single byte, so the reversal never changes it.
        bool   value = BitConverter.ToBoolean( bytes, startIndex );
        if( !BitConverter.IsLittleEndian ) value = ReverseBytes( value );
        return value; 
    } 

    public static char   ToChar( byte[] bytes, int startIndex )
    { 
        char   value = BitConverter.ToChar( bytes, startIndex );
        if( !BitConverter.IsLittleEndian ) value = ReverseBytes( value );
        return value; 
    }

    public static short  ToInt16( byte[] bytes, int startIndex )
    { 
        short  value = BitConverter.ToInt16( bytes, startIndex );
        if( !BitConverter.IsLittleEndian ) value = ReverseBytes( value );
        return value; 
    }

    public static ushort ToUInt16( byte[] bytes, int startIndex )
    { 
        ushort value = BitConverter.ToUInt16( bytes, startIndex );
        if( !BitConverter.IsLittleEndian ) value = ReverseBytes( value );
        return value; 
    }

    /// <summary>
    /// On a big-endian host, bytes 01 00 00 00 decode as 16777216, and ReverseBytes turns that into
    /// 1, as a little-endian host reads directly. BitConverter throws if bytes is null or shorter
    /// than startIndex plus 4.
    /// </summary>
    public static int    ToInt32( byte[] bytes, int startIndex )
    { 
        int    value = BitConverter.ToInt32( bytes, startIndex );
        if( !BitConverter.IsLittleEndian ) value = ReverseBytes( value );
        return value; 
    }

    public static uint   ToUInt32( byte[] bytes, int startIndex )
    { 
        uint   value = BitConverter.ToUInt32( bytes, startIndex );
        if( !BitConverter.IsLittleEndian ) value = ReverseBytes( value );
        return value; 
    }

    public static long   ToInt64( byte[] bytes, int startIndex )
    { 
        long   value = BitConverter.ToInt64( bytes, startIndex );
        if( !BitConverter.IsLittleEndian ) value = ReverseBytes( value );
        return value; 
    }

    public static ulong  ToUInt64( byte[] bytes, int startIndex )
    { 
        ulong  value = BitConverter.ToUInt64( bytes, startIndex );
        if( !BitConverter.IsLittleEndian ) value = ReverseBytes( value );
        return value; 
    }

    /// <summary>
    /// The reversal reorders the raw IEEE 754 bit pattern rather than changing the number
    /// arithmetically.
    /// </summary>
    public static float  ToSingle( byte[] bytes, int startIndex )
    { 
        float  value = BitConverter.ToSingle( bytes, startIndex );
        if( !BitConverter.IsLittleEndian ) value = ReverseBytes( value );
        return value; 
    }

    public static double ToDouble( byte[] bytes, int startIndex )
    { 
        double value = BitConverter.ToDouble( bytes, startIndex );
        if( !BitConverter.IsLittleEndian ) value = ReverseBytes( value );
        return value; 
    }

    // — Reversing functions — //
    public static bool   ReverseBytes( bool   val ) { byte[] bytes = BitConverter.GetBytes( val ); Array.Reverse( bytes ); return BitConverter.ToBoolean( bytes, 0 ); }
    /// <summary>
    /// These overloads reverse on any host; the readers call them only when the host is big-endian.
    /// ReverseBytes((ushort)0x1234) returns 0x3412.
    /// </summary>
    public static char   ReverseBytes( char   val ) { byte[] bytes = BitConverter.GetBytes( val ); Array.Reverse( bytes ); return BitConverter.ToChar   ( bytes, 0 ); }
    public static ushort ReverseBytes( ushort val ) { byte[] bytes = BitConverter.GetBytes( val ); Array.Reverse( bytes ); return BitConverter.ToUInt16 ( bytes, 0 ); }
    public static short  ReverseBytes( short  val ) { byte[] bytes = BitConverter.GetBytes( val ); Array.Reverse( bytes ); return BitConverter.ToInt16  ( bytes, 0 ); }
    public static uint   ReverseBytes( uint   val ) { byte[] bytes = BitConverter.GetBytes( val ); Array.Reverse( bytes ); return BitConverter.ToUInt32 ( bytes, 0 ); }
    public static int    ReverseBytes( int    val ) { byte[] bytes = BitConverter.GetBytes( val ); Array.Reverse( bytes ); return BitConverter.ToInt32  ( bytes, 0 ); }
    public static ulong  ReverseBytes( ulong  val ) { byte[] bytes = BitConverter.GetBytes( val ); Array.Reverse( bytes ); return BitConverter.ToUInt64 ( bytes, 0 ); }
    public static long   ReverseBytes( long   val ) { byte[] bytes = BitConverter.GetBytes( val ); Array.Reverse( bytes ); return BitConverter.ToInt64  ( bytes, 0 ); }
    public static float  ReverseBytes( float  val ) { byte[] bytes = BitConverter.GetBytes( val ); Array.Reverse( bytes ); return BitConverter.ToSingle ( bytes, 0 ); }
    public static double ReverseBytes( double val ) { byte[] bytes = BitConverter.GetBytes( val ); Array.Reverse( bytes ); return BitConverter.ToDouble ( bytes, 0 ); }
}
