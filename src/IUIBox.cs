/// <summary>
/// A message box: the callback its buttons answer, with the args it was opened with.
/// </summary>
public class IUIBox : UI_YesnoBase
{
	public MessageBoxCallback MsgCallback;

	public object Args;

	/// <summary>
	/// Shows the box's message; each kind of box says where.
	/// </summary>
	public virtual void SetText(string text)
	{
	}
}
