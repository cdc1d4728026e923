/*
 * Writing side of the state serialization contract. It has one write per primitive, array, string
 * collection, enum and nested serializable shape, and each write has a matching read on
 * IDeserializer. Writes carry no key, so the order of the calls sets the layout that a reader must
 * follow.
 */
using System;
using System.Collections.Generic;

namespace Shared
{
    public interface ISerializer
    {
		void WriteBoolean(bool val);
		void WriteBooleanArray(bool[] val);

		void WriteByte(byte val);
		void WriteByteArray(byte[] val);

		void WriteCharArray(char[] val);

		void WriteDouble(double val);
		void WriteDoubleArray(double[] val);

		void WriteFloat(float val);
		void WriteFloatArray(float[] val);

		void WriteInt(int val);
		void WriteIntArray(int[] val);

		void WriteLong(long val);
		void WriteLongArray(long[] val);

		void WriteString(string val);
		void WriteStringArray(string[] val);
		/// <summary>
		/// Takes a concrete List, while the matching ReadStringList returns an IList.
		/// </summary>
		void WriteStringList(List<string> val);
		void WriteStringDictionary(Dictionary<string, string> dict);
		void WriteStringArrayDictionary(Dictionary<string, string[]> dict);

		/// <summary>
		/// A single enum is written as a plain Enum, while the matching read is generic on the enum
		/// type.
		/// </summary>
		void WriteEnum(Enum val);
		void WriteEnumArray<TEnum>(TEnum[] enums)
			where TEnum : Enum;
		void WriteEnumList<TEnum>(List<TEnum> enums)
			where TEnum : Enum;

		/// <summary>
		/// Nested models get their own flags argument, separate from the flags passed to the
		/// owner's Serialize.
		/// </summary>
		void WriteSerializable(ISerializable serializable, int serializableFlags);
		void WriteSerializableArray<TSerializable>(TSerializable[] serializables, int serializableFlags)
			where TSerializable : ISerializable;
		void WriteSerializableList<TSerializable>(List<TSerializable> serializables, int serializableFlags)
			where TSerializable : ISerializable;
		void WriteSerializableDictionary<TSerializable>(Dictionary<string, TSerializable> dict, int serializableFlags)
			where TSerializable : ISerializable;
    }
}
