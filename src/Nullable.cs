/// <summary>
/// Converts to bool implicitly, giving true whenever the reference is not null.
/// </summary>
public class Nullable
{
    public Nullable()
    {
    }

    public static implicit operator bool(Nullable o)
    {
        return o != null;
    }
}
