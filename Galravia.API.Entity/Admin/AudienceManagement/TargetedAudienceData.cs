/*
 * Describes a targeted audience with its rule condition, a nullable validity window, rule entries
 * as RulesData and object template mappings.
 */
using Galravia.API.Entity.Admin.Shared;
using System;
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.AudienceManagement
{
    public class TargetedAudienceData
    {
        public Guid Audience_Code { get; set; }
        public string Audience_Name { get; set; }
        public Guid Rule_Condition_Code { get; set; }
        public string Rule_Condition_Name { get; set; }
        /// <summary>
        /// Either end of the validity window can be null, so an absent bound must be handled by the
        /// consumer.
        /// </summary>
        public DateTime? Valid_From { get; set; }
        public DateTime? Valid_UpTo { get; set; }
        public List<RulesData> Data { get; set; }
        /// <summary>
        /// Both lists are null until assigned.
        /// </summary>
        public List<ClsObjectTemplateList> templateMapping { get; set; }
    }
}
