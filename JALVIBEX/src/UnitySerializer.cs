using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// This class is a way to make sure that data is serialized properly.
/// The reason why we made this is because Type.GetType() does not work on iOS/ similar restricted platforms.
/// As a result, we have this to make sure that things are serialized and deserialized properly every time.
///
/// Usage:
/// Use an instance of this class as a storage container for data you wish to convert between a string and its actual representation of data.
/// Every Deserialize() call goes through the data in the same order you called Serialize(), unless you specify the optional parameter of an index to start at.
///
/// Hierarchy recommendations:
/// If you have a class or struct, we recommend having a Serialize(UnitySerializer a_UnitySerializer) function, which allows multiple classes to exist together
/// and serialize data together without contention.
/// e.g. UnitySerializer us = new UnitySerializer(); structISwantToStore.Serialize(us); us.ToString(); //to get the string.
/// e.g. UnitySerializer us = new UnitySerializer(string); us.Deserialize(structITookOut);
///
/// NOTE: It is completely fine to serialize multiple objects in the same UnitySerializer instance. (e.g. Color32 , use us.ToString() and set the result of that to the result of the next thing you serialize.)
/// This works as long as the deserialization occurs in the same order as the serialization.
/// Using our Serialize(ClassType) function as a convenience is recommended.
/// </summary>
public class UnitySerializer
{

    /// <summary>
    /// Built from m_ByteStream on demand by the ByteArray getter; a null here means no snapshot has
    /// been taken yet.
    /// </summary>
    private byte[] m_ByteArray; //need to know if it is null or not, so use the property
    private int m_Index;
    private List<byte> m_ByteStream = new List<byte>();

    /// <summary>
    /// Constructor for serializing
    /// </summary>
    public UnitySerializer()
    {
    }

    /// <summary>
    /// Constructor for deserializing
    /// </summary>
    /// <param name="a_ByteArray"></param>
    /// <param name="a_StartingIndex">Optional starting index parameter. If you need to start at 1 for some reason.</param>
    public UnitySerializer(byte[] a_ByteArray, int a_StartingIndex = 0)
    {
        m_ByteArray = a_ByteArray;
        // The list copy lets GetRange and further Serialize calls work on deserialized data as
        // well.
        m_ByteStream = new List<byte>(m_ByteArray);
        m_Index = a_StartingIndex;
    }

    /// <summary>
    /// Constructor for deserializing
    /// </summary>
    /// <param name="a_ByteArrayAsString"></param>
    /// <param name="a_StartingIndex">Optional starting index parameter. If you need to start at 1 for some reason.</param>
    public UnitySerializer(string a_ByteArrayAsString, int a_StartingIndex = 0)
    {

        // Null or empty text gives an empty buffer instead of an exception, so any read past index
        // 0 fails at that read rather than here.
        if (!string.IsNullOrEmpty(a_ByteArrayAsString))
        {
            m_ByteArray = Convert.FromBase64String (a_ByteArrayAsString);
        }
        else
        {
            m_ByteArray = new byte[0];
        }
        m_ByteStream = new List<byte>(m_ByteArray);
        m_Index = a_StartingIndex;
    }

    public byte[] ByteArray
    {
        get
        {
	        // The snapshot is rebuilt only when the stream length has changed since the last call.
	        // A Serialize between reads that appends bytes therefore shows up in the next read.
	        if( m_ByteArray == null || m_ByteStream.Count != m_ByteArray.Length )
	        {
		        m_ByteArray = m_ByteStream.ToArray();
	        }
            return m_ByteArray;
        }
    }

    public int Index
    {
        get
        {
            return m_Index;
        }
        set
        {
            m_Index = value;
        }
    }

    public string ByteArrayAsString
    {
        get
        {
            return Convert.ToBase64String (ByteArray);
        }
    }

