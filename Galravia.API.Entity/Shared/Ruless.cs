/*
 * Rule with nullable Start_Date and End_Date, so either bound may be absent, plus an Is_Active
 * flag.
 */
using System;

namespace Galravia.API.Entity.Shared
{
    public class Ruless
    {
        public Guid Rule_Code { get; set; }
        public string Rule_Name { get; set; }
        public DateTime? Start_Date { get; set; }
        public DateTime? End_Date { get; set; }
        public bool Is_Active { get; set; }
    }
}
