namespace FendeNor.Utils.Patterns
{
	/// <summary>
	/// The observed side of IObserver, which hands it to an observer.
	/// </summary>
	public interface ISubject
	{
	}
}
