using Phase2.Model.Report;
using System.Collections.Generic;

namespace Phase2.Model.Calculation
{
    /// <summary>
    /// Result of AreaObject.BalsorUPsSameMultiplexNew: the concession areas (balconies or utility
    /// platforms) of one flat, the flat's rooms (UFS/UFA), and the flat's other concession kind.
    /// </summary>
    public class MultiplexData
    {
        public IEnumerable<AreaObject> ConcessionAObjs { get; set; } = new List<AreaObject>();
        public IEnumerable<AreaObject> UFSs { get; set; } = new List<AreaObject>();
        public IEnumerable<AreaObject> OtherBalUPAObjs { get; set; } = new List<AreaObject>();
    }
}
