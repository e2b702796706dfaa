/*
 * One parameter value for an object: parameter and data Guid codes, two field values and the
 * object type.
 */
using System;

namespace Galravia.API.Entity.Admin.Shared
{
    public class ClsObjectParametersDataList
    {
        public Guid ObjectParameterCode { get; set; }
        public Guid ObjectParameterDataCode { get; set; }
        public string FieldValue { get; set; }
        public string FieldValue1 { get; set; }
        public string ObjectType { get; set; }
    }
}
