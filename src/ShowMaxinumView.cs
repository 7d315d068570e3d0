/*
 * Declares a delegate type that takes one boolean flag and returns nothing.
 */
namespace CDSystem.Chart
{
    public delegate void ShowMaxinumView(bool flag);
}