    /// <summary>
    /// JALVIBEXBitConverter.ToDouble
    /// </summary>
    public void Serialize(double d)
    {
        m_ByteStream.AddRange(JALVIBEXBitConverter.GetBytes(d));
    }
    public double DeserializeDouble()
    {
        // Reads always go through ByteArray, which copies the whole stream again after every
        // append. Interleaving writes and reads costs a full copy each time.
        double d = JALVIBEXBitConverter.ToDouble(ByteArray, m_Index);
        m_Index += 8;
        return d;
    }

    /// <summary>
    /// JALVIBEXBitConverter.ToBool
    /// </summary>
    public void Serialize(bool b)
    {
        m_ByteStream.AddRange(JALVIBEXBitConverter.GetBytes(b));
    }
    public bool DeserializeBool()
    {
        bool b = JALVIBEXBitConverter.ToBoolean(ByteArray, m_Index);
        m_Index += 1;
        return b;
    }

    public void Serialize(Vector2 v)
    {
        Serialize(v.x);
        Serialize(v.y);
    }
    public Vector2 DeserializeVector2()
    {
		return new Vector2 ()
		{ x = DeserializeFloat (),
			y = DeserializeFloat ()
		};
    }

    public void Serialize(Vector3 v)
    {
        Serialize(v.x);
        Serialize(v.y);
        Serialize(v.z);
    }
    public Vector3 DeserializeVector3()
    {
		return new Vector3 ()
		{ x = DeserializeFloat (),
			y = DeserializeFloat (),
			z = DeserializeFloat ()
		};
    }

    /// <summary>
    /// Use this for serializing a type.
    /// </summary>
    public void Serialize(Type t)
    {
        string typeName = t.AssemblyQualifiedName;
        Serialize(typeName);
    }
    public Type DeserializeType()
    {
        string typeName = DeserializeString();
        // Type.GetType returns null for a name it cannot resolve, so callers must handle a null
        // Type.
        Type t = Type.GetType(typeName);
        return t;
    }

    /// <summary>
    /// Null is written as length 0, so it reads back as an empty string.
    /// </summary>
    public void Serialize(string s)
    {
        if (s == null)
        {
            s = string.Empty;
        }

        // Layout is a 4-byte length followed by the UTF-8 bytes; "abc" takes 4 + 3 = 7 bytes.
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(s);
        Serialize(bytes.Length);
        m_ByteStream.AddRange(bytes);
    }
    public string DeserializeString()
    {
        int length = DeserializeInt();

        string s = System.Text.Encoding.UTF8.GetString(ByteArray, m_Index, length);
        m_Index += length;

        return s;
    }

    public void Serialize(byte[] b)
    {
        if (b == null)
        {
            // A length of -1 marks null, so null and an empty array stay distinct on the way back.
            Serialize(-1);
        }
        else
        {
            Serialize(b.Length);
            m_ByteStream.AddRange(b);
        }
    }

    /// <summary>
    /// NOTE: The array will not be a clone of the existing array in the UnitySerializer. It will simply use the existing array
    /// if it does not need to parse the given array.
    /// </summary>
    public byte[] DeserializeByteArray()
    {
        // At or past the end, the whole buffer is returned, not a copy and not null. A reader that
        // hits the end gets every byte instead of a failure.
        if (m_Index >= ByteArray.Length)
        {
            //We have run out of things to parse.
            return ByteArray;
        }

        int length = DeserializeInt();
        if (length == -1)
        {
            return null;
        }

        byte[] bytes = new byte[length];
        for (int i = 0; i < length; i++)
        {
            bytes[i] = ByteArray[m_Index];
            m_Index++;
        }

        return bytes;
    }

