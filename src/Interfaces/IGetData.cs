/*
 * Declares one lookup that yields two SignalItem lists for a SignalEnum.
 */
using System.Collections.Generic;
using CDSystem.Parameter;
using System.Windows.Threading;

namespace CDSystem.Chart.Interfaces
{
    public interface IGetData
    {
         /// <summary>
         /// One list is returned and the other comes back through the out parameter cc, which every
         /// implementation must assign.
         /// </summary>
         List<SignalItem> GetData(SignalEnum curveName,out List<SignalItem> cc);
    }
}
