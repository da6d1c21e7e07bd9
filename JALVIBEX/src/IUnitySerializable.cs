/// <summary>
/// An object that writes itself to a UnitySerializer and reads itself back in the same order.
/// </summary>
public interface IUnitySerializable
{
	void Serialize( UnitySerializer a_Serializer );
	void Deserialize( UnitySerializer a_Serializer );
}
