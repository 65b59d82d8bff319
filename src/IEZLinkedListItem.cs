// item that can be linked to others of its own type
public interface IEZLinkedListItem<T>
{
	T prev
	{
		get;
		set;
	}

	T next
	{
		get;
		set;
	}
}
