namespace UnityREm
{
    /// <summary>
    /// Six files have `using UnityREm;` but use none of its types. C# cannot import an empty
    /// namespace, so this one empty type only lets the namespace exist.
    /// </summary>
    internal class UnityREmHolder
    {
    }
}
