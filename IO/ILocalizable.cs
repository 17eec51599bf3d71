namespace Bradanor.SA.IO
{
	/// <summary>
	/// Interface for support of translation
	/// </summary>
	public interface ILocalizable
	{
		/// <summary>
		/// Localize whole control's strings and properties that are resource dependent.
		/// </summary>
		/// <param name="localizer">Localizer class that is able to extract resource dependent strings</param>
		void Localize(Localizer localizer);
	}
}
