/*
 * Reading side of the state serialization contract. It has one read per primitive, array, string
 * collection, enum and nested serializable shape, and each read has a matching write on
 * ISerializer. Reads take no key or name, so a caller must read values in the same sequence in
 * which the matching writes stored them.
 */
using System;
using System.Collections.Generic;

namespace Shared
{
    public interface IDeserializer
    {
		bool ReadBoolean();
		bool[] ReadBoolArray();

		byte ReadByte();
		byte[] ReadByteArray();

		char[] ReadCharArray();

		double ReadDouble();
		double[] ReadDoubleArray();

		float ReadFloat();
		float[] ReadFloatArray();

		int ReadInt();
		int[] ReadIntArray();

		long ReadLong();
		long[] ReadLongArray();

		string ReadString();
		string[] ReadStringArray();
		IList<string> ReadStringList();
		Dictionary<string, string> ReadStringDictionary();
		Dictionary<string, string[]> ReadStringArrayDictionary();

		TEnum ReadEnum<TEnum>()
			where TEnum : Enum;

		TEnum[] ReadEnumArray<TEnum>()
			where TEnum : Enum;

		List<TEnum> ReadEnumList<TEnum>()
			where TEnum : Enum;

		/// <summary>
		/// Nested model reads are generic and constrained to ISerializable, and they pair with the
		/// WriteSerializable family.
		/// </summary>
		TModel ReadDeserializable<TModel>()
			where TModel : ISerializable;

		TModel[] ReadDeserializableArray<TModel>()
			where TModel : ISerializable;

		List<TModel> ReadDeserializableList<TModel>()
			where TModel : ISerializable;

		/// <summary>
		/// Dictionaries of nested models are keyed by string.
		/// </summary>
		Dictionary<string, TModel> ReadDeserializableDictionary<TModel>()
			where TModel : ISerializable;
    }
}
