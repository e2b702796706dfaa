/*
 * Pairs an optional event Guid with an optional mode Guid, either of which may be null.
 */
using System;

namespace Galravia.API.Entity.Admin.Communication
{
    public class UnsubcriptionData
    {
        public Guid? eventCode { get; set; }
        public Guid? modeCode { get; set; }
    }
}
