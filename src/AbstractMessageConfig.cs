/// <summary>
/// Base of a class that declares message names (as constants) for the MessageService; T is the
/// declaring class itself.
/// </summary>
public abstract class AbstractMessageConfig<T> where T : AbstractMessageConfig<T>
{
}
