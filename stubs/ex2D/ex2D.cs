// Stand-in for the ex2D library's namespace: two scripts name it with `using ex2D;` and use nothing from it.
namespace ex2D
{
    internal static class Placeholder
    {
    }
}
