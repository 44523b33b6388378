/// <summary>
/// What goes with the command events: a purchase (-52000) and a share (-51000).
/// </summary>
public class CmdEvent
{
	public class PurchaseArgs
	{
		public string ProductName;
	}

	public class ShareGameArgs
	{
		public string title;

		public string image;
	}
}
