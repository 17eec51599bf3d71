using System;
using System.Collections;
using System.Runtime.Serialization;

namespace Bradanor.SA.IO
{
	/// <summary>
	/// Binds the types of files written by other builds (assembly names, versions) to this one.
	/// A type that is neither this program's nor one that its projects and parts hold is refused.
	/// </summary>
	public class VersioningBinder : SerializationBinder
	{
		private static readonly System.Type[] m_fileTypes = new System.Type[] {
			typeof(System.Drawing.Bitmap), typeof(System.Drawing.Color), typeof(System.Drawing.PointF),
			typeof(System.Drawing.Rectangle), typeof(System.Drawing.RectangleF), typeof(Hashtable),
			typeof(Comparer), typeof(System.Globalization.CompareInfo) };

		public override System.Type BindToType(string assemblyName, string typeName)
		{
			System.Type type = typeof(VersioningBinder).Assembly.GetType(typeName);
			if (type == null)
				type = System.Type.GetType(typeName + ", " + assemblyName);
			if (type == null)
				type = System.Type.GetType(typeName + ", " + assemblyName.Split(',')[0]);
			if (type == null || (type.Assembly != typeof(VersioningBinder).Assembly && Array.IndexOf(m_fileTypes, type) < 0))
				throw new SerializationException("Not a type of a project or part: " + typeName);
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
