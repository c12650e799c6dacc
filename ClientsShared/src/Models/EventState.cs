/*
 * Event severity levels, numbered from zero: Info, Success, Error, Warning.
 */
namespace ClientsShared.Models
{
	public enum EventState
	{
		Info = 0,
		Success,
		Error,
		Warning
	}
}
