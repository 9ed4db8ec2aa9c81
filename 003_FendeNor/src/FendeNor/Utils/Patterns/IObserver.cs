/*
 * Lets an observer be handed the subject it watches, without exposing it.
 */
using System;
namespace FendeNor.Utils.Patterns
{
	public interface IObserver
	{
		ISubject Subject{set;}
	}
}
