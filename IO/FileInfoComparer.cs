/*
 * Orders FileInfo objects by file name, ignoring case, for non-generic sorting; any pair that is
 * not two FileInfo objects counts as equal.
 */
using System;
using System.IO;
using System.Collections;

namespace Bradanor.SA.IO
{
	/// <summary>
	/// Summary description for FileInfoComparer.
	/// </summary>
	public class FileInfoComparer : IComparer
	{
		#region IComparer Members		
		public int Compare(object x, object y)
		{			
			if (x is FileInfo && y is FileInfo)
			{
				FileInfo a = x as FileInfo;
				FileInfo b = y as FileInfo;
				return String.Compare(a.Name, b.Name, true);
			}
			return 0;
		}
		#endregion	
	}
}
