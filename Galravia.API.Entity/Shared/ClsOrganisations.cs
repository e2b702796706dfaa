/*
 * Wraps a list of master data entries in one object.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Shared
{
    public class ClsOrganisations
    {
        public List<ClsMasterDatas> MasterData { get; set; }
    }
}
