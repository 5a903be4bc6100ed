/*
 * Declares the delegates LitJson uses to export values to a JsonWriter, to convert imported values
 * and to create IJsonWrapper instances, plus an internal reader condition enum and per-member
 * metadata.
 */
using System;
using System.Reflection;

namespace LitJson
{
	public delegate void ExporterFunc<T>(T obj, JsonWriter writer);
	
	public delegate TValue ImporterFunc<TJson, TValue>(TJson input);
	
	public delegate IJsonWrapper WrapperFactory();
}

namespace LitJson
{
	internal enum Condition
	{
		InArray,
		InObject,
		NotAProperty,
		Property,
		Value,
	}
	
	delegate void ExporterFunc(object obj, JsonWriter writer);
	
	delegate object ImporterFunc(object input);
	/// <summary>
	/// Describes one serialisable member by its reflection info, whether it is a field rather than
	/// a property, and its type.
	/// </summary>
	internal struct PropertyMetadata
	{
		public MemberInfo Info;
		public bool IsField;
		public Type Type;
	}
}