	/// <summary>
	/// Layout is a 4-byte bit count (-1 for null), then the bits packed eight per byte, lowest bit
	/// first. For example, 10 bits take 4 + 2 = 6 bytes.
	/// </summary>
	public void Serialize( System.Collections.BitArray ba )
	{
		if( ba == null )
		{
			// This uses System.BitConverter while the rest of the class uses JALVIBEXBitConverter.
			// DeserializeBitArray reads with the same converter, so the two must change together.
			m_ByteStream.AddRange( BitConverter.GetBytes( -1 ) );
		}
		else
		{
			m_ByteStream.AddRange( BitConverter.GetBytes( ba.Length ) );
			if( ba.Length > 0 )
			{
				// Rounds up to whole bytes: 10 bits give 10/8 = 1, plus 1 for the remainder, so 2
				// bytes.
				int byteArrayLength = ba.Length / 8;
				if( ba.Length % 8 > 0 )
				{
					byteArrayLength += 1;
				}

				byte[] byteArray = new byte[ byteArrayLength ];
				for( int i = 0; i < ba.Length; i++ )
				{
					if( ba[i] == true )
					{
						int byteIndex = i / 8;
						int subIndex = i % 8;
						byteArray[byteIndex] |= (byte)(1 << subIndex );
					}
				}
				m_ByteStream.AddRange( byteArray );
			}
		}
	}

	public System.Collections.BitArray DeserializeBitArray()
	{
		int length = BitConverter.ToInt32( ByteArray, m_Index );
		m_Index += 4;

		if( length == -1 )
		{
			return null;
		}

		int byteArrayLength = length / 8;
		if( length % 8 > 0 )
		{
			byteArrayLength += 1;
		}

		System.Collections.BitArray ba = new System.Collections.BitArray( length );
		if( length > 0 )
		{
			// Reads from m_ByteStream, not ByteArray; both hold the same bytes once ByteArray has
			// been refreshed.
			byte[] byteArray = m_ByteStream.GetRange( m_Index, byteArrayLength ).ToArray();
			ba.SetAll( false );

			for( int i = 0; i < length; i++ )
			{
				int byteIndex = i / 8;
				int subIndex = i % 8;
				if( (( byteArray[ byteIndex ] >> subIndex ) & ( 1 )) > 0 )
				{
					ba[i] = true;
				}
			}
		}
		// Advances past the packed bytes even for a length of 0, where byteArrayLength is 0.
		m_Index += byteArrayLength;

		return ba;
	}

    public void Serialize(byte b)
    {
        m_ByteStream.Add(b);
    }
    public byte DeserializeByte()
    {
        byte b = ByteArray[m_Index];
        m_Index++;
        return b;
    }

	/// <summary>
	/// Please call this method Serialize().
	/// </summary>
	public void Serialize(DateTime datetime)
	{
		// ToBinary keeps the DateTimeKind along with the ticks, so FromBinary restores both.
		Serialize (datetime.ToBinary());
	}

	/// <summary>
	/// Please call this method DeserializeDateTime().
	/// </summary>
	public DateTime DeserializeDateTime()
	{
		long ticks = DeserializeLong ();
		DateTime dt = DateTime.FromBinary (ticks);
		return dt;
	}

	/// <summary>
	/// Serializes a DateTime as a double. This is inprecise and should not be used unless specifically wanted to convert to and from a DateTime and a double.
	/// Use Serialize(DateTime) instead.
	/// </summary>
	[Obsolete ("Please use Serialize(DateTime) function instead.")]
	public void SerializeDateTimeOADate(DateTime datetime)
	{
		Serialize (datetime.ToOADate());
	}

	/// <summary>
	/// Deserializes a DateTime as a double. This is inprecise and should not be used unless specifically wanted to convert to and from a DateTime and a double.
	/// Use DeserializeDateTime() instead.
	/// </summary>
	[Obsolete ("Please use DeserializeDateTime() function instead.")]
	public DateTime DeserializeDateTimeOADate()
	{
		double doubleDateTime = DeserializeDouble();
		return DateTime.FromOADate(doubleDateTime);
	}

