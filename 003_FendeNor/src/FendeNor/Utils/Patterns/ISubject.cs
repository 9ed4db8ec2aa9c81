using System;
namespace FendeNor.Utils.Patterns
{
	/// <summary>
	/// The observed side of IObserver: observers attach to it and are told of a change.
	/// </summary>
	public interface ISubject
	{
		void Attach(IObserver observer);
		void Notify();
	}
}
