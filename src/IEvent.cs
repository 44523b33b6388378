/// <summary>
/// A game event: its id (negative numbers, e.g. -46000 for a finished level) and what goes with it.
/// </summary>
public class IEvent
{
	public int Id;

	public object Args;

	public IEvent(int id, object args)
	{
		Id = id;
		Args = args;
	}
}