	public void Serialize(Quaternion q)
    {
        Serialize(q.x);
        Serialize(q.y);
        Serialize(q.z);
        Serialize(q.w);
    }
    public Quaternion DeserializeQuaternion()
    {
        return new Quaternion()
        { x = DeserializeFloat(),
            y = DeserializeFloat(),
            z = DeserializeFloat(),
            w = DeserializeFloat()
        };
    }

    /// <summary>
    /// JALVIBEXBitConverter.ToSingle
    /// </summary>
    public void Serialize(float f)
    {
        m_ByteStream.AddRange(JALVIBEXBitConverter.GetBytes(f));
    }
    public float DeserializeFloat()
    {
        float f = JALVIBEXBitConverter.ToSingle(ByteArray, m_Index);
        m_Index += 4;
        return f;
    }

    /// <summary>
    /// JALVIBEXBitConverter.ToInt32
    /// </summary>
    public void Serialize(int i)
    {
        m_ByteStream.AddRange(JALVIBEXBitConverter.GetBytes(i));
    }
    public int DeserializeInt()
    {
        int i = JALVIBEXBitConverter.ToInt32(ByteArray, m_Index);
        m_Index += 4;
        return i;
    }

    //Short
    public void Serialize(short s)
    {
        m_ByteStream.AddRange(JALVIBEXBitConverter.GetBytes(s));
    }

    public short DeserializeShort()
    {
        short s = JALVIBEXBitConverter.ToInt16(ByteArray, m_Index);
        m_Index += 2;
        return s;
    }

    //UShort
    public void Serialize(ushort us)
    {
        m_ByteStream.AddRange(JALVIBEXBitConverter.GetBytes(us));
    }

    public ushort DeserializeUshort()
    {
        ushort us = JALVIBEXBitConverter.ToUInt16(ByteArray, m_Index);
        m_Index += 2;
        return us;
    }

	/// <summary>
	/// Serializes an int as a single byte.
	/// </summary>
	/// <param name="i">Must be between 0 and 255.</param>
	public void SerializeIntAsSingleByte(int i)
	{
		// Out-of-range values are clamped with a warning, not rejected: -5 is stored as 0 and 300
		// as 255.
		if (i < 0 || i > 255 )
		{
			Debug.LogWarning	("Warning! Serializing an int as a byte, but it is outside of the range of a byte! it will be clamped between 0 and 255! Value was [" + i + "].");
			if (i < 0)
			{
				i = 0;
			}
			else if (i > 255)
			{
				i = 255;
			}
		}
		Serialize( (byte)i );
	}

	/// <summary>
	/// Deserializes an int out of a single byte
	/// </summary>
	public int DeserializeIntAsSingleByte()
	{
		return DeserializeByte();
	}

	/// <summary>
	/// JALVIBEXBitConverter.ToInt64
	/// </summary>
    public void Serialize(long l)
    {
        m_ByteStream.AddRange(JALVIBEXBitConverter.GetBytes(l));
    }
    public long DeserializeLong()
    {
        long l = JALVIBEXBitConverter.ToInt64(ByteArray, m_Index);
        m_Index += 8;
        return l;
    }

    /// <summary>
    /// JALVIBEXBitConverter.ToUInt64
    /// </summary>
    public void Serialize(ulong l)
    {
        m_ByteStream.AddRange(JALVIBEXBitConverter.GetBytes(l));
    }
    public ulong DeserializeUlong()
    {
        ulong l = JALVIBEXBitConverter.ToUInt64(ByteArray, m_Index);
        m_Index += 8;
        return l;
    }

    public void Serialize(Color32 c)
    {
        Serialize(c.r);
        Serialize(c.g);
        Serialize(c.b);
        Serialize(c.a);
    }
    public Color32 DeserializeColor32()
    {
        return new Color32()
        { r = DeserializeByte(),
            g = DeserializeByte(),
            b = DeserializeByte(),
            a = DeserializeByte()
        };
    }
}
