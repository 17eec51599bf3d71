using System;

namespace Bradanor.SA.IO
{
	/// <summary>
	/// Enum of serialization types
	/// </summary>
	public enum SerializationFlags
	{
		/// <summary>
		/// For snapshot serialization
		/// </summary>
		Snapshot,
		/// <summary>
		/// For general data serialization
		/// </summary>
		WorkArea,
		/// <summary>
		/// For layer serialization
		/// </summary>
		Layer,
		/// <summary>
		/// Serialization of preview info only
		/// </summary>
		OnlyPreview,
		/// <summary>
		/// Snapshot tile's temporary file: images kept whole
		/// </summary>
		None,
		/// <summary>
		/// Part file (.hmp) of one layer
		/// </summary>
		Part,
	};

	/// <summary>
	/// Version of the project file
	/// </summary>
	public enum VersionInfo
	{
		/// <summary>
		/// Current version of project file
		/// </summary>
		NewVersion,
		/// <summary>
		/// This version of project file is out of date
		/// </summary>
		OldVersion,
		/// <summary>
		/// The version of project file is not valid
		/// </summary>
		BadVersion,
		/// <summary>
		/// The project file does not exist
		/// </summary>
		NotExist
	}

}
