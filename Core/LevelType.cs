namespace Bradanor.SA.Core
{
	/// <summary>
	/// Level a part is bound to (SPartInfo.level_type). The values agree with BindLevel None, Eyes
	/// and Lips: A is the eyes level, B the lips level.
	/// </summary>
	public class LevelType
	{
		public const int NONE = 0;
		public const int A = 1;
		public const int B = 2;
	}
}
