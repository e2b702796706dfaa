/*
 * Describes a calculation parameter by code, name, identifier and description, and owns the list
 * of its values.
 */
using System;
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.Cost
{
    public class CalculationParameter
    {
        public Guid CalculationParameterCode { get; set; }
        public string CalculationParameterName { get; set; }
        public string CalculationParameterIdentifier { get; set; }
        public string CalculationParameterDescription { get; set; }
        public bool isActive { get; set; }
        /// <summary>
        /// Null until assigned, so code that iterates it must check first.
        /// </summary>
        public List<CalcualtionParameterData> objCalcualtionParameterDataList { get; set; }
    }
}
