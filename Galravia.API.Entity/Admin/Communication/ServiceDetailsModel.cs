/*
 * Describes a service with a Guid code, identifier, name, description, active flag, and a mode
 * Guid with its display name.
 */
using System;

namespace Galravia.API.Entity.Admin.Communication
{
    public class ServiceDetailsModel
    {
        public Guid ServiceCode { get; set; }
        public string ServiceIdentifier { get; set; }
        public string ServiceName { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Mode is nullable, so a service need not name a mode.
        /// </summary>
        public Guid? Mode { get; set; }
        public string ModeName { get; set; }
        public bool IsActive { get; set; }
    }
}
