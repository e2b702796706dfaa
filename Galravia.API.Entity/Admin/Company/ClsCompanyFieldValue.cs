/*
 * One company's value for one field, with the field's identifier and name and start and end values
 * held as strings.
 */
using System;

namespace Galravia.API.Entity.Admin.Company
{
    public class ClsCompanyFieldValue
    {
        public Guid CompanyCode { get; set; }
        public Guid FieldCode { get; set; }
        public string FieldIdentifier { get; set; }
        public string FieldName { get; set; }
        public string FieldStartValue { get; set; }
        public string FieldEndValue { get; set; }
    }
}
