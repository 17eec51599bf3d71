using System;
using System.Collections;
using System.Runtime.Serialization;

namespace Bradanor.SA.IO
{
	/// <summary>
	/// Binds the types of files written by other builds (assembly names, versions) to this one.
	/// </summary>
	public class VersioningBinder : SerializationBinder
	{
		public override System.Type BindToType(string assemblyName, string typeName)
		{
			System.Type type = typeof(VersioningBinder).Assembly.GetType(typeName);
			if (type == null)
				type = System.Type.GetType(typeName + ", " + assemblyName);
			if (type == null)
				type = System.Type.GetType(typeName + ", " + assemblyName.Split(',')[0]);
			return type;
		}
	}

	/// <summary>
	/// Stands for the comparer of a sorted list in a project: it is read back as the default one.
	/// </summary>
	public class SurrogateComparer : ISerializationSurrogate
	{
		public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
		{
		}

		public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
		{
			return Comparer.Default;
		}
	}
}
