namespace LoggerLibrary
{
	/// <summary>
	/// the kinds of logged action and the events of an action.
	/// </summary>
	public class LogItem
	{
		public enum ActionCategory { VALIDATION_ACTION }

		public enum EventType { BEGIN, END }
	}
}
