/*
 * Stores save data in PlayerPrefs as a Base64 string of a BinaryFormatter payload. Save serializes
 * any object under a key, and Load reverses it, returning default(T) when the key is absent.
 * During Load, SaveDataBinder limits which types can be rebuilt. The instance methods save and
 * load wrap these calls for SaveData under one fixed key, and save also flushes PlayerPrefs to
 * disk.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public class FileController : MonoBehaviour
{
	class SaveDataBinder : SerializationBinder
	{
		/// <summary>
		/// Throws on any unresolvable or disallowed type, so one rejected type anywhere in the
		/// stream stops the whole Deserialize call.
		/// </summary>
		public override Type BindToType( string assemblyName, string typeName )
		{
			Type type = Type.GetType( typeName + ", " + assemblyName );
			if (type == null || !IsAllowed( type ))
			{
				throw new SerializationException( "Type not allowed in save data: " + typeName );
			}
			return type;
		}

		static bool IsAllowed( Type type )
		{
			// Arrays are judged by their innermost element type, so SaveData[][] is treated like
			// SaveData.
			while (type.IsArray)
			{
				type = type.GetElementType();
			}
			// Any type from the same assembly as SaveData passes without further checks.
			if (type.Assembly == typeof(SaveData).Assembly)
			{
				return true;
			}
			if (type.Assembly != typeof(object).Assembly)
			{
				return false;
			}
			if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
				|| type == typeof(DateTime) || type == typeof(TimeSpan))
			{
				return true;
			}
			// Other core-library types pass only if they come from the collection namespaces, such
			// as ArrayList or a generic List.
			return type.Namespace == "System.Collections" || type.Namespace == "System.Collections.Generic";
		}
	}

	static public bool Save<T>( string prefKey, T	serializableObject )
	{
        MemoryStream	memoryStream = new MemoryStream();
        BinaryFormatter	binaryFormatter = new BinaryFormatter();
        binaryFormatter.Serialize( memoryStream, serializableObject );
		string str = System.Convert.ToBase64String( memoryStream.ToArray() );

		try{
			PlayerPrefs.SetString( prefKey, str );
		}catch( PlayerPrefsException ){
			return false;
		}
		return true;
	}
	
	static public T Load<T>( string prefKey )
	{
        if (!PlayerPrefs.HasKey( prefKey ))
		{
			// For a reference type such as SaveData this is null, which load passes straight back
			// to its caller.
			return default(T);
		}else{
			BinaryFormatter	binaryFormatter = new BinaryFormatter();
			binaryFormatter.Binder = new SaveDataBinder();
            string base64String = PlayerPrefs.GetString( prefKey );
			MemoryStream	memoryStream = new MemoryStream( System.Convert.FromBase64String( base64String ) );
			
			T obj = (T) binaryFormatter.Deserialize ( memoryStream );
			return obj;
		}
	}

	public void save(SaveData data)
	{
		Save( "PocketGirl2", data );
        PlayerPrefs.Save();
	}
	
	public SaveData load()
	{
		SaveData data;

		data = Load<SaveData>( "PocketGirl2");


		if (data != null)
		{
			return data;
		}

		return null;
	}
}
