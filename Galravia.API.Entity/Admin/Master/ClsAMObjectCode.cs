/*
 * Pairs a module Guid with an object Guid and a Response string.
 */
using System;

namespace Galravia.API.Entity.Admin.Master
{
    public class ClsAMObjectCode
    {
        public Guid ModuleCode { get; set; }
        public Guid AMObjectCode { get; set; }
        public string Response { get; set; }
    }
}
