/// <summary>
/// An attribute that takes a type argument but stores nothing, so it only marks what it is applied
/// to.
/// </summary>
public sealed class MonoPInvokeCallbackAttribute : System.Attribute
{
    public MonoPInvokeCallbackAttribute(System.Type type)
    {
    }
}
