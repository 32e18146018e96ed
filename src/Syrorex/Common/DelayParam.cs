namespace Syrorex.Common
{
    /// <summary>
    /// The parameter handed to the callbacks of the DelayFunCall pools.
    /// </summary>
    public class DelayParam : DelegateParameters
    {
    }
}
