/*
 * Tests check LocalStorage file helpers under the test data path, a UnitySerializer round trip
 * through its string form, and the byte order of JALVIBEXBitConverter.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using Xunit;

public class StorageSerialisationTests : EngineTest
{
	[Fact]
	public void LocalStorageSavesReadsListsAndDeletesUnderPersistentDataPath()
	{
		// GetFullPath puts a relative path under m_DataPath, as the File.Exists check on the
		// combined path shows.
		string bytesPath = LocalStorage.GetFullPath( "Saves/slot1.bin" );
		string textPath = LocalStorage.GetFullPath( "Saves/notes.txt" );
		LocalStorage.SaveBytes( bytesPath, new byte[] { 1, 2, 3 } );
		LocalStorage.SaveString( textPath, "hello" );
		Assert.True( File.Exists( Path.Combine( m_DataPath, "Saves", "slot1.bin" ) ) );
		Assert.Equal( new byte[] { 1, 2, 3 }, LocalStorage.ReadBytes( bytesPath ) );
		Assert.Equal( "hello", LocalStorage.ReadString( textPath ) );
		Assert.Equal( 2, LocalStorage.GetAllFilesAtPath( LocalStorage.GetFullPath( "Saves" ) ).Length );

		LocalStorage.DeleteFileAtPath( bytesPath );
		Assert.False( LocalStorage.HasFileAtPath( bytesPath ) );
		// Reading a deleted file gives an empty array or an empty string rather than an exception.
		Assert.Empty( LocalStorage.ReadBytes( bytesPath ) );
		Assert.Equal( string.Empty, LocalStorage.ReadString( bytesPath ) );

		// A path ending in a slash still creates the folder.
		LocalStorage.CreateFolder( LocalStorage.GetFullPath( "Empty/" ) );
		Assert.True( Directory.Exists( Path.Combine( m_DataPath, "Empty" ) ) );
		LocalStorage.DeleteFolder( LocalStorage.GetFullPath( "Saves" ) );
		// Listing a folder that has been deleted gives an empty result.
		Assert.Empty( LocalStorage.GetAllFilesAtPath( LocalStorage.GetFullPath( "Saves" ) ) );
	}

	[Fact]
	public void UnitySerializerReadsBackEachTypeInOrderThroughItsString()
	{
		DateTime when = new DateTime( 2017, 3, 4, 5, 6, 7, DateTimeKind.Utc );
		BitArray bits = new BitArray( new[] { true, false, true, true, false, false, false, false, false, true } );
		// The reader gets only the writer's string, and each value must be read with the matching
		// method in the same order it was written.
		UnitySerializer w = new UnitySerializer();
		w.Serialize( 1.5 ); w.Serialize( true ); w.Serialize( -7 ); w.Serialize( (short)-3 ); w.Serialize( (ushort)65000 );
		w.Serialize( -9L ); w.Serialize( ulong.MaxValue ); w.Serialize( 2.25f ); w.Serialize( (byte)200 );
		// A null byte array comes back as null, and the string with non-ASCII letters comes back
		// unchanged.
		w.Serialize( new byte[] { 4, 5 } ); w.Serialize( (byte[])null ); w.Serialize( "abc" ); w.Serialize( typeof(string) );
		w.Serialize( "Größe Привет 日本" ); w.Serialize( typeof(Vector3) );
		w.Serialize( bits ); w.Serialize( when ); w.Serialize( new Vector2( 1, 2 ) ); w.Serialize( new Vector3( 1, 2, 3 ) );
		// 300 does not fit a byte and is read back as 255.
		w.Serialize( new Quaternion( 1, 2, 3, 4 ) ); w.Serialize( new Color32( 1, 2, 3, 4 ) ); w.SerializeIntAsSingleByte( 300 );

		UnitySerializer r = new UnitySerializer( w.ByteArrayAsString );
		Assert.Equal( 1.5, r.DeserializeDouble() );
		Assert.True( r.DeserializeBool() );
		Assert.Equal( -7, r.DeserializeInt() );
		Assert.Equal( (short)-3, r.DeserializeShort() );
		Assert.Equal( (ushort)65000, r.DeserializeUshort() );
		Assert.Equal( -9L, r.DeserializeLong() );
		Assert.Equal( ulong.MaxValue, r.DeserializeUlong() );
		Assert.Equal( 2.25f, r.DeserializeFloat() );
		Assert.Equal( (byte)200, r.DeserializeByte() );
		Assert.Equal( new byte[] { 4, 5 }, r.DeserializeByteArray() );
		Assert.Null( r.DeserializeByteArray() );
		Assert.Equal( "abc", r.DeserializeString() );
		Assert.Equal( typeof(string), r.DeserializeType() );
		Assert.Equal( "Größe Привет 日本", r.DeserializeString() );
		Assert.Equal( typeof(Vector3), r.DeserializeType() );
		Assert.Equal( bits, r.DeserializeBitArray() );
		Assert.Equal( when, r.DeserializeDateTime() );
		Assert.Equal( new Vector2( 1, 2 ), r.DeserializeVector2() );
		Assert.Equal( new Vector3( 1, 2, 3 ), r.DeserializeVector3() );
		Assert.Equal( new Quaternion( 1, 2, 3, 4 ), r.DeserializeQuaternion() );
		Assert.Equal( new Color32( 1, 2, 3, 4 ), r.DeserializeColor32() );
		Assert.Equal( 255, r.DeserializeIntAsSingleByte() );
		// The reader's index ends at the written length, so every byte was consumed.
		Assert.Equal( w.ByteArray.Length, r.Index );
	}

	[Fact]
	public void JALVIBEXBitConverterIsLittleEndian()
	{
		// 0x01020304 is written lowest byte first as 4, 3, 2, 1.
		Assert.Equal( new byte[] { 4, 3, 2, 1 }, JALVIBEXBitConverter.GetBytes( 0x01020304 ) );
		Assert.Equal( 0x01020304, JALVIBEXBitConverter.ToInt32( new byte[] { 4, 3, 2, 1 }, 0 ) );
		// Reading from offset 1 takes bytes 2 and 1 as 0x0102.
		Assert.Equal( (ushort)0x0102, JALVIBEXBitConverter.ToUInt16( new byte[] { 9, 2, 1 }, 1 ) );
	}
}
